/*
 * Binds one dispensing group to its shared per-group slot and to named PLC memory locations. Go_Z,
 * Go_A, Go_B and Go_C read and write fields of the DisBase.Bit_Base element chosen by GroupIndex.
 * PanleAB and PanleCamAB keep a 0-or-1 selector on this instance. Init first copies its arguments
 * into that same slot, then takes eleven WS entries as flow objects. It then builds BoolClass
 * bindings on the WX, WY and WHR bases, and DoubleClass bindings on the DT base, each at an offset
 * from the base address it was given. GroupIndex must be set before any member here is used,
 * because every slot access goes through it.
 */
namespace PLC.DispensingEx
{
    public partial class DispensingEx
    {
        /// <summary>
        /// Reads and writes GoZ in the Bit_Base slot for this group, not a field of this instance.
        /// The slot is reached through the PLC.YKM.YK_Controler.DisBase path, so any other
        /// DispensingEx with the same GroupIndex sees the same value.
        /// </summary>
        public unsafe double Go_Z
        {
            get
            {
                return PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoZ;
            }
            set
            {
                // The setter writes only when the new value differs from the stored one, so
                // assigning an equal value leaves the slot untouched.
                if (PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoZ != value)
                {
                    PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoZ = value;
                }
            }
        }

        /// <summary>
        /// Same pattern as Go_Z, applied to the GoA field of this group's Bit_Base slot.
        /// </summary>
        public unsafe double Go_A
        {
            get
            {
                return PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoA;
            }
            set
            {
                if (PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoA != value)
                {
                    PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoA = value;
                }
            }
        }

        /// <summary>
        /// Same pattern as Go_Z, applied to the GoB field of this group's Bit_Base slot.
        /// </summary>
        public unsafe double Go_B
        {
            get
            {
                return PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoB;
            }
            set
            {
                if (PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoB != value)
                {
                    PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoB = value;
                }
            }
        }

        /// <summary>
        /// Same pattern as Go_Z, applied to the GoC field of this group's Bit_Base slot.
        /// </summary>
        public unsafe double Go_C
        {
            get
            {
                return PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoC;
            }
            set
            {
                if (PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoC != value)
                {
                    PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoC = value;
                }
            }
        }

        /// <summary>
        /// A selector kept in MyPanleAB that only ever takes 0 or 1 through this setter; its value
        /// lives on this instance, not in Bit_Base.
        /// </summary>
        public int PanleAB
        {
            get
            {
                return this.MyPanleAB;
            }
            set
            {
                // Out-of-range input is dropped without an error. For example, setting 2 or -1
                // leaves the previous value in place, and the caller gets no signal that the write
                // was refused.
                if (this.MyPanleAB != value && value >= 0 && value <= 1)
                {
                    this.MyPanleAB = value;
                }
            }
        }

        /// <summary>
        /// A second 0-or-1 selector, kept in MyPanleCamAB, with the same range rule as PanleAB.
        /// </summary>
        public int PanleCamAB
        {
            get
            {
                return this.MyPanleCamAB;
            }
            set
            {
                // As in PanleAB, any value outside 0..1 is ignored silently and the stored
                // selector stays as it was.
                if (this.MyPanleCamAB != value && value >= 0 && value <= 1)
                {
                    this.MyPanleCamAB = value;
                }
            }
        }

