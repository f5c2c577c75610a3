using System;
using System.Collections.Generic;
using PLC.Data.Main.BaseStructure;
using PLC.YKM.YK_Driver;
using YKCat2;

namespace PLC.YKM
{
    /// <summary>The controller layer: point moves of the card's axes, its outputs and its groups.</summary>
    public static unsafe class YK_Controler
    {
        public enum ValveType { Jet1, Jet2, Needle, LongNeedle, Spray }

        public static YK_Card Card;

        /// <summary>The stations' shared slots, one per group.</summary>
        public static class DisBase
        {
            /// <summary>On the pinned object heap, so pointers into a slot stay valid.</summary>
            public static readonly GroupBase[] Bit_Base = GC.AllocateArray<GroupBase>(16, pinned: true);
        }

        public static readonly Group[] Groups = new Group[DisBase.Bit_Base.Length];

        /// <summary>
        /// The card's part of a scan: the emergency timer, every output not driven by the card
        /// itself written from its Y image, and the status of axes, outputs and groups read back.
        /// </summary>
        public static void Refresh()
        {
            runIndex = 0;
            if (Card == null) return;
            uint emg = 0;
            Data.PLC.ErrProcess("YKM_GetEmergency", ProCon.YKM_GetEmergency(ref emg));
            Card.EmgTime.Tim(emg == 0, 100);
            foreach (var axis in Card.Axis) axis.Update();
            foreach (var y in Card.ControlerY)
            {
                if (!y.Y_EX)
                    Data.PLC.ErrProcess("YKM_SetDigitalOutput", ProCon.YKM_SetDigitalOutput((uint)y.ActualAddr.CH, (uint)y.ActualAddr.No, Data.PLC.Y[y.Addr.Addr] ? 1u : 0u));
                uint value = 0;
                Data.PLC.ErrProcess("YKM_GetDigitalOutput", ProCon.YKM_GetDigitalOutput((uint)y.ActualAddr.CH, (uint)y.ActualAddr.No, ref value));
                y.Out = value != 0;
            }
            for (uint i = 0; i < Groups.Length; i++)
                if (Groups[i] != null)
                    Data.PLC.ErrProcess("YKM_GetGroupStatus", ProCon.YKM_GetGroupStatus(i, ref DisBase.Bit_Base[i].GroupStatus));
        }

        /// <summary>Absolute move to DotPosition[n] at DotMaxVel[n], or at the axis's own speed when that is 0.</summary>
        public static void DotMove(YK_Axis axis, int n)
        {
            axis.MoveTo(axis.DotPosition[n], axis.DotMaxVel[n] > 0 ? axis.DotMaxVel[n] : axis.Vel);
        }

        public static void DotMove(YK_Axis a, YK_Axis b, int n)
        {
            DotMove(a, n);
            DotMove(b, n);
        }

        #region 点位运行
        // Each Dot_Run / Dot_PRun call site keeps its step, told apart by call order within the scan.
        private static readonly List<int> runStep = new List<int>();
        private static int runIndex;

        private static int Step(bool EN, bool start)
        {
            if (runIndex == runStep.Count) runStep.Add(0);
            int i = runIndex++;
            bool edge = Data.PLC.DF(start);
            if (!EN) runStep[i] = 0;
            else if (edge && runStep[i] == 0) runStep[i] = 1;
            return i;
        }

        private static void Run(YK_Axis[] axes, YK_Axis z, int zSafe, bool zDown, int n, bool EN, bool start)
        {
            int i = Step(EN, start);
            switch (runStep[i])
            {
                case 1:
                    DotMove(z, zSafe);
                    if (z.DotFlag(zSafe)) runStep[i] = 2;
                    break;
                case 2:
                    bool there = true;
                    foreach (var axis in axes)
                    {
                        DotMove(axis, n);
                        there &= axis.DotFlag(n);
                    }
                    if (there) runStep[i] = zDown ? 3 : 0;
                    break;
                case 3:
                    DotMove(z, n);
                    if (z.DotFlag(n)) runStep[i] = 0;
                    break;
            }
        }

        /// <summary>
        /// On a rising edge of start with EN: Z to its point zSafe, then X and Y to point n, then Z
        /// to point n when zDown. EN false stops it.
        /// </summary>
        public static void Dot_Run(YK_Axis x, YK_Axis y, YK_Axis z, int zSafe, bool zDown, int n, bool EN, bool start)
        {
            Run(new[] { x, y }, z, zSafe, zDown, n, EN, start);
        }

        public static void Dot_Run(YK_Axis x, YK_Axis z, int zSafe, bool zDown, int n, bool EN, bool start)
        {
            Run(new[] { x }, z, zSafe, zDown, n, EN, start);
        }

        /// <summary>On a rising edge of start with EN, the axis goes to point n; EN false stops it.</summary>
        public static void Dot_PRun(YK_Axis axis, int n, bool EN, bool start, bool last)
        {
            int i = Step(EN, start);
            if (runStep[i] != 1) return;
            DotMove(axis, n);
            if (axis.DotFlag(n)) runStep[i] = 0;
        }
        #endregion
    }

    /// <summary>One station's slot: everything a station keeps in the controller's shared memory.</summary>
    public unsafe struct GroupBase
    {
        public int AddrWX, AddrHR, AddrDT, AddrWS;
        public bool IsDoubleY, IsDoublePanle, IsPlatformCylinder, IsUV, IsFOF, IsCJPause, IsUVCylinder, IsCJCylinder, IsDot;
        public YK_Controler.ValveType ValveType;
        public int ValveYNo;
        public double PlatformWidth;
        public int Mode;
        public bool IsAlive, Busy, RunEn, ValveEN, OnlyVision, VisionMan;
        public bool VisionSimulation, AoiSimulation, UpDate, ArcReverse, Go;
        public byte UseNum, SubNo;
        public YKM_GroupStatus GroupStatus;
        public int AxisY_Num, AxisCamY_Num, ProgramNum, UnitNum, CameraNum, ALM_Code, Go_MoveOffsetSelect, GoType;
        public double WaitPos_Z, CamPos_Z, DisPos_Z;
        public double GoX, GoY, GoZ, GoA, GoB, GoC;
        public fixed double GroupPosition[16];
        public fixed double VacuumAddrX[2];
        public fixed int VacuumYNo[2];
        public fixed double VacuumDestroyAddrY[2];
        public fixed double LiftingSensor1AddrX[2];
        public fixed double LiftingSensor2AddrX[2];
        public fixed double LiftingAddrY[2];
        public fixed double UV_AddrY[2];
        public fixed double UVLiftingSensor1AddrX[2];
        public fixed double UVLiftingSensor2AddrX[2];
        public fixed double UVLiftingAddrY[2];
        public double CjMotorAddrY, CjJettingAddrY, CjCylinderSensorAAddrX, CjCylinderAddrY;
        public CCDPosition CCD_Pos;
        public XYZPosition OriginPos, StartPos;
    }
}
