/*
 * Tests of dispense runs, calibration, the camera pass and the automatic cycle on stations built
 * by Rig.Station. Each Rig.Scan services PathEngine and VisionProgram after the station's Work.
 * Setting PathEngine.Code[0] selects the result code of the next run, and VisionProgram.Offset[0]
 * sets the camera result of the next shot. Results are checked through the platform panels'
 * states, the PLC alarms, the calibration offsets and the axis positions. The automatic tests
 * leave manual mode and step the platform flow from pick, through dispense, to place and back to
 * pick.
 */
using System;
using Host;
using PLC.Data.Main;
using PLC.Data.Main.BaseStructure;
using PLC.YKM;
using Xunit;
using static PLC.DispensingEx.DispensingEx;
using SoftPLC = PLC.Data.PLC;
using State = PLC.Data.Main.BaseStructure.UnitObject_Base.PanelState;

namespace PLC.DispensingEx.Tests
{
    /// <summary>Dispense runs, calibration, the camera pass and the automatic cycle.</summary>
    public class RunTests
    {
        private static State StateOf(int platform, int panel) => Rig.Platforms[platform].Panel[panel].PanelState;

        /// <summary>
        /// Waits until the platform reports the vacuum On, so a run started next finds the panel
        /// held.
        /// </summary>
        private static void LoadHeld(DispensingEx d, int platform, int panel)
        {
            Rig.Load(d, platform, panel);
            Assert.True(Rig.Until(() => Rig.Platforms[platform].Panel[panel].Vacuum.On));
        }

        /// <summary>
        /// A path test is over only when both the dispense run and the camera run have dropped.
        /// </summary>
        private static void PathTest(DispensingEx d)
        {
            Rig.Press(d.路径测试X);
            Assert.True(Rig.Until(() => !d.点胶运行 && !d.相机运行));
        }

        [Fact]
        public void Path_test_runs_a_dispense_run_and_each_result_code_gives_its_state_and_alarm()
        {
            var d = Rig.Station();
            LoadHeld(d, 0, 0);
            PathTest(d);
            Assert.Equal(State.出料, StateOf(0, 0));
            // A good run marks the panel 出料 and leaves Z at 0.
            Assert.Equal(0, d.AxisZ.Position);

            // Each result code paired with the alarm it must raise, for example 指令执行错误 with
            // 内部程序执行异常.
            var alarms = new (DJ_ALM, AlmControler.AlmType)[]
            {
                (DJ_ALM.角度偏差超范围, AlmControler.AlmType.角度偏差超范围), (DJ_ALM.检测点距离超范围, AlmControler.AlmType.检测点距离超范围),
                (DJ_ALM.两个检测点重合, AlmControler.AlmType.两个检测点重合), (DJ_ALM.检测失败, AlmControler.AlmType.检测失败),
                (DJ_ALM.测高失败, AlmControler.AlmType.测高失败), (DJ_ALM.指令执行错误, AlmControler.AlmType.内部程序执行异常),
                (DJ_ALM.外部程序失败, AlmControler.AlmType.外部程序异常), (DJ_ALM.无权限, AlmControler.AlmType.无胶型权限),
            };
            foreach (var (code, alarm) in alarms)
            {
                // Each path test uses the next code in the list, and the panel goes to 错位 with
                // that code's alarm.
                PathEngine.Code[0] = code;
                PathTest(d);
                Assert.Equal(State.错位, StateOf(0, 0));
                Assert.True(SoftPLC.Alm[alarm, 0], code.ToString());
            }
        }

        [Fact]
        public void A_dispense_run_on_a_double_panel_platform_takes_both_panels()
        {
            var d = Rig.Station(doublePanel: true);
            // The second panel's vacuum has to be bound by hand before it can be loaded.
            Rig.BindVacuum(d, 0, 1);
            LoadHeld(d, 0, 0);
            LoadHeld(d, 0, 1);
            PathTest(d);
            Assert.Equal(new[] { State.出料, State.出料 }, new[] { StateOf(0, 0), StateOf(0, 1) });
        }

        [Fact]
        public void Path_test_waits_for_an_enabled_unit()
        {
            var d = Rig.Station();
            d.单元启用HR[0].Value = false;
            LoadHeld(d, 0, 0);
            Rig.Press(d.路径测试X);
            // With unit 0 disabled, the press starts no run and the panel stays OK.
            Assert.False(d.点胶运行);
            Assert.Equal(State.OK, StateOf(0, 0));
        }

