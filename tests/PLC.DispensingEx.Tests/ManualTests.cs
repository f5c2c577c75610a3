/*
 * Tests of a DispensingEx station's manual jobs, each run on a fresh station from Rig.Station. A
 * job starts when Rig.Press holds its button bit for one scan and releases it for one. Rig.Until
 * then scans until the job's lamp bit, a card output or an axis position shows the result, and
 * returns false if that never happens. Door, loader and emergency states, dry-run mode and the
 * valve type are set just before a press, to check that each job waits for them or follows them.
 */
using System.Threading;
using PLC.Data.Main;
using PLC.Data.Main.BaseStructure;
using PLC.Data.Mem;
using PLC.YKM;
using YKCat2;
using Xunit;
using SoftPLC = PLC.Data.PLC;

namespace PLC.DispensingEx.Tests
{
    /// <summary>The manual jobs, each started from its button bit as an operator starts it.</summary>
    public class ManualTests
    {
        /// <summary>
        /// On a double-Y station AxisY is null, so Y is read from the axis that AxisY_Num selects.
        /// </summary>
        private static double[] XYZ(DispensingEx d) => new[] { d.AxisX.Position, (d.AxisY ?? d.AxisYx[d.AxisY_Num]).Position, d.AxisZ.Position };

        [Fact]
        public void Valve_button_toggles_pulses_follows_the_card_while_busy_and_drops_with_output_disabled()
        {
            var d = Rig.Station();
            // The first press turns the valve lamp and card output 0 on; the second press turns
            // them off.
            Rig.Press(d.胶阀X);
            Assert.True(d.胶阀Y.Value);
            Assert.True(Simulator.Outputs[0]);
            Rig.Press(d.胶阀X);
            Assert.False(d.胶阀Y.Value);

            // With IsDot set the valve pulses, so its lamp changes again on the very next scan.
            d.IsDot = true;
            Rig.Press(d.胶阀X);
            bool first = d.胶阀Y.Value;
            Rig.Scan();
            Assert.NotEqual(first, d.胶阀Y.Value);

            // Once Y_EX is set on card output 0, the lamp follows that output as the card drives
            // it, not the button.
            YK_Controler.Card.ControlerY[0].Y_EX = true;
            Simulator.Outputs[0] = false;
            Rig.Scan();
            Assert.False(d.胶阀Y.Value);
            Simulator.Outputs[0] = true;
            Rig.Scan();
            Assert.True(d.胶阀Y.Value);

            // Clearing the dispense-enable bit drops 点胶_ON within one scan.
            d.出胶有效HR.Value = false;
            Rig.Scan();
            Assert.False(d.点胶_ON);
        }

        [Fact]
        public void Spray_pulses_for_its_time_and_the_tape_motor_stops_at_its_distance_or_alarms()
        {
            var d = Rig.Station();
            // The spray lamp lights on the press and goes off by itself once the spray time of 30
            // has run out.
            d.D喷液时间.Value = 30;
            Rig.Press(d.喷液X);
            Assert.True(d.喷液Y.Value);
            Assert.True(Rig.Until(() => !d.喷液Y.Value));

            // The tape moves 5 per press, with a reminder at 1000. Starting from 998, the stop
            // point is 1003; passing 1000 at 1001 raises the due-soon alarm while the motor keeps
            // running.
            d.D卷带距离.Value = 5;
            d.D提醒距离.Value = 1000;
            d.ClothEncReal = 998;
            Rig.Press(d.擦胶电机X);
            Assert.True(d.擦胶电机Y.Value);
            d.ClothEncReal = 1001;
            Rig.Scan();
            Assert.True(SoftPLC.Alm[AlmControler.AlmType.擦胶即将到期, 0]);
            d.ClothEncReal = 1003;
            Rig.Until(() => false, 2);
            // At 1003 the pitch of 5 is complete, so the motor stops and no timeout alarm is
            // raised.
            Assert.False(d.擦胶电机Y.Value);
            Assert.False(SoftPLC.Alm[AlmControler.AlmType.擦胶辊超时, 0]);

            // A second press gives a second pitch, from where the tape stands.
            Rig.Press(d.擦胶电机X);
            // The second pitch counts from 1003, so at 1007 the motor is still on and at 1008 it
            // stops.
            d.ClothEncReal = 1007;
            Rig.Scan();
            Assert.True(d.擦胶电机Y.Value);
            d.ClothEncReal = 1008;
            Rig.Until(() => false, 2);
            Assert.False(d.擦胶电机Y.Value);

            // The encoder is left at 1008 this time, so the motor runs until it times out and
            // raises the roller timeout alarm.
            Rig.Press(d.擦胶电机X);
            Assert.True(Rig.Until(() => !d.擦胶电机));
            Assert.True(SoftPLC.Alm[AlmControler.AlmType.擦胶辊超时, 0]);

            // A dry run gives no repeat sprays.
            SoftPLC.空跑模式.Value = true;
            d.D喷液间隔.Value = 1;
            // Three hundred scans with a spray interval of 1 still bring no spray.
            Assert.False(Rig.Until(() => d.喷液_ON, 300));
        }

