using PLC.Data.Main;
using static PLC.Data.PLC;
using PLC.Data;
using PLC.Data.Main.BaseStructure;
using PLC.YKM;
using PLC.Data.Mem;

namespace PLC.DispensingEx
{
    public partial class DispensingEx
    {
        /// <summary>
        /// Dispensing sequence for one platform, one scan per call. Steps live in 点胶流程: 0 raises Z,
        /// 1 picks a panel, 2 runs vision and dispensing, 3 maps the result code to a panel state
        /// and alarm, 4 raises Z again, 5 sets the next state and loops back to step 1.
        /// </summary>
        public virtual unsafe void DJ(YK_Axis AxisX, YK_Axis AxisY, YK_Axis AxisZ, bool EN, ref bool Run)
        {
            // CP is the motion interlock. Each loader must be absent, have its cylinder off, or
            // not be at the point for this platform. An opened vacuum valve must report vacuum,
            // and the door must be closed. Only step 2 waits on CP; Z retracts run without it.
            bool CP = (上料[0] == null || 上料[0].Cylinder[0].Off || !上料Axis[0].DotFlag(上料AxisNum[0] + AxisY_Num))
                && (上料[1] == null || 上料[1].Cylinder[0].Off || !上料Axis[1].DotFlag(上料AxisNum[1] + AxisY_Num))
                && (!平台[AxisY_Num].Panel[0].Vacuum.Valve || 平台[AxisY_Num].Panel[0].Vacuum.On)
                && DoorClose[ProgramNum];

            // Dropping EN stops the sequence on this same scan, because Run is passed by ref.
            if (!EN) Run = false;
            // On the falling edge of Run, 点胶_ON is cleared so the output does not stay latched
            // after the stop.
            if (DFN(Run)) 点胶_ON = false;
            // Clearing every step bit at once means a restart always begins at step 0.
            if (!Run) 点胶流程.U = 0;

            // Start on the first scan with Run set and no step active. DotBusy marks a manual run
            // only when the camera is not already running.
            if (Run && 点胶流程.U == 0x00)
            {
                点胶流程[0] = true;
                DotBusy = Manual[ProgramNum] && !相机运行;
                StDJ.Restart();
            }

            // The dispensing timer is shown in seconds, for example 2500 ms shows as 2.5.
            D点胶计时Show.Value = StDJ.ElapsedMilliseconds / 1000d;

            // This resets the stopwatch before the elapsed milliseconds can pass the range of a
            // 32-bit unsigned value.
            if (StDJ.ElapsedMilliseconds > uint.MaxValue)
            {
                StDJ.Stop();
                StDJ.Reset();
            }

            if (点胶流程[0])
            {
                // Z moves to point 0 before any XY travel, and the step waits on the in-position
                // flag.
                YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0))
                {
                    点胶流程[0] = false;
                    点胶流程[1] = true;
                }
            }

