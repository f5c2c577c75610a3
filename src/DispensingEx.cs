/*
 * Binds one station object to a slot of the shared controller table YK_Controler.DisBase.Bit_Base,
 * at the index the constructor takes from the number of stations already in Dis plus StartNum.
 * Nearly every property is a thin wrapper that reads or writes a field of that slot, so the state
 * lives in the slot, not in the object. Most setters write only when the value changes, and some
 * also range-check it. ToGroup turns the configured axes into an ordered list of axis numbers for
 * a Group, chosen by Mode and by which optional axes are present. The many public fields hold
 * axis, I/O, parameter and flow objects that are declared here but not filled in.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using YKCat2;
using PLC.Data;
using PLC.Data.Main;
using PLC.Data.Mem;
using PLC.YKM;

namespace PLC.DispensingEx
{
    public unsafe partial class DispensingEx
    {
        #region 参数定义
        /// <summary>
        /// Index of this station's slot in YK_Controler.DisBase.Bit_Base. Every property reads
        /// through it, so changing it after construction points all of them at another slot.
        /// </summary>
        public uint GroupIndex;

        /// <summary>
        /// Added to Dis.Count in the constructor: with StartNum 4 and two stations already in Dis,
        /// the new station gets GroupIndex 6.
        /// </summary>
        public static int StartNum = 0;//如果多胶站要叠加起始编号

        /// <summary>
        /// ToGroup always lists AxisX first. It reads AxisY only when AxisYx is empty, and reads Z,
        /// A, B and C only in the modes that include them, so the axes a given Mode does not use
        /// may stay null.
        /// </summary>
        public YK_Axis AxisX;
        /// <summary>
        /// Optional: ToGroup tests it for null, and when it is set its number goes straight after
        /// AxisX.
        /// </summary>
        public YK_Axis AxisCamX;
        public YK_Axis AxisY;
        public YK_Axis AxisZ;
        public YK_Axis AxisA;
        public YK_Axis AxisB;
        public YK_Axis AxisC;

        /// <summary>
        /// When it holds 2, 3 or 4 axes, ToGroup lists them in list order in place of AxisY. When
        /// it is empty, AxisY is used instead.
        /// </summary>
        public List<YK_Axis> AxisYx = new List<YK_Axis>();
        public List<YK_Axis> AxisExt = new List<YK_Axis>();
        /// <summary>
        /// Entries are typed as Object, so each one must be cast to its real type before any
        /// valve-specific use.
        /// </summary>
        public List<Object> Valve = new List<Object>(); 

        public List<YK_Y> YOut = new List<YK_Y>();
        public List<YK_X> XIn = new List<YK_X>();

        /// <summary>
        /// Only the outer arrays of length two are created here. Each inner array stays null until
        /// it is assigned, and the same holds for the other jagged arrays below.
        /// </summary>
        public BaseStructure.BoolClass[][] 基准X = new BaseStructure.BoolClass[2][];
        public BaseStructure.BoolClass[][] 基准Y = new BaseStructure.BoolClass[2][];
        public BaseStructure.BoolClass[] 检测X = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass[] 检测Y = new BaseStructure.BoolClass[2];

        public MoveOffsetPosition MoveOffset;
        public double ZOffset;
        public AltimetryStatic Altimetry;
        public bool IsForceRun;

        /// <summary>
        /// Single BoolClass references with no instance created here, so each one is null until it
        /// is assigned.
        /// </summary>
        public BaseStructure.BoolClass Z轴等待X;
        public BaseStructure.BoolClass Z轴等待Y;
        public BaseStructure.BoolClass Z轴点胶X;
        public BaseStructure.BoolClass Z轴点胶Y;
        public BaseStructure.BoolClass 擦胶气缸Sensor;
        public BaseStructure.BoolClass 擦胶气缸X;
        public BaseStructure.BoolClass 擦胶气缸Y;
        public BaseStructure.BoolClass 擦胶电机X;
        public BaseStructure.BoolClass 擦胶电机Y;
        public BaseStructure.BoolClass 擦胶位置X;
        public BaseStructure.BoolClass 擦胶位置Y;
        public BaseStructure.BoolClass 排胶位置X;
        public BaseStructure.BoolClass 排胶位置Y;
        public BaseStructure.BoolClass 喷液X;
        public BaseStructure.BoolClass 喷液Y;
        /// <summary>
        /// These two-element arrays start with null entries. The BoolClass objects in them must be
        /// assigned before any element is dereferenced.
        /// </summary>
        public BaseStructure.BoolClass[] 固化升降Sensor1 = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass[] 固化升降Sensor2 = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass[] 固化升降X = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass[] 固化升降Y = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass[] 固化位置X = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass[] 固化位置Y = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass[] UVX = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass[] UVY = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass 擦胶X;
        public BaseStructure.BoolClass 胶阀X;
        public BaseStructure.BoolClass 胶阀Y;
        public BaseStructure.BoolClass[] 取料位置X = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass[] 取料位置Y = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass[] 放料位置X = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass[] 放料位置Y = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass[] 平台升降Sensor1 = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass[] 平台升降Sensor2 = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass[] 平台升降X = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass[] 平台升降Y = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass[][] 平台真空Sensor = new BaseStructure.BoolClass[2][];
        public BaseStructure.BoolClass[][] 平台真空X = new BaseStructure.BoolClass[2][];
        public BaseStructure.BoolClass[][] 平台真空Y = new BaseStructure.BoolClass[2][];
        public BaseStructure.BoolClass[][] 平台真空Y_Out = new BaseStructure.BoolClass[2][];
        public BaseStructure.BoolClass[] 平台真空破坏Y = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass 路径测试X;
        public BaseStructure.BoolClass[] FOF检测X = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass[] FOF检测Y = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass[] 校准X = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass[] 单元启用HR = new BaseStructure.BoolClass[2];
        public BaseStructure.BoolClass 出胶有效HR;
        public BaseStructure.BoolClass 固化启用HR;
        public BaseStructure.BoolClass FOF启用HR;
        /// <summary>
        /// Parameter objects are only declared, so each DoubleClass field is null until it is
        /// assigned.
        /// </summary>
        public BaseStructure.DoubleClass L间距;
        public BaseStructure.DoubleClass LZ等待位置;
        public BaseStructure.DoubleClass LZ相机位置;
        public BaseStructure.DoubleClass LZ点胶位置;
        public BaseStructure.DoubleClass D点胶压力;
        public BaseStructure.DoubleClass D灌胶压力;
        public BaseStructure.DoubleClass D拍照延时;
        public BaseStructure.DoubleClass D固化时间;
        /// <summary>
        /// Two-element arrays whose entries also start out null, like the BoolClass arrays above.
        /// </summary>
        public BaseStructure.DoubleClass[] L基准X = new BaseStructure.DoubleClass[2];
        public BaseStructure.DoubleClass[] L基准Y = new BaseStructure.DoubleClass[2];
        public BaseStructure.DoubleClass[] L基准Z = new BaseStructure.DoubleClass[2];
        public BaseStructure.DoubleClass[] L基准相对X = new BaseStructure.DoubleClass[2];
        public BaseStructure.DoubleClass[] L基准相对Y = new BaseStructure.DoubleClass[2];
        public BaseStructure.DoubleClass[] L基准相对Z = new BaseStructure.DoubleClass[2];
        public BaseStructure.DoubleClass[] L取料位置 = new BaseStructure.DoubleClass[2];
        public BaseStructure.DoubleClass[] L放料位置 = new BaseStructure.DoubleClass[2];
        public BaseStructure.DoubleClass[] L固化位置 = new BaseStructure.DoubleClass[2];
        public BaseStructure.DoubleClass[] L取料位置Offset = new BaseStructure.DoubleClass[2];
        public BaseStructure.DoubleClass[] L放料位置Offset = new BaseStructure.DoubleClass[2];
        public BaseStructure.DoubleClass[] L固化位置Offset = new BaseStructure.DoubleClass[2];
        public BaseStructure.DoubleClass L擦胶X;
        public BaseStructure.DoubleClass L擦胶Z;
        public BaseStructure.DoubleClass L排胶X;
        public BaseStructure.DoubleClass L排胶Z;
        public BaseStructure.DoubleClass D擦胶次数;
        public BaseStructure.DoubleClass D擦胶距离;
        public BaseStructure.DoubleClass D擦胶间隔;
        public BaseStructure.DoubleClass D卷带计数;
        public BaseStructure.DoubleClass D卷带距离;
        public BaseStructure.DoubleClass D提醒距离;
        public BaseStructure.DoubleClass D排胶时间;
        public BaseStructure.DoubleClass D校准吐胶;
        public BaseStructure.DoubleClass D喷液时间;
        public BaseStructure.DoubleClass D喷液间隔;
        public BaseStructure.DoubleClass U间隔;
        public BaseStructure.DoubleClass L针头尺寸;
        public BaseStructure.DoubleClass L针头抬升;
        public BaseStructure.DoubleClass L无尘布Show;
        public BaseStructure.DoubleClass L点胶压力Show;
        public BaseStructure.DoubleClass D点胶计数Show;
        public BaseStructure.DoubleClass D点胶计时Show;
        public BaseStructure.DoubleClass D平台计时Show;
        public BaseStructure.DoubleClass D计时合计Show;

        public bool 点胶_ON;
        public bool 喷液_ON;
        public bool[] UV_ON = new bool[2];

        /// <summary>
        /// Two UnitObject slots per array, both null at construction.
        /// </summary>
        public UnitObject[] 上料 = new UnitObject[2];
        public UnitObject[] 平台 = new UnitObject[2];
        public YK_Axis[] 上料Axis = new YK_Axis[2];
        /// <summary>
        /// Plain ints, so both entries start at zero, unlike the object arrays beside them.
        /// </summary>
        public int[] 上料AxisNum = new int[2];

        public bool 擦胶电机;
        public Cylinder 擦胶气缸;
        public Cylinder[] UVCylinder = new Cylinder[2];
        public bool DoubleToOne;
        public bool IsUvTwo = false;

        public bool 相机运行;
        public bool 点胶运行;
        public bool 擦胶运行;
        public bool 擦胶暂停;
        public bool 擦胶吐胶;
        public int 擦胶计数;
        public bool 擦胶保持;

        /// <summary>
        /// Unlike the object arrays above, these start as two concrete false values and need no
        /// assignment before use.
        /// </summary>
        public bool[] 校准运行 = { false, false };
        public bool[] 点胶许可 = { false, false };

        /// <summary>
        /// Each station gets its own pair of StopWatch instances, created together with the object.
        /// </summary>
        public StopWatch StDJ = new StopWatch();
        public StopWatch StPZ = new StopWatch();

        private int MyPanleAB;
        private int MyPanleCamAB;

        public int 计数;
        public int 卷带计数;
        public double EncTemp;
        public double ClothEncReal;

        public Mem_Base16 擦胶流程;
        public Mem_Base16 相机流程;
        public Mem_Base16 点胶流程;

        public Mem_Base16[] 校准流程 = new Mem_Base16[2];
        public Mem_Base16 相机自动流程;
        public Mem_Base16 点胶自动流程;
        public Mem_Base16[] UV自动流程 = new Mem_Base16[2];
        public Mem_Base16[] 平台自动流程 = new Mem_Base16[2];

        /// <summary>
        /// Two ushort values private to this class, both zero when the object is built.
        /// </summary>
        private ushort[] N = new ushort[2];
        #endregion
        /// <summary>
        /// GroupIndex must be set first, because UpDate and CCD_Pos both index Bit_Base with it.
        /// The slot at that index must already exist, since the constructor writes to it straight
        /// away.
        /// </summary>
        public DispensingEx()
        {
            // Dis.Count is only read here, never changed. With StartNum 0 and an empty Dis, the
            // first station built gets slot 0.
            GroupIndex = (uint)(Dis.Count + StartNum);
            // Marks the slot as changed. UseNum sets the same flag whenever it accepts a new
            // value.
            UpDate = true;
            MoveOffset = new MoveOffsetPosition(this, 2);
            // Init runs through the pointer on the CCD_Pos record inside the slot, so it changes
            // that record in place and not a copy of it.
            CCD_Pos->Init();
        }
        /// <summary>
        /// Builds a Group from GroupIndex and an ordered array of axis numbers. The order is AxisX,
        /// then AxisCamX if present, then AxisY or the AxisYx entries, then Z and whichever of A, B
        /// and C the mode has. Example: in XYZ mode with no camera axis, AxisX numbered 1, AxisYx
        /// holding 2 and 3, and AxisZ 4, the result is {1, 2, 3, 4}.
        /// </summary>
        public Group ToGroup()
        {
            uint[] 组数 = new uint[0];
            switch (Mode)
            {
                // XY mode lists planar axes only, and AxisZ is never read in this branch.
                case TableMode.XY:
                    if(AxisCamX == null)
                    {
                        // AxisYx is empty, so the single AxisY fills the Y position. AxisY is read
                        // only in the Count == 0 branches of this switch.
                        if (AxisYx.Count == 0) 组数 = new uint[] { AxisX.Num, AxisY.Num };
                        else if (AxisYx.Count == 2) 组数 = new uint[] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num };
                        else if (AxisYx.Count == 3) 组数 = new uint[] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num };
                        else if (AxisYx.Count == 4) 组数 = new uint[] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisYx[3].Num };
                    }
                    else
                    {
                        // The camera X axis sits right after AxisX and pushes every later entry
                        // back by one. For example, AxisX 1, AxisCamX 5 and AxisY 2 give {1, 5,
                        // 2}.
                        if (AxisYx.Count == 0) 组数 = new uint[] { AxisX.Num, AxisCamX.Num, AxisY.Num };
                        else if (AxisYx.Count == 2) 组数 = new uint[] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num };
                        else if (AxisYx.Count == 3) 组数 = new uint[] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num };
                        else if (AxisYx.Count == 4) 组数 = new uint[] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisYx[3].Num };
                    }          
                    break;
                // XYZ is the XY layout with AxisZ added as the last entry.
                case TableMode.XYZ:
                    if (AxisCamX == null)
                    {
                        if (AxisYx.Count == 0) 组数 = new uint[] { AxisX.Num, AxisY.Num, AxisZ.Num };
                        else if (AxisYx.Count == 2) 组数 = new uint[] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisZ.Num };
                        else if (AxisYx.Count == 3) 组数 = new uint[] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisZ.Num };
                        else if (AxisYx.Count == 4) 组数 = new uint[] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisYx[3].Num, AxisZ.Num };
                    }
                    else
                    {
                        if (AxisYx.Count == 0) 组数 = new uint[] { AxisX.Num, AxisCamX.Num, AxisY.Num, AxisZ.Num };
                        else if (AxisYx.Count == 2) 组数 = new uint[] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisZ.Num };
                        else if (AxisYx.Count == 3) 组数 = new uint[] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisZ.Num };
                        else if (AxisYx.Count == 4) 组数 = new uint[] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisYx[3].Num, AxisZ.Num };
                    }                   
                    break;
                // Z, A, B and C follow the Y axes. With a camera axis and four AxisYx entries the
                // group holds ten axes: X, CamX, four Y, Z, A, B and C.
                case TableMode.XYZABC:
                    if (AxisCamX == null)
                    {
                        if (AxisYx.Count == 0) 组数 = new uint[] { AxisX.Num, AxisY.Num, AxisZ.Num, AxisA.Num, AxisB.Num, AxisC.Num };
                        else if (AxisYx.Count == 2) 组数 = new uint[] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisZ.Num, AxisA.Num, AxisB.Num, AxisC.Num };
                        else if (AxisYx.Count == 3) 组数 = new uint[] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisZ.Num, AxisA.Num, AxisB.Num, AxisC.Num };
                        else if (AxisYx.Count == 4) 组数 = new uint[] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisYx[3].Num, AxisZ.Num, AxisA.Num, AxisB.Num, AxisC.Num };
                    }
                    else
                    {
                        if (AxisYx.Count == 0) 组数 = new uint[] { AxisX.Num, AxisCamX.Num, AxisY.Num, AxisZ.Num, AxisA.Num, AxisB.Num, AxisC.Num };
                        else if (AxisYx.Count == 2) 组数 = new uint[] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisZ.Num, AxisA.Num, AxisB.Num, AxisC.Num };
                        else if (AxisYx.Count == 3) 组数 = new uint[] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisZ.Num, AxisA.Num, AxisB.Num, AxisC.Num };
                        else if (AxisYx.Count == 4) 组数 = new uint[] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisYx[3].Num, AxisZ.Num, AxisA.Num, AxisB.Num, AxisC.Num};
                    }
                   
                    break;
                // Same as XYZABC but without AxisB, which is not read in this branch and may be
                // null.
                case TableMode.XYZAC:
                    if (AxisCamX == null)
                    {
                        if (AxisYx.Count == 0) 组数 = new uint[] { AxisX.Num, AxisY.Num, AxisZ.Num, AxisA.Num, AxisC.Num };
                        else if (AxisYx.Count == 2) 组数 = new uint[] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisZ.Num, AxisA.Num, AxisC.Num };
                        else if (AxisYx.Count == 3) 组数 = new uint[] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisZ.Num, AxisA.Num, AxisC.Num };
                        else if (AxisYx.Count == 4) 组数 = new uint[] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisYx[3].Num, AxisZ.Num, AxisA.Num, AxisC.Num };
                    }
                    else
                    {
                        if (AxisYx.Count == 0) 组数 = new uint[] { AxisX.Num, AxisCamX.Num, AxisY.Num, AxisZ.Num, AxisA.Num, AxisC.Num };
                        else if (AxisYx.Count == 2) 组数 = new uint[] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisZ.Num, AxisA.Num, AxisC.Num };
                        else if (AxisYx.Count == 3) 组数 = new uint[] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisZ.Num, AxisA.Num, AxisC.Num };
                        else if (AxisYx.Count == 4) 组数 = new uint[] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisYx[3].Num, AxisZ.Num, AxisA.Num, AxisC.Num };
                    }                    
                    break;
                // Any other TableMode value ends here with an ArgumentException, so no Group is
                // returned for it.
                default: throw new ArgumentException("不支持的点胶平台模式.....");                    
            }
            return new Group(GroupIndex, 组数);
        }

        #region 属性
        /// <summary>
        /// Stored in the slot as an int and cast both ways. A stored number with no matching
        /// TableMode member still casts without error, and ToGroup then throws for it.
        /// </summary>
        public TableMode Mode
        {
            get { return (TableMode)YK_Controler.DisBase.Bit_Base[GroupIndex].Mode; }
            set
            {              
                YK_Controler.DisBase.Bit_Base[GroupIndex].Mode = (int)value;
            }
        }
        /// <summary>
        /// True while any of the slot's IsAlive, Busy or RunEn flags is set. The setter can only
        /// clear Busy: assigning true does nothing, and clearing Busy leaves IsAlive and RunEn
        /// alone, so the getter may still return true afterwards.
        /// </summary>
        public bool Busy
        {
            get { return (YK_Controler.DisBase.Bit_Base[GroupIndex].IsAlive || YK_Controler.DisBase.Bit_Base[GroupIndex].Busy) || YK_Controler.DisBase.Bit_Base[GroupIndex].RunEn; }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].Busy != value)
                    if (value == false)
                        YK_Controler.DisBase.Bit_Base[GroupIndex].Busy = value;
            }
        }
        /// <summary>
        /// Like most setters in this class, it writes only when the new value differs from the
        /// stored one.
        /// </summary>
        public bool VisionSimulation
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].VisionSimulation; }
            set {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].VisionSimulation != value)
                YK_Controler.DisBase.Bit_Base[GroupIndex].VisionSimulation = value; }
        }
        public bool AoiSimulation
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].AoiSimulation; }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].AoiSimulation != value)
                    YK_Controler.DisBase.Bit_Base[GroupIndex].AoiSimulation = value;
            }
        }
        /// <summary>
        /// A nonzero GroupStatus.WarnID reads as a warning. Assigning false asks the controller to
        /// clear the group's warning through YKM_ClearGroupWarn and hands the result to ErrProcess.
        /// Assigning true does nothing.
        /// </summary>
        public bool Warnning
        {
            get { return (GroupStatus.WarnID != 0); }
            set { if (value == false) PLC.Data.PLC.ErrProcess("YKM_ClearGroupWarn", YKCat2.ProCon.YKM_ClearGroupWarn(GroupIndex), true, null); }
        }
        /// <summary>
        /// A new value is accepted only if it is below SubNo and differs from the current one, and
        /// then UpDate is also set. With SubNo 3, the values 0 to 2 are taken and 3 is ignored. If
        /// SubNo is 0, no byte value passes the check.
        /// </summary>
        public byte UseNum
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].UseNum; }
            set { if (value < SubNo && UseNum != value)  { YK_Controler.DisBase.Bit_Base[GroupIndex].UseNum = value; UpDate = true; } }
        }
        /// <summary>
        /// Zero is rejected and the old value stays. The setter does not check or adjust UseNum.
        /// </summary>
        public byte SubNo
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].SubNo; }
            set { if (value > 0) YK_Controler.DisBase.Bit_Base[GroupIndex].SubNo = value; }
        }
        /// <summary>
        /// Read-only view of the slot's group status. Warnning derives its value from WarnID here.
        /// </summary>
        public YKM_GroupStatus GroupStatus
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].GroupStatus; }
        }
        /// <summary>
        /// A flag shared with the controller slot. The constructor and UseNum set it to true, and
        /// this setter writes only when the value changes.
        /// </summary>
        public bool UpDate
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].UpDate; }
            set { if (UpDate != value) { YK_Controler.DisBase.Bit_Base[GroupIndex].UpDate = value; } }
        }
        /// <summary>
        /// Only 0 or 1 are stored. Any other value, such as 2 or -1, is ignored and the old value
        /// stays.
        /// </summary>
        public int AxisY_Num
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].AxisY_Num; }
            set { if (YK_Controler.DisBase.Bit_Base[GroupIndex].AxisY_Num != value && value >= 0 && value <= 1) { YK_Controler.DisBase.Bit_Base[GroupIndex].AxisY_Num = value; } }
        }
        /// <summary>
        /// Follows the same 0-or-1 rule as AxisY_Num, applied to its own slot field.
        /// </summary>
        public int AxisCamY_Num
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].AxisCamY_Num; }
            set { if (YK_Controler.DisBase.Bit_Base[GroupIndex].AxisCamY_Num != value && value >= 0 && value <= 1) { YK_Controler.DisBase.Bit_Base[GroupIndex].AxisCamY_Num = value; } }
        }
        /// <summary>
        /// ProgramNum, UnitNum and CameraNum write on every assignment, even when the value is
        /// unchanged, and have no range check.
        /// </summary>
        public int ProgramNum
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].ProgramNum; }
            set { YK_Controler.DisBase.Bit_Base[GroupIndex].ProgramNum = value; }
        }
        public int UnitNum
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].UnitNum; }
            set { YK_Controler.DisBase.Bit_Base[GroupIndex].UnitNum = value; }
        }
        public int CameraNum
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].CameraNum; }
            set { YK_Controler.DisBase.Bit_Base[GroupIndex].CameraNum = value; }
        }
        /// <summary>
        /// The three Z heights below each map to their own slot field, and each setter writes only
        /// when its value changes.
        /// </summary>
        public double WaitPos_Z
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].WaitPos_Z; }
            set { if (YK_Controler.DisBase.Bit_Base[GroupIndex].WaitPos_Z != value) {
                YK_Controler.DisBase.Bit_Base[GroupIndex].WaitPos_Z = value; } }
        }
        public double CamPos_Z
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].CamPos_Z; }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].CamPos_Z != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].CamPos_Z = value;
                }
            }
        }
        public double DisPos_Z
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].DisPos_Z; }
            set { if (YK_Controler.DisBase.Bit_Base[GroupIndex].DisPos_Z != value) { 
                YK_Controler.DisBase.Bit_Base[GroupIndex].DisPos_Z = value; } }
        }
        /// <summary>
        /// Stored as an int and cast to DJ_ALM on read. The comparison in the setter is made on the
        /// int value.
        /// </summary>
        public DJ_ALM ALM_Code
        {
            get { return (DJ_ALM)YK_Controler.DisBase.Bit_Base[GroupIndex].ALM_Code; }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].ALM_Code != (int)value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].ALM_Code = (int)value;
                }
            }
        }
        public bool ArcReverse
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].ArcReverse; }
            set {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].ArcReverse != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].ArcReverse = value;
                }
            }
        }
        public double PlatformWidth
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].PlatformWidth; }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].PlatformWidth != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].PlatformWidth = value;
                }
            }
        }        
        public bool Go
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].Go; }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].Go != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].Go = value;
                }
            }
        }
        /// <summary>
        /// The accepted range is 0 to 999. A value of 1000 or more, or a negative one, is ignored.
        /// </summary>
        public int Go_MoveOffsetSelect
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].Go_MoveOffsetSelect; }
            set
            {
                if (value >= 0 && value < 1000 && YK_Controler.DisBase.Bit_Base[GroupIndex].Go_MoveOffsetSelect != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].Go_MoveOffsetSelect = value;
                }
            }
        }
        /// <summary>
        /// Kept in the slot's GoType int field and cast to and from DJ_Type, just like Mode.
        /// </summary>
        public DJ_Type Go_Type
        {
            get { return (DJ_Type)YK_Controler.DisBase.Bit_Base[GroupIndex].GoType; }
            set { 
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].GoType != (int)value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].GoType = (int)value;
                }
            }
        }
        /// <summary>
        /// Exposes only element 0 of the slot's GroupPosition array, for both reading and writing.
        /// </summary>
        public double GroupPositionX
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].GroupPosition[0]; }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].GroupPosition[0] != value)
                    YK_Controler.DisBase.Bit_Base[GroupIndex].GroupPosition[0] = value;
            }
        }
        /// <summary>
        /// Go_X and Go_Y are separate slot fields, not the same storage as GroupPositionX.
        /// </summary>
        public double Go_X
        {            
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].GoX; }
            set{
                    if(YK_Controler.DisBase.Bit_Base[GroupIndex].GoX != value) YK_Controler.DisBase.Bit_Base[GroupIndex].GoX = value;
               }
        }
        public double Go_Y
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].GoY; }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].GoY != value) YK_Controler.DisBase.Bit_Base[GroupIndex].GoY = value;
            }
        }
        /// <summary>
        /// Every station, in construction order: the caller adds each station after constructing
        /// it, so the next one takes the next slot.
        /// </summary>
        public static List<DispensingEx> Dis = new List<DispensingEx>();
        // Set by Init, InitCJ and InitUVA in this station's slot.
        public bool IsDoubleY => YK_Controler.DisBase.Bit_Base[GroupIndex].IsDoubleY;
        /// <summary>
        /// These flags have no setter here, so this class can only read them.
        /// </summary>
        public bool IsDoublePanle => YK_Controler.DisBase.Bit_Base[GroupIndex].IsDoublePanle;
        public bool IsPlatformCylinder => YK_Controler.DisBase.Bit_Base[GroupIndex].IsPlatformCylinder;
        public bool IsUV => YK_Controler.DisBase.Bit_Base[GroupIndex].IsUV;
        public bool IsFOF => YK_Controler.DisBase.Bit_Base[GroupIndex].IsFOF;
        public bool IsCJCylinder => YK_Controler.DisBase.Bit_Base[GroupIndex].IsCJCylinder;
        public bool IsUVCylinder => YK_Controler.DisBase.Bit_Base[GroupIndex].IsUVCylinder;
        /// <summary>
        /// Returned straight from the slot with no cast, unlike Mode and ALM_Code.
        /// </summary>
        public YK_Controler.ValveType ValveType => YK_Controler.DisBase.Bit_Base[GroupIndex].ValveType;
        /// <summary>
        /// Pulsed manual valve: while on, the valve output toggles every scan. Writes only when the
        /// value differs.
        /// </summary>
        public bool IsDot
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].IsDot; }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].IsDot != value)
                    YK_Controler.DisBase.Bit_Base[GroupIndex].IsDot = value;
            }
        }
        // Pointers into this station's slot, which stays in place (pinned).
        public BaseStructure.CCDPosition* CCD_Pos => (BaseStructure.CCDPosition*)System.Runtime.CompilerServices.Unsafe.AsPointer(ref YK_Controler.DisBase.Bit_Base[GroupIndex].CCD_Pos);
        /// <summary>
        /// As with CCD_Pos, the pointer is rebuilt from the current GroupIndex on every access, so
        /// writes through it go directly into the slot.
        /// </summary>
        public BaseStructure.XYZPosition* OriginPos => (BaseStructure.XYZPosition*)System.Runtime.CompilerServices.Unsafe.AsPointer(ref YK_Controler.DisBase.Bit_Base[GroupIndex].OriginPos);
        public BaseStructure.XYZPosition* StartPos => (BaseStructure.XYZPosition*)System.Runtime.CompilerServices.Unsafe.AsPointer(ref YK_Controler.DisBase.Bit_Base[GroupIndex].StartPos);

        #endregion
    }
}