        [Fact]
        public void Calibration_corrects_the_offsets_by_the_seen_dot_and_alarms_without_a_result()
        {
            var d = Rig.Station();
            d.L基准相对X[0].Value = 1;
            d.L基准相对Y[0].Value = 2;
            VisionProgram.Offset[0] = new CameraResult { Q_COL = 250, Q_ROW = -500 };
            Rig.Press(d.校准X[0]);
            Assert.True(d.校准运行[0]);
            Assert.True(Rig.Until(() => !d.校准运行[0]));
            // Each offset decreases by the camera value divided by 1000: X is 1 − 250/1000 = 0.75,
            // and Y is 2 − (−500/1000) = 2.5.
            Assert.Equal(new[] { 0.75, 2.5 }, new[] { d.L基准相对X[0].Value, d.L基准相对Y[0].Value });
            Assert.Equal(new[] { 100.0, 50, 5 }, new[] { d.AxisX.Position, d.AxisY.Position, d.AxisZ.Position });

            VisionProgram.Offset[0] = null;
            Rig.Press(d.校准X[0]);
            Assert.True(Rig.Until(() => !d.校准运行[0]));
            Assert.True(SoftPLC.Alm[AlmControler.AlmType.视觉识别报警, 0]);
            // Without a camera result the calibration still ends, but it raises the vision alarm
            // and keeps the offset at 0.75.
            Assert.Equal(0.75, d.L基准相对X[0].Value);
        }

        [Fact]
        public void Calibration_with_a_camera_X_axis_takes_the_shot_over_the_reference()
        {
            var d = Rig.Station(camX: true);
            d.L基准相对X[0].Value = 3;
            VisionProgram.Offset[0] = new CameraResult { Q_COL = 1000, Q_ROW = 0 };
            Rig.Press(d.校准X[0]);
            Assert.True(Rig.Until(() => !d.校准运行[0]));
            // The camera X axis shoots at reference X 100, and the needle X goes to 100 + 3. The
            // offset then becomes 3 − 1000/1000 = 2.
            Assert.Equal(new[] { 100.0, 103 }, new[] { d.AxisCamX.Position, d.AxisX.Position });
            Assert.Equal(2, d.L基准相对X[0].Value);

            // On the second Y axis the needle takes that axis's own offset.
            d = Rig.Station(doubleY: true, camX: true);
            d.L基准相对X[1].Value = 7;
            Rig.Press(d.校准X[1]);
            Assert.True(Rig.Until(() => !d.校准运行[1]));
            // Platform B's reference X is 400, and the needle adds that axis's own offset of 7.
            Assert.Equal(new[] { 400.0, 407 }, new[] { d.AxisCamX.Position, d.AxisX.Position });
        }

        [Fact]
        public void Camera_pass_sends_good_panels_to_dispensing_and_failures_to_错位()
        {
            var d = Rig.Station(camX: true);
            LoadHeld(d, 0, 0);
            PathTest(d);
            // With a camera X axis, the first path test only takes the shot, at reference (100,
            // 50), and leaves the panel 等待点胶. The second path test dispenses it.
            Assert.Equal(State.等待点胶, StateOf(0, 0));
            Assert.Equal(new[] { 100.0, 50 }, new[] { d.AxisCamX.Position, d.AxisY.Position });

            PathTest(d);
            Assert.Equal(State.出料, StateOf(0, 0));

            PathEngine.Code[0] = DJ_ALM.检测失败;
            PathTest(d);
            Assert.Equal(State.错位, StateOf(0, 0));
            Assert.True(SoftPLC.Alm[AlmControler.AlmType.检测失败, 0]);
        }

        [Fact]
        public void Alarm_reset_clears_the_group_warning()
        {
            var d = Rig.Station();
            SoftPLC.PLCRun = true;
            // Axis 4 is outside the station's group, so the card call throws. The warning appears
            // on the station after one scan, and the reset button clears it within two scans.
            var xyz = new DispensingXYZ(d.GroupIndex, d.AxisX, d.AxisY, YK_Controler.Card.Axis[4]);
            Assert.Throws<InvalidOperationException>(() => xyz.Conti_Line(new XYZPosition(), 10, 0, 1));
            Rig.Scan();
            Assert.True(d.Warnning);
            SoftPLC.报警复位按钮[0] = true;
            Rig.Until(() => false, 2);
            Assert.False(d.Warnning);
        }

        [Fact]
        public void Run_is_refused_while_a_request_is_pending_or_the_engine_is_busy()
        {
            var d = Rig.Station();
            var position = new CCDPosition();
            // Run accepts one request and refuses a second one until that request ends. It also
            // refuses while the engine is busy with it after a scan.
            Assert.True(d.Run(position, false));
            Assert.False(d.Run(position, false));
            Rig.Scan();
            Assert.True(d.Busy);
            Assert.False(d.Run(position, false));
            Assert.True(Rig.Until(() => !d.Busy));
            Assert.True(d.Run(position, false));
        }

