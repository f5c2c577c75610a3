/*
 * Runs the dispensing unit's cylinders, platform vacuum, wipe-and-purge routines and
 * dispense-centre calibration as step sequences that move on a little with each call. Cylinder and
 * Vacuum pass manual flags, inputs and sensors through each cylinder object's Ex_S and copy the
 * resulting Valve to outputs. Vacuum also sets each panel's PanelState, which Needle_CJ reads to
 * decide when its pause may end. Jet1_CJ, Jet2_CJ and Needle_CJ share the step bits in 擦胶流程, the
 * counters 计数 and 卷带计数, and 擦胶电机, which they set together with EncTemp to start a tape wind; JZ
 * and JZ1 use 校准流程[Num] and correct L基准相对X/Y from the camera result. Each sequence method sets
 * Tim_Internal true on entry and false on exit and moves InternalTimAddr past the T indices it
 * read, so the order in which these methods are called decides which T entries each one uses.
 */
using PLC.YKM;
using static PLC.Data.PLC;
using PLC.Data;

namespace PLC.DispensingEx
{
    /// <summary>
    /// 扩展
    /// </summary>
    public partial class DispensingEx
    {

        /// <summary>
        /// 气缸控制
        /// </summary>
        public virtual void Cylinder()
        {
            //点胶
            if (IsCJCylinder)
            {
                // The wipe cylinder has a single sensor, so it is passed once as read and once
                // inverted, where the UV and platform cylinders below pass two separate sensors.
                擦胶气缸.Ex_S(Manual[ProgramNum], 擦胶气缸X.Value, 擦胶气缸Sensor.Value, !擦胶气缸Sensor.Value, 2, 2, YK_Controler.Card.EmgTime.Out);
                擦胶气缸Y.Value = 擦胶气缸.Valve;
            }

            //点胶固化
            if (IsUV && IsUVCylinder)
            {
                // Runs only when both IsUV and IsUVCylinder are set; index 1 is driven only when
                // IsDoubleY is also set.
                UVCylinder[0].Ex_S(Manual[ProgramNum], 固化升降X[0].Value, 固化升降Sensor1[0].Value, 固化升降Sensor2[0].Value, 2, 2, YK_Controler.Card.EmgTime.Out);
                固化升降Y[0].Value = UVCylinder[0].Valve;
                if (IsDoubleY)
                {
                    UVCylinder[1].Ex_S(Manual[ProgramNum], 固化升降X[1].Value, 固化升降Sensor1[1].Value, 固化升降Sensor2[1].Value, 2, 2, YK_Controler.Card.EmgTime.Out);
                    固化升降Y[1].Value = UVCylinder[1].Valve;
                }
            }

            if (IsPlatformCylinder)
            {
                // Only cylinder 0 of each 平台 entry is driven here, and platform 1 only with
                // IsDoubleY.
                平台[0].Cylinder[0].Ex_S(Manual[ProgramNum], 平台升降X[0].Value, 平台升降Sensor1[0].Value, 平台升降Sensor2[0].Value, 2, 2, YK_Controler.Card.EmgTime.Out);
                平台升降Y[0].Value = 平台[0].Cylinder[0].Valve;
                if (IsDoubleY)
                {
                    平台[1].Cylinder[0].Ex_S(Manual[ProgramNum], 平台升降X[1].Value, 平台升降Sensor1[1].Value, 平台升降Sensor2[1].Value, 2, 2, YK_Controler.Card.EmgTime.Out);
                    平台升降Y[1].Value = 平台[1].Cylinder[0].Valve;
                }
            }
        }

        /// <summary>
        /// 真空：每个已绑定信号的平台工位（InitPlatformA 绑定平台A工位1），状态跟随真空
        /// </summary>
        public virtual void Vacuum()
        {
            // Walks platforms 0 and 1 and panels 0 and 1 of each. destroy gathers the blow-off
            // demand of both panels of one platform, so 平台真空破坏Y[i] turns on if either panel needs
            // it.
            for (int i = 0; i < 2; i++)
            {
                bool destroy = false;
                for (int j = 0; j < 2; j++)
                {
                    // A missing sensor array or entry skips that panel. The X, Y and Y_Out entries
                    // of the same index are used without a null check, so they must exist wherever
                    // the sensor does.
                    if (平台真空Sensor[i] == null || 平台真空Sensor[i][j] == null) continue;
                    var panel = 平台[i].Panel[j];
                    // In dry run the vacuum counts as sensed.
                    bool sensed = 平台真空Sensor[i][j].Value || 空跑模式.Value;
                    panel.Vacuum.Ex_S(Manual[ProgramNum], 平台真空X[i][j].Value, sensed, !sensed, 2, 2, YK_Controler.Card.EmgTime.Out);
                    平台真空Y[i][j].Value = panel.Vacuum.Valve;
                    // 平台真空Y follows the valve even in dry run, while 平台真空Y_Out is held off in dry
                    // run.
                    平台真空Y_Out[i][j].Value = panel.Vacuum.Valve && !空跑模式.Value;
                    // Blow off while suction is released and the sensor still reads vacuum.
                    destroy |= !panel.Vacuum.Valve && 平台真空Sensor[i][j].Value && !空跑模式.Value;
                    // PanelState follows the valve: valve on turns None into OK, valve off forces
                    // None, and valve on with any other state leaves it as it is. Needle_CJ treats
                    // a None panel as free.
                    if (panel.Vacuum.Valve && panel.PanelState == Main.BaseStructure.UnitObject_Base.PanelState.None)
                        panel.PanelState = Main.BaseStructure.UnitObject_Base.PanelState.OK;
                    else if (!panel.Vacuum.Valve)
                        panel.PanelState = Main.BaseStructure.UnitObject_Base.PanelState.None;
                }
                // Written once per platform after both panels are seen, so the second panel cannot
                // overwrite a blow-off demand from the first.
                if (平台真空破坏Y[i] != null) 平台真空破坏Y[i].Value = destroy;
            }
        }