        [Fact]
        public void UV_lamp_cures_for_its_time_and_holds_while_a_panel_is_loading()
        {
            // A UV station whose platform A has card axis 5 as its platform axis.
            var d = Rig.Station(uv: true, platformAxes: new uint[] { 5 });
            d.固化启用HR.Value = true;
            d.D固化时间.Value = 60;
            Rig.Load(d, 0, 0);
            Rig.Scan();
            // The loaded panel is marked 上料, the state in which the lamp must hold off.
            Rig.Platforms[0].Panel[0].PanelState = UnitObject_Base.PanelState.上料;
            // A wipe that waits for the door holds the dispense run at its panel choice.
            SoftPLC.DoorClose[0] = false;
            d.擦胶运行 = d.点胶运行 = true;
            // The cure request is taken (UV_ON), but the lamp stays off even after 100 ms of wall
            // time while the panel is still 上料.
            Rig.Press(d.UVX[0]);
            Rig.Scan();
            Thread.Sleep(100);
            Rig.Scan();
            Assert.True(d.UV_ON[0]);
            Assert.False(d.UVY[0].Value);

            // Once the panel is OK, the lamp lights within two scans and then goes out after the
            // cure time of 60, which also clears UV_ON.
            Rig.Platforms[0].Panel[0].PanelState = UnitObject_Base.PanelState.OK;
            Rig.Scan();
            Rig.Scan();
            Assert.True(d.UVY[0].Value);
            Assert.True(Rig.Until(() => !d.UVY[0].Value));
            Assert.False(d.UV_ON[0]);
        }

        [Fact]
        public void Manual_moves_reach_their_points_and_light_their_lamps()
        {
            var d = Rig.Station();
            // The pick point 200 with offset 1 is why the pick move ends at Y 201.
            d.L取料位置[0].Value = 200;
            d.L取料位置Offset[0].Value = 1;
            d.L擦胶X.Value = 500;
            d.L擦胶Z.Value = 7;
            d.LZ点胶位置.Value = 8;

            Rig.Press(d.基准X[0][0]);
            Assert.True(Rig.Until(() => d.基准Y[0][0].Value));
            // X and Y go to reference A (100, 50). The expected Z of 25 matches camera height 20
            // plus reference Z 5.
            Assert.Equal(new[] { 100.0, 50, 25 }, XYZ(d));

            Rig.Press(d.擦胶位置X);
            Assert.True(Rig.Until(() => d.擦胶位置Y.Value));
            // The wipe move sets X and Z only, so Y stays at 50 from the reference move.
            Assert.Equal(new[] { 500.0, 50, 7 }, XYZ(d));
            // Z goes down to its dispense height only over a platform.
            Rig.Press(d.Z轴点胶X);
            // Five scans at the wipe point leave Z at the wipe height of 7.
            Rig.Until(() => false, 5);
            Assert.Equal(7, d.AxisZ.Position);
            Rig.Press(d.基准X[0][0]);
            Assert.True(Rig.Until(() => d.基准Y[0][0].Value));
            Rig.Press(d.Z轴点胶X);
            Assert.True(Rig.Until(() => d.Z轴点胶Y.Value));
            // Over reference A the dispense height of 8 is reached, and the wait button brings Z
            // back to 0.
            Assert.Equal(8, d.AxisZ.Position);
            Rig.Press(d.Z轴等待X);
            Assert.True(Rig.Until(() => d.AxisZ.Position == 0 && d.Z轴等待Y.Value));

            Rig.Press(d.取料位置X[0]);
            Assert.True(Rig.Until(() => d.取料位置Y[0].Value));
            Assert.Equal(201, d.AxisY.Position);

            // Path-type Go adds the selected move offset; camera-type Go does not.
            d.L基准相对X[0].Value = 0.5;
            d.Go_Type = DispensingEx.DJ_Type.直线;
            d.Go_MoveOffsetSelect = 1;
            d.Go_X = 10;
            d.Go_Y = 2;
            d.Go = true;
            // The path Go reaches X 100 + 10 + 0.5 = 110.5, Y 50 + 2 = 52, and Z 13, which matches
            // dispense height 8 plus reference Z 5.
            Assert.True(Rig.Until(() => d.AxisX.Position == 110.5 && d.AxisY.Position == 52 && d.AxisZ.Position == 13));
            d.Go = false;
            // Go is seen low for one scan before it is set again for the camera-type Go.
            Rig.Scan();
            d.Go_Type = DispensingEx.DJ_Type.定位拍照;
            d.Go = true;
            // Without the offset, X is 100 + 10 = 110. Z of 25 matches the camera height 20 plus
            // reference Z 5, as in the reference move.
            Assert.True(Rig.Until(() => d.AxisX.Position == 110 && d.AxisZ.Position == 25));
        }