        /// <summary>
        /// The automatic cycle as the machine runs it: the platform goes to its pick point, the
        /// loader puts the panels down, the platform goes to the dispense point, the station
        /// dispenses, the platform goes to its place point, the loader takes the panels, and the
        /// platform goes to pick again.
        /// </summary>
        private static void AutoCycle(DispensingEx d, int panels, Func<bool> seenOnTheWay = null, State unloaded = State.出料)
        {
            d.L取料位置[0].Value = 200;
            d.L放料位置[0].Value = 250;
            SoftPLC.Manual[0] = false;
            // Leaving manual mode with auto run and auto start begins the platform flow, which
            // waits at step 3 at the pick point, Y 200.
            SoftPLC.AutoRun[0] = SoftPLC.AutoStart[0] = true;
            Assert.True(Rig.Until(() => d.AxisY.Position == 200 && d.平台自动流程[0][3]));
            for (int j = 0; j < panels; j++) Rig.Load(d, 0, j);
            // seen starts true when there is nothing to watch. Both flags latch on any scan,
            // because the dispense point (reference Y 50) and the watched condition are only
            // passed through on the way to the place point.
            bool dispensePoint = false, seen = seenOnTheWay == null;
            Assert.True(Rig.Until(() =>
            {
                dispensePoint |= d.AxisY.Position == 50;
                seen |= seenOnTheWay?.Invoke() == true;
                return d.AxisY.Position == 250 && d.平台自动流程[0][5];
            }));
            Assert.True(dispensePoint && seen);
            for (int j = 0; j < panels; j++) Assert.Equal(unloaded, StateOf(0, j));
            for (int j = 0; j < panels; j++) Rig.Unload(d, 0, j);
            // Once unloaded, the platform returns to pick and waits at step 3 again.
            Assert.True(Rig.Until(() => d.AxisY.Position == 200 && d.平台自动流程[0][3]));
        }

        [Fact]
        public void Automatic_cycle_loads_dispenses_and_unloads_a_single_panel()
        {
            var d = Rig.Station();
            AutoCycle(d, 1, () => d.点胶运行);
        }

        [Fact]
        public void Automatic_cycle_loads_dispenses_and_unloads_a_double_panel_platform()
        {
            var d = Rig.Station(doublePanel: true);
            Rig.BindVacuum(d, 0, 1);
            // Unit 1 runs on whatever unit 0 waits for.
            d.UnitNum = 1;
            // Unit 0's wait flag is set, so unit 1 is not held.
            SoftPLC.Wait[0, 0] = true;
            AutoCycle(d, 2);
        }

        [Fact]
        public void Automatic_cycle_cures_on_a_platform_axis_when_UV_is_enabled()
        {
            var d = Rig.Station(uv: true, platformAxes: new uint[] { 5 });
            d.固化启用HR.Value = true;
            d.D固化时间.Value = 30;
            d.L固化位置[0].Value = 30;
            var uvAxis = YK_Controler.Card.Axis[5];
            // The platform axis must be seen at the cure point 30 with the lamp lit during the
            // cycle, and it is back at 0 at the end.
            AutoCycle(d, 1, () => uvAxis.Position == 30 && d.UVY[0].Value);
            Assert.Equal(0, uvAxis.Position);
        }

        [Fact]
        public void Automatic_cycle_with_a_camera_X_axis_takes_the_shot_before_dispensing()
        {
            var d = Rig.Station(camX: true);
            // OnlyVision of each request the path engine takes.
            var requests = new System.Collections.Generic.List<bool>();
            bool busy = false;
            bool Watch()
            {
                // A rising edge of the slot's Busy marks a new request, and its OnlyVision is
                // recorded. This shows a camera-only request and then a dispense request.
                ref var slot = ref YK_Controler.DisBase.Bit_Base[0];
                if (slot.Busy && !busy) requests.Add(slot.OnlyVision);
                busy = slot.Busy;
                return StateOf(0, 0) == State.等待点胶;
            }
            AutoCycle(d, 1, Watch);
            Assert.Equal(new[] { true, false }, requests);

            // A failed shot: 错位 with its alarm, and unloaded without a dispense request.
            requests.Clear();
            PathEngine.Code[0] = DJ_ALM.测高失败;
            // With the height failure code, only the camera request is made and the panel is
            // unloaded as 错位.
            AutoCycle(d, 1, Watch, State.错位);
            Assert.Equal(new[] { true }, requests);
            Assert.True(SoftPLC.Alm[AlmControler.AlmType.测高失败, 0]);
        }

        [Fact]
        public void Automatic_cycle_unloads_without_a_run_when_the_unit_is_disabled()
        {
            var d = Rig.Station();
            d.单元启用HR[0].Value = false;
            AutoCycle(d, 1);
            // With unit 0 disabled, the slot's CCD position is never marked as calculated.
            Assert.False(YK_Controler.DisBase.Bit_Base[0].CCD_Pos.IsCalculateComplete);
        }
    }
}
