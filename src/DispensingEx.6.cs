/*
 * Defines the numeric addresses and codes of the dispensing station, plus an interlock helper over
 * the shared PLC word array. DT_Addr, HR_Addr and X_Addr give offsets into data areas. TableMode,
 * DJ_ALM and DJ_Type give codes whose integer values follow declaration order. InterlockArcClass
 * turns a transport base channel and a dispensing base channel into indices in PLC.Data.PLC.LW,
 * and reads or writes single bits or whole panel-state words there. Each setter writes only when
 * the stored value differs.
 */
namespace PLC.DispensingEx
{
    #region
    using PLC.Data.Main.BaseStructure;
    using System;
    #endregion

    public partial class DispensingEx
    {
        /// <summary>
        /// Offsets step by two and leave gaps, for example at 28, at 36 to 38, at 44, and between
        /// 102 and 180. Any new entry must avoid offsets already taken.
        /// </summary>
        public enum DT_Addr
        {
            L基准AX = 0,
            L基准AY = 2,
            L基准AZ = 4,
            L针头尺寸 = 6,
            L针头抬升 = 8,

            L基准BX = 10,
            L基准BY = 12,
            L基准BZ = 14,
            L间距 = 16,
            D拍照延时 = 18,

            L基准A相对X = 20,
            L基准A相对Y = 22,
            L基准A相对Z = 24,
            U间隔 = 26,

            L基准B相对X = 30,
            L基准B相对Y = 32,
            L基准B相对Z = 34,

            LZ等待位置 = 40,
            LZ点胶位置 = 42,
            D点胶压力 = 46,
            D灌胶压力 = 48,
            D固化时间 = 50,

            L擦胶X = 52,
            L擦胶Z = 54,
            L排胶X = 56,
            L排胶Z = 58,
            D擦胶次数 = 60,
            D擦胶距离 = 62,
            D擦胶间隔 = 64,
            D卷带计数 = 66,
            D卷带距离 = 68,
            D提醒距离 = 70,

