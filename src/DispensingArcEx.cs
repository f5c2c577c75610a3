/*
 * Runs one dispensing unit as a repeated scan: each Work call reads the unit's Data.PLC inputs,
 * handles manual moves, the valve, the wipe motor, the wipe cylinder and the platform vacuum, then
 * steps the platform sequence (PT_S) and the automatic dispensing sequence (DJ_S). Much of the
 * run-time state lives in YK_Controler.DisBase.Bit_Base[GroupIndex], which the properties wrap,
 * and in Data.PLC address spaces that Init, InitPlatform and InitCJ bind to BoolClass and
 * DoubleClass fields. Each sequence moves through numbered step bits of a Mem_Base16 flow. An
 * operation starts when a flag such as 点胶运行, 擦胶运行 or 校准运行 is set, and the matching routine clears
 * that flag when it finishes. Init, InitPlatform, one InitCJ overload and OppositeDis must be in
 * place before Work runs. Every routine that uses Data.PLC.T slots takes them from
 * Data.PLC.InternalTimAddr and advances it, so the call order inside Work decides which slots each
 * routine gets.
 */
using System;
using System.Collections.Generic;
using PLC.YKM;
using YK = PLC.YKM;

namespace PLC.DispensingEx
{
    public unsafe partial class DispensingArcEx
    {
        /// <summary>
        /// The constructor reads Dis.Count to derive GroupIndex, so the order in which units enter
        /// this list sets their group numbers.
        /// </summary>
        public static List<DispensingArcEx> Dis = new List<DispensingArcEx>();//全局点胶
        /// <summary>
        /// Index into YK_Controler.DisBase.Bit_Base that every wrapper property and every Init
        /// method reads and writes; it is set once, in the constructor.
        /// </summary>
        public uint GroupIndex;//轴组号
        /// <summary>
        /// 输送互锁号
        /// </summary>
        public InterlockArcClass InterlockLink;
        /// <summary>
        /// 机构点
        /// </summary>
        public InterlockArcClass.DisNo DisNo;
        /// <summary>
        /// 忽略互锁
        /// </summary>
        public Data.Main.BaseStructure.BoolClass InterlockLinkUnLock;
        /// <summary>
        /// Offset added to Dis.Count when numbering groups: with StartNum 2 and one unit already in
        /// Dis, a new unit gets GroupIndex 3.
        /// </summary>
        public static int StartNum;
        /// <summary>
        /// Init adds each value divided by 100 to AddrWX, so the value lands in the fractional part
        /// of the WX/WY address; with AddrWX 10, 擦胶位置 (5) maps to 10.05.
        /// </summary>
        public enum X_Addr : int//起始地址XW
        {
            Z轴等待 = 0,
            基准 = 1,
            Go = 2,
            擦胶气缸 = 3,
            擦胶电机 = 4,
            擦胶位置 = 5,
            排胶位置 = 6,
            喷液 = 7,
            擦胶 = 8,
            胶阀 = 9,
            路径测试 = 10,
            取料位置 = 11,
            放料位置 = 12,
            平台真空 = 13,
            校准 = 14,
            圆心校准 = 15,
            强制输出 = 16,
            等待位置 = 17,
        }
        /// <summary>
        /// Same scheme over AddrHR on WHRBase: with AddrHR 20, 自动排胶 (6) maps to 20.06.
        /// </summary>
        public enum HR_Addr : int//起始地址HR
        {
            单元启用 = 0,//>单元启用
            出胶有效 = 1,//>出胶有效
            胶筒加热 = 2,
            备筒加热 = 3,
            同轴光源 = 4,
            背光光源 = 5,
            自动排胶 = 6,//>自动排胶
        }
        /// <summary>
        /// Offsets added to AddrDT in Init. Fields mapped as AD32 sit two apart, so AddrDT 4000
        /// puts L基准X at 4000 and L基准Y at 4002.
        /// </summary>
        public enum DT_Addr : int//起始地址4000为：点胶OP_84N0001
        {
            L基准X = 0,//>基准X
            L基准Y = 2,//>基准Y
            L基准Z = 4,//>基准Z
            U胶剩余时间 = 6,//>胶剩余时间
            U胶预热时间 = 7,//>胶预热时间
            U间隔 = 8,//>间隔
            L基准相对X = 10,//>基准>相对X
            L基准相对Y = 12,//>基准>相对Y
            L基准相对Z = 14,//>基准>相对Z
            L轴线偏移X = 16,//>轴线偏移X
            L轴线偏移Z = 18,//>轴线偏移Z
            L校准位置X = 20,//>校准位置X
            L校准位置Y = 22,//>校准位置Y
            L校准位置Z = 24,//>校准位置Z
            L基准相对X1 = 30,//>基准>相对X1
            L基准相对Y1 = 32,//>基准>相对Y1
            L基准相对Z1 = 34,//>基准>相对Z1
            D点胶压力 = 48,//>点胶压力
            D自动增压间隔时间 = 50,//>自动增压间隔时间
            D自动增压最大压力 = 52,//>自动增压最大压力
            D自动增压压力 = 54,//>自动增压压力
            L擦胶X = 100,//>擦胶X
            L擦胶Z = 102,//>擦胶Z
            L排胶X = 104,//>排胶X
            L排胶Z = 106,//>排胶Z
            D擦胶间隔 = 110,//>擦胶间隔
            D卷带计数 = 112,//>卷带计数
            D卷带距离 = 114,//>卷带距离
            D提醒距离 = 116,//>提醒距离
            D排胶时间 = 118,//>排胶时间
            D校准吐胶 = 120,//>校准吐胶
            D喷液时间 = 122,//>喷液时间
            D喷液间隔 = 124,//>喷液间隔
            L无尘布Show = 180,//>无尘布Show
            L点胶压力Show = 182,//>点胶压力Show
            D点胶计数Show = 184,//>点胶计数Show
            D点胶计时Show = 186,//>点胶计时Show
            D平台计时Show = 188,//>平台计时Show
            D计时合计Show = 190,//>计时合计Show
            L测高值Show = 192,//>测高值Show
            L胶剩余时间Show = 194,//>胶剩余时间Show
            L胶预热时间Show = 196,//>胶预热时间Show
        }
        /// <summary>
        /// ToGroup hands X, Y, Z, A and C to the controller group; X1 and Y1 take part only in the
        /// per-axis dot moves and DotMove calls.
        /// </summary>
        public YK_Axis AxisX, AxisY, AxisZ, AxisC, AxisA, AxisX1, AxisY1;//电机组
        public YK_Y Valve;//胶阀
        /// <summary>
        /// 相机位置偏移量
        /// </summary>
        public MoveOffsetPosition MoveOffset;
        public double ZOffset;
        /// <summary>
        /// 测高传输结构
        /// </summary>
        public AltimetryStatic Altimetry;
        public struct AltimetryStatic
        {
            public bool IsEn;
            public double Value;
        }
        /// <summary>
        /// Lets DJ and DJ_S start dispensing while 单元启用HR is off, and makes DJ_S skip the 擦胶计数
        /// interval wipe.
        /// </summary>
        public bool IsForceRun;
        /// <summary>
        /// 全局变量
        /// </summary>
        public Data.Main.BaseStructure.BoolClass
        Z轴等待X,//>Z轴等待X <WX0000.00
        Z轴等待Y,//>Z轴等待Y
        基准X,//>基准X <WX0000.01
        基准Y,//>基准Y
        GoX,//>Go X <WX0000.02
        GoY,//>Go Y
        擦胶气缸Sensor,
        擦胶气缸X,//>擦胶气缸X <WX0000.03
        擦胶气缸Y,//>擦胶气缸Y
        擦胶电机X,//>擦胶电机X <WX0000.04
        擦胶电机Y,//>擦胶电机Y
        擦胶位置X,//>刷头后退X <WX0000.05
        擦胶位置Y,//>刷头后退Y
        排胶位置X,//>排胶位置X <WX0000.06
        排胶位置Y,//>排胶位置Y
        等待位置X,
        等待位置Y,
        擦胶X,//>刷头前进X,擦胶 <WX0000.08
        胶阀X,//>胶阀X <WX0000.09
        胶阀Y,//>胶阀Y
        路径测试X,//>路径测试X <WX0000.10
        取料位置X,//>取料位置X <WX0000.11
        取料位置Y,//>取料位置Y
        放料位置X,//>放料位置X <WX0000.12
        放料位置Y,//>放料位置Y
        平台真空Sensor,
        平台真空X,//>平台真空X <WX0000.13
        平台真空Y,//>平台真空Y
        平台真空Y_Out,
        平台真空破坏Y,//>平台真空破坏Y
        校准X,//>校准X <WX0000.14
        圆心校准X,//>圆心校准X <WX0000.15
        对针X,//WX1.09
        单元启用HR,//>单元启用HR <HR0000.00
        出胶有效HR,//>出胶有效HR HR0000.01
        胶筒加热HR,//>胶筒加热HR HR0000.02
        备筒加热HR,//>备筒加热HR HR0000.03
        同轴光源HR,//>同轴光源HR HR0000.04
        背光光源HR,//>背光光源HR HR0000.05
        自动排胶HR;//>自动排胶HR HR0000.06
        /// <summary>
        /// Static, so all units share one instance; only the unit with GroupIndex 0 creates it in
        /// Init, at Bit_Base[0].AddrWX + 0.16.
        /// </summary>
        public static Data.Main.BaseStructure.BoolClass 强制输出X; //WX16.16
        /// <summary>
        /// Each field is bound in Init to a DT address. Fields named in DT_Addr move with AddrDT,
        /// while L取料位置, L放料位置 and the LZ positions sit in a per-group block starting at 60000 +
        /// GroupIndex*100.
        /// </summary>
        public Data.Main.BaseStructure.DoubleClass
        L基准X,//>基准X >DO4000.03
        L基准Y,//>基准Y >DO4000.05
        L基准Z,//>基准Z >DO4000.07
        L轴线偏移X,//>轴线偏移X >DO4000.19
        L轴线偏移Z,//>轴线偏移Z >DO4000.21
        L基准相对X,//>基准>相对X >DO4000.13
        L基准相对Y,//>基准>相对Y >DO4000.15
        L基准相对Z,//>基准>相对Z >DO4000.17
        L校准位置X,//>校准位置X >DO4000.23
        L校准位置Y,//>校准位置Y >DO4000.25
        L校准位置Z,//>校准位置Z >DO4000.27
        L基准相对X1,//>基准>相对X1 >DO4000.33
        L基准相对Y1,//>基准>相对Y1 >DO4000.35
        L基准相对Z1,//>基准>相对Z1 >DO4000.37
        L取料位置,//>取料位置 >DO6000.03
        L放料位置,//>放料位置 >DO6000.07
        D自动增压间隔时间,//>自动增压间隔时间 >DT4000.50
        D自动增压最大压力,//>自动增压最大压力 >DT4000.52
        D自动增压压力,//>自动增压压力 >DT4000.54
        LZ等待位置,//>等待位置 >DO6000.11
        LZ相机位置,//>相机位置 >DO6000.15
        LZ点胶位置,//>点胶位置 >DO6000.19
        LZ测高位置,//>测高位置 >DO6000.23
        D点胶压力,//>点胶压力 >DT4000.48
        L擦胶X,//>擦胶X >DO4000.101
        L擦胶Z,//>擦胶Z >DO4000.105
        L排胶X,//>排胶X >DO4000.109
        L排胶Z,//>排胶Z >DO4000.113
        D擦胶次数,
        D擦胶距离,//>擦拭距离 >DT11000.34
        D擦胶间隔,//>擦胶间隔 >DT4000.110
        D卷带计数,//>卷带计数 >DT4000.112
        D卷带距离,//>卷带距离 >DT4000.114
        D提醒距离,//>提醒距离 >DT4000.116
        D排胶时间,//>排胶时间 >DT4000.118
        D校准吐胶,//>点校准吐胶 >DT4000.120
        U胶剩余时间,//>胶剩余时间 >DT4000.07
        U胶预热时间,//>胶预热时间 >DT4000.08
        U间隔,//>间隔 >DT4000.08
        L无尘布Show,//>无尘布Show >DO4000.182
        L点胶压力Show,//>点胶压力Show >DO4000.184
        D点胶计数Show,//>点胶计数Show >DT4000.186
        D点胶计时Show,//>点胶计时Show >DT4000.188
        D平台计时Show,//>平台计时Show >DT4000.190
        D计时合计Show,//>计时合计Show >DT4000.192
        L测高值Show,//>测高值Show >DT4000.194
        L胶剩余时间Show,//>胶剩余时间Show >DT4000.196
        L胶预热时间Show;//>胶预热时间Show >DT4000.198
        /// <summary>
        /// 点胶_ON is the valve request that ValveMan turns into the valve output; manual control,
        /// the wipe flows, JZ and DJ all set or clear it. 擦胶电机 is the tape motor request that CJMan
        /// drives, and CJMan stops it by distance or through its T slot.
        /// </summary>
        public bool
        点胶_ON,//点胶
        擦胶电机;//擦拭
        /// <summary>
        /// Platform whose Panel[0] vacuum and PanelState drive the decisions in Man, DJ, PT_S and
        /// DJ_S; InitPlatform assigns it.
        /// </summary>
        public Data.Mem.UnitObject 平台;
        /// <summary>
        /// Paired unit: PT_S reads its vacuum and PanelState to choose a move, and DJ_S waits until
        /// its Y axis is below L基准Y + 50.
        /// </summary>
        public DispensingArcEx OppositeDis;
        /// <summary>
        /// Assigned only by the cylinder overload of InitCJ; Cylinder, Jet1_CJ, Jet2_CJ and
        /// Needle_CJ drive it.
        /// </summary>
        public Data.Mem.Cylinder 擦胶气缸;
        /// <summary>
        /// Operation request flags. Man's inputs, DJ_S or JZ set them, and DJ, the wipe flows, JZ
        /// and YXJZ clear them through their ref Run parameter when a sequence ends or EN drops.
        /// </summary>
        public bool
        点胶运行,//点胶运行
        擦胶运行,//擦拭运行
        擦胶吐胶,//擦拭时吐胶
        校准运行,//校准运行
        圆心校准运行,//圆心校准运行
        点胶许可;//点胶许可
        /// <summary>
        /// 擦胶计数 counts dispensing cycles toward U间隔 in DJ_S; 圆心校准计数 indexes the three YXJZ shots;
        /// 卷带计数 wraps at D卷带计数 in Jet2_CJ.
        /// </summary>
        public int
        擦胶计数,//擦拭计数
        圆心校准计数,
        计数,//计数
        卷带计数;//卷带计数
        /// <summary>
        /// L无尘布Show reading stored when a tape feed starts; CJMan stops the motor once the reading
        /// has moved D卷带距离 past it.
        /// </summary>
        public double EncTemp;
        /// <summary>
        /// Step sets taken from six consecutive Data.PLC.WS entries in Init. A sequence advances by
        /// clearing its current step and setting the next, and each routine zeroes U when its Run
        /// is false.
        /// </summary>
        public Data.Mem.Mem_Base16 擦胶流程, 校准流程, 圆心校准流程, 点胶流程, 点胶自动流程, 平台自动流程;

