/*
 * Runs per-scan manual and timed control for a dispensing unit's spray, wiping-tape winder and UV
 * curing lamps, writing their outputs and raising alarms. Each method claims a consecutive block
 * of internal timers starting at PLC.InternalTimAddr and then advances that address, so the order
 * of calls each scan fixes which timer slots each method uses.
 */
using PLC.Data;
using PLC.Data.Main;
using PLC.Data.Main.BaseStructure;
using PLC.Data.Mem;
using PLC.YKM;

namespace PLC.DispensingEx
{
    using PLC = global::PLC.Data.PLC;

    public partial class DispensingEx
    {
        public virtual void CJMan()
        {
            
            // Internal timer mode stays on until the slots this method uses have all been driven.
            PLC.Tim_Internal = true;
            //手动动作-喷液
            PLC.Control(PLC.DF(喷液X.Value) && 出胶有效HR.Value, PLC.Manual[ProgramNum], ref 喷液_ON);
            喷液Y.Value = 喷液_ON && 出胶有效HR.Value;
            // The spray-time timer runs only while 喷液_ON is set, with D喷液时间 as its preset.
            PLC.T[PLC.InternalTimAddr].Tim(喷液_ON, (uint)D喷液时间.Value, PLC.Tim_Type.MS常开, PLC.Dir.加);
            // A spray pulse ends when the spray-time timer finishes. Its restart is left to the
            // interval timers below, which both need a run state, an enabled unit and no dry run.
            if (PLC.T[PLC.InternalTimAddr].Out) 喷液_ON = false;
            // D喷液间隔 is scaled by 100 here, so a value of 5 gives a preset of 500.
            PLC.T[PLC.InternalTimAddr + 1].Tim(D喷液间隔.Value > 0 && 出胶有效HR.Value && !喷液_ON && (PLC.AutoRun[ProgramNum] || PLC.Manual[ProgramNum]) &&
                                (单元启用HR[0].Value || (单元启用HR[1].Value && IsDoubleY)) && !PLC.空跑模式.Value, (uint)(D喷液间隔.Value * 100), PLC.Tim_Type.MS常开, PLC.Dir.加);
            if (PLC.T[PLC.InternalTimAddr + 1].Out) 喷液_ON = true;
            // This second interval timer also needs 擦胶暂停 and a positive spray time, and uses D喷液间隔
            // unscaled, so the same value of 5 gives a preset of 5.
            PLC.T[PLC.InternalTimAddr + 2].Tim(
                                (PLC.AutoRun[ProgramNum] || PLC.Manual[ProgramNum]) && 擦胶暂停 && !喷液_ON &&
                                (单元启用HR[0].Value || (单元启用HR[1].Value && IsDoubleY)) &&
                                (出胶有效HR.Value && !PLC.空跑模式.Value && D喷液时间.Value > 0) &&
                                D喷液间隔.Value > 0,
                                    (uint)D喷液间隔.Value, PLC.Tim_Type.MS常开, PLC.Dir.加);
            if (PLC.T[PLC.InternalTimAddr + 2].Out) 喷液_ON = true;
            //擦拭模组
            //手动动作-擦拭
            PLC.Control(PLC.DF(擦胶电机X.Value) && 出胶有效HR.Value, PLC.Manual[ProgramNum], ref 擦胶电机);
            if (PLC.DF(擦胶电机)) EncTemp = ClothEncReal;//记录卷带启动时的擦胶带位置
            擦胶电机Y.Value = 擦胶电机 && 出胶有效HR.Value;

            // Winder timeout: if the motor stays on until this 300 preset elapses, it is stopped
            // and an alarm is raised unless in dry-run mode.
            PLC.T[PLC.InternalTimAddr + 3].Tim(擦胶电机, 300, PLC.Tim_Type.MS常开, PLC.Dir.加);
            if (PLC.T[PLC.InternalTimAddr + 3].Out)
            {
                擦胶电机 = false;
                //卷胶超时报警
                PLC.Alm[AlmControler.AlmType.擦胶辊超时, (byte)GroupIndex] = !PLC.空跑模式.Value;
            }

            // Normal winder stop, by encoder distance: with EncTemp 1000 and D卷带距离 200, the motor
            // stops once ClothEncReal reaches 1200.
            if (擦胶电机 && ClothEncReal >= (EncTemp + D卷带距离.Value)) 擦胶电机 = false;
            //卷胶距离即将到达
            if (擦胶电机 & ClothEncReal >= D提醒距离.Value & D提醒距离.Value > 0 && !PLC.空跑模式.Value) PLC.Alm[AlmControler.AlmType.擦胶即将到期, (byte)GroupIndex] = !PLC.空跑模式.Value;


            // The four slots from the base are now used, so the base moves past them for the next
            // caller.
            PLC.Tim_Internal = false;
            PLC.InternalTimAddr += 4;
        }
        public virtual void UVMan()
        {
            if (IsUV)
            {
                PLC.Tim_Internal = true;
                //1号
                PLC.Control(PLC.DF(UVX[0].Value) && 固化启用HR.Value, PLC.Manual[ProgramNum], ref UV_ON[0]);
                // The lamp output is held off while its cure timer is paused.
                UVY[0].Value = UV_ON[0] && 固化启用HR.Value && !PLC.T[PLC.InternalTimAddr].Pause;
                PLC.T[PLC.InternalTimAddr].Tim(UV_ON[0], (uint)D固化时间.Value, PLC.Tim_Type.MS常开, PLC.Dir.加);
                if (PLC.T[PLC.InternalTimAddr].Out) UV_ON[0] = false;
                // Pausing requires the lamp on, dispensing running, the panel in the 上料 state and
                // AxisY_Num matching this unit.
                if (平台[0].Axiss != null)
                { if (IsDoublePanle) PLC.T[PLC.InternalTimAddr].Pause = UV_ON[0] && 点胶运行 && 平台[0].Panel[PanleAB].PanelState == UnitObject_Base.PanelState.上料 && AxisY_Num == 0;
                    else PLC.T[PLC.InternalTimAddr].Pause = UV_ON[0] && 点胶运行 && 平台[0].Panel[PanleAB].PanelState == UnitObject_Base.PanelState.上料 && AxisY_Num == 0;
                }
               
                //2号
                if (IsDoubleY)
                {
                    PLC.Control(PLC.DF(UVX[1].Value) && 固化启用HR.Value, PLC.Manual[ProgramNum], ref UV_ON[1]);
                    UVY[1].Value = UV_ON[1] && 固化启用HR.Value && !PLC.T[PLC.InternalTimAddr + 1].Pause;
                    PLC.T[PLC.InternalTimAddr + 1].Tim(UV_ON[1], (uint)D固化时间.Value, PLC.Tim_Type.MS常开, PLC.Dir.加);
                    if (PLC.T[PLC.InternalTimAddr + 1].Out) UV_ON[1] = false;
                    if (平台[1].Axiss != null)
                    { if (IsDoublePanle) PLC.T[PLC.InternalTimAddr + 1].Pause = UV_ON[1] && 点胶运行 && 平台[1].Panel[PanleAB].PanelState == UnitObject_Base.PanelState.上料 && AxisY_Num == 1;
                        else PLC.T[PLC.InternalTimAddr + 1].Pause = UV_ON[1] && 点胶运行 && 平台[1].Panel[PanleAB].PanelState == UnitObject_Base.PanelState.上料 && AxisY_Num == 1;
                    }

                }
                PLC.Tim_Internal = false;
                // Two slots are reserved even when only one lamp exists, but nothing is reserved
                // when IsUV is false.
                PLC.InternalTimAddr += 2;
            }
        }
    }
}