        /// <summary>
        /// Init must run after GroupIndex is set, because every step indexes Bit_Base with it. The
        /// outer arrays such as 基准X, 检测X, UVX and L基准X must already exist, since Init only fills
        /// their elements. Calling Init again rebuilds every binding from the new addresses.
        /// </summary>
        public unsafe void Init(int AddrWX, int AddrHR, int AddrDT, int AddrWS, bool IsDoubleY, bool IsDoublePanle, bool IsPlatformCylinder, bool IsUV, bool IsFOF, PLC.YKM.YK_Controler.ValveType ValveType, bool IsCJPause, int ValveYNo, double PlatformWidth)
        {
            // These slot writes come first on purpose: the BoolClass bindings below read AddrWX
            // back from the slot, and 胶阀Y reads ValveYNo from it. Moving these lines after the
            // bindings would build them from the old slot contents.
            PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX = AddrWX;
            PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrHR = AddrHR;
            PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrDT = AddrDT;
            PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWS = AddrWS;
            PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].IsDoubleY = IsDoubleY;
            PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].IsDoublePanle = IsDoublePanle;
            PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].IsPlatformCylinder = IsPlatformCylinder;
            PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].IsUV = IsUV;
            PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].IsFOF = IsFOF;
            PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].ValveType = ValveType;
            PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].IsCJPause = IsCJPause;
            // ValveYNo is later used as an index into Card.ControlerY, so it must be a valid index
            // there or the 胶阀Y binding throws.
            PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].ValveYNo = ValveYNo;
            PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].PlatformWidth = PlatformWidth;
            // Takes eleven consecutive entries of PLC.Data.PLC.WS, from AddrWS through AddrWS +
            // 10, so AddrWS + 10 must lie inside WS. For example, AddrWS = 40 uses entries 40 to
            // 50.
            this.擦胶流程 = PLC.Data.PLC.WS[AddrWS];
            this.相机流程 = PLC.Data.PLC.WS[AddrWS + 1];
            this.相机自动流程 = PLC.Data.PLC.WS[AddrWS + 2];
            this.点胶流程 = PLC.Data.PLC.WS[AddrWS + 3];
            this.点胶自动流程 = PLC.Data.PLC.WS[AddrWS + 4];
            // Paired flows use index 0 and 1 and take adjacent WS entries: AddrWS + 5 and + 6 for
            // UV, + 7 and + 8 for calibration, and + 9 and + 10 for the platform.
            this.UV自动流程[0] = PLC.Data.PLC.WS[AddrWS + 5];
            this.UV自动流程[1] = PLC.Data.PLC.WS[AddrWS + 6];
            this.校准流程[0] = PLC.Data.PLC.WS[AddrWS + 7];
            this.校准流程[1] = PLC.Data.PLC.WS[AddrWS + 8];
            this.平台自动流程[0] = PLC.Data.PLC.WS[AddrWS + 9];
            this.平台自动流程[1] = PLC.Data.PLC.WS[AddrWS + 10];
            // Allocates the inner arrays of these jagged arrays, two entries each for index 0 and
            // 1. The bindings below then fill 基准X, 基准Y and 平台真空X. Init does not fill 平台真空Y,
            // 平台真空Y_Out or 平台真空Sensor, so their elements stay null here.
            for (int i = 0; i < 2; i++)
            {
                this.基准X[i] = new PLC.Data.Main.BaseStructure.BoolClass[2];
                this.基准Y[i] = new PLC.Data.Main.BaseStructure.BoolClass[2];
                this.平台真空X[i] = new PLC.Data.Main.BaseStructure.BoolClass[2];
                this.平台真空Y[i] = new PLC.Data.Main.BaseStructure.BoolClass[2];
                this.平台真空Y_Out[i] = new PLC.Data.Main.BaseStructure.BoolClass[2];
                this.平台真空Sensor[i] = new PLC.Data.Main.BaseStructure.BoolClass[2];
            }
            // Each bit binding is built with a base (WXBase or WYBase) and a numeric address equal
            // to AddrWX plus a hundredths offset. The offsets run from 0.00 to 0.35 in steps of
            // 0.01. An X and a Y binding that share an offset use the same address on different
            // bases.
            this.Z轴等待X = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.0);
            this.Z轴等待Y = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WYBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.0);
            // Worked example of the addressing: with AddrWX = 20, Z轴点胶X and Z轴点胶Y are both built
            // with address 20.01.
            this.Z轴点胶X = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.01);
            this.Z轴点胶Y = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WYBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.01);
            // 基准X and 基准Y are indexed first by group side (0 or 1), then by point (0 or 1). They
            // take offsets 0.02 to 0.05 in the order [0][0], [0][1], [1][0], [1][1]. With AddrWX =
            // 20, 基准X[1][1] is 20.05.
            this.基准X[0][0] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.02);
            this.基准Y[0][0] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WYBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.02);
            this.基准X[0][1] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.03);
            this.基准Y[0][1] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WYBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.03);
            this.基准X[1][0] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.04);
            this.基准Y[1][0] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WYBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.04);
            this.基准X[1][1] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.05);
            this.基准Y[1][1] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WYBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.05);
            // The two detection pairs take offsets 0.06 and 0.07, with X and Y sharing each
            // offset.
            this.检测X[0] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.06);
            this.检测Y[0] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WYBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.06);
            this.检测X[1] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.07);
            this.检测Y[1] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WYBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.07);
            // From here, several bindings exist only on the X base with no matching Y, including
            // 擦胶气缸X, 擦胶电机X, 喷液X, 擦胶X and 路径测试X.
            this.擦胶气缸X = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.08);
            this.擦胶电机X = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.09);
            this.擦胶位置X = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.1);
            this.擦胶位置Y = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WYBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.1);
            this.排胶位置X = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.11);
            this.排胶位置Y = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WYBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.11);
            this.喷液X = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.12);
            this.擦胶X = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.13);
            this.胶阀X = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.14);
            // 胶阀Y does not use AddrWX at all. Its address comes from the controller entry picked
            // by ValveYNo, plus 200.0. For example, if that entry's Addr.Addr is 10, the binding
            // uses 210.0 on the WY base.
            this.胶阀Y = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WYBase, (double)PLC.YKM.YK_Controler.Card.ControlerY[PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].ValveYNo].Addr.Addr + 200.0);
            this.路径测试X = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.15);
            // Side 0 uses offsets 0.16 to 0.23 for curing lift, curing position, UV, pick, place,
            // platform lift and the two platform vacuum bits. Side 1 repeats the same sequence
            // eight steps higher, from 0.24 to 0.31.
            this.固化升降X[0] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.16);
            this.固化位置X[0] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.17);
            this.固化位置Y[0] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WYBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.17);
            this.UVX[0] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.18);
            this.取料位置X[0] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.19);
            this.取料位置Y[0] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WYBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.19);
            this.放料位置X[0] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.2);
            this.放料位置Y[0] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WYBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.2);
            this.平台升降X[0] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.21);
            // Fills the 平台真空X inner arrays allocated in the loop above. This is why that loop has
            // to run before these lines.
            this.平台真空X[0][0] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.22);
            this.平台真空X[0][1] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.23);
            // Side 1 mirrors side 0 at eight hundredths higher. For example, 固化升降X[0] uses 0.16
            // and 固化升降X[1] uses 0.24.
            this.固化升降X[1] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.24);
            this.固化位置X[1] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.25);
            this.固化位置Y[1] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WYBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.25);
            this.UVX[1] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.26);
            this.取料位置X[1] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.27);
            this.取料位置Y[1] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WYBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.27);
            this.放料位置X[1] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.28);
            this.放料位置Y[1] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WYBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.28);
            this.平台升降X[1] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.29);
            this.平台真空X[1][0] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.3);
            this.平台真空X[1][1] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.31);
            // The FOF detection pairs use offsets 0.32 and 0.33, with X and Y sharing each offset.
            // The calibration bits that follow use 0.34 and 0.35 on the X base only.
            this.FOF检测X[0] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.32);
            this.FOF检测Y[0] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WYBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.32);
            this.FOF检测X[1] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.33);
            this.FOF检测Y[1] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WYBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.33);
            this.校准X[0] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.34);
            this.校准X[1] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WXBase, (double)PLC.YKM.YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.35);
            // The holding-register bits use the AddrHR argument directly on WHRBase, with offsets
            // 0.00 to 0.04. This equals the AddrHR just stored in the slot.
            this.单元启用HR[0] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WHRBase, (double)AddrHR + 0.0);
            this.单元启用HR[1] = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WHRBase, (double)AddrHR + 0.01);
            // With AddrHR = 30, these three bindings use 30.02, 30.03 and 30.04, following the two
            // 单元启用HR entries at 30.00 and 30.01.
            this.出胶有效HR = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WHRBase, (double)AddrHR + 0.02);
            this.固化启用HR = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WHRBase, (double)AddrHR + 0.03);
            this.FOF启用HR = new PLC.Data.Main.BaseStructure.BoolClass(PLC.Data.PLC.WHRBase, (double)AddrHR + 0.04);
            // DT bindings take a base, a data type, a ushort address and a trailing number (3 or 0
            // in this method). Each value occupies a two-step address stride, so consecutive
            // members sit 2 apart. The sum is cast to ushort, so in the default unchecked context
            // an address past 65535 wraps around; for example, 65500 + 80 becomes 44.
            this.L基准X[0] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)AddrDT, 3);
            this.L基准Y[0] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 2), 3);
            this.L基准Z[0] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 4), 3);
            this.L间距 = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 16), 3);
            // Side 1 of the datum X/Y/Z set sits 10 above side 0. With AddrDT = 1000, L基准X[0] is
            // 1000 and L基准X[1] is 1010. The spacing value at + 16 lies between the two sides.
            this.L基准X[1] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 10), 3);
            this.L基准Y[1] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 12), 3);
            this.L基准Z[1] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 14), 3);
            // The relative datum set follows the same scheme shifted by 20: side 0 at + 20 to + 24
            // and side 1 at + 30 to + 34.
            this.L基准相对X[0] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 20), 3);
            this.L基准相对Y[0] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 22), 3);
            this.L基准相对Z[0] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 24), 3);
            this.L基准相对X[1] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 30), 3);
            this.L基准相对Y[1] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 32), 3);
            this.L基准相对Z[1] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 34), 3);
            // Pick, place and cure positions for side 1 sit 12 above side 0: + 80/82/84 against +
            // 92/94/96. Their offsets, below, fill the gaps in between at + 86/88/90 and +
            // 98/100/102.
            this.L取料位置[0] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 80), 3);
            this.L放料位置[0] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 82), 3);
            this.L固化位置[0] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 84), 3);
            this.L取料位置[1] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 92), 3);
            this.L放料位置[1] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 94), 3);
            this.L固化位置[1] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 96), 3);
            // Declaration order here does not follow address order. Each member's location depends
            // only on its own added constant, so reordering these lines changes nothing, but
            // changing a constant moves that member.
            this.L取料位置Offset[0] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 86), 3);
            this.L放料位置Offset[0] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 88), 3);
            this.L固化位置Offset[0] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 90), 3);
            this.L取料位置Offset[1] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 98), 3);
            this.L放料位置Offset[1] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 100), 3);
            this.L固化位置Offset[1] = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 102), 3);
            // LZ相机位置 at + 192 sits after the display block at + 180 to + 190, well apart from the
            // other Z positions at + 40 and + 42.
            this.LZ等待位置 = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 40), 3);
            this.LZ相机位置 = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 192), 3);
            this.LZ点胶位置 = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 42), 3);
            // These pressure and time values are read as INT rather than FLOAT. Several of them
            // still pass 3 as the trailing argument, while counts and intervals such as D擦胶次数 pass
            // 0.
            this.D点胶压力 = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.INT, (ushort)(AddrDT + 46), 3);
            this.D灌胶压力 = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.INT, (ushort)(AddrDT + 48), 3);
            // The wipe, tape, reminder, purge, calibration and spray settings occupy + 52 to + 78
            // in steps of 2, mixing FLOAT positions with INT counts and times.
            this.D固化时间 = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.INT, (ushort)(AddrDT + 50), 0);
            this.L擦胶X = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 52), 3);
            this.L擦胶Z = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 54), 3);
            this.L排胶X = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 56), 3);
            this.L排胶Z = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 58), 3);
            this.D擦胶次数 = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.INT, (ushort)(AddrDT + 60), 0);
            this.D擦胶距离 = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.INT, (ushort)(AddrDT + 62), 3);
            this.D擦胶间隔 = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.INT, (ushort)(AddrDT + 64), 0);
            this.D卷带计数 = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.INT, (ushort)(AddrDT + 66), 0);
            this.D卷带距离 = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.INT, (ushort)(AddrDT + 68), 3);
            this.D提醒距离 = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.INT, (ushort)(AddrDT + 70), 0);
            this.D排胶时间 = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.INT, (ushort)(AddrDT + 72), 0);
            this.D校准吐胶 = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.INT, (ushort)(AddrDT + 74), 0);
            this.D喷液时间 = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.INT, (ushort)(AddrDT + 76), 0);
            this.D喷液间隔 = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.INT, (ushort)(AddrDT + 78), 0);
            // D拍照延时 at + 18 and U间隔 at + 26 fill gaps left between the datum groups. U间隔 is the
            // only binding here typed U_INT.
            this.D拍照延时 = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.INT, (ushort)(AddrDT + 18), 0);
            this.U间隔 = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.U_INT, (ushort)(AddrDT + 26), 0);
            // The needle size and lift values at + 6 and + 8 fill the space between the side 0
            // datum Z at + 4 and side 1 at + 10.
            this.L针头尺寸 = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 6), 3);
            this.L针头抬升 = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 8), 3);
            // The six members named Show occupy + 180 to + 190 in steps of 2. 点胶压力Show is FLOAT
            // and the rest are INT.
            this.L无尘布Show = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.INT, (ushort)(AddrDT + 180), 0);
            this.L点胶压力Show = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.FLOAT, (ushort)(AddrDT + 182), 3);
            this.D点胶计数Show = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.INT, (ushort)(AddrDT + 184), 0);
            this.D点胶计时Show = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.INT, (ushort)(AddrDT + 186), 3);
            this.D平台计时Show = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.INT, (ushort)(AddrDT + 188), 3);
            // D计时合计Show at + 190 is the last DT binding. With AddrDT = 1000, it occupies address
            // 1190.
            this.D计时合计Show = new PLC.Data.Main.BaseStructure.DoubleClass(PLC.Data.PLC.DTBase, PLC.Data.PLC.DT_Type.INT, (ushort)(AddrDT + 190), 3);
        }
    }
}