        [Fact]
        public void Reaching_platform_B_on_a_double_Y_switches_the_station_and_Go_to_it()
        {
            var d = Rig.Station(doubleY: true);
            Rig.Press(d.基准X[1][0]);
            Assert.True(Rig.Until(() => d.基准Y[1][0].Value));
            // AxisY_Num switches to platform B one scan after the move is confirmed.
            Rig.Scan();
            Assert.Equal(1, d.AxisY_Num);
            // Reference B is X 400, Y 60; its Z is left at 0, so Z matches the camera height of
            // 20.
            Assert.Equal(new[] { 400.0, 60, 20 }, XYZ(d));
            // Go then moves the Y axis of platform B.
            d.Go_Y = 5;
            d.Go = true;
            // Go_Y of 5 is added to platform B's reference Y of 60.
            Assert.True(Rig.Until(() => d.AxisYx[1].Position == 65));
        }

        [Fact]
        public void Reference_B_selects_panel_B_and_the_cure_button_toggles_the_platform_axis()
        {
            var d = Rig.Station(doublePanel: true, uv: true, platformAxes: new uint[] { 5 });
            var platformAxis = YK_Controler.Card.Axis[5];
            d.L固化位置[0].Value = 30;
            Rig.Press(d.基准X[0][1]);
            Assert.True(Rig.Until(() => d.基准Y[0][1].Value));
            Assert.Equal(1, d.PanleAB);
            // The panel B reference sets PanleAB to 1 and moves X to 120.
            Assert.Equal(120, d.AxisX.Position);

            Rig.Press(d.固化位置X[0]);
            Assert.True(Rig.Until(() => d.固化位置Y[0].Value));
            // Each cure press toggles card axis 5 between the cure point 30 and 0, and the lamp
            // follows it.
            Assert.Equal(30, platformAxis.Position);
            Rig.Press(d.固化位置X[0]);
            Assert.True(Rig.Until(() => platformAxis.Position == 0));
            Assert.False(d.固化位置Y[0].Value);

            // Not while a loader stands in the platform area.
            d.InitInterlock(new UnitObject(1, 1), null, YK_Controler.Card.Axis[4], null, 0, 0);
            Rig.Press(d.固化位置X[0]);
            Rig.Until(() => false, 5);
            Assert.Equal(0, platformAxis.Position);
        }

        [Fact]
        public void Manual_moves_wait_for_a_closed_door_and_a_clear_load_area()
        {
            var d = Rig.Station();
            SoftPLC.DoorClose[0] = false;
            Rig.Press(d.基准X[0][0]);
            Rig.Until(() => false, 5);
            // With the door open the reference move does not start within five scans.
            Assert.Equal(0, d.AxisX.Position);

            SoftPLC.DoorClose[0] = true;
            var loader = new UnitObject(1, 1);
            // The loader is bound through InitInterlock, and the move is still held until its
            // cylinder is driven by Ex_S below.
            d.InitInterlock(loader, null, YK_Controler.Card.Axis[5], null, 0, 0);
            Rig.Scan();
            Rig.Press(d.基准X[0][0]);
            Rig.Until(() => false, 5);
            Assert.Equal(0, d.AxisX.Position);

            loader.Cylinder[0].Ex_S(false, false, false, true, 0, 0, true);
            Rig.Press(d.基准X[0][0]);
            Assert.True(Rig.Until(() => d.基准Y[0][0].Value));
        }