            D排胶时间 = 72,
            D校准吐胶 = 74,            
            D喷液时间 = 76,
            D喷液间隔 = 78,            
            L取料位置A = 80,
            L放料位置A = 82,
            L固化位置A = 84,
            L取料位置A_Offset = 86,
            L放料位置A_Offset = 88,
            L固化位置A_Offset = 90,
            /// <summary>
            /// The B-side positions repeat the A-side layout twelve higher, so 取料位置B at 92 pairs
            /// with 取料位置A at 80.
            /// </summary>
            L取料位置B = 92,
            L放料位置B = 94,
            L固化位置B = 96,
            L取料位置B_Offset = 98,
            L放料位置B_Offset = 100,
            L固化位置B_Offset = 102,
            //Show
            L无尘布Show = 180,
            L点胶压力Show = 182,
            D点胶计数Show = 184,
            D点胶计时Show = 186,
            D平台计时Show = 188,
            D计时合计Show = 190,
            LZ相机位置 = 192,
        }
        public enum HR_Addr
        {
            单元A启用 = 0,
            单元B启用 = 1,
            出胶有效 = 2,
            固化启用 = 3,
            FOF启用 = 4,

        }
        public enum TableMode
        {
            XY,
            XYZ,
            XYZC_Needle,
            XYZC_Platform,
            XXZ,
            XYZAC,
            XYZABC,
        }
        /// <summary>
        /// 正常 is 0, so a default DJ_ALM reads as 正常; the other eight codes take 1 to 8 in order.
        /// </summary>
        public enum DJ_ALM { 正常, 角度偏差超范围, 检测点距离超范围, 两个检测点重合, 检测失败, 测高失败, 指令执行错误, 外部程序失败, 无权限 }
        /// <summary>
        /// The thirteen members take 0 to 12 in declaration order, so inserting or reordering one
        /// changes the number of every later member.
        /// </summary>
        public enum DJ_Type : int
        {
            Move, 移动, 起始点, 直线, 多段线, 组合直线, 点涂, 三点圆弧, 圆心圆弧, 曲线, 定位拍照, 视觉检测, 阵列,
        }
        /// <summary>
        /// The station's move offsets, one X, Y and Z per offset; offset 1 is the camera-to-needle
        /// offset that CenPos fills.
        /// </summary>
        public struct MoveOffsetPosition
        {
            public double[] X, Y, Z;
            /// <summary>
            /// Allocates three zero-filled arrays of Count elements; a default-constructed struct
            /// leaves X, Y and Z null instead.
            /// </summary>
            public MoveOffsetPosition(DispensingEx Dis, int Count)
            {
                X = new double[Count];
                Y = new double[Count];
                Z = new double[Count];
            }
        }
        public struct AltimetryStatic
        {
            public bool IsEn;
            public double Value;
        }
        /// <summary>
        /// Indices run from 0 to 35 with no gaps, and the A group (16 to 23) and the B group (24 to
        /// 31) list the same items in the same order.
        /// </summary>
        public enum X_Addr
        {
            Z轴等待 = 0,
            Z轴点胶 = 1,
            基准A1 = 2,
            基准A2 = 3,
            基准B1 = 4,
            基准B2 = 5,
            检测1 = 6,
            检测2 = 7,
            擦胶气缸 = 8,
            擦胶电机 = 9,
            擦胶位置 = 10,
            排胶位置 = 11,
            喷液 = 12,
            擦胶 = 13,
            胶阀 = 14,
            路径测试 = 15,            
            固化A升降 = 16,
            固化A位置 = 17,
            UVA = 18,
            取料A位置 = 19,
            放料A位置 = 20,
            平台A升降 = 21,
            平台A真空1 = 22,
            平台A真空2 = 23,
            固化B升降 = 24,
            固化B位置 = 25,
            UVB = 26,
            取料B位置 = 27,
            放料B位置 = 28,
            平台B升降 = 29,
            平台B真空1 = 30,
            平台B真空2 = 31,
            FOF检测1 = 32,
            FOF检测2 = 33,
            校准A = 34,
            校准B = 35,
        }
    }
    public class InterlockArcClass
    {
        public enum Transport_BType
        {
            InVacuum1 = 0,
            InVacuum2 = 1,
            InSafety = 2,
            OutVacuum = 3,
            OutSafety = 4,
        }
        public enum Dis_BType
        {
            Vacuum1  = 0,
            Vacuum2 = 1,
            Safety = 2,
            Enable = 3,
            InAllow = 4,
            OutAllow = 5,
            Alm = 6,
        }
        public enum DisNo
        {
            A, B, C, D,
        }
        /// <summary>
        /// Bit Type of word TransportCH + No; with TransportCH 100, OutVacuum (3) of unit D (3) is
        /// bit 3 of word 103.
        /// </summary>
        public bool this[Transport_BType Type, DisNo No]
        {
            get { return PLC.Data.PLC.LW[TransportCH + (int)No][(int)Type]; }
            set
            {
                if (PLC.Data.PLC.LW[TransportCH + (int)No][(int)Type] != value)
                    PLC.Data.PLC.LW[TransportCH + (int)No][(int)Type] = value;
            }
        }
        /// <summary>
        /// Panel states start five words past TransportCH, so with TransportCH 100 panel 0 is word
        /// 105. The word's U value is cast to PanelState and stored back as a ushort.
        /// </summary>
        public UnitObject_Base.PanelState this[int PanelNo]
        {
            get { return (UnitObject_Base.PanelState)PLC.Data.PLC.LW[TransportCH + 5 + PanelNo].U; }
            set
            {
                if (PLC.Data.PLC.LW[TransportCH + 5 + PanelNo].U != (int)value)
                    PLC.Data.PLC.LW[TransportCH + 5 + PanelNo].U = (ushort)value;
            }
        }
        /// <summary>
        /// Each unit's block is 1000 words further on: with DisCH 2000, Safety (2) of unit B (1) is
        /// bit 2 of word 3000.
        /// </summary>
        public bool this[Dis_BType Type, DisNo No]
        {
            get { return PLC.Data.PLC.LW[DisCH + (int)No * 1000][(int)Type]; }
            set
            {
                if (PLC.Data.PLC.LW[DisCH + (int)No * 1000][(int)Type] != value)
                    PLC.Data.PLC.LW[DisCH + (int)No * 1000][(int)Type] = value;
            }
        }
        /// <summary>
        /// Panel states follow the unit's bit word, so with DisCH 2000, panel 0 of unit B is word
        /// 3001.
        /// </summary>
        public UnitObject_Base.PanelState this[DisNo No, int PanelNo]
        {
            get { return (UnitObject_Base.PanelState)PLC.Data.PLC.LW[DisCH + PanelNo + 1 + (int)No * 1000].U; }
            set
            {
                if (PLC.Data.PLC.LW[DisCH + PanelNo + 1 + (int)No * 1000].U != (int)value)
                    PLC.Data.PLC.LW[DisCH + PanelNo + 1 + (int)No * 1000].U = (ushort)value;
            }
        }
        public readonly int TransportCH;
        public readonly int DisCH;
        public InterlockArcClass(int TransportCH, int DisCH)
        {
            this.TransportCH = TransportCH;
            this.DisCH = DisCH;
        }
    }
}