        /// <summary>
        /// 带擦胶单点胶1
        /// </summary>
        /// <param name="AxisX">X轴轴</param>
        /// <param name="AxisZ">Z轴轴</param>
        /// <param name="Wait">暂停</param>
        /// <param name="EN">使能</param>
        /// <param name="Run">请求</param>
        public virtual unsafe void Jet1_CJ(YK_Axis AxisX, YK_Axis AxisZ, bool Wait, bool EN, ref bool Run)
        {
            Tim_Internal = true;

            if (!EN) Run = false;

            if (DN(Run))
            {
                点胶_ON = false;
                DotBusy = false;
            }

            // With no request 擦胶流程.U is set to 0. The start block below needs U at 0, so every new
            // request begins again at step 0.
            if (!Run) 擦胶流程.U = 0;

            // A new cycle starts only when 擦胶流程.U is 0, no tape wind is in progress and the door
            // is closed, so a wind left running from an earlier cycle delays the start.
            if (Run && 擦胶流程.U == 0 && !擦胶电机 && DoorClose[ProgramNum])
            {
                //准备点胶
                计数 = 0;
                卷带计数++;//计数达到可点卷带数时，拍摄
                // With D卷带计数 = 3, 卷带计数 reads 1, 2 and 3 on successive starts. On the third start
                // it wraps to 0 and starts a tape wind if a unit is enabled, dispensing is valid
                // and dry run is off. A D卷带计数 of 0 or 1 wraps on every start.
                if (卷带计数 >= D卷带计数.Value)
                {
                    卷带计数 = 0;
                    if ((单元启用HR[0].Value || (单元启用HR[1].Value && IsDoubleY)) && 出胶有效HR.Value && !空跑模式.Value)
                    {
                        // EncTemp keeps the ClothEncReal reading at the moment the wind starts.
                        // Step 2 does not proceed while 擦胶电机 is set.
                        EncTemp = ClothEncReal;//记录点胶时的擦胶带位置                        
                        擦胶电机 = true;//开始卷带
                        擦胶流程[10] = true;
                    }
                }

                // DotBusy is raised only in manual mode with neither calibration running;
                // otherwise the wipe runs with DotBusy false.
                DotBusy = Manual[ProgramNum] && !校准运行[0] && !校准运行[1];
                擦胶流程[0] = true;
            }


            // Step 0 sends Z to point 0 and may switch the spray on. When Z arrives, the purge
            // branch (step 6) follows if 擦胶吐胶 is set, otherwise the wipe (step 1).
            if (擦胶流程[0] & Run & EN && !Wait)//X轴到吐胶擦拭等待位
            {
                YK_Controler.DotMove(AxisZ, 0);
                喷液_ON = (单元启用HR[0].Value || (单元启用HR[1].Value && IsDoubleY)) && (出胶有效HR.Value && !空跑模式.Value) && (D喷液时间.Value > 0);//吐胶前即可开始喷液
                if (AxisZ.DotFlag(0)) //Z轴等待到位
                {
                    擦胶流程[0] = false;
                    if (擦胶吐胶) 擦胶流程[6] = true;
                    else 擦胶流程[1] = true;
                }
            }

            if (IsCJCylinder)
            {
                // Step 1 retracts the wipe cylinder and moves X to the near end of the stroke,
                // L擦胶X minus half D擦胶距离; for example, 100 and 10 give 95. It also waits until
                // 喷液_ON, set in step 0, has gone false again.
                if (擦胶流程[1] & Run & EN && !Wait)//X轴带胶平台X等到吐胶擦拭等待位
                {
                    擦胶气缸.Valve = false;
                    AxisX.DotPosition[15] = L擦胶X.Value - D擦胶距离.Value / 2;
                    YK_Controler.DotMove(AxisX, 15);
                    if (AxisX.DotFlag(15) && !喷液_ON && 擦胶气缸.Off)
                    //到位且喷嘴开始喷液，算法中保留一次喷液时间
                    {
                        擦胶流程[1] = false;
                        擦胶流程[2] = true;//等X带到位
                    }
                }
            }
            else
            {
                // Same as the cylinder branch, but without waiting for the cylinder's off
                // feedback.
                if (擦胶流程[1] & Run & EN && !Wait)//X轴带胶平台X等到吐胶擦拭等待位
                {
                    AxisX.DotPosition[15] = L擦胶X.Value - D擦胶距离.Value / 2;
                    YK_Controler.DotMove(AxisX, 15);
                    if (AxisX.DotFlag(15) && !喷液_ON)
                    //到位且喷嘴开始喷液，算法中保留一次喷液时间
                    {
                        擦胶流程[1] = false;
                        擦胶流程[2] = true;//等X带到位
                    }
                }
            }


            
            if (IsCJCylinder)
            {
                // Step 2 holds while 擦胶电机 is set, so a tape wind started at the cycle start must
                // be over before Z goes to point 13. The cylinder is then extended, and both Z
                // arrival and the cylinder's on feedback are needed to go on.
                if (擦胶流程[2] & Run & EN && !Wait && !擦胶电机)//Z轴到吐胶擦拭点，卷带必须已夹紧
                {
                    YK_Controler.DotMove(AxisZ, 13);
                    擦胶气缸.Valve = true;
                    if (AxisZ.DotFlag(13) & 擦胶气缸.On)
                    {
                        擦胶流程[2] = false;
                        擦胶流程[3] = true;
                        //卷带到位
                    }
                }
            }
            else
            {
                // Without the cylinder, only Z arrival at point 13 is checked.
                if (擦胶流程[2] & Run & EN && !Wait && !擦胶电机)//Z轴到吐胶擦拭点，卷带必须已夹紧
                {
                    YK_Controler.DotMove(AxisZ, 13);
                    if (AxisZ.DotFlag(13))
                    {
                        擦胶流程[2] = false;
                        擦胶流程[3] = true;
                        //卷带到位
                    }
                }
            }
            

            // Steps 3 and 4 move X between the far end (L擦胶X plus half D擦胶距离, 105 in the example)
            // and the near end (95). Point 15 is reused by rewriting its position before each
            // move.
            if (擦胶流程[3] & Run & EN && !Wait)//X轴到另一边吐胶擦拭点
            {
                AxisX.DotPosition[15] = L擦胶X.Value + D擦胶距离.Value / 2;
                YK_Controler.DotMove(AxisX, 15);
                if (AxisX.DotFlag(15))
                {
                    擦胶流程[3] = false;
                    擦胶流程[4] = true;//等X带到位
                }
            }

            // Each return to the near end counts one stroke. With D擦胶次数 = 2 the path is
            // 95→105→95→105→95 before step 5. A value of 0 or 1 gives a single round trip.
            if (擦胶流程[4] & Run & EN && !Wait)//X轴返回吐胶擦拭点
            {
                AxisX.DotPosition[15] = L擦胶X.Value - D擦胶距离.Value / 2;
                YK_Controler.DotMove(AxisX, 15);
                if (AxisX.DotFlag(15))
                {
                    计数++;
                    if (计数 >= D擦胶次数.Value)//检查点数是否达到
                    {
                        擦胶流程[4] = false;
                        擦胶流程[5] = true;//吐胶结束
                    }
                    else
                    {
                        擦胶流程[4] = false;
                        擦胶流程[3] = true;//等X带到位
                    }
                }
            }

            if (IsCJCylinder)
            {
                // Step 5 ends the cycle: Z returns to point 0 and the cylinder retracts, then
                // DotBusy and Run are cleared, so the next call sets 擦胶流程.U to 0.
                if (擦胶流程[5] & Run & EN && !Wait)//Z轴下降
                {
                    YK_Controler.DotMove(AxisZ, 0);
                    擦胶气缸.Valve = false;
                    if (AxisZ.DotFlag(0) && 擦胶气缸.Off)
                    {
                        擦胶流程[5] = false;
                        DotBusy = false;
                        Run = false;
                    }
                }
            }
            else
            {
                if (擦胶流程[5] & Run & EN && !Wait)//Z轴下降
                {
                    YK_Controler.DotMove(AxisZ, 0);
                    if (AxisZ.DotFlag(0))
                    {
                        擦胶流程[5] = false;
                        DotBusy = false;
                        Run = false;
                    }
                }
            }
            

            // Purge branch, taken from step 0 when 擦胶吐胶 is set: X and then Z go to point 14, one
            // after the other.
            if (擦胶流程[6] & Run & EN && !Wait)//吐胶X轴返回等待点
            {
                YK_Controler.DotMove(AxisX, 14);
                if (AxisX.DotFlag(14))
                {
                    擦胶流程[6] = false;
                    擦胶流程[7] = true;
                }
            }
            if (擦胶流程[7] & Run & EN && !Wait)//吐胶Z轴返回零位
            {
                YK_Controler.DotMove(AxisZ, 14);
                if (AxisZ.DotFlag(14))
                {
                    擦胶流程[7] = false;
                    擦胶流程[8] = true;
                }
            }
            // Step 8 lasts one call. It clears 擦胶吐胶, so the later return to step 0 goes on to the
            // wipe in step 1. It switches 点胶_ON on only for a positive D排胶时间.
            if (擦胶流程[8])
            {
                擦胶吐胶 = false;
                点胶_ON = D排胶时间.Value > 0;//后续排胶时间
                擦胶流程[8] = false;
                擦胶流程[9] = true;
            }
            // The T entry at InternalTimAddr is fed step 9 and D排胶时间. Once its Out is true,
            // dispensing stops and the sequence returns to step 0, so one request gives a purge
            // followed by a wipe.
            T[InternalTimAddr].Tim(擦胶流程[9], (uint)D排胶时间.Value, Tim_Type.OutDelay, Dir.UpDown);
            if (T[InternalTimAddr].Out)
            {
                点胶_ON = false;
                擦胶流程[9] = false;
                擦胶流程[0] = true;
            }

            Tim_Internal = false;
            // Jet1_CJ reads one T entry, so InternalTimAddr moves by one.
            InternalTimAddr++;
        }