        [Fact]
        public void Cylinder_follows_its_button_confirms_on_its_sensor_and_drops_on_emergency()
        {
            var d = Rig.Station();
            var cylinder = new Cylinder();
            // The overload of InitCJ that takes a Cylinder, so the cylinder's On and Valve can be
            // checked.
            d.InitCJ(31.0, 0.06, 0.03, 0.04, cylinder);
            Rig.Press(d.擦胶气缸X);
            Assert.True(d.擦胶气缸Y.Value);
            d.擦胶气缸Sensor.Value = true;
            // The cylinder reports On only after its sensor bit is set.
            Assert.True(Rig.Until(() => cylinder.On));
            Simulator.Emergency = true;
            // The emergency drops both the lamp and the cylinder's valve.
            Assert.True(Rig.Until(() => !d.擦胶气缸Y.Value));
            Assert.False(cylinder.Valve);
        }

        [Fact]
        public void Vacuum_button_holds_the_panel_blows_off_on_release_and_dry_run_counts_as_sensed()
        {
            var d = Rig.Station();
            var panel = Rig.Platforms[0].Panel[0];
            Rig.Press(d.平台真空X[0][0]);
            // Vacuum on lights the lamp and the output together and marks the panel OK.
            Assert.True(d.平台真空Y[0][0].Value && d.平台真空Y_Out[0][0].Value);
            Assert.Equal(UnitObject_Base.PanelState.OK, panel.PanelState);
            d.平台真空Sensor[0][0].Value = true;
            Assert.True(Rig.Until(() => panel.Vacuum.On));

            Rig.Press(d.平台真空X[0][0]);
            Assert.False(d.平台真空Y_Out[0][0].Value);
            // Release turns the suction output off, starts the blow-off and clears the panel state
            // to None; the blow-off ends one scan after the sensor clears.
            Assert.True(d.平台真空破坏Y[0].Value);
            Assert.Equal(UnitObject_Base.PanelState.None, panel.PanelState);
            d.平台真空Sensor[0][0].Value = false;
            Rig.Scan();
            Assert.False(d.平台真空破坏Y[0].Value);

            SoftPLC.空跑模式.Value = true;
            Rig.Press(d.平台真空X[0][0]);
            // In dry-run mode the vacuum counts as on while the suction output stays off.
            Assert.True(Rig.Until(() => panel.Vacuum.On));
            Assert.False(d.平台真空Y_Out[0][0].Value);
        }

        /// <summary>
        /// Expected final X and Z after each valve type's wipe, from wipe point X 300 and Z 7.
        /// Spray makes no wipe, so its axes stay at 0.
        /// </summary>
        [Theory]
        [InlineData(YK_Controler.ValveType.Needle, 300.0, 0.0)]
        [InlineData(YK_Controler.ValveType.Jet1, 298.0, 0.0)]
        [InlineData(YK_Controler.ValveType.Jet2, 300.0, 7.0)]
        [InlineData(YK_Controler.ValveType.Spray, 0.0, 0.0)]
        public void Wipe_button_runs_the_wipe_of_the_valve_type(YK_Controler.ValveType valve, double x, double z)
        {
            var d = Rig.Station(valve: valve);
            d.L擦胶X.Value = 300;
            d.L擦胶Z.Value = 7;
            d.D擦胶距离.Value = 4;
            d.D擦胶次数.Value = 2;
            Rig.Press(d.擦胶X);
            // Spray has no wipe: its request ends at once.
            Assert.Equal(valve != YK_Controler.ValveType.Spray, d.擦胶运行);
            if (valve == YK_Controler.ValveType.Needle)
            {
                // The needle wipe holds at the wipe point until the wipe button is pressed again.
                Assert.True(Rig.Until(() => d.擦胶流程[3]));
                Rig.Press(d.擦胶X);
            }
            Assert.True(Rig.Until(() => !d.擦胶运行));
            Assert.Equal(new[] { x, z }, new[] { d.AxisX.Position, d.AxisZ.Position });
            // A finished wipe leaves DotBusy cleared.
            Assert.False(SoftPLC.DotBusy);
            if (valve == YK_Controler.ValveType.Spray)
            {
                // A calibration asks for a wipe first, and runs to its end.
                Rig.Press(d.校准X[0]);
                Assert.True(Rig.Until(() => !d.校准运行[0]));
                // The calibration ends with the axes at reference A (100, 50, 5).
                Assert.Equal(new[] { 100.0, 50, 5 }, new[] { d.AxisX.Position, d.AxisY.Position, d.AxisZ.Position });
            }
        }
    }
}
