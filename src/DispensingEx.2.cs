/*
 * Configures and runs one dispensing unit whose settings sit in the Bit_Base entry picked by
 * GroupIndex. The Init methods store each input or output address there first, then build
 * BoolClass wrappers over the WX/WY areas by reading those stored values back, so the addresses
 * and the wrappers always match. Run arms one cycle when the unit is idle: it writes the cycle
 * parameters and then sets RunEn. Work is the routine called every scan. It clears alarms,
 * refreshes the taught point tables through CenPos, and handles the valve, wiping, UV, manual,
 * cylinder and vacuum outputs. It then invokes WorkEx and steps the station, UV, dispense and
 * camera sequences that suit the axis layout.
 */
using PLC.Data;
using PLC.Data.Main;
using PLC.Data.Main.BaseStructure;
using PLC.Data.Mem;
using PLC.YKM;
using PLC.YKM.YK_Driver;
using static PLC.YKM.YK_Controler;
using static PLC.Data.PLC;

namespace PLC.DispensingEx
{
    public unsafe partial class DispensingEx
    {
        /// <summary>
        /// 上料互锁
        /// </summary>
        /// <param name="TransportUnit1">上料线体1</param>
        /// <param name="TransportUnit2">上料线体2</param>
        /// <param name="TransportAxis1">线体跟随轴</param>
        /// <param name="TransportAxis2">线体跟随轴</param>
        /// <param name="Axis1DotFlag">上料1点胶标志</param>
        /// <param name="Axis2DotFlag">上料2点胶标志</param>
        public void InitInterlock(UnitObject TransportUnit1, UnitObject TransportUnit2,
                                  YK_Axis TransportAxis1, YK_Axis TransportAxis2, int Axis1DotFlag, int Axis2DotFlag)
        {
            // The three two-slot arrays are indexed together: slot 0 pairs the first loading unit
            // with its follow axis and dot flag, and slot 1 holds the second set, so swapping
            // arguments swaps whole pairs.
            上料[0] = TransportUnit1;
            上料[1] = TransportUnit2;
            上料Axis[0] = TransportAxis1;
            上料Axis[1] = TransportAxis2;
            上料AxisNum[0] = Axis1DotFlag;
            上料AxisNum[1] = Axis2DotFlag;
        }


        /// <summary>
        ///  平台
        /// </summary>
        /// <param name="Platform">平台</param>
        public void InitPlatform(UnitObject Platform)
        {
            // Only slot 0 is written here. Work and CenPos read 平台[1].Axiss when two Y axes are in
            // use, so that slot must already hold a unit by then. Both InitPlatformA overloads
            // also write slot 0, so whichever call comes last wins.
            平台[0] = Platform;
        }

        /// <summary>
        /// A轨
        /// </summary>
        /// <param name="VacuumA1AddrX">真空吸附传感器X</param>
        /// <param name="VacuumA1YNo">真空吸附1编号</param>
        /// <param name="VacuumDestroyAAddrY">真空吸附破坏Y</param>
        /// <param name="Platform">A轨平台</param>
        public void InitPlatformA(double VacuumA1AddrX, int VacuumA1YNo, double VacuumDestroyAAddrY, UnitObject Platform)
        {
            //平台A
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumAddrX[0] = VacuumA1AddrX;
            // The addresses are stored in Bit_Base before the wrappers below are created, because
            // each BoolClass constructor reads its address back from Bit_Base; changing this order
            // would bind the wrappers to the old values.
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumYNo[0] = VacuumA1YNo;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumDestroyAddrY[0] = VacuumDestroyAAddrY;
            平台[0] = Platform;
            //平台A
            平台真空Sensor[0][0] = new BoolClass(Data.PLC.WXBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumAddrX[0]);
            // VacuumYNo is an index into Card.ControlerY, not an address. The command wrapper
            // points 200 above that output's address, while 平台真空Y_Out points at the address
            // itself. For example, an address of 10 gives 210 for 平台真空Y and 10 for 平台真空Y_Out.
            平台真空Y[0][0] = new BoolClass(Data.PLC.WYBase, Card.ControlerY[YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumYNo[0]].Addr.Addr + 200);
            平台真空Y_Out[0][0] = new BoolClass(Data.PLC.WYBase, Card.ControlerY[YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumYNo[0]].Addr.Addr);
            平台真空破坏Y[0] = new BoolClass(Data.PLC.WYBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumDestroyAddrY[0]);

        }