        /// <summary>
        /// 带擦胶单点胶2
        /// </summary>
        /// <param name="AxisX">X轴轴</param>
        /// <param name="AxisZ">Z轴轴</param>
        /// <param name="Wait">暂停</param>
        /// <param name="EN">使能</param>
        /// <param name="Run">请求</param>
        public virtual unsafe void Jet2_CJ(YK_Axis AxisX, YK_Axis AxisZ, bool Wait, bool EN, ref bool Run)
        {
            Tim_Internal = true;

            if (!EN) Run = false;

            if (DN(Run))
            {
                点胶_ON = false;
                DotBusy = false;
            }

            if (!Run) 擦胶流程.U = 0;

            if (Run && 擦胶流程.U == 0 && !擦胶电机 && DoorClose[ProgramNum])
            {
                //准备点胶
                计数 = 0;
                卷带计数++;//计数达到可点卷带数时，拍摄
                // 卷带计数 still counts and wraps here, but the wrap starts no tape wind; in this
                // routine the wind is started by step 3 of every wipe.
                if (卷带计数 >= D卷带计数.Value)
                {
                    卷带计数 = 0;
                    if ((单元启用HR[0].Value || (单元启用HR[1].Value && IsDoubleY)) && 出胶有效HR.Value && !空跑模式.Value)
                    {
                    }
                }
                DotBusy = Manual[ProgramNum] && !校准运行[0] && !校准运行[1];
                擦胶流程[0] = true;
            }


            if (擦胶流程[0] & Run & EN && !Wait)//X轴到吐胶擦拭等待位
            {
                YK_Controler.DotMove(AxisZ, 0);
                喷液_ON = (单元启用HR[0].Value || (单元启用HR[1].Value && IsDoubleY)) && (出胶有效HR.Value && !空跑模式.Value) && (D喷液时间.Value > 0);//吐胶前即可开始喷液
                if (AxisZ.DotFlag(0)) //Z轴等待到位
                {
                    擦胶流程[0] = false;
                    if (擦胶吐胶) 擦胶流程[6] = true;
                    else 擦胶流程[1] = true;
                }
            }

            if (IsCJCylinder)
            {
                if (擦胶流程[1] & Run & EN && !Wait)//X轴带胶平台X等到吐胶擦拭等待位
                {
                    擦胶气缸.Valve = false;
                    // X goes straight to L擦胶X with no back-and-forth stroke; steps 4 and 5 are not
                    // used in this routine.
                    AxisX.DotPosition[15] = L擦胶X.Value;//取消距离
                    YK_Controler.DotMove(AxisX, 15);
                    if (AxisX.DotFlag(15) && !喷液_ON && 擦胶气缸.Off)//到位且喷嘴开始喷液，算法中保留一次喷液时间
                    {
                        擦胶流程[1] = false;
                        擦胶流程[2] = true;//等X带到位
                    }
                }
            }
            else
            {
                if (擦胶流程[1] & Run & EN && !Wait)//X轴带胶平台X等到吐胶擦拭等待位
                {
                    AxisX.DotPosition[15] = L擦胶X.Value;//取消距离
                    YK_Controler.DotMove(AxisX, 15);
                    if (AxisX.DotFlag(15) && !喷液_ON)//到位且喷嘴开始喷液，算法中保留一次喷液时间
                    {
                        擦胶流程[1] = false;
                        擦胶流程[2] = true;//等X带到位
                    }
                }
            }

            if (IsCJCylinder)
            {
                // Unlike Jet1_CJ, this branch only checks Z arrival at point 13, and nothing in
                // this method sets 擦胶气缸.Valve true.
                if (擦胶流程[2] & Run & EN && !Wait && !擦胶电机)//Z轴到吐胶擦拭点，卷带必须已夹紧
                {
                    YK_Controler.DotMove(AxisZ, 13);
                    if (AxisZ.DotFlag(13))
                    {
                        擦胶流程[2] = false;
                        擦胶流程[3] = true;
                        //卷带到位
                    }
                }
            }
            else
            {
                if (擦胶流程[2] & Run & EN && !Wait && !擦胶电机)//Z轴到吐胶擦拭点，卷带必须已夹紧
                {
                    YK_Controler.DotMove(AxisZ, 13);
                    if (AxisZ.DotFlag(13))
                    {
                        擦胶流程[2] = false;
                        擦胶流程[3] = true;
                        //卷带到位
                    }
                }
            }

            // Step 3 records EncTemp, starts the tape wind and ends the request in the same call,
            // with no move of Z back to point 0. Because the start block requires 擦胶电机 false, the
            // next cycle cannot begin until the wind is cleared.
            if (擦胶流程[3] & Run & EN && !Wait)//开始搓动
            {
                EncTemp = ClothEncReal;//记录点胶时的擦胶带位置
                擦胶电机 = true;//开始卷带

                擦胶流程[3] = false;
                DotBusy = false;
                Run = false;
            }

            // Purge branch as in Jet1_CJ. After the T entry's Out it returns to step 0 with 擦胶吐胶
            // cleared, so the wipe follows.
            if (擦胶流程[6] & Run & EN && !Wait)//吐胶X轴返回等待点
            {
                YK_Controler.DotMove(AxisX, 14);
                if (AxisX.DotFlag(14))
                {
                    擦胶流程[6] = false;
                    擦胶流程[7] = true;
                }
            }
            if (擦胶流程[7] & Run & EN && !Wait)//吐胶Z轴返回零位
            {
                YK_Controler.DotMove(AxisZ, 14);
                if (AxisZ.DotFlag(14))
                {
                    擦胶流程[7] = false;
                    擦胶流程[8] = true;
                }
            }
            if (擦胶流程[8])
            {
                擦胶吐胶 = false;
                点胶_ON = D排胶时间.Value > 0;//后续排胶时间
                擦胶流程[8] = false;
                擦胶流程[9] = true;
            }
            T[InternalTimAddr].Tim(擦胶流程[9], (uint)D排胶时间.Value, Tim_Type.OutDelay, Dir.UpDown);
            if (T[InternalTimAddr].Out)
            {
                点胶_ON = false;
                擦胶流程[9] = false;
                擦胶流程[0] = true;
            }

            Tim_Internal = false;
            InternalTimAddr++;
        }