        public enum OperationType : int
        {
            None,
            CanImport,
            Dots,
            Text
        }
        public static string[] CalculateModeStrEn = { "None", "Calculate" };
        [Serializable]
        public partial struct MoveOffsetPosition
        {
            /// <summary>
            /// Owner unit; Count and Num read Bit_Base through its GroupIndex. Man uses slot 0 for
            /// 定位拍照 and 视觉检测, and slot 2 for 测高. CenPos fills slot 1 from the L基准相对 values and slot
            /// 2 from the 1-suffixed values.
            /// </summary>
            public DispensingArcEx Dis;
            public Data.Main.BaseStructure.ArrayStruct<string> Str;
            public Data.Main.BaseStructure.ArrayStruct<string> StrE;
            public Data.Main.BaseStructure.ArrayMem<double> X;
            public Data.Main.BaseStructure.ArrayMem<double> Y;
            public Data.Main.BaseStructure.ArrayMem<double> Z;
            /// <summary>
            /// Size comes from Bit_Base rather than from the X/Y/Z arrays, so Init zeroes only that
            /// many entries.
            /// </summary>
            public int Count => YK.YK_Controler.DisBase.Bit_Base[Dis.GroupIndex].MoveOffsetCount;
            public int Num
            {
                get { return YK.YK_Controler.DisBase.Bit_Base[Dis.GroupIndex].MoveOffsetNum; }
                set
                {
                    if (YK.YK_Controler.DisBase.Bit_Base[Dis.GroupIndex].MoveOffsetNum != value)
                        YK.YK_Controler.DisBase.Bit_Base[Dis.GroupIndex].MoveOffsetNum = value;
                }
            }
            /// <summary>
            /// Clears every slot below Count. CenPos rewrites slots 1 and 2 on each scan, and
            /// nothing in this class writes slot 0 after this.
            /// </summary>
            public void Init()
            {
                for (int i = 0;i < Count;i++)
                {
                    X[i] = 0; Y[i] = 0; Z[i] = 0;
                }
            }

        }
        /// <summary>
        /// Holds the three camera points YXJZ collects, one for each 120-degree step of axis C.
        /// </summary>
        public Data.Main.BaseStructure.XYPosition[] 圆心临时位置 = new Data.Main.BaseStructure.XYPosition[3];
        /// <summary>
        /// Times one DJ run; DJ shows the elapsed time in D点胶计时Show.
        /// </summary>
        public Data.StopWatch StDJ = new Data.StopWatch();
        public Data.StopWatch StPZ = new Data.StopWatch();
        /// <summary>
        /// GroupIndex is set first because UpDate, MoveOffset and CCD_Pos all resolve through it.
        /// </summary>
        public DispensingArcEx()
        {
            // With StartNum 0 and two units already in Dis, this unit becomes group 2.
            GroupIndex = (uint)(Dis.Count + StartNum);
            UpDate = true;
            MoveOffset = new MoveOffsetPosition(this, 3);
            CCD_Pos->Init();//启动时默认是当前位置
        }
        /// <summary>
        /// Builds a controller group from five axes in the order X, Y, Z, A, C.
        /// </summary>
        public YK.Group ToGroup() { return new YK.Group(GroupIndex, new uint[] { AxisX.Num, AxisY.Num, AxisZ.Num, AxisA.Num, AxisC.Num }); }
        /// <summary>
        /// Reads true when the group is alive, busy or has RunEn pending, so an accepted Run counts
        /// as busy before the controller picks it up. The setter only clears Busy; assigning true
        /// is ignored.
        /// </summary>
        public bool Busy
        {
            get
            {
                return !(!YK.YK_Controler.DisBase.Bit_Base[GroupIndex].IsAlive && !YK.YK_Controler.DisBase.Bit_Base[GroupIndex].Busy) || YK.YK_Controler.DisBase.Bit_Base[GroupIndex].RunEn;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].Busy != value && !value)
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].Busy = value;
            }
        }//是否处于工作状态
        public bool VisionSimulation
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].VisionSimulation;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].VisionSimulation != value)
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].VisionSimulation = value;
            }
        }
        public bool AoiSimulation
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AoiSimulation;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AoiSimulation != value)
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AoiSimulation = value;
            }
        }
        /// <summary>
        /// True while GroupStatus reports a non-zero WarnID. Assigning false asks the controller to
        /// clear the group warning and passes the return code to ErrProcess; assigning true does
        /// nothing.
        /// </summary>
        public bool Warnning
        {
            get => GroupStatus.WarnID != 0;
            set
            {
                if (!value)
                {
                    YKCat2.RetCode rtn = YKCat2.ProCon.YKM_ClearGroupWarn(GroupIndex);
                    Data.PLC.ErrProcess("YKM_ClearGroupWarn", rtn);
                }
            }
        }

        public bool UpDate
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].UpDate;
            }
            set
            {
                if (UpDate != value)
                {
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].UpDate = value;
                }
            }
        }
        public YKCat2.YKM_GroupStatus GroupStatus { get => YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GroupStatus; }
        /// <summary>
        /// Selects the row of the Data.PLC per-program arrays (Manual, AutoStart, AutoStop, Wait,
        /// 回零完成, DoorClose and the alarm reset button) that this unit follows.
        /// </summary>
        public int ProgramNum
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].ProgramNum;
            }
            set
            {
                YK.YK_Controler.DisBase.Bit_Base[GroupIndex].ProgramNum = value;
            }
        }
        /// <summary>
        /// Column of Data.PLC.Wait used by the wipe flows and DJ_S; PT_S always uses column 0.
        /// </summary>
        public int UnitNum
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].UnitNum;
            }
            set
            {
                YK.YK_Controler.DisBase.Bit_Base[GroupIndex].UnitNum = value;
            }
        }
        /// <summary>
        /// Camera index used by JZ, YXJZ and the CCD alarm in DJ.
        /// </summary>
        public int CameraNum
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].CameraNum;
            }
            set
            {
                YK.YK_Controler.DisBase.Bit_Base[GroupIndex].CameraNum = value;
            }
        }



        /// <summary>
        /// CenPos copies these four Z heights from the LZ fields on every scan, so a value written
        /// here directly is replaced on the next Work.
        /// </summary>
        public double WaitPos_Z//轴组Z轴等待位置
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].WaitPos_Z;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].WaitPos_Z != value)
                {
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].WaitPos_Z = value;
                }
            }
        }
        public double CamPos_Z//轴组Z轴相机拍照位置
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].CamPos_Z;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].CamPos_Z != value)
                {
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].CamPos_Z = value;
                }
            }
        }
        public double DisPos_Z//轴组Z轴点胶位置
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].DisPos_Z;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].DisPos_Z != value)
                {
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].DisPos_Z = value;
                }
            }
        }
        public double AltimetryPos_Z//轴组Z轴高度计位置
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AltimetryPos_Z;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AltimetryPos_Z != value)
                {
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AltimetryPos_Z = value;
                }
            }
        }
        
        /// <summary>
        /// DJ sets ALM_Code to 正常 before it starts a controller run. Once the group is no longer
        /// Busy, DJ maps the code to alarms and PanelState.
        /// </summary>
        public enum DJ_ALM { 正常, 检测失败, 测高失败, 指令执行错误,外部程序失败,无权限 }//>报警 <DT11000.02
        /// <summary>
        /// Selects how Man builds dot 15 for a Go request. Only 圆孔点胶, 测高, 定位拍照 and 视觉检测 produce a
        /// target; every other value clears Go.
        /// </summary>
        public enum DJ_Type : int
        {
            无 = -1,
            初始化 = 0,
            移动选择 = 1,
            圆孔点胶 = 2,
            跑道点胶 = 3,
            定位拍照 = 4,
            定位计算 = 5,
            视觉检测 = 6,
            测高 = 7,
            动作 = 8,
        }
        /// <summary>
        /// Stored as an int in Bit_Base and cast back. A value outside DJ_ALM matches no case in
        /// DJ's switch, so it only gets the step change that follows the switch.
        /// </summary>
        public DJ_ALM ALM_Code
        {
            get
            {
                return (DJ_ALM)YK.YK_Controler.DisBase.Bit_Base[GroupIndex].ALM_Code;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].ALM_Code != (int)value)
                {
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].ALM_Code = (int)value;
                }
            }
        }//>报警 <DT11000.02


        public bool ArcReverse//反弧平台
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].ArcReverse;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].ArcReverse != value)
                {
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].ArcReverse = value;
                }
            }
        }
        public double PlatformWidth//点胶轴组平台宽度
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].PlatformWidth;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].PlatformWidth != value)
                {
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].PlatformWidth = value;
                }
            }
        }
        public double GroupPositionX//轴组机构点X位置
        {
            get => YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GroupPosition.FixedElementField;
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GroupPosition.FixedElementField != value)
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GroupPosition.FixedElementField = value;
            }
        }
        /// <summary>
        /// Manual go-to request. Man copies GoX into it on DFN(GoX), builds dot 15 targets on
        /// DF(Go), and drives the dot 15 move for as long as Go stays true.
        /// </summary>
        public bool Go
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].Go;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].Go != value)
                {
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].Go = value;
                }
            }
        }
        /// <summary>
        /// Only values from 0 through 999 are stored; any other value leaves the old selection.
        /// </summary>
        public int Go_MoveOffsetSelect//移动偏移选择
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].Go_MoveOffsetSelect;
            }
            set
            {
                if (value>=0 && value<1000 && YK.YK_Controler.DisBase.Bit_Base[GroupIndex].Go_MoveOffsetSelect != value)
                {
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].Go_MoveOffsetSelect = value;
                }
            }
        }
        /// <summary>
        /// Stored as an int in Bit_Base; Man's switch reads it on each Go request.
        /// </summary>
        public DJ_Type Go_Type
        {
            get
            {
                return (DJ_Type)YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoType;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoType != (int)value)
                {
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoType = (int)value;
                }
            }
        }
        /// <summary>
        /// Go_X through Go_Y1 are offsets that Man adds to OriginPos and a MoveOffset slot to form
        /// dot 15; for example, Go_X 1.2 with OriginPos X 100 and an offset of 0.5 gives 101.7.
        /// </summary>
        public double Go_X//点到中心的位置（优先）
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoX;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoX != value)
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoX = value;
            }
        }
        public double Go_Y//点到中心的位置
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoY;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoY != value)
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoY = value;
            }
        }
        public double Go_Z//点到中心的位置
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoZ;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoZ != value)
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoZ = value;
            }
        }
        public double Go_A//点到中心的位置
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoA;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoA != value)
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoA = value;
            }
        }
        public double Go_B//点到中心的位置
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoB;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoB != value)
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoB = value;
            }
        }
        public double Go_C//点到中心的位置
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoC;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoC != value)
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoC = value;
            }
        }
        public double Go_X1//点到中心的位置
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoX1;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoX1 != value)
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoX1 = value;
            }
        }
        public double Go_Y1//点到中心的位置
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoY1;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoY1 != value)
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoY1 = value;
            }
        }
        /// <summary>
        /// GoCamX and GoCamY are added to the X1/Y1 targets for 圆孔点胶, 测高 and 视觉检测, but not for
        /// 定位拍照.
        /// </summary>
        public double GoCamX//点到中心的位置
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoCamX;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoCamX != value)
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoCamX = value;
            }
      
        }
        public double GoCamY//点到中心的位置
        {
            get
            {
                return YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoCamY;
            }
            set
            {
                if (YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoCamY != value)
                    YK.YK_Controler.DisBase.Bit_Base[GroupIndex].GoCamY = value;
            }
        }

        /// <summary>
        /// Stores the unit's base addresses and valve settings in Bit_Base, then binds every I/O
        /// and DT field from them. Call it once per unit, after construction and before Work,
        /// because Work reads these fields.
        /// </summary>
        public void Init(int AddrWX, int AddrHR, int AddrDT, int AddrWS, YK.YK_Controler.ValveType ValveType, bool IsCJPause, int ValveYNo, double AlignmentAddrX, Data.Main.BaseStructure.BoolClass InterlockLinkUnLock, InterlockArcClass InterlockLink,InterlockArcClass.DisNo DisNo)
        {
            this.InterlockLinkUnLock = InterlockLinkUnLock;
            this.InterlockLink = InterlockLink;
            this.DisNo = DisNo;
            YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX = AddrWX;
            YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrHR = AddrHR;
            YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrDT = AddrDT;
            YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWS = AddrWS;
            YK.YK_Controler.DisBase.Bit_Base[GroupIndex].ValveType = ValveType;
            YK.YK_Controler.DisBase.Bit_Base[GroupIndex].IsCJPause = IsCJPause;
            YK.YK_Controler.DisBase.Bit_Base[GroupIndex].ValveYNo = ValveYNo;
            YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AlignmentAddrX = AlignmentAddrX;
            // Takes six consecutive WS entries from AddrWS in this order; reordering these lines
            // changes which WS entry each flow uses.
            擦胶流程 = Data.PLC.WS[AddrWS];
            点胶流程 = Data.PLC.WS[AddrWS + 1];
            点胶自动流程 = Data.PLC.WS[AddrWS + 2];
            校准流程 = Data.PLC.WS[AddrWS + 3];
            圆心校准流程 = Data.PLC.WS[AddrWS + 4];
            平台自动流程 = Data.PLC.WS[AddrWS + 5];
            // Each X input and Y output pair shares one X_Addr address on WXBase and WYBase: with
            // AddrWX 3, Go (2) gives 3.02 for both.
            Z轴等待X = new Data.Main.BaseStructure.BoolClass(Data.PLC.WXBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.Z轴等待 / 100);
            Z轴等待Y = new Data.Main.BaseStructure.BoolClass(Data.PLC.WYBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.Z轴等待 / 100);
            基准X = new Data.Main.BaseStructure.BoolClass(Data.PLC.WXBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.基准 / 100);
            基准Y = new Data.Main.BaseStructure.BoolClass(Data.PLC.WYBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.基准 / 100);
            // 对针X is the only input placed by AlignmentAddrX rather than by AddrWX; JZ passes its
            // Addr to ContinuesMove.
            对针X = new Data.Main.BaseStructure.BoolClass(Data.PLC.WXBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AlignmentAddrX);
            GoX = new Data.Main.BaseStructure.BoolClass(Data.PLC.WXBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.Go / 100);
            GoY = new Data.Main.BaseStructure.BoolClass(Data.PLC.WYBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.Go / 100);
            擦胶气缸X = new Data.Main.BaseStructure.BoolClass(Data.PLC.WXBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.擦胶气缸 / 100);
            擦胶电机X = new Data.Main.BaseStructure.BoolClass(Data.PLC.WXBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.擦胶电机 / 100);
            擦胶位置X = new Data.Main.BaseStructure.BoolClass(Data.PLC.WXBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.擦胶位置 / 100);
            擦胶位置Y = new Data.Main.BaseStructure.BoolClass(Data.PLC.WYBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.擦胶位置 / 100);
            排胶位置X = new Data.Main.BaseStructure.BoolClass(Data.PLC.WXBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.排胶位置 / 100);
            排胶位置Y = new Data.Main.BaseStructure.BoolClass(Data.PLC.WYBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.排胶位置 / 100);
            等待位置X = new Data.Main.BaseStructure.BoolClass(Data.PLC.WXBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.等待位置 / 100);
            等待位置Y = new Data.Main.BaseStructure.BoolClass(Data.PLC.WYBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.等待位置 / 100);
            擦胶X = new Data.Main.BaseStructure.BoolClass(Data.PLC.WXBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.擦胶 / 100);
            胶阀X = new Data.Main.BaseStructure.BoolClass(Data.PLC.WXBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.胶阀 / 100);
            // The valve output sits 200 above the address of controller output ValveYNo instead of
            // at an X_Addr offset; ValveMan writes it.
            胶阀Y = new Data.Main.BaseStructure.BoolClass(Data.PLC.WYBase, YK.YK_Controler.Card.ControlerY[YK.YK_Controler.DisBase.Bit_Base[GroupIndex].ValveYNo].Addr.Addr + 200);
            路径测试X = new Data.Main.BaseStructure.BoolClass(Data.PLC.WXBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.路径测试 / 100);
            // 强制输出X is static, so only group 0 creates it and every unit shares it.
            if (GroupIndex == 0)
                强制输出X = new Data.Main.BaseStructure.BoolClass(Data.PLC.WXBase, YK.YK_Controler.DisBase.Bit_Base[0].AddrWX + 0.16);
            取料位置X = new Data.Main.BaseStructure.BoolClass(Data.PLC.WXBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.取料位置 / 100);
            取料位置Y = new Data.Main.BaseStructure.BoolClass(Data.PLC.WYBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.取料位置 / 100);
            放料位置X = new Data.Main.BaseStructure.BoolClass(Data.PLC.WXBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.放料位置 / 100);
            放料位置Y = new Data.Main.BaseStructure.BoolClass(Data.PLC.WYBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.放料位置 / 100);
            平台真空X = new Data.Main.BaseStructure.BoolClass(Data.PLC.WXBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.平台真空 / 100);
            平台真空Y = new Data.Main.BaseStructure.BoolClass(Data.PLC.WYBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.平台真空 / 100);
            校准X = new Data.Main.BaseStructure.BoolClass(Data.PLC.WXBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.校准 / 100);
            圆心校准X = new Data.Main.BaseStructure.BoolClass(Data.PLC.WXBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + (double)X_Addr.圆心校准 / 100);
            单元启用HR = new Data.Main.BaseStructure.BoolClass(Data.PLC.WHRBase, AddrHR + (double)HR_Addr.单元启用 / 100);
            出胶有效HR = new Data.Main.BaseStructure.BoolClass(Data.PLC.WHRBase, AddrHR + (double)HR_Addr.出胶有效 / 100);
            胶筒加热HR = new Data.Main.BaseStructure.BoolClass(Data.PLC.WHRBase, AddrHR + (double)HR_Addr.胶筒加热 / 100);
            备筒加热HR = new Data.Main.BaseStructure.BoolClass(Data.PLC.WHRBase, AddrHR + (double)HR_Addr.备筒加热 / 100);
            同轴光源HR = new Data.Main.BaseStructure.BoolClass(Data.PLC.WHRBase, AddrHR + (double)HR_Addr.同轴光源 / 100);
            背光光源HR = new Data.Main.BaseStructure.BoolClass(Data.PLC.WHRBase, AddrHR + (double)HR_Addr.背光光源 / 100);
            自动排胶HR = new Data.Main.BaseStructure.BoolClass(Data.PLC.WHRBase, AddrHR + (double)HR_Addr.自动排胶 / 100);
            // AD32 fields sit on even offsets from AddrDT; with AddrDT 4000, L基准Z is read at 4004.
            L基准X = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L基准X), 3);
            L基准Y = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L基准Y), 3);
            L基准Z = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L基准Z), 3);
            L轴线偏移X = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L轴线偏移X), 3);
            L轴线偏移Z = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L轴线偏移Z), 3);
            L基准相对X = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L基准相对X), 3);
            L基准相对Y = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L基准相对Y), 3);
            L基准相对Z = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L基准相对Z), 3);
            L校准位置X = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L校准位置X), 3);
            L校准位置Y = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L校准位置Y), 3);
            L校准位置Z = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L校准位置Z), 3);
            L基准相对X1 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L基准相对X1), 3);
            L基准相对Y1 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L基准相对Y1), 3);
            L基准相对Z1 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L基准相对Z1), 3);
            D自动增压间隔时间 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.D自动增压间隔时间), 0);
            D自动增压最大压力 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.D自动增压最大压力), 1);
            D自动增压压力 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.D自动增压压力), 1);
            // These six fields follow GroupIndex rather than AddrDT: group 1 uses 60100 to 60110.
            // The ushort cast keeps them in range only while GroupIndex is at most 55 (60010 +
            // 5500 = 65510).
            L取料位置 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(60000 + GroupIndex * 100), 3);
            L放料位置 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(60002 + GroupIndex * 100), 3);
            LZ等待位置 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(60004 + GroupIndex * 100), 3);
            LZ相机位置 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(60006 + GroupIndex * 100), 3);
            LZ点胶位置 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(60008 + GroupIndex * 100), 3);
            LZ测高位置 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(60010 + GroupIndex * 100), 3);
            // D点胶压力 is read as INT_2 while the auto-boost limits are AD32; CJMan compares and adds
            // them as doubles.
            D点胶压力 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.INT_2, (ushort)(AddrDT + (double)DT_Addr.D点胶压力), 1);
            L擦胶X = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L擦胶X), 3);
            L擦胶Z = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L擦胶Z), 3);
            L排胶X = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L排胶X), 3);
            L排胶Z = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L排胶Z), 3);
            D擦胶间隔 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.INT_2, (ushort)(AddrDT + (double)DT_Addr.D擦胶间隔), 0);
            D卷带计数 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.INT_2, (ushort)(AddrDT + (double)DT_Addr.D卷带计数), 0);
            D卷带距离 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.INT_2, (ushort)(AddrDT + (double)DT_Addr.D卷带距离), 3);
            D提醒距离 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.INT_2, (ushort)(AddrDT + (double)DT_Addr.D提醒距离), 0);
            D排胶时间 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.INT_2, (ushort)(AddrDT + (double)DT_Addr.D排胶时间), 0);
            D校准吐胶 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.INT_2, (ushort)(AddrDT + (double)DT_Addr.D校准吐胶), 0);
            // Man multiplies U胶剩余时间 and U胶预热时间 by 3600 before comparing them with the Show
            // counters.
            U胶剩余时间 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.INT_2_Hex, (ushort)(AddrDT + (double)DT_Addr.U胶剩余时间), 1);
            U胶预热时间 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.INT_2_Hex, (ushort)(AddrDT + (double)DT_Addr.U胶预热时间), 1);
            U间隔 = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.INT_2_Hex, (ushort)(AddrDT + (double)DT_Addr.U间隔), 0);
            L无尘布Show = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L无尘布Show), 2);
            L点胶压力Show = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L点胶压力Show), 1);
            D点胶计数Show = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.INT_2, (ushort)(AddrDT + (double)DT_Addr.D点胶计数Show), 0);
            D点胶计时Show = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.INT_2, (ushort)(AddrDT + (double)DT_Addr.D点胶计时Show), 3);
            D平台计时Show = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.INT_2, (ushort)(AddrDT + (double)DT_Addr.D平台计时Show), 3);
            D计时合计Show = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.INT_2, (ushort)(AddrDT + (double)DT_Addr.D计时合计Show), 3);
            L测高值Show = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L测高值Show), 4);
            L胶剩余时间Show = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L胶剩余时间Show), 0);
            L胶预热时间Show = new Data.Main.BaseStructure.DoubleClass(Data.PLC.DTBase, Data.PLC.DT_Type.AD32, (ushort)(AddrDT + (double)DT_Addr.L胶预热时间Show), 0);

        }

        /// <summary>
        /// Stores the vacuum addresses in Bit_Base and binds the platform sensor and outputs. 平台真空Y
        /// sits 200 above controller output VacuumYNo, while 平台真空Y_Out uses that output's own
        /// address. Man, Vacuum, DJ, PT_S and DJ_S all read 平台, so this must run before Work.
        /// </summary>
        public void InitPlatform(double VacuumAddrX, int VacuumYNo, double VacuumDestroyAddrY, Data.Mem.UnitObject Platform)
        {
            //平台数据
            YK.YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumAddrX.FixedElementField = VacuumAddrX;
            YK.YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumYNo.FixedElementField = VacuumYNo;
            YK.YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumDestroyAddrY.FixedElementField =  VacuumDestroyAddrY;
            平台 = Platform;
            平台真空Sensor = new Data.Main.BaseStructure.BoolClass(Data.PLC.WXBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumAddrX.FixedElementField);
            平台真空Y = new Data.Main.BaseStructure.BoolClass(Data.PLC.WYBase, YK.YK_Controler.Card.ControlerY[YK.YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumYNo.FixedElementField].Addr.Addr + 200);
            平台真空Y_Out = new Data.Main.BaseStructure.BoolClass(Data.PLC.WYBase, YK.YK_Controler.Card.ControlerY[YK.YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumYNo.FixedElementField].Addr.Addr);
            平台真空破坏Y = new Data.Main.BaseStructure.BoolClass(Data.PLC.WYBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumDestroyAddrY.FixedElementField);
        }
        /// <summary>
        /// Motor-only wipe setup: clears IsCJCylinder and binds only 擦胶电机Y. CjJettingAddrY is
        /// stored in Bit_Base but is not bound to any field here.
        /// </summary>
        public void InitCJ(double CjMotorAddrY, double CjJettingAddrY)
        {
            YK.YK_Controler.DisBase.Bit_Base[GroupIndex].IsCJCylinder = false;
            YK.YK_Controler.DisBase.Bit_Base[GroupIndex].CjMotorAddrY =  CjMotorAddrY;
            YK.YK_Controler.DisBase.Bit_Base[GroupIndex].CjJettingAddrY = CjJettingAddrY;
            擦胶电机Y = new Data.Main.BaseStructure.BoolClass(Data.PLC.WYBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].CjMotorAddrY);
        }
        /// <summary>
        /// Cylinder wipe setup. It is the only method that assigns 擦胶气缸 and binds the cylinder's
        /// sensor and output, which Cylinder and the wipe flows use on each scan.
        /// </summary>
        public void InitCJ(double CjCylinderSensor1AAddrX,  double CjCylinderAddrY, double CjMotorAddrY, Data.Mem.Cylinder CJCylinder)
        {
            YK.YK_Controler.DisBase.Bit_Base[GroupIndex].IsCJCylinder = true;
            YK.YK_Controler.DisBase.Bit_Base[GroupIndex].CjCylinderSensorAAddrX = CjCylinderSensor1AAddrX;
            YK.YK_Controler.DisBase.Bit_Base[GroupIndex].CjCylinderAddrY = CjCylinderAddrY;
            YK.YK_Controler.DisBase.Bit_Base[GroupIndex].CjMotorAddrY = CjMotorAddrY;
            擦胶气缸 = CJCylinder;
            擦胶气缸Sensor = new Data.Main.BaseStructure.BoolClass(Data.PLC.WXBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].CjCylinderSensorAAddrX);
            擦胶气缸Y = new Data.Main.BaseStructure.BoolClass(Data.PLC.WYBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].CjCylinderAddrY);
            擦胶电机Y = new Data.Main.BaseStructure.BoolClass(Data.PLC.WYBase, YK.YK_Controler.DisBase.Bit_Base[GroupIndex].CjMotorAddrY);
        }
        /// <summary>
        /// Accepts a run only when the group is idle and no RunEn is pending. It writes the three
        /// options into Bit_Base, sets RunEn last and returns true; otherwise it changes nothing
        /// and returns false. After acceptance Busy reads true because it includes RunEn, which is
        /// how DJ waits for the result.
        /// </summary>
        public bool Run(Data.Main.BaseStructure.CCDPosition CCD_Pos, bool ValveEN, bool OnlyVision = false,bool VisionMan = true)//点胶用
        {
            if (!Busy && !YK.YK_Controler.DisBase.Bit_Base[GroupIndex].RunEn)
            {
                YK.YK_Controler.DisBase.Bit_Base[GroupIndex].ValveEN = ValveEN;
                YK.YK_Controler.DisBase.Bit_Base[GroupIndex].OnlyVision = OnlyVision;
                YK.YK_Controler.DisBase.Bit_Base[GroupIndex].VisionMan = VisionMan;
                YK.YK_Controler.DisBase.Bit_Base[GroupIndex].RunEn = true;
                return true;
            }
            else return false;
        }
        public event Data.PLC.WorkEventHandler WorkEx;
        /// <summary>
        /// One scan of the unit; the caller invokes it repeatedly. CenPos refreshes positions
        /// before the manual moves use them. Man runs the wipe, DJ, JZ and YXJZ flows, whose flags
        /// PT_S and DJ_S then read. Each routine that uses T slots takes the next ones in this
        /// order. WorkEx fires last.
        /// </summary>
        public virtual void Work()
        {
            // The reset button clears the controller warning only while one is present.
            if (Data.PLC.报警复位按钮[ProgramNum] && Warnning) { Warnning = false; }
            CenPos();
            ValveMan();
            CJMan();
            Man();
            Cylinder();
            Vacuum();
            PT_S(YK.YK_Controler.Card.EmgTime.Out && Data.PLC.回零完成[ProgramNum], Data.PLC.Wait[ProgramNum, 0], Data.PLC.AutoStart[ProgramNum]);
            DJ_S(YK.YK_Controler.Card.EmgTime.Out && Data.PLC.回零完成[ProgramNum], Data.PLC.Wait[ProgramNum, UnitNum], Data.PLC.AutoStart[ProgramNum]);
            WorkEx?.Invoke();
        }
        /// <summary>
        /// Rebuilds the scan's geometry from the DT parameters: Z heights into Bit_Base, the
        /// reference into OriginPos, MoveOffset slots 1 and 2, and the dot table. Dot 0 is the Z
        /// wait height, 1 the reference with Z at camera height, 2 the reference plus slot 2, 10
        /// L校准位置, 11 and 12 L取料位置 and L放料位置 on Y, 13 L擦胶, 14 L排胶.
        /// </summary>
        public virtual void CenPos()
        {
            WaitPos_Z = LZ等待位置.Value;
            CamPos_Z = LZ相机位置.Value;
            DisPos_Z = LZ点胶位置.Value;
            AltimetryPos_Z = LZ测高位置.Value;
            (*OriginPos).X = L基准X.Value; (*OriginPos).Y = L基准Y.Value; (*OriginPos).Z = L基准Z.Value;
            // The Z offsets include the height difference from the camera plane: L基准相对Z 0.5,
            // DisPos_Z 12 and CamPos_Z 10 give MoveOffset.Z[1] = 2.5.
            MoveOffset.X[1] = L基准相对X.Value; MoveOffset.Y[1] = L基准相对Y.Value; MoveOffset.Z[1] = L基准相对Z.Value + (DisPos_Z - CamPos_Z);
            MoveOffset.X[2] = L基准相对X1.Value; MoveOffset.Y[2] = L基准相对Y1.Value; MoveOffset.Z[2] = L基准相对Z1.Value + (AltimetryPos_Z - CamPos_Z);

            AxisX.DotPosition[1] = (*OriginPos).X;
            AxisX.DotPosition[2] = (*OriginPos).X + MoveOffset.X[2];
            AxisX.DotPosition[10] = L校准位置X.Value;

            AxisX.DotPosition[13] = L擦胶X.Value;
            AxisX.DotPosition[14] = L排胶X.Value;
            AxisY.DotPosition[1] = (*OriginPos).Y;
            AxisY.DotPosition[2] = (*OriginPos).Y + MoveOffset.Y[2];
            AxisY.DotPosition[10] = L校准位置Y.Value;

            AxisY.DotPosition[11] = L取料位置.Value;
            AxisY.DotPosition[12] = L放料位置.Value;
            AxisZ.DotPosition[0] = LZ等待位置.Value;
            // Z dots add CamPos_Z to the reference Z: with OriginPos Z 1 and CamPos_Z 10, dot 1 is
            // 11 and dot 2 is 11 + MoveOffset.Z[2].
            AxisZ.DotPosition[1] = (*OriginPos).Z + CamPos_Z;
            AxisZ.DotPosition[2] = (*OriginPos).Z + CamPos_Z + MoveOffset.Z[2];
            AxisZ.DotPosition[10] = L校准位置Z.Value;
            AxisZ.DotPosition[13] = L擦胶Z.Value;
            AxisZ.DotPosition[14] = L排胶Z.Value;

            // Dots 1 and 2 of C, A, X1 and Y1 are reset to 0 on every scan. JZ writes 180 into
            // AxisC dot 1 for group 1, so it rewrites that value on each scan it needs it.
            AxisC.DotPosition[1] = 0;
            AxisC.DotPosition[2] = 0;
            AxisA.DotPosition[1] = 0;
            AxisA.DotPosition[2] = 0;
            AxisX1.DotPosition[1] = 0;
            AxisX1.DotPosition[2] = 0;
            AxisY1.DotPosition[1] = 0;
            AxisY1.DotPosition[2] = 0;
        }
        /// <summary>
        /// Turns 点胶_ON into the valve output. While the group is Busy or the controller output is
        /// marked Y_EX, 胶阀Y only mirrors the controller's Out; otherwise this method drives the
        /// Data.PLC.Y bit itself.
        /// </summary>
        public virtual void ValveMan()
        {
            Data.PLC.Control(Data.PLC.DF(胶阀X.Value) && 出胶有效HR.Value, Data.PLC.Manual[ProgramNum], ref 点胶_ON);
            if ( Busy || YK.YK_Controler.Card.ControlerY[YK.YK_Controler.DisBase.Bit_Base[GroupIndex].ValveYNo].Y_EX)
            {
                胶阀Y.Value = YK.YK_Controler.Card.ControlerY[YK.YK_Controler.DisBase.Bit_Base[GroupIndex].ValveYNo].Out;
            }
            else
            {
                // With IsDot, the request and 出胶有效HR all set, the output bit flips on every call;
                // otherwise it follows 点胶_ON && 出胶有效HR.
                if (IsDot && 点胶_ON && 出胶有效HR.Value) Data.PLC.Y[YK.YK_Controler.Card.ControlerY[YK.YK_Controler.DisBase.Bit_Base[GroupIndex].ValveYNo].Addr.Addr] = !Data.PLC.Y[YK.YK_Controler.Card.ControlerY[YK.YK_Controler.DisBase.Bit_Base[GroupIndex].ValveYNo].Addr.Addr];
                else Data.PLC.Y[YK.YK_Controler.Card.ControlerY[YK.YK_Controler.DisBase.Bit_Base[GroupIndex].ValveYNo].Addr.Addr] = 点胶_ON && 出胶有效HR.Value;

                胶阀Y.Value = Data.PLC.Y[YK.YK_Controler.Card.ControlerY[YK.YK_Controler.DisBase.Bit_Base[GroupIndex].ValveYNo].Addr.Addr];
            }
            if (Data.PLC.DN(出胶有效HR.Value) && 点胶_ON) 点胶_ON = false;
        }
        /// <summary>
        /// Handles the wipe tape motor and the automatic pressure boost, using two T slots from
        /// InternalTimAddr inside the Tim_Internal bracket.
        /// </summary>
        public virtual void CJMan()
        {
            Data.PLC.Tim_Internal = true;
            Data.PLC.Control(Data.PLC.DF(擦胶电机X.Value) && 出胶有效HR.Value, Data.PLC.Manual[ProgramNum], ref 擦胶电机);
            擦胶电机Y.Value = 擦胶电机 && 出胶有效HR.Value;
            // Slot +0 gets preset 300, type OFF, with the motor request as input. When its Out
            // appears, the motor request is cleared and, outside 空跑模式, the 擦胶电机无编码 alarm is raised
            // for this group.
            Data.PLC.T[Data.PLC.InternalTimAddr].Tim(擦胶电机, 300, Data.PLC.Tim_Type.OFF, Data.PLC.Dir.递增);//100
            if (Data.PLC.T[Data.PLC.InternalTimAddr].Out)
            {
                擦胶电机 = false;                    
                Data.PLC.Alm[Data.Main.AlmControler.AlmType.擦胶电机无编码, (byte)GroupIndex] = !Data.PLC.空跑模式.Value;
            }
            // Distance stop: with EncTemp 100 and D卷带距离 5, the motor stops once L无尘布Show reaches
            // 105, and EncTemp moves to 105 for the next feed.
            if (擦胶电机 && L无尘布Show.Value >= EncTemp + D卷带距离.Value)
            {
                EncTemp = L无尘布Show.Value;
                擦胶电机 = false;
            }
            // The reminder compares the absolute L无尘布Show reading with D提醒距离, not the distance fed
            // since EncTemp, and only while the motor runs, D提醒距离 is positive and 空跑模式 is off.
            if (擦胶电机 & L无尘布Show.Value >= D提醒距离.Value && D提醒距离.Value>0 && !Data.PLC.空跑模式.Value) Data.PLC.Alm[Data.Main.AlmControler.AlmType.卷带提示报警, (byte)GroupIndex] = !Data.PLC.空跑模式.Value;
            // Uses the Out of slot +1 from its Tim call on the previous scan. It raises D点胶压力 by
            // the step and caps it at the maximum: 30 + 5 with a maximum of 33 gives 33.
            if (Data.PLC.T[Data.PLC.InternalTimAddr+1].Out)
            {
                if (D点胶压力.Value + D自动增压压力.Value > D自动增压最大压力.Value)
                    D点胶压力.Value = D自动增压最大压力.Value;
                else
                    D点胶压力.Value += D自动增压压力.Value;
            }
            // Slot +1 is armed only while glue output is enabled, the interval is positive and the
            // pressure is below the maximum. Its own Out is part of the input, so the slot re-arms
            // after each boost.
            Data.PLC.T[Data.PLC.InternalTimAddr + 1].Tim(出胶有效HR.Value && D自动增压间隔时间.Value>0 && D点胶压力.Value < D自动增压最大压力.Value && !Data.PLC.T[Data.PLC.InternalTimAddr + 1].Out, (uint)D自动增压间隔时间.Value, Data.PLC.Tim_Type.PLS);//100
            Data.PLC.Tim_Internal = false;
            // Advances by 4 while only slots +0 and +1 are used, so the next routine starts four
            // slots on.
            Data.PLC.InternalTimAddr += 4;
        }
        /// <summary>
        /// Manual handling: computes the safety gate, runs the jog and Go moves, starts operations
        /// from the X inputs, dispatches the wipe flow for the valve type, runs DJ, JZ and YXJZ,
        /// keeps PanelState in line with the vacuum and counts glue time.
        /// </summary>
        public virtual void Man()
        {
            // IsSafety needs manual mode, homing done, no operation running, both transport
            // interlocks (or the unlock) and a closed door. IsSafetyMan also needs DotBusy clear,
            // so a flow holding DotBusy blocks new manual starts.
            bool IsSafety  = Data.PLC.Manual[ProgramNum] && Data.PLC.回零完成[ProgramNum] && !点胶运行 && !擦胶运行 && !校准运行 && !圆心校准运行 && (InterlockLink[InterlockArcClass.Transport_BType.InSafety, DisNo] && InterlockLink[InterlockArcClass.Transport_BType.OutSafety, DisNo] || InterlockLinkUnLock.Value) && Data.PLC.DoorClose[ProgramNum];
            bool IsSafetyMan = IsSafety && !Data.PLC.DotBusy;//手动许可
            // 自动排胶HR is cleared once the program leaves manual mode, which also stops the periodic
            // manual wipe below.
            if (自动排胶HR.Value && !Data.PLC.Manual[ProgramNum]) 
            {
                自动排胶HR.Value = false;
            }
            Data.PLC.Tim_Internal = true;
            // Periodic manual wipe: slot +0 is given D擦胶间隔 as its preset, type PLS, and each Out
            // sets 擦胶运行.
            Data.PLC.T[Data.PLC.InternalTimAddr].Tim(IsSafety && D擦胶间隔.Value > 0 && 自动排胶HR.Value && 出胶有效HR.Value, (uint)D擦胶间隔.Value, Data.PLC.Tim_Type.PLS);//100
            if (Data.PLC.T[Data.PLC.InternalTimAddr].Out)
            {
                擦胶运行 = true;
            }
            Data.PLC.Tim_Internal = false;
            Data.PLC.InternalTimAddr++;
            // Each Dot_Run gets the axes, a dot entry, the safety gate and its request input. The
            // following line reports on the Y output by ANDing DotFlag of that same entry.
            YK.YK_Controler.Dot_Run(AxisX, AxisY, AxisZ, AxisC, AxisA, AxisX1, AxisY1, 0, true, 1, IsSafety, 基准X.Value);
            基准Y.Value = AxisX.DotFlag(1) && AxisY.DotFlag(1) && AxisZ.DotFlag(1) && AxisC.DotFlag(1) && AxisA.DotFlag(1) && AxisX1.DotFlag(1) && AxisY1.DotFlag(1);

            YK.YK_Controler.Dot_Run(AxisY, AxisZ, 0, false, 11, IsSafety, 取料位置X.Value);
            取料位置Y.Value = AxisY.DotFlag(11);

            YK.YK_Controler.Dot_Run(AxisY, AxisZ, 0, false, 12, IsSafety, 放料位置X.Value);
            放料位置Y.Value = AxisY.DotFlag(12);

            YK.YK_Controler.Dot_PRun(AxisZ, 0, IsSafety, Z轴等待X.Value);
            // The Z wait output also reads true while its input is held, not only when DotFlag(0)
            // is set.
            Z轴等待Y.Value = AxisZ.DotFlag(0) || Z轴等待X.Value;
            
            YK.YK_Controler.Dot_Run(AxisX, AxisZ, 0, true, 13, IsSafety, 擦胶位置X.Value);
            擦胶位置Y.Value = AxisX.DotFlag(13) && AxisZ.DotFlag(13);

            YK.YK_Controler.Dot_Run(AxisX, AxisZ, 0, true, 14, IsSafety, 排胶位置X.Value);
            排胶位置Y.Value = AxisX.DotFlag(14) && AxisZ.DotFlag(14);

            // 等待位置 reuses dot 13 for X, and its done output checks Z at dot 0 rather than at dot
            // 13.
            YK.YK_Controler.Dot_Run(AxisX, AxisZ, 0, false, 13, IsSafety, 等待位置X.Value);
            等待位置Y.Value = AxisX.DotFlag(13) && AxisZ.DotFlag(0);

            if (Data.PLC.DFN(GoX.Value)) Go = GoX.Value;//同轴校正时需要拉高点位要等待，才能去抓Y的Go上升沿，清空
            // Targets are built only on DF(Go) under IsSafety and are written to dot 15, which the
            // Dot_Run after the switch follows.
            if (Data.PLC.DF(Go) & IsSafety)
            {
                switch (Go_Type)//圆孔点胶时平台高3mm才能动弧长轴
                {
                    case DJ_Type.圆孔点胶:
                        // 圆孔点胶 builds a target only when Go_A is at most 5 or slot 1 is selected;
                        // otherwise Go is dropped and no move follows.
                        if (Go_A <= 5 || Go_MoveOffsetSelect == 1)
                        {
                            Data.Main.BaseStructure.XYZPosition Offset = new Data.Main.BaseStructure.XYZPosition() { X = MoveOffset.X[Go_MoveOffsetSelect], Y = MoveOffset.Y[Go_MoveOffsetSelect], Z = MoveOffset.Z[Go_MoveOffsetSelect] };
                            AxisX.DotPosition[15] = Go_X + (*OriginPos).X + Offset.X;
                            AxisY.DotPosition[15] = Go_Y + (*OriginPos).Y + Offset.Y;
                            AxisZ.DotPosition[15] = CamPos_Z + Go_Z + (*OriginPos).Z + Offset.Z;
                            AxisC.DotPosition[15] = Go_C;
                            AxisA.DotPosition[15] = Go_A;
                            AxisX1.DotPosition[15] = Go_X1 + GoCamX;
                            AxisY1.DotPosition[15] = Go_Y1 + GoCamY;
                        }
                        else
                        {
                            Go = false;
                        }
                        break;
                    case DJ_Type.测高:
                        // 测高 always uses MoveOffset slot 2, whatever Go_MoveOffsetSelect holds.
                        Data.Main.BaseStructure.XYZPosition Offset4 = new Data.Main.BaseStructure.XYZPosition() { X = MoveOffset.X[2], Y = MoveOffset.Y[2], Z = MoveOffset.Z[2] };
                        AxisX.DotPosition[15] = Go_X + (*OriginPos).X + Offset4.X;
                        AxisY.DotPosition[15] = Go_Y + (*OriginPos).Y + Offset4.Y;
                        AxisZ.DotPosition[15] = CamPos_Z + Go_Z + (*OriginPos).Z + Offset4.Z;
                        AxisC.DotPosition[15] = Go_C;
                        AxisA.DotPosition[15] = Go_A;
                        AxisX1.DotPosition[15] = Go_X1 + GoCamX;
                        AxisY1.DotPosition[15] = Go_Y1 + GoCamY;
                        break;
                    case DJ_Type.定位拍照:
                        // 定位拍照 uses slot 0 and leaves GoCamX and GoCamY out of the X1 and Y1
                        // targets.
                        Data.Main.BaseStructure.XYZPosition Offset2 = new Data.Main.BaseStructure.XYZPosition() { X = MoveOffset.X[0], Y = MoveOffset.Y[0], Z = MoveOffset.Z[0] };
                        AxisX.DotPosition[15] = Go_X + (*OriginPos).X + Offset2.X;
                        AxisY.DotPosition[15] = Go_Y + (*OriginPos).Y + Offset2.Y;
                        AxisZ.DotPosition[15] = CamPos_Z + Go_Z + (*OriginPos).Z + Offset2.Z;
                        AxisC.DotPosition[15] = Go_C;
                        AxisA.DotPosition[15] = Go_A;
                        AxisX1.DotPosition[15] = Go_X1;
                        AxisY1.DotPosition[15] = Go_Y1;
                        break;
                    case DJ_Type.视觉检测:
                        // 视觉检测 also uses slot 0 but adds GoCamX and GoCamY, as 圆孔点胶 and 测高 do.
                        Data.Main.BaseStructure.XYZPosition Offset3 = new Data.Main.BaseStructure.XYZPosition() { X = MoveOffset.X[0], Y = MoveOffset.Y[0], Z = MoveOffset.Z[0] };
                        AxisX.DotPosition[15] = Go_X + (*OriginPos).X + Offset3.X;
                        AxisY.DotPosition[15] = Go_Y + (*OriginPos).Y + Offset3.Y;
                        AxisZ.DotPosition[15] = CamPos_Z + Go_Z + (*OriginPos).Z + Offset3.Z;
                        AxisC.DotPosition[15] = Go_C;
                        AxisA.DotPosition[15] = Go_A;
                        AxisX1.DotPosition[15] = Go_X1+GoCamX;
                        AxisY1.DotPosition[15] = Go_Y1 + GoCamY;
                        break;
                    // Any other type, including 无, clears Go.
                    default: Go = false;break;
                }
            }
            // Follows dot 15 while Go is true, gated by manual mode, homing, no 点胶/擦胶/校准 run and
            // IsSafety.
            YK.YK_Controler.Dot_Run(AxisX, AxisY, AxisZ, AxisC, AxisA, AxisX1, AxisY1, 0, true, 15, Data.PLC.Manual[ProgramNum] && Data.PLC.回零完成[ProgramNum] & !点胶运行 && !擦胶运行 && !校准运行 & IsSafety, Go);

            // Path test sets the panel to 玻璃到位 so that DJ's step 2 accepts it, then starts DJ
            // through 点胶运行.
            if(Data.PLC.DF(路径测试X.Value) && 单元启用HR.Value && IsSafetyMan && 平台.Panel[0].Vacuum.Valve)
            {
                平台.Panel[0].PanelState = Data.Main.BaseStructure.UnitObject_Base.PanelState.玻璃到位;
                点胶运行 = true;
            }
            // Wipe, calibration and centre calibration each start from their input only under
            // IsSafetyMan; calibration also needs AxisY.Dot_LE(1, 100).
            if (Data.PLC.DF(擦胶X.Value) && IsSafetyMan) 擦胶运行 = true;
            if (Data.PLC.DF(校准X.Value) && IsSafetyMan && AxisY.Dot_LE(1,100) ) 校准运行 = true;
            if (Data.PLC.DF(圆心校准X.Value) && IsSafetyMan) 圆心校准运行 = true;

            // JET3型 and 针阀型 share Needle_CJ, and 失能 runs no wipe flow and takes no T slots, so the
            // slot numbers used by later routines depend on the valve type.
            switch (ValveType)
            {
                case YK.YK_Controler.ValveType.JET1型:
                    Jet1_CJ(Data.PLC.Wait[ProgramNum, UnitNum], YK.YK_Controler.Card.EmgTime.Out && Data.PLC.回零完成[ProgramNum], ref 擦胶运行);
                    break;
                case YK.YK_Controler.ValveType.JET2型:
                    Jet2_CJ(Data.PLC.Wait[ProgramNum, UnitNum], YK.YK_Controler.Card.EmgTime.Out && Data.PLC.回零完成[ProgramNum], ref 擦胶运行);
                    break;
                case YK.YK_Controler.ValveType.JET3型:
                case YK.YK_Controler.ValveType.针阀型:
                    Needle_CJ(Data.PLC.Wait[ProgramNum, UnitNum], YK.YK_Controler.Card.EmgTime.Out && Data.PLC.回零完成[ProgramNum], ref 擦胶运行);
                    break;
                case YK.YK_Controler.ValveType.失能:
                    break;
            }
            // DJ's EN does not include Manual, so DJ also runs when DJ_S sets 点胶运行 in auto. JZ and
            // YXJZ stop when manual mode ends, and YXJZ also needs the vacuum valve on.
            DJ(YK.YK_Controler.Card.EmgTime.Out && Data.PLC.回零完成[ProgramNum], ref 点胶运行);
            JZ(YK.YK_Controler.Card.EmgTime.Out && Data.PLC.回零完成[ProgramNum] && Data.PLC.Manual[ProgramNum], ref 校准运行);
            YXJZ(YK.YK_Controler.Card.EmgTime.Out && Data.PLC.回零完成[ProgramNum] && Data.PLC.Manual[ProgramNum] && 平台.Panel[0].Vacuum.Valve, ref 圆心校准运行);

            // Vacuum on with 无玻璃 becomes 玻璃到位; vacuum off with any other state becomes 无玻璃.
            if (平台.Panel[0].Vacuum.Valve && 平台.Panel[0].PanelState == Data.Main.BaseStructure.UnitObject_Base.PanelState.无玻璃)
            {
                平台.Panel[0].PanelState = Data.Main.BaseStructure.UnitObject_Base.PanelState.玻璃到位;
            }
            else if (!平台.Panel[0].Vacuum.Valve  && 平台.Panel[0].PanelState != Data.Main.BaseStructure.UnitObject_Base.PanelState.无玻璃)
            {
                平台.Panel[0].PanelState = Data.Main.BaseStructure.UnitObject_Base.PanelState.无玻璃;
            }
            //长时间运行报警《硬编
            if (Data.PLC.DF(Data.PLC.Pulse_1s))
            {
                // Each DF of Pulse_1s adds 1. With U胶剩余时间 8, the alarm at index GroupIndex is set
                // from 28800 counts on.
                L胶剩余时间Show.Value += 1;
            }
            Data.PLC.Alm[Data.Main.AlmControler.AlmType.胶水剩余时间不足, (byte)GroupIndex] = L胶剩余时间Show.Value >= U胶剩余时间.Value * 3600;
            // Early warning on DF of the band check: with U胶剩余时间 8 the band runs from 27000 up to
            // 28800, and the alarm uses index GroupIndex + 4.
            if (Data.PLC.DF(L胶剩余时间Show.Value >= (U胶剩余时间.Value- 0.5)*3600 && L胶剩余时间Show.Value < U胶剩余时间.Value * 3600))
            {
                Data.PLC.Alm[Data.Main.AlmControler.AlmType.胶水剩余时间不足, (byte)(GroupIndex+4)] = true;
            }
            if (Data.PLC.DF(Data.PLC.Pulse_1s))
            {
                L胶预热时间Show.Value += 1;
            }
            // The preheat limit sets the same alarm type at index GroupIndex + 2. Neither counter
            // is reset in this class.
            if (Data.PLC.DF(L胶预热时间Show.Value >= U胶预热时间.Value * 3600))
            {
                Data.PLC.Alm[Data.Main.AlmControler.AlmType.胶水剩余时间不足, (byte)(GroupIndex + 2)] = true;
            }
        }
        /// <summary>
        /// Runs the wipe cylinder with the manual input, the sensor and its inverse, then copies
        /// its Valve to the output.
        /// </summary>
        public virtual void Cylinder()
        {
            擦胶气缸.Ex_S(Data.PLC.Manual[ProgramNum], 擦胶气缸X.Value, 擦胶气缸Sensor.Value, !擦胶气缸Sensor.Value, 2, 2, YK.YK_Controler.Card.EmgTime.Out, 200, 80);//200unit
            擦胶气缸Y.Value = 擦胶气缸.Valve;
        }
        /// <summary>
        /// Runs the platform vacuum and maps it to outputs. 平台真空Y mirrors Valve, while 平台真空Y_Out
        /// and the destroy output stay off in 空跑模式. Y_Keep is set on the vacuum controller output
        /// on every scan.
        /// </summary>
        public virtual void Vacuum()
        {
            平台.Panel[0].Vacuum.Ex(Data.PLC.空跑模式.Value, Data.PLC.Manual[ProgramNum], 平台真空X.Value, 平台真空Sensor.Value, 2, 2, 20, YK.YK_Controler.Card.EmgTime.Out, 200);//200,200unit    
            YK.YK_Controler.Card.ControlerY[YK.YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumYNo.FixedElementField].Y_Keep = true;
            平台真空Y.Value = 平台.Panel[0].Vacuum.Valve;
            平台真空Y_Out.Value = (平台.Panel[0].Vacuum.Valve) && !Data.PLC.空跑模式.Value;
            // With ALMOnRst set, a vacuum alarm drops both the valve and the alarm, so the check
            // below then resets PanelState to 无玻璃.
            if (平台.Panel[0].Vacuum.ALMOnRst && 平台.Panel[0].Vacuum.ALM_On)
            {
                平台.Panel[0].Vacuum.Valve = false;
                平台.Panel[0].Vacuum.ALM_On = false;
            }
            if (!平台.Panel[0].Vacuum.Valve && 平台.Panel[0].PanelState != Data.Main.BaseStructure.UnitObject_Base.PanelState.无玻璃)
            {
                平台.Panel[0].PanelState = Data.Main.BaseStructure.UnitObject_Base.PanelState.无玻璃;
            }
            平台真空破坏Y.Value = 平台.Panel[0].Vacuum.ValveEx && !Data.PLC.空跑模式.Value;
        }
        /// <summary>
        /// JET1 wipe: retract the cylinder and raise Z, move X 20 past the wipe X, lower to the
        /// purge Z and open the valve for D排胶时间, return X to dot 13, lower Z and extend the
        /// cylinder, wait on slot +1, raise and retract, then start a tape feed. Steps 0 to 4 hold
        /// while Wait is set.
        /// </summary>
        public virtual void Jet1_CJ(bool Wait, bool EN, ref bool Run)
        {
            Data.PLC.Tim_Internal = true;

            // Losing EN aborts the run. DN(Run) then clears 点胶_ON and DotBusy, and U is zeroed so
            // that the next run restarts from step 0.
            if (!EN) Run = false;
            if (Data.PLC.DN(Run)) { 点胶_ON = false; Data.PLC.DotBusy = false; }//结束时关锁，防止超时跳过时出轴
            if (!Run) 擦胶流程.U = 0;
            // A pass starts only with no step active, no tape feed running and the door closed.
            // DotBusy is held only in manual mode and not during calibration.
            if (Run & 擦胶流程.U == 0 && !擦胶电机&& Data.PLC.DoorClose[ProgramNum])
            {
                Data.PLC.DotBusy = Data.PLC.Manual[ProgramNum] && !校准运行;//手动校正时不锁轴
                擦胶流程[0] = true;
            }
            if (擦胶流程[0] & Run & EN & !Wait)
            {             
                擦胶气缸.Valve = false;
                YK.YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0) && 擦胶气缸.Off)
                {
                    擦胶流程[0] = false;
                    擦胶流程[1] = true;
                }
            }
            if (擦胶流程[1] & Run & EN & !Wait)
            {
                // Dot 15 is a scratch entry; the X target here is dot 13 plus 20.
                AxisX.DotPosition[15] = AxisX.DotPosition[13] + 20;
                YK.YK_Controler.DotMove(AxisX, 15);
                if (AxisX.DotFlag(15))
                {
                    YK.YK_Controler.DotMove(AxisZ, 14);
                if (AxisZ.DotFlag(14))
                {                    
                        // In 空跑模式 both the direct valve write and 点胶_ON stay off.
                        胶阀Y.Value = !Data.PLC.空跑模式.Value;//排胶阀打开
                        点胶_ON = D排胶时间.Value > 0 && !Data.PLC.空跑模式.Value;
                        擦胶流程[1] = false;
                        擦胶流程[2] = true;
                    }
                }
            }
            // The Tim call sits outside the step test, so it runs on every scan with step 2 as its
            // input and D排胶时间 as its preset.
            Data.PLC.T[Data.PLC.InternalTimAddr].Tim(擦胶流程[2], (uint)D排胶时间.Value, Data.PLC.Tim_Type.OFF);//100
            if ((擦胶流程[2] && Data.PLC.T[Data.PLC.InternalTimAddr].Out) & Run & EN & !Wait)
            {
                胶阀Y.Value = false;//排胶阀关闭
                点胶_ON = false;
                YK.YK_Controler.DotMove(AxisX, 13);
                if (AxisX.DotFlag(13))
                {
                    擦胶流程[2] = false;
                    擦胶流程[3] = true;
                }
            }
            if (擦胶流程[3] & Run & EN & !Wait)
            {
                YK.YK_Controler.DotMove(AxisZ, 13);
                if (AxisZ.DotFlag(13))
                {
                    擦胶气缸.Valve = true;
                    if (擦胶气缸.On)
                    {
                        擦胶流程[3] = false;
                        擦胶流程[4] = true;
                    }
                }
            }
            // Slot +1 with preset 5 delays step 4 after the cylinder is out.
            Data.PLC.T[Data.PLC.InternalTimAddr + 1].Tim(擦胶流程[4], 5, Data.PLC.Tim_Type.OFF);//100
            if (Data.PLC.T[Data.PLC.InternalTimAddr + 1].Out & Run & EN & !Wait)
            {
                YK.YK_Controler.DotMove(AxisZ, 0);
                擦胶气缸.Valve = false;
                if (AxisZ.DotFlag(0) && 擦胶气缸.Off)
                {
                    擦胶流程[4] = false;
                    擦胶流程[5] = true;
                }
            }
            // The final step ignores Wait. A tape feed starts only outside 空跑模式 with the unit and
            // glue output enabled, and EncTemp is recorded so CJMan can stop the feed by distance.
            if (擦胶流程[5] & Run & EN)
            {
                if (!Data.PLC.空跑模式.Value && 单元启用HR.Value && 出胶有效HR.Value) { EncTemp = L无尘布Show.Value; 擦胶电机 = true; }
                Run = false;
                擦胶流程[5] = false;
                Data.PLC.DotBusy = false;
            }
            Data.PLC.Tim_Internal = false;
            // Two slots used, +0 and +1.
            Data.PLC.InternalTimAddr += 2;
        }
        /// <summary>
        /// JET2 wipe: raise Z and, if 擦胶吐胶 is set, purge first. Then retract the cylinder and move
        /// X to L擦胶X through dot 15, wait for any tape feed to stop, lower Z to dot 13 and start a
        /// feed, which ends the run with Z left at dot 13.
        /// </summary>
        public virtual void Jet2_CJ(bool Wait, bool EN, ref bool Run)
        {
            Data.PLC.Tim_Internal = true;
           
            if (!EN) Run = false;
            if (Data.PLC.DN(Run)) { 点胶_ON = false; Data.PLC.DotBusy = false; }
            if (!Run) 擦胶流程.U = 0;
            if (Run & 擦胶流程.U == 0 && !擦胶电机 && Data.PLC.DoorClose[ProgramNum])
            {
                // 卷带计数 wraps when it reaches D卷带计数: with a limit of 3 it goes 1, 2, 0 on
                // successive passes.
                计数 = 0;
                卷带计数++;
                if (卷带计数 >= D卷带计数.Value)
                {
                    卷带计数 = 0;
                }
                Data.PLC.DotBusy = Data.PLC.Manual[ProgramNum] && !校准运行;
                擦胶流程[0] = true;
            }
            if (擦胶流程[0] & Run & EN & !Wait)
            {
                YK.YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0))
                {
                    擦胶流程[0] = false;                    
                    // 擦胶吐胶 sends the pass through the purge branch (steps 6 to 9). That branch
                    // clears the flag and returns to step 0, which then takes the normal path.
                    if (擦胶吐胶) 擦胶流程[6] = true; else 擦胶流程[1] = true;
                }
            }
            if (擦胶流程[1] & Run & EN & !Wait)
            {
                擦胶气缸.Valve = false;
                AxisX.DotPosition[15] = L擦胶X.Value;
                YK.YK_Controler.DotMove(AxisX, 15);
                if (AxisX.DotFlag(15) && 擦胶气缸.Off)
                {
                    擦胶流程[1] = false;
                    擦胶流程[2] = true;
                }
            }
            // Waits for the previous tape feed to stop before lowering Z.
            if (擦胶流程[2] & Run & EN & !Wait && !擦胶电机)
            {
                YK.YK_Controler.DotMove(AxisZ, 13);
                if (AxisZ.DotFlag(13))
                {
                    擦胶流程[2] = false;
                    擦胶流程[3] = true;                                   
                }
            }
            // Starts the feed from the current L无尘布Show reading and ends the run without raising
            // Z.
            if (擦胶流程[3] & Run & EN & !Wait)
            {
                EncTemp = L无尘布Show.Value;
                擦胶电机 = true;                   
                擦胶流程[3] = false;                 
                Data.PLC.DotBusy = false;
                Run = false;
            }

            if (擦胶流程[6] & Run & EN & !Wait)
            {
                YK.YK_Controler.DotMove(AxisX, 14);
                if (AxisX.DotFlag(14))
                {
                    擦胶流程[6] = false;
                    擦胶流程[7] = true;
                }
            }
            if (擦胶流程[7] & Run & EN & !Wait)
            {
                YK.YK_Controler.DotMove(AxisZ, 14);
                if(AxisZ.DotFlag(14))
                {
                    擦胶流程[7] = false;
                    擦胶流程[8] = true;
                }
            }
            // Steps 8 and 9 do not check Run, EN or Wait; once the purge slot's Out appears, step
            // 9 returns to step 0.
            if(擦胶流程[8])
            {
                擦胶吐胶 = false;
                点胶_ON = D排胶时间.Value > 0;
                擦胶流程[8] = false;
                擦胶流程[9] = true;
            }
            Data.PLC.T[Data.PLC.InternalTimAddr].Tim(擦胶流程[9],(uint)D排胶时间.Value, Data.PLC.Tim_Type.OFF);
            if (Data.PLC.T[Data.PLC.InternalTimAddr].Out)//无需等轴
            {
                点胶_ON = false;
                擦胶流程[9] = false;
                擦胶流程[0] = true;
            }
            Data.PLC.Tim_Internal = false;
            // One slot used.
            Data.PLC.InternalTimAddr++;
        }
        /// <summary>
        /// Needle and JET3 wipe: retract and raise Z, move X to dot 13, lower Z and extend the
        /// cylinder, request the valve for D排胶时间, wait on slot +1, raise and retract, then start a
        /// tape feed.
        /// </summary>
        public virtual void Needle_CJ(bool Wait, bool EN, ref bool Run)
        {
            Data.PLC.Tim_Internal = true;
            if (!EN) Run = false;
            if (Data.PLC.DN(Run)) { 点胶_ON = false; Data.PLC.DotBusy = false; }//结束时关锁，防止超时跳过时出轴
            if (!Run) 擦胶流程.U = 0;
            if (Run & 擦胶流程.U == 0 && !擦胶电机 && Data.PLC.DoorClose[ProgramNum])
            {
                Data.PLC.DotBusy = Data.PLC.Manual[ProgramNum] && !校准运行;//手动校正时不锁轴
                擦胶流程[0] = true;
            }
            if (擦胶流程[0] & Run & EN & !Wait)
            {
                擦胶气缸.Valve = false;
                YK.YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0) && 擦胶气缸.Off)
                {
                    擦胶流程[0] = false;
                    擦胶流程[1] = true;
                }
            }
            if (擦胶流程[1] & Run & EN & !Wait)
            {
                YK.YK_Controler.DotMove(AxisX, 13);
                if (AxisX.DotFlag(13))
                {
                    擦胶流程[1] = false;
                    擦胶流程[2] = true;
                }
            }
            if (擦胶流程[2] & Run & EN & !Wait)
            {
                YK.YK_Controler.DotMove(AxisZ, 13);
                if (AxisZ.DotFlag(13))
                {
                    擦胶气缸.Valve = true;
                    if (擦胶气缸.On)
                    {
                        擦胶流程[2] = false;
                        擦胶流程[3] = true;
                    }
                }
            }
            if (擦胶流程[3] & Run & EN & !Wait)
            {
                // In 空跑模式 点胶_ON stays off, so step 4 only waits out the slot.
                if(!Data.PLC.空跑模式.Value) 点胶_ON = D排胶时间.Value > 0;
                擦胶流程[3] = false;
                擦胶流程[4] = true;
            }
            Data.PLC.T[Data.PLC.InternalTimAddr].Tim(擦胶流程[4], (uint)D排胶时间.Value,Data.PLC.Tim_Type.OFF);//100
            if ((擦胶流程[4] && Data.PLC.T[Data.PLC.InternalTimAddr].Out) & Run & EN & !Wait)
            {
                点胶_ON = false;
                擦胶流程[4] = false;
                擦胶流程[5] = true;
            }
            // Slot +1 with preset 5 delays the lift after the purge.
            Data.PLC.T[Data.PLC.InternalTimAddr + 1].Tim(擦胶流程[5], 5, Data.PLC.Tim_Type.OFF);//100
            if (Data.PLC.T[Data.PLC.InternalTimAddr + 1].Out & Run & EN & !Wait)
            {
                YK.YK_Controler.DotMove(AxisZ, 0);
                擦胶气缸.Valve = false;
                if (AxisZ.DotFlag(0) && 擦胶气缸.Off)
                {
                    擦胶流程[5] = false;
                    擦胶流程[6] = true;
                }
            }
            // The final step ignores Wait, and the feed starts only outside 空跑模式 with the unit and
            // glue output enabled.
            if (擦胶流程[6] & Run & EN)
            {
                if (!Data.PLC.空跑模式.Value && 单元启用HR.Value && 出胶有效HR.Value) { EncTemp = L无尘布Show.Value; 擦胶电机 = true; }
                Run = false;
                擦胶流程[6] = false;
                Data.PLC.DotBusy = false;
            }
            Data.PLC.Tim_Internal = false;
            Data.PLC.InternalTimAddr += 2;
        }


        /// <summary>
        /// Needle calibration: raise Z, put C, A, X1 and Y1 at dot 1 and run a wipe, move X/Y over
        /// L校准位置, run the ContinuesMove profile tied to 对针X to set L基准相对Z, optionally dispense,
        /// then view the point with the camera and correct L基准相对X/Y.
        /// </summary>
        public virtual void JZ(bool EN, ref bool Run)
        {
            bool IsSafety = (InterlockLink[InterlockArcClass.Transport_BType.InSafety, DisNo] && InterlockLink[InterlockArcClass.Transport_BType.OutSafety, DisNo] || InterlockLinkUnLock.Value) && Data.PLC.DoorClose[ProgramNum];
            Data.PLC.Tim_Internal = true;
            if (!EN) Run = false;
            if (!Run) 校准流程.U = 0;
            if (Data.PLC.DN(Run)) Data.PLC.DotBusy = false;
            // Each start clears this group's 校准超时 alarm and takes DotBusy in any mode.
            if (Run & 校准流程.U == 0)
            {
                Data.PLC.Alm[Data.Main.AlmControler.AlmType.校准超时, (byte)GroupIndex] = false;
                校准流程[0] = true;
                Data.PLC.DotBusy = true;
            }
            if (校准流程[0] & Run & EN && !擦胶运行)
            {
                YK.YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0))
                {
                    校准流程[0] = false;
                    校准流程[1] = true;
                }
            }
            // Group 1 writes 180 into C dot 1 before moving; CenPos resets it to 0 on each scan,
            // so it is rewritten on every scan this step runs.
            if (校准流程[1] & Run & EN & IsSafety && !擦胶运行)
            {
                if(GroupIndex == 1)
                {
                    AxisC.DotPosition[1] = 180;
                    YK.YK_Controler.DotMove(AxisC, 1);
                }
                else
                {
                    YK.YK_Controler.DotMove(AxisC, 1);
                }
                YK.YK_Controler.DotMove(AxisA, 1);
                YK.YK_Controler.DotMove(AxisX1, AxisY1, 1);
                if ( AxisC.DotFlag(1) && AxisA.DotFlag(1) && AxisX1.DotFlag(1) && AxisY1.DotFlag(1))
                {
                    // Requests a wipe; step 2 waits for 擦胶运行 to clear, so the wipe finishes before
                    // X and Y move.
                    擦胶运行 = true;
                    校准流程[1] = false;
                    校准流程[2] = true;
                }
            }
            if (校准流程[2] & Run & EN & IsSafety && !擦胶运行)
            {
                AxisX.DotPosition[15] = L校准位置X.Value;
                AxisY.DotPosition[15] = L校准位置Y.Value;
                YK.YK_Controler.DotMove(AxisX, AxisY, 15);
                if (AxisX.DotFlag(15) && AxisY.DotFlag(15))
                {
                    // Queued Z profile: to 2 below L校准位置Z at the axis maximum speed, then to 1
                    // above at speed 1, a negative velocity move, the 对针X input in FE mode, a
                    // relative move of 0.01 and a delay of 200000.
                    ContinuesMove(AxisZ, new double[] { L校准位置Z.Value - 2, L校准位置Z.Value + 1 }, new double[] { *AxisZ.DotMaxVel, 1 }, 0.01, 200000, 对针X.Addr, YKCat2.YKM_TrigMode.FE);//200mS
                    校准流程[2] = false;
                    校准流程[3] = true;                 
                }
            }
            // Slot +0 with 1000 runs while Z is busy in step 3. If its Out appears before Z stops,
            // the step takes the timeout branch below.
            Data.PLC.T[Data.PLC.InternalTimAddr].Tim(校准流程[3] && AxisZ.Busy, 1000,Data.PLC.Tim_Type.OFF);//1000mS
            if (校准流程[3] & Run & EN)
            {
                if (!AxisZ.Busy)
                {
                    AxisZ.GetStatus();
                    // Height relative to the nominal: stopping at 12.35 with L校准位置Z 12.0 stores
                    // 0.35.
                    L基准相对Z.Value = AxisZ.Position  - L校准位置Z.Value;
                    校准流程[3] = false;
                    校准流程[5] = true;
                }
                // On timeout AxisZ.Busy is forced false. In simulation the flow carries on to step
                // 5; otherwise step 4 raises Z, sets 校准超时 and ends.
                if (Data.PLC.T[Data.PLC.InternalTimAddr].Out)
                {
                    AxisZ.Busy = false;
                    if ((*Data.PLC.Sys).Simulation)
                    {
                        校准流程[3] = false;
                        校准流程[5] = true;
                    }
                    else
                    {
                        校准流程[3] = false;
                        校准流程[4] = true;
                    }
                }
            }
            if (校准流程[4] & Run &EN)
            {
                YK.YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0))
                {
                    Data.PLC.Alm[Data.Main.AlmControler.AlmType.校准超时, (byte)GroupIndex] = true;
                    校准流程[4] = false;
                    Data.PLC.DotBusy = false;
                    Run = false;
                }
            }
            // With D校准吐胶 positive the valve is requested and slot +1 holds it for that preset;
            // otherwise the flow skips straight to step 7.
            if (校准流程[5])
            {
                if (D校准吐胶.Value > 0)
                {
                    点胶_ON = D校准吐胶.Value > 0;
                    校准流程[5] = false;
                    校准流程[6] = true;
                }
                else
                {
                    校准流程[5] = false;
                    校准流程[7] = true;
                }
            }
            Data.PLC.T[Data.PLC.InternalTimAddr + 1].Tim(校准流程[6] && 点胶_ON, (uint)D校准吐胶.Value, Data.PLC.Tim_Type.OFF);//100
            if (Data.PLC.T[Data.PLC.InternalTimAddr + 1].Out & Run && EN)
            {
                点胶_ON = false;
                校准流程[6] = false;
                校准流程[7] = true;
            }
            // Slot +2 with 10 delays the Z lift after the dispense.
            Data.PLC.T[Data.PLC.InternalTimAddr + 2].Tim(校准流程[7], 10, Data.PLC.Tim_Type.OFF);//100
            if (Data.PLC.T[Data.PLC.InternalTimAddr + 2].Out & Run & EN)
            {
                YK.YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0))
                {                   
                    校准流程[7] = false;
                    校准流程[8] = true;
                }
            }
            if (校准流程[8] & Run & EN & IsSafety)
            {
                // The camera target is the calibration point minus the stored offsets: L校准位置X 50
                // and L基准相对X 30 put X at 20.
                AxisX.DotPosition[15] = L校准位置X.Value - L基准相对X.Value;
                AxisY.DotPosition[15] = L校准位置Y.Value - L基准相对Y.Value;
                YK.YK_Controler.DotMove(AxisX, AxisY, 15);
                if (AxisX.DotFlag(15) && AxisY.DotFlag(15))
                {                                   
                    校准流程[8] = false;
                    校准流程[9] = true;
                }
            }
            if (校准流程[9] & Run & EN)
            {
                同轴光源HR.Value = true;
                // MoveOffset.Z[1] already holds L基准相对Z + DisPos_Z − CamPos_Z, so subtracting it
                // brings Z to the camera height for this point.
                AxisZ.DotPosition[15] = L校准位置Z.Value - MoveOffset.Z[1];
                YK.YK_Controler.DotMove(AxisZ, 15);
                if (AxisZ.DotFlag(15))
                {                    
                    校准流程[9] = false;
                    校准流程[10] = true;
                }
            }
            // Slot +3 with 20 requires X, Y and Z all in position before the camera is started
            // with SetMan.
            Data.PLC.T[Data.PLC.InternalTimAddr + 3].Tim(校准流程[10] && AxisX.INP && AxisY.INP && AxisZ.INP, 20,Data.PLC.Tim_Type.OFF);//20mS
            if (Data.PLC.T[Data.PLC.InternalTimAddr + 3].Out)
            {
                Data.Main.Camera.SetMan(CameraNum, true, -1,-1 , false, false, false, "");
                校准流程[10] = false;
                校准流程[11] = true;
            }
            // Runs once GetMan reads false. The first result's Q_COL and Q_ROW, divided by 1000,
            // are subtracted from L基准相对X and L基准相对Y; an empty result raises 校准超时 instead.
            if (校准流程[11] & Run & !Data.Main.Camera.GetMan(CameraNum))
            {
                Data.Main.Camera.GetResult(CameraNum);
                if (Data.Main.Camera.Result[CameraNum].Count > 0)
                {
                    L基准相对X.Value  -= (Data.Main.Camera.Result[CameraNum][0].Q_COL / 1000);
                    L基准相对Y.Value -= (Data.Main.Camera.Result[CameraNum][0].Q_ROW / 1000);
                }
                Data.PLC.Alm[Data.Main.AlmControler.AlmType.校准超时, (byte)GroupIndex] = Data.Main.Camera.Result[CameraNum].Count==0;
                校准流程[11] = false;
                Data.PLC.DotBusy = false;
                Run = false;
            }
            Data.PLC.Tim_Internal = false;
            // Four slots, +0 to +3.
            Data.PLC.InternalTimAddr += 4;
        }
        /// <summary>
        /// Centre calibration for axis C: from dot 1 it takes three shots with C at 0, 120 and 240,
        /// fits a circle through the three points, adds the centre to L基准X/L基准Y and returns the
        /// axes to dot 1.
        /// </summary>
        public virtual void YXJZ(bool EN, ref bool Run)
        {
            bool IsSafety = (InterlockLink[InterlockArcClass.Transport_BType.InSafety, DisNo] && InterlockLink[InterlockArcClass.Transport_BType.OutSafety, DisNo] || InterlockLinkUnLock.Value) && Data.PLC.DoorClose[ProgramNum];
            Data.PLC.Tim_Internal = true;
            if (!EN) Run = false;
            if (!Run) 圆心校准流程.U = 0;
            if (Data.PLC.DN(Run)) Data.PLC.DotBusy = false;
            // Each start clears 校准超时, resets the shot counter and takes DotBusy.
            if (Run & 圆心校准流程.U == 0)
            {
                Data.PLC.Alm[Data.Main.AlmControler.AlmType.校准超时, (byte)GroupIndex] = false;
                圆心校准计数 = 0;
                圆心校准流程[0] = true;
                Data.PLC.DotBusy = true;
            }
            if (圆心校准流程[0] & Run & EN)
            {
                // Z goes to dot 1, the reference Z at camera height set by CenPos.
                YK.YK_Controler.DotMove(AxisZ, 1);
                if (AxisZ.DotFlag(1))
                {
                    圆心校准流程[0] = false;
                    圆心校准流程[1] = true;
                }
            }
            if (圆心校准流程[1] & Run & EN & IsSafety)
            {
                YK.YK_Controler.DotMove(AxisC, 1);
                YK.YK_Controler.DotMove(AxisX, AxisY, 1);
                YK.YK_Controler.DotMove(AxisA, 1);
                YK.YK_Controler.DotMove(AxisX1, AxisY1, 1);
                if (AxisX.DotFlag(1) && AxisY.DotFlag(1) && AxisC.DotFlag(1) && AxisA.DotFlag(1) && AxisX1.DotFlag(1) && AxisY1.DotFlag(1))
                {
                    圆心校准流程[1] = false;
                    圆心校准流程[2] = true;
                }
            }
            if (圆心校准流程[2] & Run & EN & IsSafety)
            {
                // The C target steps by 120 per shot: counts 0, 1 and 2 give 0, 120 and 240.
                AxisC.DotPosition[15] = 120 * 圆心校准计数;
                YK.YK_Controler.DotMove(AxisC, 15);
                if (AxisC.DotFlag(15))
                {
                    圆心校准流程[2] = false;
                    圆心校准流程[3] = true;
                }
            }

            Data.PLC.T[Data.PLC.InternalTimAddr].Tim(圆心校准流程[3] && AxisX.INP && AxisY.INP && AxisZ.INP && AxisA.INP && AxisC.INP, 20,Data.PLC.Tim_Type.OFF);//20mS
            if (Data.PLC.T[Data.PLC.InternalTimAddr].Out)
            {
                // The trigger number is 10 + GroupIndex, so group 1 uses 11.
                Data.Main.Camera.SetTrigger(CameraNum, 10 + (int)GroupIndex);
                圆心校准流程[3] = false;
                圆心校准流程[4] = true;
            }
            if (圆心校准流程[4] & Run & !Data.Main.Camera.Busy(CameraNum))
            {                         
                Data.Main.Camera.GetResult(CameraNum);
                if (Data.Main.Camera.Result[CameraNum].Count > 0)
                {
                    // Results are divided by 1000 before they are stored, as in JZ.
                    圆心临时位置[圆心校准计数].X = Data.Main.Camera.Result[CameraNum][0].Q_COL / 1000;
                    圆心临时位置[圆心校准计数].Y = Data.Main.Camera.Result[CameraNum][0].Q_ROW / 1000;
                    圆心校准计数 ++;
                    // After the third point GetCenter fits the centre. On success arc.middle is
                    // added to L基准X/Y, which CenPos uses from the next scan; on failure 校准超时 is
                    // raised. Either way the axes then return to dot 1.
                    if (圆心校准计数 >= 3)
                    {
                        Data.Main.BaseStructure.ArcPass arc = new Data.Main.BaseStructure.ArcPass();
                        if (Data.Main.Calculate.GetCenter(圆心临时位置[0], 圆心临时位置[1], 圆心临时位置[2], ref arc))
                        {
                            L基准X.Value += arc.middle.X;
                            L基准Y.Value += arc.middle.Y;
                        }
                        else Data.PLC.Alm[Data.Main.AlmControler.AlmType.校准超时, (byte)GroupIndex] = true;
                        圆心校准流程[4] = false;
                        圆心校准流程[5] = true;
                        圆心校准计数 = 0;
                    }
                    else
                    {
                        圆心校准流程[4] = false;
                        圆心校准流程[2] = true;
                    }
                }
                else
                {
                    // A missing result raises 校准超时 and skips the remaining shots.
                    Data.PLC.Alm[Data.Main.AlmControler.AlmType.校准超时, (byte)GroupIndex] = true;
                    圆心校准流程[4] = false;
                    圆心校准流程[5] = true;
                }
            }
            if (圆心校准流程[5] & Run & EN & IsSafety)
            {
                YK.YK_Controler.DotMove(AxisC, 1);
                YK.YK_Controler.DotMove(AxisX, AxisY, 1);
                YK.YK_Controler.DotMove(AxisA, 1);
                YK.YK_Controler.DotMove(AxisX1, AxisY1, 1);
                if (AxisX.DotFlag(1) && AxisY.DotFlag(1) && AxisC.DotFlag(1) && AxisA.DotFlag(1) && AxisX1.DotFlag(1) && AxisY1.DotFlag(1))
                {
                    圆心校准流程[5] = false;
                    Data.PLC.DotBusy = false;
                    Run = false;
                }
            }
            Data.PLC.Tim_Internal = false;
            // Four slots are reserved; only +0 is used.
            Data.PLC.InternalTimAddr += 4;
        }
        /// <summary>
        /// Built for a 23-bit count, giving 8388608 counts per turn.
        /// </summary>
        public AxisC_Calculator AxisC_Ex = new AxisC_Calculator(23);
        public partial struct AxisC_Calculator
        {
            public int InitialEncoderValue; // 记录上电时的编码器初始值
            /// <summary>
            /// Always a power of two, so the uint wraparound in CalculatePosition and the modulo
            /// agree.
            /// </summary>
            public uint CountsPerRevolution;
            /// <summary>
            /// bit must be between 0 and 31; C# masks uint shift counts to five bits, so 32 would
            /// give 1 count per turn.
            /// </summary>
            public AxisC_Calculator(int bit)
            {
                CountsPerRevolution = 1U << bit; // 编码器每转计数值
                InitialEncoderValue = 0;        
            }

            // 计算轴C的实际位置（以0位置为基准）
            public uint CalculatePosition(int currentEncoderValue)
            {
                // 将初始值和当前值转为无符号整数
                uint initialValue = (uint)InitialEncoderValue;
                // Example: an initial value of -6 and a current value of 10 become 4294967290 and
                // 10, and the uint subtraction wraps to 16.
                uint currentValue = (uint)currentEncoderValue;

                // 计算增量（自动处理0xFFFFFFFF到0的跳变）
                uint delta = currentValue - initialValue;

                // 消除累积圈数的影响，仅取余数得到相对位置
                uint relativePosition = delta % CountsPerRevolution;

                // With 8388608 counts per turn, a delta of 8388700 returns 92.
                return relativePosition;
            }
        }
        /// <summary>
        /// When set, SetPosition writes the negated angle.
        /// </summary>
        public bool IsEncoderReversal = false;
        /// <summary>
        /// DJ calls this once Z reaches dot 0 at the start of each run, so axis C's Position is
        /// rebuilt from the encoder before C moves.
        /// </summary>
        private void SetPosition(YK.YK_Axis Axis)
        {
            // The encoder count is turned into degrees within one turn and brought into -180..180.
            // For example, 3/4 of a turn gives 270, which is stored as -90. The sign is inverted
            // only when IsEncoderReversal is set.
            double value =((double) AxisC_Ex.GetEncoder(Axis) / AxisC_Ex.CountsPerRevolution) * 360;
            if (value > 180) value -= 360;
            if (IsEncoderReversal) Axis.Position = -value;
            else Axis.Position = value;
        }
        /// <summary>
        /// Dispensing driven by 点胶运行: raise Z and rebuild C from its encoder, put A and C at dot 1,
        /// and if a panel is ready, hand the job to the controller through Run. When the group is
        /// no longer Busy, it maps ALM_Code to alarms and PanelState, raises Z, brings C to the
        /// nearer full-turn mark and loops to step 2, where a panel that is no longer ready ends
        /// the run.
        /// </summary>
        public virtual void DJ(bool EN, ref bool Run)
        {
            bool IsSafety = (InterlockLink[InterlockArcClass.Transport_BType.InSafety, DisNo] && InterlockLink[InterlockArcClass.Transport_BType.OutSafety, DisNo] || InterlockLinkUnLock.Value) && Data.PLC.DoorClose[ProgramNum];
            if (!EN) Run = false;
            // Runs on DF(AxisC.IsHomed), whether or not Run is set.
            if (Data.PLC.DF(AxisC.IsHomed)) AxisC_Ex.SetEncoderZero(AxisC);
            if (Data.PLC.DFN(Run)) 点胶_ON = false;
            if (!Run) 点胶流程.U = 0;
            // DotBusy is held only in manual mode; the stopwatch restarts for each run.
            if (Run & 点胶流程.U == 0)
            {
                点胶流程[0] = true;              
                Data.PLC.DotBusy = Data.PLC.Manual[ProgramNum];//手动不需要锁
                StDJ.Restart();
            }
            // Shows milliseconds as seconds: 2500 ms shows 2.5. The watch is reset if it ever
            // passes uint.MaxValue milliseconds.
            D点胶计时Show.Value = StDJ.ElapsedMilliseconds /1000d;
            if (StDJ.ElapsedMilliseconds > uint.MaxValue)
            {
                StDJ.Stop();
                StDJ.Reset();
            }
            if (点胶流程[0])
            {
                YK.YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0))
                {
                    SetPosition(AxisC);//编码器回零
                    点胶流程[0] = false;
                    点胶流程[1] = true;
                }
            }
            if (点胶流程[1])
            {
                YK.YK_Controler.DotMove(AxisA, 1);
                YK.YK_Controler.DotMove(AxisC, 1);
                if (AxisA.DotFlag(1) && AxisC.DotFlag(1))
                {
                    点胶流程[1] = false;
                    点胶流程[2] = true;
                }
            }
            if (点胶流程[2])
            {

                // Ready means 玻璃到位 or 检测中 with the vacuum on, the unit enabled (or IsForceRun) and
                // no wipe running.
                if ((平台.Panel[0].PanelState == Data.Main.BaseStructure.UnitObject_Base.PanelState.玻璃到位 || 平台.Panel[0].PanelState == Data.Main.BaseStructure.UnitObject_Base.PanelState.检测中) && 平台.Panel[0].Vacuum.Valve && (单元启用HR.Value || IsForceRun) && !擦胶运行)
                {
                    点胶流程[2] = false;
                    点胶流程[3] = true;
                }
                else if (!擦胶运行)
                {
                    // When no panel is ready and the CCD calculation is complete, L取料位置 moves 0.01
                    // against Yp outside a ±0.05 band: Yp 0.08 lowers it by 0.01, and Yp 0.03
                    // leaves it alone. The run then ends.
                    if((*CCD_Pos).IsCalculateComplete)
                    {
                        if ((*CCD_Pos).Yp.FixedElementField > 0.05) 
                        { 
                            L取料位置.Value -= 0.01; 
                        }
                        else if ((*CCD_Pos).Yp.FixedElementField < -0.05) 
                        { 
                            L取料位置.Value += 0.01; 
                        }                            
                    }
                    StDJ.Stop();
                    点胶流程[2] = false;
                    Data.PLC.DotBusy = false;
                    Run = false;
                }
            }
            // Waits for IsSafety. CenPos refreshes the offsets first, and ALM_Code is set to 正常 so
            // that step 4 does not read an old code.
            if (点胶流程[3] & IsSafety)
            {
                CenPos();
                ALM_Code = DJ_ALM.正常;
                // Passes the panel's CCDPos and enables the valve only when both 出胶有效HR and 单元启用HR
                // are on; step 4 follows only if Run accepts.
                if (this.Run(*平台.Panel[0].CCDPos, (出胶有效HR.Value && 单元启用HR.Value)))
                {
                    点胶流程[3] = false;
                    点胶流程[4] = true;
                }
            }//检测过程中平台状态赋值为检测中
            // Moves 玻璃到位 to 检测中 only while the group is Busy, the vacuum is on and the CCD
            // calculation is complete.
            if (Busy && 平台.Panel[0].PanelState == Data.Main.BaseStructure.UnitObject_Base.PanelState.玻璃到位 && 平台.Panel[0].Vacuum.Valve && (*CCD_Pos).IsCalculateComplete) { 平台.Panel[0].PanelState = Data.Main.BaseStructure.UnitObject_Base.PanelState.检测中; }
            // CCD计算失败 follows GetMan on every scan except during calibration.
            Data.PLC.Alm[Data.Main.AlmControler.AlmType.CCD计算失败, (byte)GroupIndex] = Data.Main.Camera.GetMan(CameraNum) && !校准运行;
            // Runs once the group is no longer Busy. Each failure code queues a log entry with
            // level 2, sets its alarm and marks the panel 检测器件缺少; 正常 logs level 1 and marks the
            // panel 检测通过.
            if (点胶流程[4] && !Busy)
            {
                switch (ALM_Code)
                {
                    case DJ_ALM.检测失败:
                        Data.PLC.Log.Enqueue("1", 2);
                        Data.PLC.Alm[Data.Main.AlmControler.AlmType.位置检测失败, (byte)GroupIndex] = true;
                        平台.Panel[0].PanelState = Data.Main.BaseStructure.UnitObject_Base.PanelState.检测器件缺少;//未识别到
                        break;
                    case DJ_ALM.测高失败:
                        Data.PLC.Log.Enqueue("1", 2);
                        Data.PLC.Alm[Data.Main.AlmControler.AlmType.测高失败, (byte)GroupIndex] = true;
                        平台.Panel[0].PanelState = Data.Main.BaseStructure.UnitObject_Base.PanelState.检测器件缺少;
                        break;
                    case DJ_ALM.指令执行错误:
                        Data.PLC.Log.Enqueue("1", 2);
                        Data.PLC.Alm[Data.Main.AlmControler.AlmType.CCD命令执行错误, (byte)GroupIndex] = true;
                        平台.Panel[0].PanelState = Data.Main.BaseStructure.UnitObject_Base.PanelState.检测器件缺少;
                        break;
                    case DJ_ALM.外部程序失败:
                        Data.PLC.Log.Enqueue("1", 2);
                        Data.PLC.Alm[Data.Main.AlmControler.AlmType.外部程序失败, (byte)GroupIndex] = true;
                        平台.Panel[0].PanelState = Data.Main.BaseStructure.UnitObject_Base.PanelState.检测器件缺少;
                        点胶流程[4] = false;
                        点胶流程[5] = true;
                        break;
                    case DJ_ALM.无权限:
                        Data.PLC.Log.Enqueue("1", 2);
                        Data.PLC.Alm[Data.Main.AlmControler.AlmType.点胶轴无权限, (byte)GroupIndex] = true;
                        平台.Panel[0].PanelState = Data.Main.BaseStructure.UnitObject_Base.PanelState.检测器件缺少;
                        break;
                    case DJ_ALM.正常:
                        Data.PLC.Log.Enqueue("1", 1);
                        平台.Panel[0].PanelState = Data.Main.BaseStructure.UnitObject_Base.PanelState.检测通过;
                        break;
                }
                点胶流程[4] = false;
                点胶流程[5] = true;
            }
            // C is folded into one turn and sent to the nearer of 0 and 360: 300 goes to 360 and
            // 90 goes to 0. A negative remainder such as −30 keeps its sign under C# % and goes to
            // 0.
            if (点胶流程[5] && !Busy && EN)
            {
                YK.YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0))
                {
                    AxisC.Position %= 360;
                    if (AxisC.Position > 180) AxisC.DotPosition[15] = 360;
                    else AxisC.DotPosition[15] = 0;
                    点胶流程[5] = false;
                    点胶流程[6] = true;
                }
            }
            if (点胶流程[6])
            {
                YK.YK_Controler.DotMove(AxisA, 1);
                YK.YK_Controler.DotMove(AxisC, 15);
                if (AxisA.DotFlag(1) && AxisC.DotFlag(15))
                {
                    // Folding again turns an arrival at 360 into 0, so the next run starts with C
                    // inside one turn.
                    AxisC.Position %= 360;
                    点胶流程[6] = false;
                    点胶流程[7] = true;
                }
            }
            // With the vacuum on, any state other than 检测器件缺少 becomes 检测通过; without the vacuum the
            // state is 无玻璃. Step 2 then ends the run because the panel is no longer ready.
            if (点胶流程[7])
            {
                if (平台.Panel[0].Vacuum.Valve)
                {
                    if(平台.Panel[0].PanelState != Data.Main.BaseStructure.UnitObject_Base.PanelState.检测器件缺少)
                    {
                        平台.Panel[0].PanelState = Data.Main.BaseStructure.UnitObject_Base.PanelState.检测通过;
                    }                    
                }
                else 平台.Panel[0].PanelState = Data.Main.BaseStructure.UnitObject_Base.PanelState.无玻璃;
                点胶流程[7] = false;
                点胶流程[2] = true;
            }
        }
        /// <summary>
        /// Automatic platform sequencer. Step 1 chooses a move from the vacuum and PanelState of
        /// this platform and of OppositeDis, treating state values of 100 or more as finished. Y
        /// then goes to L取料位置 to load, to L放料位置 to unload, or to dot 1 to dispense, which grants
        /// 点胶许可. Motion steps need IsSafetyMotor and no Wait.
        /// </summary>
        public virtual void PT_S(bool EN, bool Wait, bool Run)
        {
            bool IsSafety = (InterlockLink[InterlockArcClass.Transport_BType.InSafety, DisNo] && InterlockLink[InterlockArcClass.Transport_BType.OutSafety, DisNo] || InterlockLinkUnLock.Value) && Data.PLC.DoorClose[ProgramNum];
            // Motion is allowed only when X is at least 200 past the reference X or Z is within 1
            // of the wait height: with OriginPos X 100 and WaitPos_Z 5, X must be at least 300 or
            // Z at most 6.
            bool IsAxisZ = AxisX.Position >= (*OriginPos).X + 200 || AxisZ.Position <= WaitPos_Z + 1;
            bool IsSafetyMotor = IsSafety && IsAxisZ;
            // While either transport interlock is down and the unlock is off, a moving Y has Busy
            // forced false on every scan.
            if (AxisY.Busy && (!InterlockLink[InterlockArcClass.Transport_BType.InSafety, DisNo] || !InterlockLink[InterlockArcClass.Transport_BType.OutSafety, DisNo]) && !InterlockLinkUnLock.Value)
            {
                AxisY.Busy = false;
            }
            if (!Run) 平台自动流程.U = 0;
            // DFN(Run) withdraws the dispensing permit.
            if (Data.PLC.DFN(Run)) 点胶许可 = false;
            if (Run & 平台自动流程.U == 0) 平台自动流程[1] = true;
            if (平台自动流程[1] && !Wait)
            {
                if (Data.PLC.AutoStop[ProgramNum])
                {
                    平台自动流程.U = 0;
                    平台自动流程[15] = true;//归零
                }
                else if (!平台.Panel[0].Vacuum.Valve && OppositeDis.平台.Panel[0].Vacuum.Valve && (ushort)OppositeDis.平台.Panel[0].PanelState < 100 && !点胶许可)//他有我没有
                {
                    // This platform is empty while the opposite one holds an unfinished panel:
                    // step 7 goes to dot 1 without loading.
                    点胶许可 = false;
                    平台自动流程[1] = false;
                    平台自动流程[7] = true;
                }
                else if (!平台.Panel[0].Vacuum.Valve && !点胶许可)//他有我没有
                {
                    // This platform is empty and free: step 2 sends Y to L取料位置 with A, C, X1 and
                    // Y1 at dot 1.
                    点胶许可 = false;
                    平台自动流程[1] = false;
                    平台自动流程[2] = true;
                }
                else if (平台.Panel[0].Vacuum.Valve && ((ushort)平台.Panel[0].PanelState >= 100) && !点胶许可 && ((OppositeDis.平台.Panel[0].Vacuum.Valve && (ushort)OppositeDis.平台.Panel[0].PanelState >= 100) || !OppositeDis.平台.Panel[0].Vacuum.Valve))//自己检测完成
                {
                    // Own panel finished and the opposite one finished or empty: step 4 sends Y to
                    // L放料位置.
                    点胶许可 = false;
                    平台自动流程[1] = false;
                    平台自动流程[4] = true;
                }
                else if (平台.Panel[0].Vacuum.Valve && (平台.Panel[0].PanelState == Data.Main.BaseStructure.UnitObject_Base.PanelState.玻璃到位 || 平台.Panel[0].PanelState == Data.Main.BaseStructure.UnitObject_Base.PanelState.检测中) && !点胶许可)
                {
                    // Own panel waiting for dispensing: reset to 玻璃到位 and move to dot 1 in step 6,
                    // which grants 点胶许可.
                    平台.Panel[0].PanelState = Data.Main.BaseStructure.UnitObject_Base.PanelState.玻璃到位;
                    平台自动流程[1] = false;
                    平台自动流程[6] = true;
                }
                else
                {
                    // With the unit disabled, loaded panels in states 1 to 99 go straight to 检测通过.
                    if (!单元启用HR.Value)
                    {
                        if ((ushort)平台.Panel[0].PanelState >= 1 && (ushort)平台.Panel[0].PanelState < 100 && 平台.Panel[0].Vacuum.Valve) 平台.Panel[0].PanelState = Data.Main.BaseStructure.UnitObject_Base.PanelState.检测通过;
                    }
                }
            }
            if (平台自动流程[2] && !Wait && IsSafetyMotor)
            {
                YK.YK_Controler.DotMove(AxisA, 1);
                YK.YK_Controler.DotMove(AxisC, 1);
                YK.YK_Controler.DotMove(AxisX1, AxisY1, 1);
                YK.YK_Controler.DotMove(AxisY, 11);
                if (AxisA.DotFlag(1) && AxisC.DotFlag(1) && AxisX1.DotFlag(1) && AxisY1.DotFlag(1) && AxisY.DotFlag(11))
                {
                    平台自动流程[2] = false;
                    平台自动流程[3] = true;
                }
            }
            // Step 3 returns to step 1 when the vacuum reports On with its valve set, when the
            // opposite platform holds an unfinished panel while this one is still empty, or on
            // AutoStop.
            if (平台自动流程[3] && (!Wait) && !Data.PLC.AutoStop[ProgramNum] && 平台.Panel[0].Vacuum.On && 平台.Panel[0].Vacuum.Valve)//新模式，轴一定到位的前提下判断低电平
            {
                平台自动流程[3] = false;
                平台自动流程[1] = true;
            }//防止载玻片滑动，轴移动
            else if (平台自动流程[3] && !Data.PLC.AutoStop[ProgramNum] && !平台.Panel[0].Vacuum.Valve && OppositeDis.平台.Panel[0].Vacuum.Valve && (ushort)OppositeDis.平台.Panel[0].PanelState < 100)
            {
                平台自动流程[3] = false;
                平台自动流程[1] = true;
            }
            else if (平台自动流程[3] && Data.PLC.AutoStop[ProgramNum])
            {
                平台自动流程[3] = false;
                平台自动流程[1] = true;
            }
            if (平台自动流程[4] && !Wait && IsSafetyMotor)
            {
                YK.YK_Controler.DotMove(AxisA, 1);
                YK.YK_Controler.DotMove(AxisC, 1);
                YK.YK_Controler.DotMove(AxisY, 12);
                if (AxisA.DotFlag(1) && AxisC.DotFlag(1) && AxisY.DotFlag(12))
                {
                    // Arriving at L放料位置 marks the panel 检测通过 unless it is 检测器件缺少.
                    if (平台.Panel[0].Vacuum.Valve && (平台.Panel[0].PanelState != Data.Main.BaseStructure.UnitObject_Base.PanelState.检测器件缺少))
                    {
                        平台.Panel[0].PanelState = Data.Main.BaseStructure.UnitObject_Base.PanelState.检测通过;
                    }
                    平台自动流程[4] = false;
                    平台自动流程[5] = true;
                }
            }
            // Step 5 waits for the vacuum valve to drop, then returns to step 1; AutoStop returns
            // at once.
            if (平台自动流程[5] && !Wait && !Data.PLC.AutoStop[ProgramNum])
            {
                if (!平台.Panel[0].Vacuum.Valve)
                {
                    平台自动流程[5] = false;
                    平台自动流程[1] = true;
                }
            }
            else if (平台自动流程[5] && Data.PLC.AutoStop[ProgramNum])//防止输送还未回到Y轴，先满足平台条件回到点胶
            {
                平台自动流程[5] = false;
                平台自动流程[1] = true;
            }
            if (平台自动流程[6] && !Wait && IsSafetyMotor)
            {
                YK.YK_Controler.DotMove(AxisX1, AxisY1, 1);
                YK.YK_Controler.DotMove(AxisY, 1);
                YK.YK_Controler.DotMove(AxisA, 1);
                YK.YK_Controler.DotMove(AxisC, 1);
                if (AxisX1.DotFlag(1) && AxisY1.DotFlag(1) && AxisY.DotFlag(1) && AxisA.DotFlag(1) && AxisC.DotFlag(1))
                {
                    // 点胶许可 is what DJ_S step 4 waits for, and DJ_S clears it after dispensing.
                    点胶许可 = true;
                    平台自动流程[6] = false;
                    平台自动流程[1] = true;
                }
            }
            if (平台自动流程[7] && !Wait && IsSafetyMotor)
            {
                YK.YK_Controler.DotMove(AxisX1, AxisY1, 1);
                YK.YK_Controler.DotMove(AxisY, 1);
                YK.YK_Controler.DotMove(AxisA, 1);
                YK.YK_Controler.DotMove(AxisC, 1);
                if (AxisX1.DotFlag(1) && AxisY1.DotFlag(1) && AxisY.DotFlag(1) && AxisA.DotFlag(1) && AxisC.DotFlag(1))
                {
                    平台自动流程[7] = false;
                    平台自动流程[1] = true;
                }
            }
        }

        /// <summary>
        /// Automatic dispensing sequencer. With Z raised, step 1 waits for a ready panel, runs a
        /// wipe, moves X to the reference and waits for 点胶许可 and for the opposite Y to clear. It
        /// then sets 点胶运行 so that DJ, run from Man, dispenses. Between panels it parks X at dot 14,
        /// runs periodic wipes from slot +0, and adds a wipe with purge every U间隔 cycles.
        /// </summary>
        public virtual void DJ_S(bool EN, bool Wait, bool Run)
        {
            Data.PLC.Tim_Internal = true;
            if (!EN) Run = false;
            if (Data.PLC.DFN(Run)) 点胶_ON = false;
            if (!Run) 点胶自动流程.U = 0;
            if (Run & 点胶自动流程.U == 0) 点胶自动流程[0] = true;
           if (点胶自动流程[0] & EN & !Wait && !擦胶运行)
            {
                YK.YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0))
                {
                    点胶自动流程[0] = false;
                    点胶自动流程[1] = true;
                }
            }
            // IsXOk also holds whenever the vacuum is off.
            bool IsXOk = (平台.Panel[0].PanelState == Data.Main.BaseStructure.UnitObject_Base.PanelState.无玻璃 || 平台.Panel[0].PanelState == Data.Main.BaseStructure.UnitObject_Base.PanelState.检测通过) || (!平台.Panel[0].Vacuum.Valve);//轴Y布料完成为无玻璃状态，布料和检测都完成时为检测通过状态
        
            // Periodic wipe slot: runs only at step 1 with IsXOk, no Wait, a positive D擦胶间隔, no
            // wipe or dispensing under way and the unit enabled.
            Data.PLC.T[Data.PLC.InternalTimAddr].Tim(点胶自动流程[1] & IsXOk && !Wait && D擦胶间隔.Value > 0 && !擦胶运行 && !点胶运行 && 单元启用HR.Value, (uint)D擦胶间隔.Value, Data.PLC.Tim_Type.PLS);//100
            if (点胶自动流程[1] & EN & !Wait && !擦胶运行)
            {
                if (Data.PLC.AutoStop[ProgramNum])
                {
                    点胶自动流程.U = 0;
                    点胶自动流程[15] = true;//归零
                }
                else if ((平台.Panel[0].PanelState == Data.Main.BaseStructure.UnitObject_Base.PanelState.玻璃到位 || 平台.Panel[0].PanelState == Data.Main.BaseStructure.UnitObject_Base.PanelState.检测中) && 平台.Panel[0].Vacuum.Valve && (单元启用HR.Value || IsForceRun) && !擦胶运行)
                {
                    // A ready panel always starts with a wipe, and step 3 waits for it to finish.
                    擦胶运行 = true;
                    点胶自动流程[1] = false;
                    点胶自动流程[3] = true;
                }
                else if (单元启用HR.Value && Data.PLC.T[Data.PLC.InternalTimAddr].Out)
                {
                    // Periodic wipe: reloads the slot's EV with the interval and also purges when
                    // D排胶时间 is positive; step 1 stays active.
                    if (!擦胶运行)
                    {
                        Data.PLC.T[Data.PLC.InternalTimAddr].EV = (uint)D擦胶间隔.Value;
                        擦胶运行 = true;
                        擦胶吐胶 = D排胶时间.Value > 0 && 单元启用HR.Value;
                    }
                }
                else
                {
                    // Nothing to do: step 2 parks X at dot 14, then the flow returns to step 0.
                    点胶自动流程[1] = false;
                    点胶自动流程[2] = true;
                }
            }
            if (点胶自动流程[2] & EN & !Wait)
            {
                YK.YK_Controler.DotMove(AxisX, 14);
                if (AxisX.DotFlag(14))
                {

                    点胶自动流程[2] = false;
                    点胶自动流程[0] = true;
                }
            }
            if (点胶自动流程[3] & EN & !Wait && !擦胶运行)
            {
                CenPos();
                YK.YK_Controler.DotMove(AxisX, 1);
                if (AxisX.DotFlag(1))
                {
                    点胶自动流程[3] = false;
                    点胶自动流程[4] = true;
                }
            }
            // Dispensing starts only with 点胶许可 from PT_S and the opposite unit's Y below L基准Y +
            // 50; with L基准Y 200, the opposite Y must be under 250.
            if (点胶自动流程[4] & EN & 点胶许可 & !Wait && OppositeDis.AxisY.Position < (L基准Y.Value + 50))
            {
                点胶运行 = true;
                点胶自动流程[4] = false;
                点胶自动流程[5] = true;
            }
            // Once DJ clears 点胶运行, the permit is used up. With U间隔 3, cycles one and two return to
            // step 0, and the third resets 擦胶计数 and waits in step 6 for a wipe with purge.
            // IsForceRun, a disabled unit or U间隔 0 skips the count.
            if (点胶自动流程[5] & EN && !点胶运行)
            {
                点胶许可 = false;
                if (U间隔.Value > 0 && 单元启用HR.Value && !IsForceRun)
                {
                    if (擦胶计数 < U间隔.Value) 擦胶计数++;
                    if (擦胶计数 >= U间隔.Value)
                    {
                        擦胶计数 = 0;
                        擦胶吐胶 = D排胶时间.Value > 0 && 单元启用HR.Value;
                        擦胶运行 = true;
                        点胶自动流程[5] = false;
                        点胶自动流程[6] = true;
                    }
                    else
                    {
                        点胶自动流程[5] = false;
                        点胶自动流程[0] = true;
                    }
                }
                else
                {
                    擦胶计数 = 0;
                    点胶自动流程[5] = false;
                    点胶自动流程[0] = true;
                }
            }
            if (点胶自动流程[6] & EN && !擦胶运行)
            {
                点胶自动流程[6] = false;
                点胶自动流程[0] = true;
            }
            Data.PLC.Tim_Internal = false;
            // One slot used.
            Data.PLC.InternalTimAddr++;
        }
        /// <summary>
        /// Builds a buffered motion list on one axis and starts it. The list holds an absolute move
        /// to TargetPos[0] at Vel[0], an absolute move to TargetPos[1] at Vel[1], a negative
        /// velocity move at Vel[1], an input condition on InputAddr's CH and No with InputMode, an
        /// optional relative move, and a delay. Both arrays need at least two entries, and every
        /// return code goes to ErrProcess.
        /// </summary>
        private void ContinuesMove(YK.YK_Axis Axis, double[] TargetPos, double[] Vel, double RelativeMove, uint Delay, Data.Main.BaseStructure.Bit16_CH InputAddr, YKCat2.YKM_TrigMode InputMode = YKCat2.YKM_TrigMode.FE)
        {
            YKCat2.RetCode rtn;
            YKCat2.YKM_MoveAbsoluteConfig config;
            config = new YKCat2.YKM_MoveAbsoluteConfig();
            config.acceleration = Axis.Acc;
            config.deceleration = Axis.Dec;
            // Each segment uses a jerk of 100 times the axis acceleration.
            config.jerk = Axis.Acc * 100;
            config.position = TargetPos[0];
            config.velocity = Vel[0];
            rtn = YKCat2.ProCon.YKM_MoveContinuesAbsolute(Axis.Num, config, YKCat2.YKM_BufferMode.Aborting);
            Data.PLC.ErrProcess("YKM_MoveContinuesAbsolute", rtn);

            config.position = TargetPos[1];//2
            config.velocity = Vel[1];
            rtn = YKCat2.ProCon.YKM_MoveContinuesAbsolute(Axis.Num, config, YKCat2.YKM_BufferMode.Aborting);
            Data.PLC.ErrProcess("YKM_MoveContinuesAbsolute", rtn);

            YKCat2.YKM_MoveVelocityConfig config2;
            config2 = new YKCat2.YKM_MoveVelocityConfig();
            config2.direction = YKCat2.YKM_DIRECTION.Negative;
            config2.acceleration = Axis.Acc;
            config2.deceleration = Axis.Acc;
            config2.jerk = Axis.Acc * 100;
            config2.velocity = Vel[1];
            rtn = YKCat2.ProCon.YKM_MoveContinuesVelocity(Axis.Num, config2, YKCat2.YKM_BufferMode.Aborting);
            Data.PLC.ErrProcess("YKM_MoveContinuesAbsolute", rtn);

            uint ch, no;
            ch = InputAddr.Bit8_CH.CH;
            no = InputAddr.Bit8_CH.No;

            rtn = YKCat2.ProCon.YKM_MoveContinuesInput(Axis.Num, ch, no, InputMode);
            Data.PLC.ErrProcess("YKM_MoveContinuesInput", rtn);

            // A RelativeMove of zero leaves the relative segment out.
            if (RelativeMove != 0)
            {
                YKCat2.YKM_MoveRelativeConfig config3;
                config3 = new YKCat2.YKM_MoveRelativeConfig();
                config3.acceleration = Axis.Acc;
                config3.deceleration = Axis.Dec;
                config3.jerk = Axis.Acc * 100;
                config3.distance = RelativeMove;
                config3.velocity = Vel[1];
                rtn = YKCat2.ProCon.YKM_MoveContinuesRelative(Axis.Num, config3, YKCat2.YKM_BufferMode.Aborting);
                Data.PLC.ErrProcess("YKM_MoveContinuesRelative", rtn);
            }


            rtn = YKCat2.ProCon.YKM_MoveContinuesDelay(Axis.Num, Delay);
            Data.PLC.ErrProcess("YKM_MoveContinuesDelay", rtn);

            rtn = YKCat2.ProCon.YKM_MoveContinuesStart(Axis.Num);
            Data.PLC.ErrProcess("YKM_MoveContinuesStart", rtn);

            // Refreshes the axis status after the list starts.
            Axis.GetStatus();
        }
    }
}