            if (点胶流程[1])
            {
                // Single-panel platform with no camera axis. The panel may be OK or waiting to
                // dispense, its vacuum valve must be open, and the unit must be enabled or forced.
                // The branch is blocked while a glue wipe runs.
                if (!IsDoublePanle && AxisCamX == null && (平台[AxisY_Num].Panel[0].PanelState == UnitObject_Base.PanelState.OK ||平台[AxisY_Num].Panel[0].PanelState == UnitObject_Base.PanelState.等待点胶) && 平台[AxisY_Num].Panel[0].Vacuum.Valve && (单元启用HR[AxisY_Num].Value || IsForceRun)&&!擦胶运行)
                {
                    PanleAB = 0;
                    点胶流程[1] = false;
                    点胶流程[2] = true;

                }
                else if (IsDoublePanle && AxisCamX == null &&( 平台[AxisY_Num].Panel[1].PanelState == UnitObject_Base.PanelState.OK ||平台[AxisY_Num].Panel[1].PanelState == UnitObject_Base.PanelState.等待点胶) && 平台[AxisY_Num].Panel[1].Vacuum.Valve && (单元启用HR[AxisY_Num].Value || IsForceRun) && !擦胶运行)
                {
                    // A double-panel platform switches the platform index (AxisY_Num) to 1, not
                    // PanleAB. This changes the platform used by later steps and by later calls.
                    AxisY_Num = 1;
                    点胶流程[1] = false;
                    点胶流程[2] = true;
                }
                else if (!IsDoublePanle && AxisCamX != null &&  平台[AxisY_Num].Panel[0].PanelState == UnitObject_Base.PanelState.等待点胶 && 平台[AxisY_Num].Panel[0].Vacuum.Valve && (单元启用HR[AxisY_Num].Value || IsForceRun) && !擦胶运行)
                {
                    PanleAB = 0;
                    点胶流程[1] = false;
                    点胶流程[2] = true;

                }
                else if (IsDoublePanle && AxisCamX != null &&  平台[AxisY_Num].Panel[1].PanelState == UnitObject_Base.PanelState.等待点胶 && 平台[AxisY_Num].Panel[1].Vacuum.Valve && (单元启用HR[AxisY_Num].Value || IsForceRun) && !擦胶运行)
                {
                    AxisY_Num = 1;
                    点胶流程[1] = false;
                    点胶流程[2] = true;
                }
                else if (!擦胶运行)
                {
                    StDJ.Stop();
                    点胶流程[1] = false;
                    DotBusy = false;
                    Run = false;
                }
            }
            // Single & with CP: this step stalls, rather than aborting, until the interlock
            // clears.
            if (点胶流程[2] & CP)
            {
                this.CenPos();

                ALM_Code = DJ_ALM.正常;
                // Run() is given the CCD position of the chosen panel, and the controller base
                // stores a copy for this group. Step 3 starts only after Run() returns true.
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CCD_Pos = *平台[AxisY_Num].Panel[PanleAB].CCDPos;
                if (this.Run(*平台[AxisY_Num].Panel[PanleAB].CCDPos, 出胶有效HR.Value && 单元启用HR[AxisY_Num].Value, false, true))
                {
                    点胶流程[2] = false;
                    点胶流程[3] = true;
                }
            }
            // This runs outside the step bits. While busy, once the vision calculation is
            // complete, an OK panel is marked waiting to dispense, so a second pick in step 1 sees
            // it as taken.
            if (Busy && 平台[AxisY_Num].Panel[PanleAB].PanelState == UnitObject_Base.PanelState.OK && 平台[AxisY_Num].Panel[PanleAB].Vacuum.Valve && (*CCD_Pos).IsCalculateComplete)
            {
                平台[AxisY_Num].Panel[PanleAB].PanelState = UnitObject_Base.PanelState.等待点胶;
            }
            // The offline alarm follows the camera's manual state, except while calibration runs
            // on this platform.
            Alm[AlmControler.AlmType.离线状态, (byte)GroupIndex] = Camera.GetMan(CameraNum) && !校准运行[AxisY_Num];
            // Every failure code marks the panel 错位 and raises its matching alarm. Success marks
            // it waiting to cure. All outcomes continue to step 4, so Z always retracts.
            if (点胶流程[3] && !Busy)
            {
                switch (ALM_Code)
                {
                    case PLC.DispensingEx.DispensingEx.DJ_ALM.角度偏差超范围:
                        Alm[AlmControler.AlmType.角度偏差超范围, (byte)GroupIndex] = true; 平台[AxisY_Num].Panel[PanleAB].PanelState = UnitObject_Base.PanelState.错位; 点胶流程[3] = false; 点胶流程[4] = true; break;
                    case PLC.DispensingEx.DispensingEx.DJ_ALM.检测点距离超范围:
                        Alm[AlmControler.AlmType.检测点距离超范围, (byte)GroupIndex] = true; 平台[AxisY_Num].Panel[PanleAB].PanelState = UnitObject_Base.PanelState.错位; 点胶流程[3] = false; 点胶流程[4] = true; break;
                    case PLC.DispensingEx.DispensingEx.DJ_ALM.两个检测点重合:
                        Alm[AlmControler.AlmType.两个检测点重合, (byte)GroupIndex] = true; 平台[AxisY_Num].Panel[PanleAB].PanelState = UnitObject_Base.PanelState.错位; 点胶流程[3] = false; 点胶流程[4] = true; break;
                    case PLC.DispensingEx.DispensingEx.DJ_ALM.检测失败:
                        Alm[AlmControler.AlmType.检测失败, (byte)GroupIndex] = true; 平台[AxisY_Num].Panel[PanleAB].PanelState = UnitObject_Base.PanelState.错位; 点胶流程[3] = false; 点胶流程[4] = true; break;
                    case PLC.DispensingEx.DispensingEx.DJ_ALM.测高失败:
                        Alm[AlmControler.AlmType.测高失败, (byte)GroupIndex] = true; 平台[AxisY_Num].Panel[PanleAB].PanelState = UnitObject_Base.PanelState.错位; 点胶流程[3] = false; 点胶流程[4] = true; break;
                    case PLC.DispensingEx.DispensingEx.DJ_ALM.指令执行错误:
                        Alm[AlmControler.AlmType.内部程序执行异常, (byte)GroupIndex] = true; 平台[AxisY_Num].Panel[PanleAB].PanelState = UnitObject_Base.PanelState.错位; 点胶流程[3] = false; 点胶流程[4] = true; break;
                    case PLC.DispensingEx.DispensingEx.DJ_ALM.外部程序失败:
                        Alm[AlmControler.AlmType.外部程序异常, (byte)GroupIndex] = true; 平台[AxisY_Num].Panel[PanleAB].PanelState = UnitObject_Base.PanelState.错位; 点胶流程[3] = false; 点胶流程[4] = true; break;
                    case PLC.DispensingEx.DispensingEx.DJ_ALM.无权限:
                        Alm[AlmControler.AlmType.无胶型权限, (byte)GroupIndex] = true; 平台[AxisY_Num].Panel[PanleAB].PanelState = UnitObject_Base.PanelState.错位; 点胶流程[3] = false; 点胶流程[4] = true; break;
                    case PLC.DispensingEx.DispensingEx.DJ_ALM.正常:
                        平台[AxisY_Num].Panel[PanleAB].PanelState = UnitObject_Base.PanelState.等待固化; 点胶流程[3] = false; 点胶流程[4] = true; break;
                }
            }
            // The second Z retract also needs EN and an idle controller.
            if (点胶流程[4] && !Busy && EN)
            {
                YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0))
                {
                    点胶流程[4] = false;
                    点胶流程[5] = true;
                }
            }
            if (点胶流程[5])
            {
                // A panel whose vacuum valve is closed is treated as gone and reset to None. A 错位
                // panel keeps that state for unloading.
                if (平台[AxisY_Num].Panel[PanleAB].Vacuum.Valve)
                {
                    if (平台[AxisY_Num].Panel[PanleAB].PanelState != UnitObject_Base.PanelState.错位)
                    {
                        if (IsUV)
                        {
                            // UV curing is skipped here, and the panel goes straight to unload,
                            // when a second UV stage exists or curing is disabled.
                            if (IsUvTwo || !固化启用HR.Value) 平台[AxisY_Num].Panel[PanleAB].PanelState = UnitObject_Base.PanelState.出料;
                            else 平台[AxisY_Num].Panel[PanleAB].PanelState = UnitObject_Base.PanelState.等待固化;
                        }
                        else 平台[AxisY_Num].Panel[PanleAB].PanelState = UnitObject_Base.PanelState.出料;
                    }
                }
                else 平台[AxisY_Num].Panel[PanleAB].PanelState = UnitObject_Base.PanelState.None;
                点胶流程[5] = false;
                // Looping to step 1 lets the next waiting panel be dispensed in the same run.
                点胶流程[1] = true;
            }

        }


        /// <summary>
        /// Platform motion for a double-panel platform Num. It handles loading, unloading, moving
        /// to the dispense point and UV curing. Wait holds every step that checks it. AutoStop
        /// parks the sequence at bit 15.
        /// </summary>
        public virtual void dPT_S(int Num, YK_Axis AxisY, bool EN, bool Wait, bool Run)
        {
            // Same interlock as in DJ, but it checks both panels' vacuum and the loader points
            // without a platform offset.
            bool CP = (上料[0] == null || 上料[0].Cylinder[0].Off || !上料Axis[0].DotFlag(上料AxisNum[0]))
       && (上料[1] == null || 上料[1].Cylinder[0].Off || !上料Axis[1].DotFlag(上料AxisNum[1]))
       && (!平台[Num].Panel[0].Vacuum.Valve || 平台[Num].Panel[0].Vacuum.On)
       && (!平台[Num].Panel[1].Vacuum.Valve || 平台[Num].Panel[1].Vacuum.On)
       && DoorClose[ProgramNum];

            if (!Run) 平台自动流程[Num].U = 0;
            // A disabled unit sends every vacuum-held panel with a state from OK up to, but not
            // including, 错位 straight to unload.
            if (!单元启用HR[Num].Value)
            {
                if (平台[Num].Panel[0].PanelState >= UnitObject_Base.PanelState.OK && 平台[Num].Panel[0].PanelState < UnitObject_Base.PanelState.错位 && 平台[Num].Panel[0].Vacuum.Valve) 平台[Num].Panel[0].PanelState = UnitObject_Base.PanelState.出料;
                if (平台[Num].Panel[1].PanelState >= UnitObject_Base.PanelState.OK && 平台[Num].Panel[1].PanelState < UnitObject_Base.PanelState.错位 && 平台[Num].Panel[1].Vacuum.Valve) 平台[Num].Panel[1].PanelState = UnitObject_Base.PanelState.出料;
            }
            if (IsUV && IsUVCylinder)
            {
                // With a UV cylinder, the sequence first retracts it at step 0 before the platform
                // may move.
                if (Run && 平台自动流程[Num].U == 0) 平台自动流程[Num][0] = true;
                if (平台自动流程[Num][0] && !Wait)
                {
                    UVCylinder[Num].Valve = false;
                    if (UVCylinder[Num].Off)
                    {
                        平台自动流程[Num][0] = false;
                        平台自动流程[Num][1] = true;
                    }
                }
            }
            else
            {
                if (Run && 平台自动流程[Num].U == 0) 平台自动流程[Num][1] = true;
            }
            if (平台自动流程[Num][1] && !Wait)
            {
                if (AutoStop[ProgramNum])
                {
                    平台自动流程[Num].U = 0;
                    平台自动流程[Num][15] = true;
                }
                else if (!平台[Num].Panel[0].Vacuum.Valve && !平台[Num].Panel[1].Vacuum.Valve && !点胶许可[Num])
                {
                    平台自动流程[Num][1] = false;
                    平台自动流程[Num][2] = true;
                }
                else if ((平台[Num].Panel[0].PanelState >= UnitObject_Base.PanelState.错位 || !平台[Num].Panel[0].Vacuum.Valve)
                    && (平台[Num].Panel[1].PanelState >= UnitObject_Base.PanelState.错位 || !平台[Num].Panel[1].Vacuum.Valve)
                    && (平台[Num].Panel[0].Vacuum.Valve || 平台[Num].Panel[1].Vacuum.Valve) && !点胶许可[Num])
                {
                    平台自动流程[Num][1] = false;
                    平台自动流程[Num][4] = true;
                }
                else if ((平台[Num].Panel[0].PanelState == UnitObject_Base.PanelState.OK || !平台[Num].Panel[0].Vacuum.Valve)
                    && (平台[Num].Panel[1].PanelState == UnitObject_Base.PanelState.OK && !平台[Num].Panel[1].Vacuum.Valve)
                    && (平台[Num].Panel[0].Vacuum.Valve || 平台[Num].Panel[1].Vacuum.Valve) && !点胶许可[Num])
                {
                    平台自动流程[Num][1] = false;
                    平台自动流程[Num][6] = true;
                }
                else if ((平台[Num].Panel[0].PanelState == UnitObject_Base.PanelState.等待固化 || !平台[Num].Panel[0].Vacuum.Valve)
                    && (平台[Num].Panel[1].PanelState == UnitObject_Base.PanelState.等待固化 || !平台[Num].Panel[1].Vacuum.Valve)
                    && (平台[Num].Panel[0].Vacuum.Valve  || 平台[Num].Panel[1].Vacuum.Valve)
                    && !点胶许可[Num]&&IsUV && 平台[0].Axiss == null)
                {
                    平台自动流程[Num][1] = false;
                    平台自动流程[Num][7] = true;
                }
            }
            if (平台自动流程[Num][2] && !Wait && CP)
            {
                YK_Controler.DotMove(AxisY, 11);
                if (AxisY.DotFlag(11))
                {
                    平台自动流程[Num][2] = false;
                    平台自动流程[Num][3] = true;
                }
            }
            if (平台自动流程[Num][3] && !Wait && !AutoStop[ProgramNum])
            {
                // The platform leaves the load point, back to step 1, once the vacuum valve and
                // feedback agree that loading has happened.
                if (!(!平台[Num].Panel[0].Vacuum.Valve && !平台[Num].Panel[1].Vacuum.Valve || !平台[Num].Panel[0].Vacuum.On || 平台[Num].Panel[0].Vacuum.Valve) || 平台[Num].Panel[1].Vacuum.On && !平台[Num].Panel[1].Vacuum.Valve)
                {
                    平台自动流程[Num][3] = false;
                    平台自动流程[Num][1] = true;
                }
            }
            else if (平台自动流程[Num][3] && AutoStop[ProgramNum])
            {
                平台自动流程[Num][2] = false;
                平台自动流程[Num][1] = true;
            }
            if (平台自动流程[Num][4] && !Wait && CP)
            {
                YK_Controler.DotMove(AxisY, 12);
                // Unloading waits until any UV curing on this platform is off. Non-错位 panels are
                // marked for unloading.
                if (AxisY.DotFlag(12) && !UV_ON[Num])
                {
                    if (平台[Num].Panel[0].Vacuum.Valve && 平台[Num].Panel[0].PanelState != UnitObject_Base.PanelState.错位)
                        平台[Num].Panel[0].PanelState = UnitObject_Base.PanelState.出料;
                    if (平台[Num].Panel[1].Vacuum.Valve && 平台[Num].Panel[1].PanelState != UnitObject_Base.PanelState.错位)
                        平台[Num].Panel[1].PanelState = UnitObject_Base.PanelState.出料;
                    平台自动流程[Num][4] = false;
                    平台自动流程[Num][5] = true;
                }
            }
            if (平台自动流程[Num][5] && !Wait && !AutoStop[ProgramNum])
            {
                // The platform waits at the unload point until both vacuum valves are closed,
                // which means both panels are taken.
                if (!平台[Num].Panel[0].Vacuum.Valve && !平台[Num].Panel[1].Vacuum.Valve)
                {
                    平台自动流程[Num][5] = false;
                    平台自动流程[Num][1] = true;
                }
            }
            else if (平台自动流程[Num][5] && AutoStop[ProgramNum])
            {
                平台自动流程[Num][5] = false;
                平台自动流程[Num][1] = true;
            }
            if (平台自动流程[Num][6] && !Wait && CP)
            {
                YK_Controler.DotMove(AxisY, 9);
                if (AxisY.DotFlag(9))
                {
                    点胶许可[Num] = true;
                    平台自动流程[Num][6] = false;
                    平台自动流程[Num][1] = true;
                }
            }
            if (IsUV)
            {
                if (平台自动流程[Num][7] && !Wait && CP)
                {
                    YK_Controler.DotMove(AxisY, 9);
                    if (AxisY.DotFlag(9))
                    {
                        if (IsUVCylinder)
                        {
                            平台自动流程[Num][7] = false;
                            平台自动流程[Num][8] = true;
                        }
                        else
                        {
                            // Without a cylinder, the lamp is switched on directly, and only if
                            // curing is enabled.
                            UV_ON[Num] = 固化启用HR.Value;
                            平台自动流程[Num][7] = false;
                            平台自动流程[Num][9] = true;
                        }
                    }
                }
                if (平台自动流程[Num][8] && !Wait)
                {
                    UVCylinder[Num].Valve = true;
                    if (UVCylinder[Num].On)
                    {
                        UV_ON[Num] = 固化启用HR.Value;
                        平台自动流程[Num][8] = false;
                        平台自动流程[Num][9] = true;
                    }
                }
                if (平台自动流程[Num][9] && !Wait)
                {
                    // The step waits until the lamp reports off, then marks held panels for
                    // unloading. With a cylinder it returns to step 0 so the cylinder retracts
                    // first.
                    if (!UV_ON[Num])
                    {
                        if (平台[Num].Panel[0].Vacuum.Valve) 平台[Num].Panel[0].PanelState = UnitObject_Base.PanelState.出料;
                        if (平台[Num].Panel[1].Vacuum.Valve) 平台[Num].Panel[1].PanelState = UnitObject_Base.PanelState.出料;
                        平台自动流程[Num][9] = false;
                        if (IsUVCylinder) 平台自动流程[Num][0] = true;
                        else 平台自动流程[Num][1] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Single-panel version of dPT_S. Only Panel[0] is checked, and curing moves to point 10
        /// instead of point 9.
        /// </summary>
        public virtual unsafe void sPT_S(int Num, YK_Axis AxisY, bool EN, bool Wait, bool Run)
        {
            bool CP = (上料[0] == null || 上料[0].Cylinder[0].Off || !上料Axis[0].DotFlag(上料AxisNum[0]))
       && (上料[1] == null || 上料[1].Cylinder[0].Off || !上料Axis[1].DotFlag(上料AxisNum[1]))
       && (!平台[Num].Panel[0].Vacuum.Valve || 平台[Num].Panel[0].Vacuum.On)
       && DoorClose[ProgramNum];

            if (!Run) 平台自动流程[Num].U = 0;
            // Dispense permission is cleared when Run falls, so a restart re-enters the dispense
            // point.
            if (DFN(Run)) 点胶许可[Num] = false;
            if (IsUV && IsUVCylinder)
            {
                if (Run && 平台自动流程[Num].U == 0) 平台自动流程[Num][0] = true;
                if (平台自动流程[Num][0] && !Wait)
                {
                    UVCylinder[Num].Valve = false;
                    if (UVCylinder[Num].Off)
                    {
                        平台自动流程[Num][0] = false;
                        平台自动流程[Num][1] = true;
                    }
                }
            }
            else
            {
                if (Run && 平台自动流程[Num].U == 0) 平台自动流程[Num][1] = true;
            }
            if (平台自动流程[Num][1] && !Wait)
            {
                if (AutoStop[ProgramNum])
                {
                    平台自动流程[Num].U = 0;
                    平台自动流程[Num][15] = true;
                }
                else if (!平台[Num].Panel[0].Vacuum.Valve && !点胶许可[Num])
                {
                    平台自动流程[Num][1] = false;
                    平台自动流程[Num][2] = true;
                }
                else if (平台[Num].Panel[0].Vacuum.Valve && 平台[Num].Panel[0].PanelState >= UnitObject_Base.PanelState.错位 && !点胶许可[Num])
                {
                    平台自动流程[Num][1] = false;
                    平台自动流程[Num][4] = true;
                }
                else if (平台[Num].Panel[0].Vacuum.Valve && 平台[Num].Panel[0].PanelState == UnitObject_Base.PanelState.OK && !点胶许可[Num])
                {
                    平台自动流程[Num][1] = false;
                    平台自动流程[Num][6] = true;
                }
                else if (平台[Num].Panel[0].Vacuum.Valve && 平台[Num].Panel[0].PanelState == UnitObject_Base.PanelState.等待固化 && !点胶许可[Num] && IsUV && 平台[0].Axiss == null)
                {
                    平台自动流程[Num][1] = false;
                    平台自动流程[Num][7] = true;
                }
                else
                {
                    if (!单元启用HR[Num].Value)
                    {
                        if (平台[Num].Panel[0].PanelState >= UnitObject_Base.PanelState.OK && 平台[Num].Panel[0].PanelState < UnitObject_Base.PanelState.错位 && 平台[Num].Panel[0].Vacuum.Valve) 平台[Num].Panel[0].PanelState = UnitObject_Base.PanelState.出料;
                    }
                }
            }
            if (平台自动流程[Num][2] && !Wait && CP)
            {
                YK_Controler.DotMove(AxisY, 11);
                if (AxisY.DotFlag(11))
                {
                    平台自动流程[Num][2] = false;
                    平台自动流程[Num][3] = true;
                }
            }
            if (平台自动流程[Num][3] && !Wait && !AutoStop[ProgramNum])
            {
                // Loading is done once vacuum feedback and the valve are both on.
                if (平台[Num].Panel[0].Vacuum.On && 平台[Num].Panel[0].Vacuum.Valve)
                {
                    平台自动流程[Num][3] = false;
                    平台自动流程[Num][1] = true;
                }
            }
            else if (平台自动流程[Num][3] && AutoStop[ProgramNum])
            {
                平台自动流程[Num][2] = false;
                平台自动流程[Num][1] = true;
            }
            if (平台自动流程[Num][4] && !Wait && CP)
            {
                YK_Controler.DotMove(AxisY, 12);
                if (AxisY.DotFlag(12) && !UV_ON[Num])
                {
                    平台自动流程[Num][4] = false;
                    平台自动流程[Num][5] = true;
                }
            }
            if (平台自动流程[Num][5] && !Wait && !AutoStop[ProgramNum])
            {
                if (!平台[Num].Panel[0].Vacuum.Valve)
                {
                    平台自动流程[Num][5] = false;
                    平台自动流程[Num][1] = true;
                }
            }
            else if (平台自动流程[Num][5] && AutoStop[ProgramNum])
            {
                平台自动流程[Num][5] = false;
                平台自动流程[Num][1] = true;
            }
            if (平台自动流程[Num][6] && !Wait && CP)
            {
                YK_Controler.DotMove(AxisY, 9);
                if (AxisY.DotFlag(9))
                {
                    点胶许可[Num] = true;
                    平台自动流程[Num][6] = false;
                    平台自动流程[Num][1] = true;
                }
            }
            if (IsUV)
            {
                if (平台自动流程[Num][7] && !Wait && CP)
                {
                    YK_Controler.DotMove(AxisY, 10);
                    if (AxisY.DotFlag(10))
                    {
                        平台自动流程[Num][7] = false;
                        if (IsUVCylinder)
                        {
                            平台自动流程[Num][7] = false;
                            平台自动流程[Num][8] = true;
                        }
                        else
                        {
                            UV_ON[Num] = 固化启用HR.Value;
                            平台自动流程[Num][7] = false;
                            平台自动流程[Num][9] = true;
                        }
                    }
                }
                if (平台自动流程[Num][8] && !Wait)
                {
                    UVCylinder[Num].Valve = true;
                    if (UVCylinder[Num].On)
                    {
                        UV_ON[Num] = 固化启用HR.Value;
                        平台自动流程[Num][8] = false;
                        平台自动流程[Num][9] = true;
                    }
                }
                if (平台自动流程[Num][9] && !Wait)
                {
                    if (!UV_ON[Num])
                    {
                        // A 错位 panel keeps its state after curing, so it is not sent to unload as
                        // good.
                        if (平台[Num].Panel[0].Vacuum.Valve && 平台[Num].Panel[0].PanelState != UnitObject_Base.PanelState.错位)
                            平台[Num].Panel[0].PanelState = UnitObject_Base.PanelState.出料;
                        平台自动流程[Num][9] = false;
                        if (IsUVCylinder) 平台自动流程[Num][0] = true;
                        else 平台自动流程[Num][1] = true;
                    }
                }
            }
        }
    }
}