        /// <summary>
        /// 带擦胶单点胶
        /// </summary>
        /// <param name="AxisX">X轴轴</param>
        /// <param name="AxisZ">Z轴轴</param>
        /// <param name="Wait">暂停</param>
        /// <param name="EN">使能</param>
        /// <param name="Run">请求</param>
        public virtual unsafe void Needle_CJ(YK_Axis AxisX, YK_Axis AxisZ, bool Wait, bool EN, ref bool Run)
        {
            Tim_Internal = true;

            if (!EN) Run = false;

            if (DN(Run))
            {
                点胶_ON = false;
                DotBusy = false;
            }

            if (!Run) 擦胶流程.U = 0;

            // There are no counters here. A start needs only 擦胶流程.U at 0, no tape wind in progress
            // and a closed door; the tape wind is started at the end, in step 6.
            if (Run && 擦胶流程.U == 0 && !擦胶电机 && DoorClose[ProgramNum])
            {
                DotBusy = Manual[ProgramNum] && !校准运行[0] && !校准运行[1];
                擦胶流程[0] = true;
            }



            if (IsCJCylinder)
            {
                // Step 0 retracts the cylinder and sends Z to point 0 before any X move.
                if (擦胶流程[0] & Run & EN && !Wait)//X轴到吐胶擦拭等待位
                {
                    擦胶气缸.Valve = false;
                    YK_Controler.DotMove(AxisZ, 0);
                    if (AxisZ.DotFlag(0) && 擦胶气缸.Off)
                    {
                        擦胶流程[0] = false;
                        擦胶流程[1] = true;
                    }
                }
            }
            else
            {
                if (擦胶流程[0] & Run & EN && !Wait)//X轴到吐胶擦拭等待位
                {
                    YK_Controler.DotMove(AxisZ, 0);
                    if (AxisZ.DotFlag(0))
                    {
                        擦胶流程[0] = false;
                        擦胶流程[1] = true;
                    }
                }
            }

            // Step 1 moves X to the fixed point 13, not to a point 15 computed as in the jet
            // routines.
            if (擦胶流程[1] & Run & EN && !Wait)//X轴带胶平台X等到吐胶擦拭等待位
            {
                YK_Controler.DotMove(AxisX, 13);
                if (AxisX.DotFlag(13))
                {
                    擦胶流程[1] = false;
                    擦胶流程[2] = true;//等X带到位
                }
            }

       
            if(IsCJCylinder)
            {
                // Step 2 extends the cylinder only after Z has reached point 13. It switches the
                // spray on and moves to step 3 once the cylinder reports on.
                if (擦胶流程[2] & Run & EN && !Wait)//Z轴到吐胶擦拭等待位
                {
                    YK_Controler.DotMove(AxisZ, 13);
                    if (AxisZ.DotFlag(13))
                    {
                        擦胶气缸.Valve = true;
                        if (擦胶气缸.On)
                        {
                            喷液_ON = (单元启用HR[0].Value || (单元启用HR[1].Value && IsDoubleY)) && (出胶有效HR.Value && !空跑模式.Value) && (D喷液时间.Value > 0);//吐胶前即可开始喷液
                            擦胶流程[2] = false;
                            擦胶流程[3] = true;//等Z带到位
                        }
                    }
                }
            }
            else
            {
                if (擦胶流程[2] & Run & EN && !Wait)//Z轴到吐胶擦拭等待位
                {
                    YK_Controler.DotMove(AxisZ, 13);
                    if (AxisZ.DotFlag(13))
                    {
                        喷液_ON = (单元启用HR[0].Value || (单元启用HR[1].Value && IsDoubleY)) && (出胶有效HR.Value && !空跑模式.Value) && (D喷液时间.Value > 0);//吐胶前即可开始喷液
                        擦胶流程[2] = false;
                        擦胶流程[3] = true;//等Z带到位
                    }
                }
            }

            // Enable is true when at least one panel in use has PanelState None, which Vacuum sets
            // whenever that panel's vacuum valve is off. Panel 1 counts only with IsDoublePanle
            // and platform 1 only with IsDoubleY; with neither set, only 平台[0].Panel[0] is
            // checked.
            bool Enable;
            if (IsDoublePanle)
            {
                if (IsDoubleY)
                    Enable = 平台[0].Panel[0].PanelState == Main.BaseStructure.UnitObject_Base.PanelState.None
                    || 平台[0].Panel[1].PanelState == Main.BaseStructure.UnitObject_Base.PanelState.None
                    || 平台[1].Panel[0].PanelState == Main.BaseStructure.UnitObject_Base.PanelState.None
                    || 平台[1].Panel[1].PanelState == Main.BaseStructure.UnitObject_Base.PanelState.None;
                else Enable = 平台[0].Panel[0].PanelState == Main.BaseStructure.UnitObject_Base.PanelState.None
                    || 平台[0].Panel[1].PanelState == Main.BaseStructure.UnitObject_Base.PanelState.None;
            }
            else
            {
                if (IsDoubleY)
                    Enable = 平台[0].Panel[0].PanelState == Main.BaseStructure.UnitObject_Base.PanelState.None
                    || 平台[1].Panel[0].PanelState == Main.BaseStructure.UnitObject_Base.PanelState.None;
                else Enable = 平台[0].Panel[0].PanelState == Main.BaseStructure.UnitObject_Base.PanelState.None;
            }
            // Step 3 holds while 擦胶暂停 is set. The pause is released in auto mode or by the 擦胶X
            // input, and only while Enable holds and Wait is false. If 擦胶暂停 is already false, step
            // 3 goes on in the same call.
            if (擦胶流程[3] & Run & EN && 擦胶暂停 && (AutoRun[ProgramNum] || 擦胶X.Value)
                && !Wait
                & Enable) 擦胶暂停 = false;

            if (擦胶流程[3] & Run & EN && !擦胶暂停 && !Wait)  //等轨迹
            {
                    // In dry run 点胶_ON is left as it is; otherwise dispensing starts if D排胶时间 is
                    // positive.
                    if(!空跑模式.Value)点胶_ON = D排胶时间.Value > 0;//开始排胶
                    擦胶流程[3] = false;
                    擦胶流程[4] = true;
            }
            // The T entry at InternalTimAddr is fed step 4 and D排胶时间. Meanwhile Z is driven on
            // every call toward L擦胶Z minus 3 at velocity 20 through point 15; for example, L擦胶Z 50
            // gives 47.
            T[InternalTimAddr].Tim(擦胶流程[4], (uint)D排胶时间.Value, Tim_Type.OutDelay, Dir.UpDown);
            if (擦胶流程[4] & Run & EN)
            {
                AxisZ.DotPosition[15] = L擦胶Z.Value - 3;
                AxisZ.DotMaxVel[15] = 20;
                YK_Controler.DotMove(AxisZ, 15);
            }
            // Dispensing stops as soon as the T entry's Out is true, but step 5 follows only once
            // Z has also reached point 15. A slow Z therefore keeps step 4 active with 点胶_ON off.
            if (擦胶流程[4] && T[InternalTimAddr].Out && Run & EN && !Wait)
            {
                点胶_ON = false;
                if (AxisZ.DotFlag(15))
                {
                    //排胶时间到且点胶Z轴下降到15点到位
                    擦胶流程[4] = false;
                    擦胶流程[5] = true;
                }
            }

            // The second T entry is fed step 5 and 5. Z returns to point 0 and the cylinder
            // retracts only after its Out is true.
            T[InternalTimAddr + 1].Tim(擦胶流程[5], 5);
            if (IsCJCylinder)
            {
                if (T[InternalTimAddr + 1].Out & Run & EN && !Wait)//Z轴下降
                {
                    YK_Controler.DotMove(AxisZ, 0);
                    擦胶气缸.Valve = false;
                    if (AxisZ.DotFlag(0) && 擦胶气缸.Off)
                    {
                        擦胶流程[5] = false;
                        擦胶流程[6] = true;
                    }
                }
            }
            else
            {
                if (T[InternalTimAddr + 1].Out & Run & EN && !Wait)//Z轴下降
                {
                    YK_Controler.DotMove(AxisZ, 0);
                    if (AxisZ.DotFlag(0))
                    {
                        擦胶流程[5] = false;
                        擦胶流程[6] = true;
                    }
                }
            }
            
            // Step 6 starts the tape wind only when dry run is off, a unit is enabled and
            // dispensing is valid, then ends the request. Unlike the earlier steps, it does not
            // check Wait.
            if (擦胶流程[6]& Run & EN)
            {
                if (!空跑模式.Value && (单元启用HR[0].Value|| (单元启用HR[1].Value && IsDoubleY)) && 出胶有效HR.Value)
                {
                    EncTemp = ClothEncReal;//记录点胶时的擦胶带位置
                    擦胶电机 = true;//开始卷带
                }
                Run = false;
                擦胶流程[6] = false;
                DotBusy = false;
            }

            Tim_Internal = false;
            // Two T entries are read here, so InternalTimAddr moves by two.
            InternalTimAddr += 2;
        }

