/*
 * Scan-driven step sequences for a dispensing cell; every method runs one scan per call and keeps
 * its progress in a step-flag sequence that is cleared when its Run input drops. DJ dispenses the
 * panels of platform AxisY_Num, and PZ takes camera shots of the panels on platform AxisCamY_Num.
 * dPT_S and sPT_S move a double- or single-panel platform between its load, unload, dispense and
 * UV points. DJ_S, Cam_S and UV_S are the automatic loops that choose the next platform and panel
 * and start the passes. The methods coordinate only through shared state: panel states on 平台, and
 * the flags 点胶许可, 点胶运行, 相机运行, 擦胶运行 and UV_ON.
 */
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
        /// One scan of the dispensing pass on platform AxisY_Num, with steps in 点胶流程. Step 0 moves
        /// Z to point 0. Step 1 picks panel PanleAB. Step 2 waits for CP and sends Run(). Step 3
        /// turns ALM_Code into an alarm and a panel state. Step 4 moves Z to point 0 again. Step 5
        /// sets the follow-on state and loops back to step 1, which clears Run once no panel
        /// qualifies.
        /// </summary>
        public virtual unsafe void DJ(YK_Axis AxisX, YK_Axis AxisY, YK_Axis AxisZ, bool EN, ref bool Run)
        {
            // Interlock that gates only step 2. Each feeder must be absent, have cylinder 0 off,
            // or have its axis away from point 上料AxisNum[i] + AxisY_Num. Panel 0 must sense vacuum
            // if its valve is open, and the door must be closed. For example, on platform 1 with
            // 上料AxisNum[0] = 3, feeder 0 blocks dispensing while its axis is at point 4.
            bool CP = (上料[0] == null || 上料[0].Cylinder[0].Off || !上料Axis[0].DotFlag(上料AxisNum[0] + AxisY_Num))
                && (上料[1] == null || 上料[1].Cylinder[0].Off || !上料Axis[1].DotFlag(上料AxisNum[1] + AxisY_Num))
                && (!平台[AxisY_Num].Panel[0].Vacuum.Valve || 平台[AxisY_Num].Panel[0].Vacuum.On)
                && DoorClose[ProgramNum];

            // With EN low, Run is forced false, so the sequence is cleared in this same scan by
            // the line below.
            if (!EN) Run = false;
            if (DFN(Run)) 点胶_ON = false;
            // Clearing the sequence whenever Run is off means a later start always enters through
            // the step-0 check below, never in the middle of a pass.
            if (!Run) 点胶流程.U = 0;

            // A start happens only when no step is active. DotBusy is raised only in manual mode
            // while no camera pass runs, and the stopwatch is restarted so the display shows this
            // pass alone.
            if (Run && 点胶流程.U == 0x00)
            {
                点胶流程[0] = true;
                DotBusy = Manual[ProgramNum] && !相机运行;
                StDJ.Restart();
            }

            // Displayed in seconds; for example, 2500 ms shows as 2.5.
            D点胶计时Show.Value = StDJ.ElapsedMilliseconds / 1000d;

            // Once the elapsed time passes uint.MaxValue milliseconds (about 49.7 days), the
            // stopwatch is stopped and zeroed, and the display reads 0 from then on.
            if (StDJ.ElapsedMilliseconds > uint.MaxValue)
            {
                StDJ.Stop();
                StDJ.Reset();
            }

            // Step 0 keeps commanding Z to point 0 each scan and moves on only when
            // AxisZ.DotFlag(0) is true.
            if (点胶流程[0])
            {
                YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0))
                {
                    点胶流程[0] = false;
                    点胶流程[1] = true;
                }
            }

            // Step 1 tests the branches in order, so panel 0 always wins over panel 1 when both
            // qualify. Without a camera axis, a panel in OK or 等待点胶 is accepted; with one, only
            // 等待点胶 is accepted, which PZ sets after a good shot.
            if (点胶流程[1])
            {
                // Panel 0 with no camera axis. The panel may be OK or waiting to dispense, its
                // vacuum valve must be open, and the unit must be enabled or forced. The branch is
                // blocked while a glue wipe runs.
                if (AxisCamX == null && (平台[AxisY_Num].Panel[0].PanelState == UnitObject_Base.PanelState.OK ||平台[AxisY_Num].Panel[0].PanelState == UnitObject_Base.PanelState.等待点胶) && 平台[AxisY_Num].Panel[0].Vacuum.Valve && (单元启用HR[AxisY_Num].Value || IsForceRun)&&!擦胶运行)
                {
                    PanleAB = 0;
                    点胶流程[1] = false;
                    点胶流程[2] = true;

                }
                else if (IsDoublePanle && AxisCamX == null &&( 平台[AxisY_Num].Panel[1].PanelState == UnitObject_Base.PanelState.OK ||平台[AxisY_Num].Panel[1].PanelState == UnitObject_Base.PanelState.等待点胶) && 平台[AxisY_Num].Panel[1].Vacuum.Valve && (单元启用HR[AxisY_Num].Value || IsForceRun) && !擦胶运行)
                {
                    // On a double-panel platform, panel 1 is taken once panel 0 is not ready.
                    PanleAB = 1;
                    点胶流程[1] = false;
                    点胶流程[2] = true;
                }
                else if (AxisCamX != null &&  平台[AxisY_Num].Panel[0].PanelState == UnitObject_Base.PanelState.等待点胶 && 平台[AxisY_Num].Panel[0].Vacuum.Valve && (单元启用HR[AxisY_Num].Value || IsForceRun) && !擦胶运行)
                {
                    PanleAB = 0;
                    点胶流程[1] = false;
                    点胶流程[2] = true;

                }
                else if (IsDoublePanle && AxisCamX != null &&  平台[AxisY_Num].Panel[1].PanelState == UnitObject_Base.PanelState.等待点胶 && 平台[AxisY_Num].Panel[1].Vacuum.Valve && (单元启用HR[AxisY_Num].Value || IsForceRun) && !擦胶运行)
                {
                    PanleAB = 1;
                    点胶流程[1] = false;
                    点胶流程[2] = true;
                }
                else if (!擦胶运行)
                {
                    StDJ.Stop();
                    点胶流程[1] = false;
                    DotBusy = false;
                    // Run is cleared here, so the next scan zeroes 点胶流程, and DotBusy drops with
                    // it.
                    Run = false;
                }
            }
            // Step 2 stays until CP holds. CenPos and Run() are then called on each scan until
            // Run() returns true.
            if (点胶流程[2] & CP)
            {
                this.CenPos();

                // ALM_Code is reset to 正常 on every scan of step 2 before Run() is called. Step 3
                // later branches on whatever value it holds once Busy drops.
                ALM_Code = DJ_ALM.正常;
                // The chosen panel's CCDPos is dereferenced, and its value is stored into this
                // group's Bit_Base entry.
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CCD_Pos = *平台[AxisY_Num].Panel[PanleAB].CCDPos;
                // Dispensing output is passed as enabled only when both 出胶有效HR and this platform's
                // 单元启用HR are on.
                if (this.Run(*平台[AxisY_Num].Panel[PanleAB].CCDPos, 出胶有效HR.Value && 单元启用HR[AxisY_Num].Value, false, true))
                {
                    点胶流程[2] = false;
                    点胶流程[3] = true;
                }
            }
            // Runs every scan, outside the step flags. While Busy is set and the selected panel is
            // held in state OK with CCD_Pos calculated, the panel is promoted to 等待点胶.
            if (Busy && 平台[AxisY_Num].Panel[PanleAB].PanelState == UnitObject_Base.PanelState.OK && 平台[AxisY_Num].Panel[PanleAB].Vacuum.Valve && (*CCD_Pos).IsCalculateComplete)
            {
                平台[AxisY_Num].Panel[PanleAB].PanelState = UnitObject_Base.PanelState.等待点胶;
            }
            // The offline alarm is rewritten every scan from the camera's manual state, except
            // while calibration runs on this platform.
            Alm[AlmControler.AlmType.离线状态, (byte)GroupIndex] = Camera.GetMan(CameraNum) && !校准运行[AxisY_Num];
            // Step 3 waits until Busy drops. Each failure code raises its alarm, marks the panel
            // 错位 and goes to step 4. 指令执行错误 raises 内部程序执行异常, 外部程序失败 raises 外部程序异常, and 无权限 raises
            // 无胶型权限. A value not listed matches no case, and step 3 stays set.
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
                        // 等待固化 set here is only provisional; step 5 decides the final state for a
                        // non-错位 panel.
                        平台[AxisY_Num].Panel[PanleAB].PanelState = UnitObject_Base.PanelState.等待固化; 点胶流程[3] = false; 点胶流程[4] = true; break;
                }
            }
            // Step 4 also needs EN, so with EN low, Z is not moved and the pass holds here.
            if (点胶流程[4] && !Busy && EN)
            {
                YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0))
                {
                    点胶流程[4] = false;
                    点胶流程[5] = true;
                }
            }
            // Step 5 settles the state of the panel. A panel whose valve has closed becomes None.
            // A 错位 panel keeps that state. Otherwise a UV machine gives 出料 when IsUvTwo is set or
            // curing is off, else 等待固化, and a non-UV machine gives 出料.
            if (点胶流程[5])
            {
                if (平台[AxisY_Num].Panel[PanleAB].Vacuum.Valve)
                {
                    if (平台[AxisY_Num].Panel[PanleAB].PanelState != UnitObject_Base.PanelState.错位)
                    {
                        if (IsUV)
                        {
                            if (IsUvTwo || !固化启用HR.Value) 平台[AxisY_Num].Panel[PanleAB].PanelState = UnitObject_Base.PanelState.出料;
                            else 平台[AxisY_Num].Panel[PanleAB].PanelState = UnitObject_Base.PanelState.等待固化;
                        }
                        else 平台[AxisY_Num].Panel[PanleAB].PanelState = UnitObject_Base.PanelState.出料;
                    }
                }
                else 平台[AxisY_Num].Panel[PanleAB].PanelState = UnitObject_Base.PanelState.None;
                点胶流程[5] = false;
                // Back to step 1 for the next panel. For example, when panel 0 has just become 出料
                // on a double-panel platform, step 1 skips it and takes panel 1 if panel 1 is OK
                // or 等待点胶.
                点胶流程[1] = true;
            }

        }

        /// <summary>
        /// Camera pass on the camera's platform (AxisCamY_Num), one scan per call. Steps live in
        /// 相机流程: 0 raises Z, 1 picks the next held, enabled panel in state OK, 2 moves camera X
        /// and Y to its base point, 3 waits D拍照延时 and sends Run() for vision only, 4 maps the
        /// result code to 等待点胶 or 错位 and goes back to step 1; with no panel left the pass ends.
        /// </summary>
        public virtual unsafe void PZ(YK_Axis AxisCamX, YK_Axis AxisY, bool EN, ref bool Run)
        {
            Tim_Internal = true;
            if (!EN) Run = false;
            if (DN(Run)) DotBusy = false;
            if (!Run) 相机流程.U = 0;
            if (Run && 相机流程.U == 0x00)
            {
                相机流程[0] = true;
                // DotBusy follows manual mode here, with no check of 相机运行, unlike DJ.
                DotBusy = Manual[ProgramNum];
                StPZ.Restart();
            }
            // The platform is fixed from AxisCamY_Num for this scan; Cam_S sets that index before
            // starting a pass.
            var platform = 平台[AxisCamY_Num];
            if (相机流程[0])
            {
                // Step 0 moves the class's AxisZ, not one of the parameters, to point 0.
                YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0))
                {
                    相机流程[0] = false;
                    相机流程[1] = true;
                }
            }
            if (相机流程[1])
            {
                // The loop runs from the highest panel index down to 0, and every match overwrites
                // next, so the lowest index wins. For example, with both panels OK, j = 1 sets
                // next = 1, then j = 0 sets next = 0.
                int next = -1;
                for (int j = IsDoublePanle ? 1 : 0; j >= 0; j--)
                    if (platform.Panel[j].Vacuum.Valve && platform.Panel[j].PanelState == UnitObject_Base.PanelState.OK && (单元启用HR[AxisCamY_Num].Value || IsForceRun))
                        next = j;
                // Step 1 always ends here; either a panel is taken into step 2 or the pass stops.
                相机流程[1] = false;
                if (next >= 0)
                {
                    PanleCamAB = next;
                    相机流程[2] = true;
                }
                else
                {
                    // No held, enabled panel is in state OK, so the pass ends and Run is cleared
                    // for the caller.
                    StPZ.Stop();
                    DotBusy = false;
                    Run = false;
                }
            }
            // Base points: slots 1 and 2 are panels A and B of platform 0, slots 3 and 4 of platform 1.
            int slot = 1 + AxisCamY_Num * 2 + PanleCamAB;
            if (相机流程[2])
            {
                // Both camera axes are commanded to the same slot, and step 2 waits until both
                // DotFlag checks are true.
                YK_Controler.DotMove(AxisCamX, AxisY, slot);
                if (AxisCamX.DotFlag(slot) && AxisY.DotFlag(slot))
                {
                    相机流程[2] = false;
                    相机流程[3] = true;
                }
            }
            // T[InternalTimAddr].Tim is fed 相机流程[3] and D拍照延时 on every scan, and step 3 proceeds
            // only once that timer's Out is true.
            T[InternalTimAddr].Tim(相机流程[3], (uint)D拍照延时.Value);
            if (相机流程[3] && T[InternalTimAddr].Out)
            {
                ALM_Code = DJ_ALM.正常;
                // This Run() overload takes no dispensing-enable argument. The step advances only
                // when it returns true, and ALM_Code is reset first so that step 4 reads the code
                // left after this call.
                if (this.Run(*platform.Panel[PanleCamAB].CCDPos, false, true))
                {
                    相机流程[3] = false;
                    相机流程[4] = true;
                }
            }
            // Step 4 waits for Busy to drop. It then marks the panel 等待点胶 on 正常, or raises the
            // alarm from AlarmOf and marks it 错位.
            if (相机流程[4] && !Busy)
            {
                if (ALM_Code == DJ_ALM.正常)
                    platform.Panel[PanleCamAB].PanelState = UnitObject_Base.PanelState.等待点胶;
                else
                {
                    Alm[AlarmOf(ALM_Code), (byte)GroupIndex] = true;
                    platform.Panel[PanleCamAB].PanelState = UnitObject_Base.PanelState.错位;
                }
                相机流程[4] = false;
                // Back to step 1; the panel just handled is no longer OK, so the search moves on
                // to the other panel or ends the pass.
                相机流程[1] = true;
            }
            Tim_Internal = false;
            InternalTimAddr++;
        }

        /// <summary>The alarm DJ raises for a failure code.</summary>
        private static AlmControler.AlmType AlarmOf(DJ_ALM code)
        {
            // The same code-to-alarm pairs as DJ's step 3 switch. The default also covers 正常 and
            // any other code, so PZ calls this only for codes other than 正常.
            switch (code)
            {
                case DJ_ALM.角度偏差超范围: return AlmControler.AlmType.角度偏差超范围;
                case DJ_ALM.检测点距离超范围: return AlmControler.AlmType.检测点距离超范围;
                case DJ_ALM.两个检测点重合: return AlmControler.AlmType.两个检测点重合;
                case DJ_ALM.检测失败: return AlmControler.AlmType.检测失败;
                case DJ_ALM.测高失败: return AlmControler.AlmType.测高失败;
                case DJ_ALM.指令执行错误: return AlmControler.AlmType.内部程序执行异常;
                case DJ_ALM.外部程序失败: return AlmControler.AlmType.外部程序异常;
                default: return AlmControler.AlmType.无胶型权限;
            }
        }


        /// <summary>
        /// Double-panel platform sequence in 平台自动流程[Num]. Step 0 retracts the UV cylinder. Step 1
        /// decides the next move. Steps 2 and 3 go to point 11 and wait for loading. Steps 4 and 5
        /// go to point 12 and wait for unloading. Step 6 goes to point 9 and grants 点胶许可. Steps 7
        /// to 9 cure under UV. Step 15 is set on AutoStop.
        /// </summary>
        public virtual void dPT_S(int Num, YK_Axis AxisY, bool EN, bool Wait, bool Run)
        {
            // Unlike DJ's interlock, the feeder points carry no platform offset, and both panels'
            // vacuum is checked.
            bool CP = (上料[0] == null || 上料[0].Cylinder[0].Off || !上料Axis[0].DotFlag(上料AxisNum[0]))
       && (上料[1] == null || 上料[1].Cylinder[0].Off || !上料Axis[1].DotFlag(上料AxisNum[1]))
       && (!平台[Num].Panel[0].Vacuum.Valve || 平台[Num].Panel[0].Vacuum.On)
       && (!平台[Num].Panel[1].Vacuum.Valve || 平台[Num].Panel[1].Vacuum.On)
       && DoorClose[ProgramNum];

            if (!Run) 平台自动流程[Num].U = 0;
            // While this platform's unit is disabled, any held panel with a state from OK up to,
            // but not including, 错位 is forced to 出料 every scan, so step 1 sends it to be unloaded
            // without being processed.
            if (!单元启用HR[Num].Value)
            {
                if (平台[Num].Panel[0].PanelState >= UnitObject_Base.PanelState.OK && 平台[Num].Panel[0].PanelState < UnitObject_Base.PanelState.错位 && 平台[Num].Panel[0].Vacuum.Valve) 平台[Num].Panel[0].PanelState = UnitObject_Base.PanelState.出料;
                if (平台[Num].Panel[1].PanelState >= UnitObject_Base.PanelState.OK && 平台[Num].Panel[1].PanelState < UnitObject_Base.PanelState.错位 && 平台[Num].Panel[1].Vacuum.Valve) 平台[Num].Panel[1].PanelState = UnitObject_Base.PanelState.出料;
            }
            // With a UV cylinder fitted, each cycle starts at step 0, which closes the cylinder
            // valve and waits for Off before step 1. Without one, the sequence starts straight at
            // step 1.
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
            // Step 1 branches in priority order. AutoStop comes first. Next is no panel held, then
            // all held panels at or past 错位, then all held panels OK, then all held panels 等待固化 on
            // a UV machine where 平台[0].Axiss is null. Every branch except AutoStop needs 点胶许可 off,
            // and mixed states match nothing. For example, panel 0 OK with panel 1's valve closed
            // goes to step 6.
            if (平台自动流程[Num][1] && !Wait)
            {
                if (AutoStop[ProgramNum])
                {
                    // Every step flag is cleared and only step 15 is set, so the platform sequence
                    // stops here.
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
                    && (平台[Num].Panel[1].PanelState == UnitObject_Base.PanelState.OK || !平台[Num].Panel[1].Vacuum.Valve)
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
            // Step 2 moves to point 11 only while CP holds, and steps to 3 once AxisY.DotFlag(11)
            // is true.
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
                // The platform leaves the load point, back to step 1, once a panel is held and
                // every vacuum valve that is on senses vacuum.
                if ((平台[Num].Panel[0].Vacuum.Valve || 平台[Num].Panel[1].Vacuum.Valve) && (!平台[Num].Panel[0].Vacuum.Valve || 平台[Num].Panel[0].Vacuum.On) && (!平台[Num].Panel[1].Vacuum.Valve || 平台[Num].Panel[1].Vacuum.On))
                {
                    平台自动流程[Num][3] = false;
                    平台自动流程[Num][1] = true;
                }
            }
            else if (平台自动流程[Num][3] && AutoStop[ProgramNum])
            {
                平台自动流程[Num][3] = false;
                平台自动流程[Num][1] = true;
            }
            // Step 4 also waits until UV_ON[Num] is off before it counts as arrived. Every held
            // panel that is not 错位 is then set to 出料.
            if (平台自动流程[Num][4] && !Wait && CP)
            {
                YK_Controler.DotMove(AxisY, 12);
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
            // Step 5 waits until both vacuum valves are closed, which means the panels are gone,
            // and then goes back to step 1 to load.
            if (平台自动流程[Num][5] && !Wait && !AutoStop[ProgramNum])
            {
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
            // Step 6 sets 点胶许可 at point 9. Step 1 then matches nothing, because every branch needs
            // the permit off, and the platform stays until DJ_S clears it.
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
            // The UV steps are handled only on UV machines.
            if (IsUV)
            {
                // Step 7 moves to point 9. It then extends the cylinder in step 8 if one is
                // fitted, or otherwise sets UV_ON directly and goes to step 9.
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
                            // UV_ON takes the value of 固化启用HR, so with curing disabled it is false
                            // and step 9 passes on the next scan.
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
                // Step 9 holds until UV_ON[Num] reads false. It then sets every held panel, in any
                // state, to 出料, and returns to step 0 to retract the cylinder, or to step 1 when
                // no cylinder is fitted.
                if (平台自动流程[Num][9] && !Wait)
                {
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
        /// Single-panel platform sequence with the same step numbers as dPT_S, using only Panel[0].
        /// It differs from dPT_S in a few ways. 点胶许可 is also cleared on DFN(Run). A disabled unit
        /// forces 出料 only from step 1's fallback. Curing happens at point 10. Step 4 sets no panel
        /// state. Step 9 leaves a 错位 panel unchanged.
        /// </summary>
        public virtual unsafe void sPT_S(int Num, YK_Axis AxisY, bool EN, bool Wait, bool Run)
        {
            // Only panel 0's vacuum is part of this interlock.
            bool CP = (上料[0] == null || 上料[0].Cylinder[0].Off || !上料Axis[0].DotFlag(上料AxisNum[0]))
       && (上料[1] == null || 上料[1].Cylinder[0].Off || !上料Axis[1].DotFlag(上料AxisNum[1]))
       && (!平台[Num].Panel[0].Vacuum.Valve || 平台[Num].Panel[0].Vacuum.On)
       && DoorClose[ProgramNum];

            if (!Run) 平台自动流程[Num].U = 0;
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
            // Step 1 branches the same way as in dPT_S, but on panel 0 alone. An empty platform
            // goes to load, 错位 or later goes to unload, OK goes to the dispense point, and 等待固化
            // goes to cure.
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
                    // Reached when no branch matches. Only then, with the unit disabled, is a held
                    // panel in the OK-to-错位 range forced to 出料, so the next scan sends it to
                    // unload.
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
            // Step 3 returns to step 1 once panel 0's valve is open and vacuum is sensed; AutoStop
            // skips this wait.
            if (平台自动流程[Num][3] && !Wait && !AutoStop[ProgramNum])
            {
                if (平台[Num].Panel[0].Vacuum.On && 平台[Num].Panel[0].Vacuum.Valve)
                {
                    平台自动流程[Num][3] = false;
                    平台自动流程[Num][1] = true;
                }
            }
            else if (平台自动流程[Num][3] && AutoStop[ProgramNum])
            {
                平台自动流程[Num][3] = false;
                平台自动流程[Num][1] = true;
            }
            // Step 4 waits at point 12 for arrival with UV_ON off, but leaves the panel state as
            // it is.
            if (平台自动流程[Num][4] && !Wait && CP)
            {
                YK_Controler.DotMove(AxisY, 12);
                if (AxisY.DotFlag(12) && !UV_ON[Num])
                {
                    平台自动流程[Num][4] = false;
                    平台自动流程[Num][5] = true;
                }
            }
            // Step 5 waits until panel 0's valve closes, that is, until the panel is removed.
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
            // Step 6 sets 点胶许可 at point 9, which holds step 1 idle until DJ_S clears the permit.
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
                // Here the cure position is point 10, not point 9 as in dPT_S.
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
                // Step 9 runs once UV_ON[Num] is false. A 错位 panel keeps its state, while any
                // other held panel becomes 出料.
                if (平台自动流程[Num][9] && !Wait)
                {
                    if (!UV_ON[Num])
                    {
                        if (平台[Num].Panel[0].Vacuum.Valve && 平台[Num].Panel[0].PanelState != UnitObject_Base.PanelState.错位)
                            平台[Num].Panel[0].PanelState = UnitObject_Base.PanelState.出料;
                        平台自动流程[Num][9] = false;
                        if (IsUVCylinder) 平台自动流程[Num][0] = true;
                        else 平台自动流程[Num][1] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Automatic dispensing loop, one scan per call. Steps live in 点胶自动流程: 0 raises Z, 1
        /// waits, while no camera pass runs, for a platform with 点胶许可 and a ready or 错位 panel
        /// and starts 点胶运行 on it (DJ does the run, and ends at once on a 错位 panel), 2 clears
        /// that platform's 点胶许可 when the run ends and counts panels, starting a wipe every U间隔
        /// panels, 3 waits for the wipe. While step 1 idles, a wipe also starts every D擦胶间隔.
        /// </summary>
        public virtual void DJ_S(YK_Axis AxisX, YK_Axis AxisZ, bool EN, bool Wait, bool Run)
        {
            // Tim_Internal and InternalTimAddr bracket this call's use of T[InternalTimAddr], in
            // the same way as in PZ.
            Tim_Internal = true;
            if (!EN) Run = false;
            if (DFN(Run)) 点胶_ON = false;
            if (!Run) 点胶自动流程.U = 0;
            if (Run && 点胶自动流程.U == 0) 点胶自动流程[0] = true;
            if (点胶自动流程[0] && EN && !Wait && !擦胶运行)
            {
                YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0))
                {
                    点胶自动流程[0] = false;
                    点胶自动流程[1] = true;
                }
            }
            // This is the idle wipe timer. It is fed only while step 1 waits with no wipe and no
            // dispensing running, D擦胶间隔 is positive, and at least one usable platform is enabled;
            // a zero D擦胶间隔 disables it.
            T[InternalTimAddr].Tim(点胶自动流程[1] && !Wait && D擦胶间隔.Value > 0 && !擦胶运行 && !点胶运行
                && (单元启用HR[0].Value || (单元启用HR[1].Value && IsDoubleY)), (uint)D擦胶间隔.Value);
            if (点胶自动流程[1] && EN && !Wait && !擦胶运行)
            {
                int ready = -1;
                // Platforms are scanned from the highest index down to 0, and every match
                // overwrites ready, so platform 0 wins when both qualify. No platform can be
                // chosen while 相机运行 is set.
                for (int p = IsDoubleY ? 1 : 0; p >= 0; p--)
                    for (int j = 0; j < (IsDoublePanle ? 2 : 1); j++)
                        if (点胶许可[p] && !相机运行 && 平台[p].Panel[j].Vacuum.Valve
                            && (平台[p].Panel[j].PanelState == UnitObject_Base.PanelState.等待点胶
                                || 平台[p].Panel[j].PanelState == UnitObject_Base.PanelState.错位
                                || (AxisCamX == null && 平台[p].Panel[j].PanelState == UnitObject_Base.PanelState.OK)))
                            ready = p;
                // AutoStop is checked before a ready platform is taken, so a stop request always
                // wins in step 1.
                if (AutoStop[ProgramNum])
                {
                    点胶自动流程.U = 0;
                    点胶自动流程[15] = true;
                }
                else if (ready >= 0)
                {
                    // AxisY_Num is set before 点胶运行, because DJ reads AxisY_Num to pick its
                    // platform.
                    AxisY_Num = ready;
                    点胶运行 = true;
                    点胶自动流程[1] = false;
                    点胶自动流程[2] = true;
                }
                else if (T[InternalTimAddr].Out)
                {
                    // A timer-triggered wipe leaves the sequence in step 1. The step-1 block needs
                    // 擦胶运行 off, so it pauses until the wipe ends. 擦胶吐胶 is true only for a positive
                    // D排胶时间.
                    擦胶运行 = true;
                    擦胶吐胶 = D排胶时间.Value > 0;
                }
            }
            // Step 2 runs once 点胶运行 has dropped. It hands the platform back by clearing its 点胶许可,
            // which lets dPT_S or sPT_S leave step 1.
            if (点胶自动流程[2] && EN && !点胶运行)
            {
                点胶许可[AxisY_Num] = false;
                点胶自动流程[2] = false;
                // Short-circuit evaluation means the counter moves only when U间隔 is positive. For
                // example, with U间隔 = 5, the fifth finished run resets it to 0 and starts a wipe.
                if (U间隔.Value > 0 && ++擦胶计数 >= U间隔.Value)
                {
                    擦胶计数 = 0;
                    擦胶吐胶 = D排胶时间.Value > 0;
                    擦胶运行 = true;
                    点胶自动流程[3] = true;
                }
                else 点胶自动流程[0] = true;
            }
            // Step 3 waits for the wipe to end and then returns to step 0, which moves Z to point
            // 0 again.
            if (点胶自动流程[3] && EN && !擦胶运行)
            {
                点胶自动流程[3] = false;
                点胶自动流程[0] = true;
            }
            Tim_Internal = false;
            InternalTimAddr++;
        }

        /// <summary>
        /// Automatic camera loop with a camera X axis. Steps live in 相机自动流程: 0 waits for a
        /// platform with 点胶许可 and a held panel in state OK, selects it for the camera and starts
        /// 相机运行 (PZ does the pass), 1 waits for the pass to end.
        /// </summary>
        public virtual void Cam_S(YK_Axis AxisCamX, bool EN, bool Wait, bool Run)
        {
            if (!EN) Run = false;
            if (!Run) 相机自动流程.U = 0;
            if (Run && 相机自动流程.U == 0) 相机自动流程[0] = true;
            if (相机自动流程[0] && !Wait)
            {
                if (AutoStop[ProgramNum])
                {
                    相机自动流程.U = 0;
                    相机自动流程[15] = true;
                }
                else
                {
                    // Both loops stop as soon as 相机运行 is true, so the first match wins, starting
                    // with platform 0, panel 0. If 相机运行 is already set, no panel is selected.
                    for (int p = 0; p < (IsDoubleY ? 2 : 1) && !相机运行; p++)
                        for (int j = 0; j < (IsDoublePanle ? 2 : 1) && !相机运行; j++)
                            if (点胶许可[p] && 平台[p].Panel[j].Vacuum.Valve && 平台[p].Panel[j].PanelState == UnitObject_Base.PanelState.OK)
                            {
                                AxisCamY_Num = p;
                                PanleCamAB = j;
                                相机运行 = true;
                                相机自动流程[0] = false;
                                相机自动流程[1] = true;
                            }
                }
            }
            // Step 1 returns to the search once 相机运行 has dropped.
            if (相机自动流程[1] && !相机运行)
            {
                相机自动流程[1] = false;
                相机自动流程[0] = true;
            }
        }

        /// <summary>
        /// UV curing on a platform with its own axis, one scan per call. Steps live in
        /// UV自动流程[Num]: 0 sends the axis to point 0, 1 waits for a held panel in 等待固化, 2 sends
        /// the axis to point 1 (the cure position) and switches the lamp on when curing is
        /// enabled, 3 waits until UVMan's curing time switches it off, marks the cured panels 出料
        /// and goes back to step 0.
        /// </summary>
        public virtual void UV_S(int Num, YK_Axis Axis, bool EN, bool Wait, bool Run)
        {
            // The panel array of platform Num is read directly by steps 1 and 3.
            var platform = 平台[Num];
            if (!EN) Run = false;
            if (!Run) UV自动流程[Num].U = 0;
            if (Run && UV自动流程[Num].U == 0) UV自动流程[Num][0] = true;
            if (UV自动流程[Num][0] && !Wait)
            {
                YK_Controler.DotMove(Axis, 0);
                if (Axis.DotFlag(0))
                {
                    UV自动流程[Num][0] = false;
                    UV自动流程[Num][1] = true;
                }
            }
            if (UV自动流程[Num][1] && !Wait)
            {
                if (AutoStop[ProgramNum])
                {
                    UV自动流程[Num].U = 0;
                    UV自动流程[Num][15] = true;
                }
                else if (System.Array.Exists(platform.Panel, panel => panel.Vacuum.Valve && panel.PanelState == UnitObject_Base.PanelState.等待固化))
                {
                    UV自动流程[Num][1] = false;
                    UV自动流程[Num][2] = true;
                }
            }
            if (UV自动流程[Num][2] && !Wait)
            {
                YK_Controler.DotMove(Axis, 1);
                if (Axis.DotFlag(1))
                {
                    // With curing disabled, UV_ON is set false, and step 3 passes on the next
                    // scan.
                    UV_ON[Num] = 固化启用HR.Value;
                    UV自动流程[Num][2] = false;
                    UV自动流程[Num][3] = true;
                }
            }
            // Step 3 has no AutoStop check. Once UV_ON is off, it sets every held 等待固化 panel to 出料
            // and restarts at step 0.
            if (UV自动流程[Num][3] && !Wait && !UV_ON[Num])
            {
                foreach (var panel in platform.Panel)
                    if (panel.Vacuum.Valve && panel.PanelState == UnitObject_Base.PanelState.等待固化)
                        panel.PanelState = UnitObject_Base.PanelState.出料;
                UV自动流程[Num][3] = false;
                UV自动流程[Num][0] = true;
            }
        }
    }
}
