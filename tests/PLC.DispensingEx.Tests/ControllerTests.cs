/*
 * Tests drive a DispensingXYZ built as group 1 on card axes 0, 1 and 2, and the controller's
 * Dot_Run point move, against a card and PLC memory that Rig.Reset clears before each test. Queued
 * moves are pushed along by calling CheckBufferOK or by PLC scans, so each test decides exactly
 * how far the motion advances. The constructor must run its steps in order: reset, build and init
 * the group, then scan once, so every test starts from an empty buffer with current axis state.
 */
using System;
using PLC.Data.Main.BaseStructure;
using PLC.YKM;
using YKCat2;
using Xunit;
using SoftPLC = PLC.Data.PLC;

namespace PLC.DispensingEx.Tests
{
    /// <summary>DispensingXYZ on a group of the card, and the controller layer's point moves.</summary>
    public class ControllerTests
    {
        /// <summary>
        /// Rebuilt for every test, because xUnit creates a new instance of the class for each test
        /// method.
        /// </summary>
        private readonly DispensingXYZ xyz;

        public ControllerTests()
        {
            Rig.Reset();
            var axis = YK_Controler.Card.Axis;
            xyz = new DispensingXYZ(1, axis[0], axis[1], axis[2]);
            xyz.ToGroup().InitGroup();
            // The refusal test needs a scan after each axis flag change before Conti_Line sees it,
            // so this scan brings the fresh axis state in.
            SoftPLC.Scan();
        }

        private static XYZPosition At(double x, double y, double z) => new XYZPosition { X = x, Y = y, Z = z };

        /// <summary>
        /// Each CheckBufferOK call is one poll, and the tests count how many moves happen between
        /// polls.
        /// </summary>
        private void Poll(int times) { for (int i = 0; i < times; i++) xyz.CheckBufferOK(); }

        [Fact]
        public void A_queued_path_runs_to_done_with_its_output_and_last_mark()
        {
            var valve = YK_Controler.Card.ControlerY[6];
            valve.Y_EX = true;
            xyz.Path_Param();
            xyz.Conti_Line(At(10, 20, 3), 50, 10, 1);
            xyz.BufDelay(0, 9);
            xyz.BufDelay(2.5, 2);
            xyz.Output_Out(valve, true, 0.5, CmpareMode.CompletedDistAlternate, mark: 3);
            xyz.Conti_Line(At(30, 40, 5), 50, 0, 4);
            xyz.GetState();
            // Five calls are queued but only four buffer slots are taken, so the zero-time
            // BufDelay uses none.
            Assert.Equal(Simulator.BufferSize - 4, xyz.GetFreeBuffer());
            Assert.True(xyz.Busy);

            xyz.Execute();
            int polls = 0;
            while (!xyz.CheckBufferOK()) Assert.True(++polls < 10);
            SoftPLC.Scan();
            Assert.Equal(3, polls);
            Assert.False(xyz.Busy);
            // The mark of the last Conti_Line is 4, and the final position is that line's target
            // (30, 40, 5).
            Assert.Equal(4u, xyz.GetCurMark());
            Assert.True(Simulator.Outputs[6]);
            Assert.Equal(new[] { 30.0, 40, 5 }, new[] { xyz.AxisX.Position, xyz.AxisY.Position, xyz.AxisZ.Position });
        }

        [Fact]
        public void Conti_Line_refuses_before_queueing_and_an_axis_outside_the_group_raises_the_card_error()
        {
            // Each refusal case below changes one condition and restores it before the next, so
            // only one reason applies at a time.
            void Line(double vel = 50) => xyz.Conti_Line(At(1, 1, 1), vel, 0, 1);
            SoftPLC.PLCRun = false;
            Assert.Throws<ArgumentException>(() => Line());
            SoftPLC.PLCRun = true;
            Simulator.Axes[1].PowerOn = false;
            SoftPLC.Scan();
            Assert.Throws<ArgumentException>(() => Line());
            Simulator.Axes[1].PowerOn = true;
            Simulator.Axes[2].Homed = false;
            SoftPLC.Scan();
            Assert.Throws<ArgumentException>(() => Line());
            Simulator.Axes[2].Homed = true;
            SoftPLC.Scan();
            Assert.Throws<ArgumentException>(() => Line(0));
            xyz.GetState();
            // The free buffer is still full, which shows that none of the refused calls queued
            // anything.
            Assert.Equal(Simulator.BufferSize, xyz.GetFreeBuffer());

            // Axis 4 is not one of the group's axes 0, 1 and 2, so the card call fails with its
            // function name in the message and leaves a group warning.
            xyz.AxisZ = YK_Controler.Card.Axis[4];
            var e = Assert.Throws<InvalidOperationException>(() => Line());
            Assert.Contains("YKM_MoveLinearAbsoluteEx", e.Message);
            xyz.GetState();
            Assert.NotEqual(0u, xyz.GroupStatus.WarnID);
        }

        [Fact]
        public void A_running_group_pauses_resumes_and_stops()
        {
            // Four lines with marks 1 to 4, each to (m, m, m).
            for (uint m = 1; m <= 4; m++) xyz.Conti_Line(At(m, m, m), 50, 0, m);
            xyz.Execute();
            // Pause, resume and stop each read the status first, which runs one segment.
            xyz.Pause();
            // While paused, three polls add nothing beyond the one segment run by Pause's status
            // read, so the mark stays at 1.
            Poll(3);
            Assert.Equal(1u, xyz.GetCurMark());
            xyz.Resume();
            Poll(1);
            Assert.Equal(2u, xyz.GetCurMark());
            // Clearing Busy stops the group; its status read runs segment 3, later polls run
            // nothing more, and axis 0 stays at that segment's target of 3.
            xyz.Busy = false;
            Poll(3);
            Assert.Equal(3u, xyz.GetCurMark());
            Assert.False(xyz.Busy);
            Assert.Equal(3, Simulator.Axes[0].Position);
        }

        [Fact]
        public void Dot_Run_lifts_Z_first_then_moves_X_and_Y_then_lowers_Z()
        {
            var axis = YK_Controler.Card.Axis;
            // Z starts raised at 10, and dot point 1 is (5, 6, 3).
            Simulator.Axes[2].Position = 10;
            axis[0].DotPosition[1] = 5;
            axis[1].DotPosition[1] = 6;
            axis[2].DotPosition[1] = 3;
            var seen = new System.Collections.Generic.List<string>();
            // The pass at scan -1 records nothing and passes false as the seventh argument; the
            // eighth argument is true only at scan 0. The expected trace shows each stage (Z to 0,
            // then X and Y to 5 and 6, then Z to 3) appearing two scans after the one before.
            for (int scan = -1; scan < 8; scan++)
            {
                SoftPLC.Scan();
                if (scan >= 0) seen.Add($"{axis[0].Position},{axis[1].Position},{axis[2].Position}");
                YK_Controler.Dot_Run(axis[0], axis[1], axis[2], 0, true, 1, scan >= 0, scan == 0);
            }
            Assert.Equal(new[] { "0,0,10", "0,0,0", "0,0,0", "5,6,0", "5,6,0", "5,6,3", "5,6,3", "5,6,3" }, seen);
        }
    }
}