        /// <summary>
        /// 晶正1，校准点胶中心(备用)
        /// </summary>
        /// <param name="Num">平台索引</param>
        /// <param name="AxisX">X轴轴</param>
        /// <param name="AxisY">Y轴轴</param>
        /// <param name="AxisZ">Z轴轴</param>
        /// <param name="EN">使能</param>
        /// <param name="Run">请求</param>
        public virtual unsafe void JZ(int Num, YK_Axis AxisX, YK_Axis AxisY, YK_Axis AxisZ, bool EN, ref bool Run)
        {
            // 在位 is true only when each loader is null, has cylinder 0 off, or has its axis away
            // from point 上料AxisNum[k] + Num. The platform's panel 0 vacuum must be either not
            // commanded or sensed on, and the door must be closed. It gates the X/Y moves of steps
            // 1 and 6.
            bool 在位 = (上料[0] == null || 上料[0].Cylinder[0].Off || !上料Axis[0].DotFlag(上料AxisNum[0] + Num))
                            && (上料[1] == null || 上料[1].Cylinder[0].Off || !上料Axis[1].DotFlag(上料AxisNum[1] + Num))
                            && (!平台[Num].Panel[0].Vacuum.Valve || 平台[Num].Panel[0].Vacuum.On)
                            && DoorClose[ProgramNum];

            Tim_Internal = true;

            if (!EN) Run = false;

            if (!Run) 校准流程[Num].U = 0;

            if (DN(Run)) DotBusy = false;

            // A request with 校准流程[Num].U at 0 starts at step 0 and raises DotBusy; with no
            // request, U is set to 0 first.
            if (Run && 校准流程[Num].U == 0)
            {
                校准流程[Num][0] = true;
                DotBusy = true;
            }

            // Step 0 waits for 擦胶运行 to be false, sends Z to point 0 and then sets 擦胶运行. Step 1
            // also requires 擦胶运行 false, so the sequence holds after step 0 until 擦胶运行 is cleared
            // again.
            if (校准流程[Num][0] & Run & EN && !擦胶运行)//防止进入清洗的时候进行校准
            {
                YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0))
                {
                    擦胶运行 = true;
                    校准流程[Num][0] = false;
                    校准流程[Num][1] = true;
                }
            }