        /// <summary>
        /// A轨
        /// </summary>
        /// <param name="VacuumA1AddrX">真空吸附传感器X</param>
        /// <param name="VacuumA1YNo">真空吸附1编号</param>
        /// <param name="VacuumDestroyAAddrY">真空吸附破坏Y</param>
        /// <param name="LiftingSensor1AAddrX">升降传感器1X</param>
        /// <param name="LiftingSensor2AAddrX">升降传感器2X</param>
        /// <param name="LiftingAAddrY">升降Y</param>
        public void InitPlatformA(double VacuumA1AddrX, int VacuumA1YNo, double VacuumDestroyAAddrY, double LiftingSensor1AAddrX, double LiftingSensor2AAddrX, double LiftingAAddrY, UnitObject Platform)
        {
            //平台A
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumAddrX[0] = VacuumA1AddrX;
            // This overload does everything the shorter one does and also stores two lifting
            // sensor inputs and one lifting output for slot 0.
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumYNo[0] = VacuumA1YNo;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumDestroyAddrY[0] = VacuumDestroyAAddrY;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].LiftingSensor1AddrX[0] = LiftingSensor1AAddrX;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].LiftingSensor2AddrX[0] = LiftingSensor2AAddrX;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].LiftingAddrY[0] = LiftingAAddrY;
            平台[0] = Platform;
            //平台A
            平台真空Sensor[0][0] = new BoolClass(Data.PLC.WXBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumAddrX[0]);
            平台真空Y[0][0] = new BoolClass(Data.PLC.WYBase, Card.ControlerY[YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumYNo[0]].Addr.Addr + 200);
            平台真空Y_Out[0][0] = new BoolClass(Data.PLC.WYBase, Card.ControlerY[YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumYNo[0]].Addr.Addr);
            平台真空破坏Y[0] = new BoolClass(Data.PLC.WYBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumDestroyAddrY[0]);
            // Both lifting sensors and the lifting output are read back from the values just
            // stored, so they follow the same store-then-wrap order as the vacuum wrappers above.
            平台升降Sensor1[0] = new BoolClass(Data.PLC.WXBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].LiftingSensor1AddrX[0]);
            平台升降Sensor2[0] = new BoolClass(Data.PLC.WXBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].LiftingSensor2AddrX[0]);
            平台升降Y[0] = new BoolClass(Data.PLC.WYBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].LiftingAddrY[0]);
        }

        /// <summary>
        /// UV
        /// </summary>
        /// <param name="UVA_AddrY">UVY</param>
        public void InitUVA(double UVA_AddrY)
        {
            // Clearing IsUVCylinder marks the UV as a plain output. The 固化升降 wrappers and
            // UVCylinder[0] are not touched by this overload, so any values they already hold stay
            // in place.
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].IsUVCylinder = false;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].UV_AddrY[0] = UVA_AddrY;
            UVY[0] = new BoolClass(Data.PLC.WYBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].UV_AddrY[0]);
        }

        /// <summary>
        /// UV气缸
        /// </summary>
        /// <param name="UVA_AddrY">UVY</param>
        /// <param name="UVACylinder">UV气缸</param>
        public void InitUVA(double UVLiftingSensor1AAddrX, double UVLiftingSensor2AAddrX, double UVLiftingAAddrY, double UVA_AddrY,
                            Cylinder UVACylinder)
        {
            // Setting IsUVCylinder marks this layout as having a lifting cylinder. The two lift
            // sensors, the lift output and the UV output are stored for slot 0 before their
            // wrappers are built.
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].IsUVCylinder = true;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].UVLiftingSensor1AddrX[0] = UVLiftingSensor1AAddrX;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].UVLiftingSensor2AddrX[0] = UVLiftingSensor2AAddrX;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].UVLiftingAddrY[0] = UVLiftingAAddrY;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].UV_AddrY[0] = UVA_AddrY;
            UVCylinder[0] = UVACylinder;
            // The wrappers take their addresses from Bit_Base rather than from the parameters, so
            // they always reflect what was just stored.
            固化升降Sensor1[0] = new BoolClass(Data.PLC.WXBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].UVLiftingSensor1AddrX[0]);
            固化升降Sensor2[0] = new BoolClass(Data.PLC.WXBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].UVLiftingSensor2AddrX[0]);
            固化升降Y[0] = new BoolClass(Data.PLC.WYBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].UVLiftingAddrY[0]);
            UVY[0] = new BoolClass(Data.PLC.WYBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].UV_AddrY[0]);
        }

        /// <summary>
        /// 擦胶
        /// </summary>
        /// <param name="CjMotorAddrY">擦胶电机Y</param>
        /// <param name="CjJettingAddrY">喷液Y</param>
        public void InitCJ(double CjMotorAddrY, double CjJettingAddrY)
        {
            // With IsCJCylinder false, only the wiping motor and jetting outputs are wrapped; 擦胶气缸
            // and its sensor and output wrappers keep whatever they held before.
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].IsCJCylinder = false;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CjMotorAddrY = CjMotorAddrY;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CjJettingAddrY = CjJettingAddrY;
            擦胶电机Y = new BoolClass(Data.PLC.WYBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CjMotorAddrY);
            喷液Y = new BoolClass(Data.PLC.WYBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CjJettingAddrY);
        }

        /// <summary>
        /// 擦胶
        /// </summary>
        /// <param name="CjCylinderAddrY">擦胶气缸Y</param>
        /// <param name="CjMotorAddrY">擦胶电机Y</param>
        /// <param name="CjJettingAddrY">喷液Y</param>
        /// <param name="CJCylinder">擦胶气缸</param>
        public void InitCJ(double CjCylinderSensor1AAddrX, double CjCylinderAddrY, double CjMotorAddrY, double CjJettingAddrY, Cylinder CJCylinder)
        {
            // The cylinder overload sets IsCJCylinder and stores the cylinder sensor and cylinder
            // output along with the motor and jetting outputs. Each wrapper is then rebuilt from
            // those stored values.
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].IsCJCylinder = true;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CjCylinderSensorAAddrX = CjCylinderSensor1AAddrX;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CjCylinderAddrY = CjCylinderAddrY;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CjMotorAddrY = CjMotorAddrY;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CjJettingAddrY = CjJettingAddrY;
            擦胶气缸 = CJCylinder;
            擦胶气缸Sensor = new BoolClass(Data.PLC.WXBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CjCylinderSensorAAddrX);
            擦胶气缸Y = new BoolClass(Data.PLC.WYBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CjCylinderAddrY);
            擦胶电机Y = new BoolClass(Data.PLC.WYBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CjMotorAddrY);
            喷液Y = new BoolClass(Data.PLC.WYBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CjJettingAddrY);
        }


        /// <summary>
        /// 启动
        /// </summary>
        /// <param name="CCD_Pos">CCD坐标 {X=0,Y=0}</param>
        /// <param name="ValveEN">点胶队列 对应点胶阀 对应点胶</param>
        /// <param name="OnlyVision">模拟座标才能运行</param>
        public bool Run(CCDPosition CCD_Pos, bool ValveEN, bool OnlyVision = false, bool VisionMan = true)
        {
            // A request is accepted only when the unit is not Busy and no earlier request is still
            // pending in RunEn. A refused call returns false and leaves the previous parameters as
            // they were.
            if (!Busy && !YK_Controler.DisBase.Bit_Base[(int)GroupIndex].RunEn)
            {
                // All parameters are written before RunEn is set. Whatever consumes RunEn
                // therefore sees a complete set of values for this cycle.
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CCD_Pos = CCD_Pos;
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex].ValveEN = ValveEN;
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex].OnlyVision = OnlyVision;
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VisionMan = VisionMan;
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex].RunEn = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 点胶流程
        /// </summary>
        public virtual void Work()
        {
            #region 报警复位
            // Warnning is cleared only on a scan where the reset button is on and an alarm is
            // actually set; the button alone does nothing when there is no alarm.
            if (Data.PLC.报警复位按钮[ProgramNum] && Warnning)
            {
                Warnning = false;
            }
            #endregion
            #region  坐标
            // CenPos runs first in each scan so that the manual handlers and the sequences below
            // all move to point tables built from the current settings.
            CenPos();
            #endregion 
            #region 出胶按钮
            ValveMan();
            #endregion
            #region 擦胶
            CJMan();
            #endregion
            #region UV
            UVMan();
            #endregion
            #region 手动
            Man();
            #endregion
            #region  气缸
            Cylinder();
            #endregion
            #region 真空
            Vacuum();
            #endregion
            #region 自定义过程
            // Custom steps attached to WorkEx run after the built-in manual and output handling
            // but before the motion sequences on the same scan. If nothing is attached, this step
            // is skipped.
            WorkEx?.Invoke();
            #endregion
            #region 双轴 单X双Y
            // The two-Y path runs only when AxisYx holds exactly two axes and IsDoubleY is set.
            // Any other combination, including IsDoubleY with a different count, falls through to
            // the single AxisY path.
            if (AxisYx.Count == 2 && IsDoubleY)
            {
                // IsDoublePanle chooses the two-station sequence dPT_S or the single-station
                // sequence sPT_S for both Y axes. Every sequence gets the same enable: the
                // emergency timer has run out and homing is complete.
                if (IsDoublePanle)
                {
                    //双工位
                    dPT_S(0, AxisYx[0], Card.EmgTime.Out && 回零完成[ProgramNum],
                    Wait[ProgramNum, UnitNum], AutoStart[ProgramNum]);
                    // The second Y axis runs under index 1 with the same enable, wait and
                    // auto-start inputs as index 0, so both stations step in the same scan.
                    dPT_S(1, AxisYx[1], Card.EmgTime.Out && 回零完成[ProgramNum],
                        Wait[ProgramNum, UnitNum], AutoStart[ProgramNum]);
                }
                else
                {
                    //单工位
                    sPT_S(0, AxisYx[0], Card.EmgTime.Out && 回零完成[ProgramNum],
                    Wait[ProgramNum, UnitNum], AutoStart[ProgramNum]);
                    sPT_S(1, AxisYx[1], Card.EmgTime.Out && 回零完成[ProgramNum],
                        Wait[ProgramNum, UnitNum], AutoStart[ProgramNum]);
                }
                // A UV sequence runs only for a platform that has axes; it drives the platform's
                // first axis, and each platform slot gets its own UV index.
                if (平台[0].Axiss != null)
                    UV_S(0, Card.Axis[平台[0].Axiss[0]], Card.EmgTime.Out
                          && 回零完成[ProgramNum], Wait[ProgramNum, UnitNum], AutoStart[ProgramNum]);
                if (平台[1].Axiss != null)
                    UV_S(1, Card.Axis[平台[1].Axiss[0]], Card.EmgTime.Out
                        && 回零完成[ProgramNum], Wait[ProgramNum, UnitNum], AutoStart[ProgramNum]);
            }
            #endregion
            else
            {
                #region 单轴 单X单Y
                // In single-Y mode only index 0 is used, driven by AxisY, and only the first
                // platform gets a UV sequence.
                if (IsDoublePanle)
                {
                    //双工位
                    dPT_S(0, AxisY, Card.EmgTime.Out && 回零完成[ProgramNum],
                    Wait[ProgramNum, UnitNum], AutoStart[ProgramNum]);
                }
                else
                {
                    //单工位
                    sPT_S(0, AxisY, Card.EmgTime.Out && 回零完成[ProgramNum],
                    Wait[ProgramNum, UnitNum], AutoStart[ProgramNum]);
                }

                if (平台[0].Axiss != null)
                    UV_S(0, Card.Axis[平台[0].Axiss[0]], Card.EmgTime.Out
                          && 回零完成[ProgramNum], Wait[ProgramNum, UnitNum], AutoStart[ProgramNum]);
                #endregion
            }
            #region 点胶
            // The dispense sequence runs on every scan regardless of the Y layout, using the X and
            // Z axes with the same enable, wait and auto-start inputs.
            DJ_S(AxisX, AxisZ, Card.EmgTime.Out && 回零完成[ProgramNum], Wait[ProgramNum, UnitNum], AutoStart[ProgramNum]);
            #endregion
            #region 相机
            // A separate camera sequence is stepped only when a dedicated camera X axis exists;
            // otherwise AxisX serves the camera points as well.
            if (AxisCamX != null)
                Cam_S(AxisCamX, Card.EmgTime.Out && 回零完成[ProgramNum], Wait[ProgramNum, UnitNum], AutoStart[ProgramNum]);
            #endregion
        }

        /// <summary>
        /// 定位轴位置
        /// </summary>
        public virtual void CenPos()
        {
            // AxisY_Num picks which base (0 or 1) supplies OriginPos. In two-panel mode, PanleAB
            // then shifts X by half the spacing. For example, a base X of 100 and a spacing of 40
            // give 80 for panel 0 and 120 for panel 1. Any other AxisY_Num leaves OriginPos and
            // MoveOffset unchanged.
            switch (AxisY_Num)
            {
                case 0:
                    if (IsDoublePanle)
                    {
                        switch (PanleAB)
                        {
                            case 0:
                                OriginPos->X = L基准X[0].Value - L间距.Value / 2;
                                OriginPos->Y = L基准Y[0].Value;
                                OriginPos->Z = L基准Z[0].Value;
                                break;
                            case 1:
                                OriginPos->X = L基准X[0].Value + L间距.Value / 2;
                                OriginPos->Y = L基准Y[0].Value;
                                OriginPos->Z = L基准Z[0].Value;
                                break;
                        }
                    }
                    else
                    {

                        OriginPos->X = L基准X[0].Value;
                        OriginPos->Y = L基准Y[0].Value;
                        OriginPos->Z = L基准Z[0].Value;

                    }
                    // MoveOffset slot 1 holds the camera-to-valve offset for the selected base.
                    MoveOffset.X[1] = L基准相对X[0].Value;
                    MoveOffset.Y[1] = L基准相对Y[0].Value;
                    // DisPos_Z and CamPos_Z are only updated further down; both lose the same
                    // thickness, so their gap is taken from the settings themselves.
                    MoveOffset.Z[1] = L基准相对Z[0].Value + (LZ点胶位置.Value - LZ相机位置.Value);
                    break;
                case 1:
                    if (IsDoublePanle)
                    {
                        switch (PanleAB)
                        {
                            case 0:
                                OriginPos->X = L基准X[1].Value - L间距.Value / 2;
                                OriginPos->Y = L基准Y[1].Value;
                                OriginPos->Z = L基准Z[1].Value;
                                break;
                            case 1:
                                OriginPos->X = L基准X[1].Value + L间距.Value / 2;
                                OriginPos->Y = L基准Y[1].Value;
                                OriginPos->Z = L基准Z[1].Value;
                                break;
                        }
                    }
                    else
                    {
                        OriginPos->X = L基准X[1].Value;
                        OriginPos->Y = L基准Y[1].Value;
                        OriginPos->Z = L基准Z[1].Value;
                    }
                    MoveOffset.X[1] = L基准相对X[1].Value;
                    MoveOffset.Y[1] = L基准相对Y[1].Value;
                    // For example, a relative Z of 2, a dispense height of 15 and a camera height
                    // of 10 give a Z offset of 2 + (15 − 10) = 7.
                    MoveOffset.Z[1] = L基准相对Z[1].Value + (LZ点胶位置.Value - LZ相机位置.Value);
                    break;
            }
            // The camera and dispense heights are both lowered by the panel's DownThickness; the
            // wait height is used as set. For example, a camera height of 30 with a thickness of 2
            // gives CamPos_Z 28.
            WaitPos_Z = LZ等待位置.Value;
            CamPos_Z = LZ相机位置.Value - Data.Panle.DownThickness;
            DisPos_Z = LZ点胶位置.Value - Data.Panle.DownThickness;
            XYZCPosition CameraPos = new XYZCPosition();
            // The camera reference uses the same half-spacing rule as OriginPos, but it is chosen
            // by AxisCamY_Num and PanleCamAB, so the camera can sit over a different panel than
            // the valve.
            switch (AxisCamY_Num)
            {
                case 0:
                    if (IsDoublePanle)
                    {
                        switch (PanleCamAB)
                        {
                            case 0:
                                CameraPos.X = L基准X[0].Value - L间距.Value / 2;
                                CameraPos.Y = L基准Y[0].Value;
                                CameraPos.Z = L基准Z[0].Value;
                                break;
                            case 1:
                                CameraPos.X = L基准X[0].Value + L间距.Value / 2;
                                CameraPos.Y = L基准Y[0].Value;
                                CameraPos.Z = L基准Z[0].Value;
                                break;
                        }
                    }
                    else
                    {

                        CameraPos.X = L基准X[0].Value;
                        CameraPos.Y = L基准Y[0].Value;
                        CameraPos.Z = L基准Z[0].Value;

                    }
                    break;
                case 1:
                    if (IsDoublePanle)
                    {
                        switch (PanleCamAB)
                        {
                            case 0:
                                CameraPos.X = L基准X[1].Value - L间距.Value / 2;
                                CameraPos.Y = L基准Y[1].Value;
                                CameraPos.Z = L基准Z[1].Value;
                                break;
                            case 1:
                                CameraPos.X = L基准X[1].Value + L间距.Value / 2;
                                CameraPos.Y = L基准Y[1].Value;
                                CameraPos.Z = L基准Z[1].Value;
                                break;
                        }
                    }
                    else
                    {
                        CameraPos.X = L基准X[1].Value;
                        CameraPos.Y = L基准Y[1].Value;
                        CameraPos.Z = L基准Z[1].Value;
                    }
                    break;
            }
            // In single-panel mode the spacing setting itself is overwritten with 0. Slots 1 and 2
            // (and 3 and 4) then fall on the same X as the base.
            if (!IsDoublePanle)
                L间距.Value = 0;
            // Without a camera X axis, the mark points are placed on AxisX relative to OriginPos.
            // With one, they go on AxisCamX relative to CameraPos, and AxisX gets the shifted
            // station points instead.
            if (AxisCamX == null)
            {
                AxisX.DotPosition[1] = L基准X[0].Value - L间距.Value / 2;
                AxisX.DotPosition[2] = L基准X[0].Value + L间距.Value / 2;
                if (IsDoubleY)
                {
                    AxisX.DotPosition[3] = L基准X[1].Value - L间距.Value / 2;
                    AxisX.DotPosition[4] = L基准X[1].Value + L间距.Value / 2;
                }
                // *Panle.Mark is the same element as Mark[0], so slots 5 to 8 hold the four marks
                // in order.
                AxisX.DotPosition[5] = OriginPos->X + (*Panle.Mark).X;
                AxisX.DotPosition[6] = OriginPos->X + Panle.Mark[1].X;
                AxisX.DotPosition[7] = OriginPos->X + Panle.Mark[2].X;
                AxisX.DotPosition[8] = OriginPos->X + Panle.Mark[3].X;
            }
            else
            {
                AxisCamX.DotPosition[1] = L基准X[0].Value - L间距.Value / 2;
                AxisCamX.DotPosition[2] = L基准X[0].Value + L间距.Value / 2;
                if (IsDoubleY)
                {
                    AxisCamX.DotPosition[3] = L基准X[1].Value - L间距.Value / 2;
                    AxisCamX.DotPosition[4] = L基准X[1].Value + L间距.Value / 2;
                }
                AxisCamX.DotPosition[5] = CameraPos.X + (*Panle.Mark).X;
                AxisCamX.DotPosition[6] = CameraPos.X + Panle.Mark[1].X;
                AxisCamX.DotPosition[7] = CameraPos.X + Panle.Mark[2].X;
                AxisCamX.DotPosition[8] = CameraPos.X + Panle.Mark[3].X;
                // The dispensing X points are the camera points shifted by the base relative X of
                // their own Y axis: slots 1 and 2 by Y-axis 0, slots 3 and 4 by Y-axis 1.
                AxisX.DotPosition[1] = AxisCamX.DotPosition[1] + L基准相对X[0].Value;
                AxisX.DotPosition[2] = AxisCamX.DotPosition[2] + L基准相对X[0].Value;
                if (IsDoubleY)
                {
                    AxisX.DotPosition[3] = AxisCamX.DotPosition[3] + L基准相对X[1].Value;
                    AxisX.DotPosition[4] = AxisCamX.DotPosition[4] + L基准相对X[1].Value;
                }
            }
            // Slot 9 is the program start point relative to OriginPos; slots 13 and 14 take the
            // L擦胶X and L排胶X settings directly, without any base offset.
            AxisX.DotPosition[9] = OriginPos->X + (*StartPos).X;
            AxisX.DotPosition[13] = L擦胶X.Value;
            AxisX.DotPosition[14] = L排胶X.Value;
            // The single-Y table is filled only when AxisYx is empty and IsDoubleY is off. A
            // layout that matches neither branch leaves every Y point unchanged.
            if (AxisYx.Count == 0 && !IsDoubleY)
            {
                AxisY.DotPosition[1] = L基准Y[0].Value;
                AxisY.DotPosition[2] = L基准Y[0].Value;
                AxisY.DotPosition[5] = L基准Y[0].Value + (*Panle.Mark).Y;
                AxisY.DotPosition[6] = L基准Y[0].Value + Panle.Mark[1].Y;
                AxisY.DotPosition[7] = L基准Y[0].Value + Panle.Mark[2].Y;
                AxisY.DotPosition[8] = L基准Y[0].Value + Panle.Mark[3].Y;
                AxisY.DotPosition[9] = L基准Y[0].Value + (*StartPos).Y;
                AxisY.DotPosition[10] = L固化位置[0].Value + L固化位置Offset[0].Value;
                AxisY.DotPosition[11] = L取料位置[0].Value + L取料位置Offset[0].Value;
                AxisY.DotPosition[12] = L放料位置[0].Value + L放料位置Offset[0].Value;
            }
            else if (AxisYx.Count == 2 && IsDoubleY)
            {
                // Slots 1 and 2 get the same base Y, because the two stations of a double panel
                // differ only in X. Slots 10 to 12 are the cure, pick and place positions, each
                // with its offset added.
                AxisYx[0].DotPosition[1] = L基准Y[0].Value;
                AxisYx[0].DotPosition[2] = L基准Y[0].Value;
                AxisYx[0].DotPosition[5] = L基准Y[0].Value + (*Panle.Mark).Y;
                AxisYx[0].DotPosition[6] = L基准Y[0].Value + Panle.Mark[1].Y;
                AxisYx[0].DotPosition[7] = L基准Y[0].Value + Panle.Mark[2].Y;
                AxisYx[0].DotPosition[8] = L基准Y[0].Value + Panle.Mark[3].Y;
                AxisYx[0].DotPosition[9] = L基准Y[0].Value + (*StartPos).Y;
                AxisYx[0].DotPosition[10] = L固化位置[0].Value + L固化位置Offset[0].Value;
                AxisYx[0].DotPosition[11] = L取料位置[0].Value + L取料位置Offset[0].Value;
                AxisYx[0].DotPosition[12] = L放料位置[0].Value + L放料位置Offset[0].Value;

                // The second Y axis fills slots 3 and 4 rather than 1 and 2, matching the X slots
                // 3 and 4 that belong to base 1.
                AxisYx[1].DotPosition[3] = L基准Y[1].Value;
                AxisYx[1].DotPosition[4] = L基准Y[1].Value;
                AxisYx[1].DotPosition[5] = L基准Y[1].Value + (*Panle.Mark).Y;
                AxisYx[1].DotPosition[6] = L基准Y[1].Value + Panle.Mark[1].Y;
                AxisYx[1].DotPosition[7] = L基准Y[1].Value + Panle.Mark[2].Y;
                AxisYx[1].DotPosition[8] = L基准Y[1].Value + Panle.Mark[3].Y;
                AxisYx[1].DotPosition[9] = L基准Y[1].Value + (*StartPos).Y;
                AxisYx[1].DotPosition[10] = L固化位置[1].Value + L固化位置Offset[1].Value;
                AxisYx[1].DotPosition[11] = L取料位置[1].Value + L取料位置Offset[1].Value;
                AxisYx[1].DotPosition[12] = L放料位置[1].Value + L放料位置Offset[1].Value;
            }
            // Slot 0 of Z is the wait height, taken directly from the setting without any
            // thickness correction.
            AxisZ.DotPosition[0] = LZ等待位置.Value;
            // Point 10 is the Z dispense height that Man's Z dispense button moves to.
            AxisZ.DotPosition[10] = DisPos_Z;
            // The station and mark Z points are the base Z plus the thickness-corrected camera
            // height. For example, a base Z of 5 with a CamPos_Z of 28 gives 33.
            AxisZ.DotPosition[1] = L基准Z[0].Value + CamPos_Z;
            AxisZ.DotPosition[2] = L基准Z[0].Value + CamPos_Z;
            if (IsDoubleY)
            {
                AxisZ.DotPosition[3] = L基准Z[1].Value + CamPos_Z;
                AxisZ.DotPosition[4] = L基准Z[1].Value + CamPos_Z;
            }
            AxisZ.DotPosition[5] = OriginPos->Z + CamPos_Z + (*Panle.Mark).Z;
            AxisZ.DotPosition[6] = OriginPos->Z + CamPos_Z + Panle.Mark[1].Z;
            AxisZ.DotPosition[7] = OriginPos->Z + CamPos_Z + Panle.Mark[2].Z;
            AxisZ.DotPosition[8] = OriginPos->Z + CamPos_Z + Panle.Mark[3].Z;
            // The start point also adds the camera-to-valve Z offset so that it lands at dispense
            // height. For example, 5 + 28 + 7 + a start Z of 0 gives 40.
            AxisZ.DotPosition[9] = OriginPos->Z + CamPos_Z + MoveOffset.Z[1] + (*StartPos).Z;
            AxisZ.DotPosition[13] = L擦胶Z.Value;
            AxisZ.DotPosition[14] = L排胶Z.Value;
            // The UV platform axis gets the cure position plus its offset in slot 1, the same
            // value written to Y slot 10 for that side.
            if (IsUV && 平台[0].Axiss != null)
                Card.Axis[平台[0].Axiss[0]].DotPosition[1] = L固化位置[0].Value + L固化位置Offset[0].Value;
            if (IsUV && IsDoubleY && 平台[1].Axiss != null)
                Card.Axis[平台[1].Axiss[0]].DotPosition[1] = L固化位置[1].Value + L固化位置Offset[1].Value;

        }

        /// <summary>
        /// 出胶按钮
        /// </summary>
        public virtual void ValveMan()
        {
            //出胶状态
            Data.PLC.Control(Data.PLC.DF(胶阀X.Value) && 出胶有效HR.Value, Data.PLC.Manual[ProgramNum], ref 点胶_ON);
            //出胶输出
            if ((Busy || Card.ControlerY[DisBase.Bit_Base[(int)GroupIndex].ValveYNo].Y_EX))
            {
                // When the unit is Busy or the controller output has Y_EX set, the wrapper just
                // mirrors the controller's own output. Otherwise the manual branch below drives
                // the raw Y bit. With IsDot on, it inverts that bit on every scan while the valve
                // is on; without IsDot, it holds the bit on.
                胶阀Y.Value = Card.ControlerY[DisBase.Bit_Base[(int)GroupIndex].ValveYNo].Out;
            }
            else
            {
                //出胶输出
                if (IsDot && 点胶_ON && 出胶有效HR.Value)
                    Data.PLC.Y[Card.ControlerY[DisBase.Bit_Base[(int)GroupIndex].ValveYNo].Addr.Addr] =
                        !Data.PLC.Y[Card.ControlerY[DisBase.Bit_Base[(int)GroupIndex].ValveYNo].Addr.Addr];
                else
                    Data.PLC.Y[Card.ControlerY[DisBase.Bit_Base[(int)GroupIndex].ValveYNo].Addr.Addr] = 点胶_ON && 出胶有效HR.Value;
                // The wrapper is copied from the Y bit after it has been written, so it shows this
                // scan's state. When 出胶有效HR falls, 点胶_ON is cleared, which ends a manual shot.
                胶阀Y.Value = Data.PLC.Y[Card.ControlerY[DisBase.Bit_Base[(int)GroupIndex].ValveYNo].Addr.Addr];
            }
            //单次输出
            if (Data.PLC.DN(出胶有效HR.Value) && 点胶_ON)
                点胶_ON = false;
        }
        /// <summary>
        /// Work invokes the handlers attached to WorkEx once per scan, right after the vacuum step.
        /// </summary>
        public event WorkEventHandler WorkEx;
    }
}