            if (校准流程[Num][1] & Run & EN & 在位 && !擦胶运行)//防止进入清洗的时候进行校准
            {
                // Step 1 moves X and Y to the reference position plus the stored relative offset;
                // step 2 then sends Z to the reference Z plus its relative offset. This is where
                // the dot is dispensed.
                AxisX.DotPosition[15] = L基准X[Num].Value + L基准相对X[Num].Value;
                AxisY.DotPosition[15] = L基准Y[Num].Value + L基准相对Y[Num].Value;
                YK_Controler.DotMove(AxisX, AxisY, 15);
                if (AxisX.DotFlag(15) && AxisY.DotFlag(15))
                {
                    校准流程[Num][1] = false;
                    校准流程[Num][2] = true;
                }
            }

            if (校准流程[Num][2] & Run & EN)
            {
                AxisZ.DotPosition[15] = L基准Z[Num].Value + L基准相对Z[Num].Value;
                YK_Controler.DotMove(AxisZ, 15);
                if (AxisZ.DotFlag(15))
                {
                    校准流程[Num][2] = false;
                    校准流程[Num][3] = true;
                }
            }

            // The T entry is fed step 3 with all three axes in position, and 10. After its Out, a
            // positive D校准吐胶 switches 点胶_ON on and goes to step 4, while 0 or less skips straight
            // to step 5 with no dot.
            T[InternalTimAddr].Tim(校准流程[Num][3] & AxisX.INP & AxisY.INP & AxisZ.INP, 10);
            if (T[InternalTimAddr].Out)
            {
                if (D校准吐胶.Value > 0)
                {
                    点胶_ON = D校准吐胶.Value > 0;//吐一个胶
                    校准流程[Num][3] = false;
                    校准流程[Num][4] = true;
                }
                else
                {
                    校准流程[Num][3] = false;
                    校准流程[Num][5] = true;
                }
            }

            // The second T entry is fed step 4 with 点胶_ON on, and D校准吐胶; its Out switches 点胶_ON
            // off.
            T[InternalTimAddr + 1].Tim(校准流程[Num][4] && 点胶_ON, (uint)D校准吐胶.Value, Tim_Type.OutDelay, Dir.UpDown);
            if (T[InternalTimAddr + 1].Out & Run & EN)
            {
                点胶_ON = false;
                校准流程[Num][4] = false;
                校准流程[Num][5] = true;
            }

            // The third T entry, fed step 5 and 10, must report Out before Z returns to point 0.
            T[InternalTimAddr + 2].Tim(校准流程[Num][5], 10);
            if (T[InternalTimAddr + 2].Out & Run & EN)
            {
                YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0))//Z轴下降
                {
                    校准流程[Num][5] = false;
                    校准流程[Num][6] = true;
                }
            }

            // Steps 6 and 7 return to the bare reference position with no relative offset, again
            // gating the X/Y move on 在位.
            if (校准流程[Num][6] & Run & EN & 在位)
            {
                AxisX.DotPosition[15] = L基准X[Num].Value;
                AxisY.DotPosition[15] = L基准Y[Num].Value;
                YK_Controler.DotMove(AxisX, AxisY, 15);
                if (AxisX.DotFlag(15) & AxisY.DotFlag(15))
                {
                    校准流程[Num][6] = false;
                    校准流程[Num][7] = true;
                }
            }

            if (校准流程[Num][7] & Run & EN)
            {
                AxisZ.DotPosition[15] = L基准Z[Num].Value;
                YK_Controler.DotMove(AxisZ, 15);
                if (AxisZ.DotFlag(15))
                {
                    校准流程[Num][7] = false;
                    校准流程[Num][8] = true;
                }
            }

            // The fourth T entry, fed step 8 with all axes in position, and 20, must report Out
            // before the camera's SetMan flag is set for CameraNum.
            T[InternalTimAddr + 3].Tim(校准流程[Num][8] & AxisX.INP & AxisY.INP & AxisZ.INP, 20);
            //到位
            if (T[InternalTimAddr + 3].Out)
            {

                Data.Main.Camera.SetMan(CameraNum, true);


                校准流程[Num][8] = false;
                校准流程[Num][9] = true;
            }
            //拍摄完
            if (校准流程[Num][9] && Run && !Data.Main.Camera.GetMan(CameraNum))
            {

                // Step 9 proceeds once GetMan for CameraNum reads false again; unlike the other
                // steps, it does not check EN.
                Data.Main.Camera.GetResult(CameraNum);
                if (Data.Main.Camera.Result[CameraNum].Count > 0)
                {

                    // The first result corrects the offsets by a thousandth of Q_COL and Q_ROW;
                    // for example, Q_COL 2000 lowers L基准相对X by 2, which moves the next
                    // calibration's step 1 position. An empty result raises the vision alarm for
                    // GroupIndex and leaves the offsets unchanged.
                    L基准相对X[Num].Value -= Data.Main.Camera.Result[CameraNum][0].Q_COL / 1000;
                    L基准相对Y[Num].Value -= Data.Main.Camera.Result[CameraNum][0].Q_ROW / 1000;

                    校准流程[Num][9] = false;
                    DotBusy = false;
                    Run = false;    //相机结果正常
                }
                else
                {
                    Alm[Main.AlmControler.AlmType.视觉识别报警, (byte)GroupIndex] = true;
                    校准流程[Num][9] = false;
                    DotBusy = false;
                    Run = false;    //相机结果异常
                }
            }

            Tim_Internal = false;
            // Four T entries are read here, so InternalTimAddr moves by four.
            InternalTimAddr += 4;
        }

        /// <summary>
        /// 晶正1，校准点胶中心
        /// </summary>
        /// <param name="Num">平台索引</param>
        /// <param name="AxisY">Y轴轴</param>
        /// <param name="AxisZ">Z轴轴</param>
        /// <param name="EN">使能</param>
        /// <param name="Run">请求</param>
        public virtual void JZ1(int Num, YK_Axis AxisCamX, YK_Axis AxisX, YK_Axis AxisY, YK_Axis AxisZ, bool EN, ref bool Run)
        {
            // Same 在位 rule as in JZ; here it gates only the move in step 1.
            bool 在位 = (上料[0] == null || 上料[0].Cylinder[0].Off || !上料Axis[0].DotFlag(上料AxisNum[0] + Num))
                            && (上料[1] == null || 上料[1].Cylinder[0].Off || !上料Axis[1].DotFlag(上料AxisNum[1] + Num))
                            && (!平台[Num].Panel[0].Vacuum.Valve || 平台[Num].Panel[0].Vacuum.On)
                            && DoorClose[ProgramNum];

            Tim_Internal = true;

            if (!EN) Run = false;

            if (!Run) 校准流程[Num].U = 0;

            if (DN(Run)) DotBusy = false;

            if (Run && 校准流程[Num].U == 0)
            {
                校准流程[Num][0] = true;
                DotBusy = true;
            }

            // Same hold on 擦胶运行 between steps 0 and 1 as in JZ.
            if (校准流程[Num][0] & Run & EN && !擦胶运行)//防止进入清洗的时候进行校准
            {
                YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0))
                {
                    擦胶运行 = true;
                    校准流程[Num][0] = false;
                    校准流程[Num][1] = true;
                }
            }

            if (校准流程[Num][1] & Run & EN & 在位 && !擦胶运行)//防止进入清洗的时候进行校准
            {
                // Step 1 sends the camera axis and X to point 1 + Num*2 (1 for Num 0, 3 for Num 1)
                // and Y to point 11. No dot is dispensed in this routine.
                YK_Controler.DotMove(AxisCamX, 1 + Num * 2);
                YK_Controler.DotMove(AxisX, 1 + Num * 2);
                YK_Controler.DotMove(AxisY, 11);
                if (AxisCamX.DotFlag(1 + Num * 2) && AxisX.DotFlag(1 + Num * 2) && AxisY.DotFlag(11))
                {
                    校准流程[Num][1] = false;
                    校准流程[Num][2] = true;
                }
            }

            // Only the INP of X, Y and Z feed the T entry, together with step 2 and 20; AxisCamX's
            // in-position is not part of it.
            T[InternalTimAddr].Tim(校准流程[Num][2] & AxisX.INP & AxisY.INP & AxisZ.INP, 20);
            if (T[InternalTimAddr].Out)
            {

                Data.Main.Camera.SetMan(CameraNum, true);


                校准流程[Num][2] = false;
                校准流程[Num][3] = true;
            }

            if (校准流程[Num][3] && Run && !Data.Main.Camera.GetMan(CameraNum))
            {
                Data.Main.Camera.GetResult(CameraNum);
                if (Data.Main.Camera.Result[CameraNum].Count > 0)
                {

                    // Same correction as in JZ; an empty camera result leaves the offsets unchanged
                    // and raises the vision alarm, as in JZ. Run ends in both cases.
                    L基准相对X[Num].Value -= Data.Main.Camera.Result[CameraNum][0].Q_COL / 1000;
                    L基准相对Y[Num].Value -= Data.Main.Camera.Result[CameraNum][0].Q_ROW / 1000;

                }
                else Alm[Main.AlmControler.AlmType.视觉识别报警, (byte)GroupIndex] = true;
                校准流程[Num][3] = false;
                DotBusy = false;
                Run = false;
            }

            Tim_Internal = false;
            // One T entry is read here, so InternalTimAddr moves by one.
            InternalTimAddr++;
        }

    }
}
