/*
 * Drives a dispensing unit's manual mode in a single call to Man. It works out per-platform
 * enables from LoadAreaClear, runs point moves through the YK_Controler Dot_Run and Dot_PRun
 * calls, and writes each in-position result back to the matching Y value. On layouts with an
 * AxisYx list it also sets the active Y axis (AxisY_Num and AxisCamY_Num) and panel (PanleAB), and
 * later steps index AxisYx and enables with them. Start blocks set run flags, and ManualIdle reads
 * those same flags, so while any flow runs, every manual move and every new start gets a false
 * enable. The valve wiping routines and DJ, JZ, PZ and JZ1 run last.
 */
namespace PLC.DispensingEx
{
    public partial class DispensingEx
    {
        // 单 Y 轴时的轴序号
        private const int SingleY = -1;

        /// <summary>
        /// The order of steps matters here: the Go block writes the point 15 targets before Dot_Run
        /// reads them, and the path-test block can change AxisY_Num before DJ and PZ pick their Y
        /// axis from it.
        /// </summary>
        public virtual unsafe void Man()
        {
            // enables[i] is true only when platform i's load area is clear. With a single Y,
            // enables[1] is forced true, so checks such as enables[0] && enables[1] reduce to
            // platform 0 alone.
            var enables = new bool[2];

            // 禁用逻辑
            enables[0] = LoadAreaClear(0);
            enables[1] = IsDoubleY ? LoadAreaClear(1) : true;

            // 基准/检测点位
            if (AxisYx.Count == 0 && !IsDoubleY)
            {
                // Single-Y layout: every point moves on AxisY through SingleY. Points 1 and 2
                // drive 基准Y[0][0] and 基准Y[0][1], points 5 and 6 drive the 检测 pair, and points 7
                // and 8 drive the FOF pair, all gated by enables[0].
                基准Y[0][0].Value = MovePoint(SingleY, 1, enables[0], 基准X[0][0].Value);
                // Without a camera X axis, PanleAB is chosen when DF holds on a datum in-position
                // value in manual mode: 0 for the first datum and 1 for the second.
                if (AxisCamX == null && PLC.Data.PLC.DF(基准Y[0][0].Value) && PLC.Data.PLC.Manual[ProgramNum])
                    PanleAB = 0;

                if (IsDoublePanle)
                {
                    基准Y[0][1].Value = MovePoint(SingleY, 2, enables[0], 基准X[0][1].Value);
                    if (AxisCamX == null && PLC.Data.PLC.DF(基准Y[0][1].Value) && PLC.Data.PLC.Manual[ProgramNum])
                        PanleAB = 1;
                }

                检测Y[0].Value = MovePoint(SingleY, 5, enables[0], 检测X[0].Value);
                检测Y[1].Value = MovePoint(SingleY, 6, enables[0], 检测X[1].Value);
                if (IsFOF)
                {
                    FOF检测Y[0].Value = MovePoint(SingleY, 7, enables[0], FOF检测X[0].Value);
                    FOF检测Y[1].Value = MovePoint(SingleY, 8, enables[0], FOF检测X[1].Value);
                }
            }
            else
            {
                // 平台0（A）
                基准Y[0][0].Value = MovePoint(0, 1, enables[0], 基准X[0][0].Value);
                // Platform 0 datums use AxisYx[0] with points 1 and 2, and platform 1 uses
                // AxisYx[1] with points 3 and 4. Only point 4 passes camCheckZ true, so when a
                // camera X axis exists, only that datum also waits for AxisZ to reach its point.
                if (IsDoublePanle)
                    基准Y[0][1].Value = MovePoint(0, 2, enables[0], 基准X[0][1].Value);

                // 平台1（B）
                基准Y[1][0].Value = MovePoint(1, 3, enables[1], 基准X[1][0].Value);
                if (IsDoublePanle)
                    基准Y[1][1].Value = MovePoint(1, 4, enables[1], 基准X[1][1].Value, true);

                // Detection points follow whichever Y axis AxisY_Num currently selects, together
                // with that platform's enable.
                检测Y[0].Value = MovePoint(AxisY_Num, 5, enables[AxisY_Num], 检测X[0].Value);
                检测Y[1].Value = MovePoint(AxisY_Num, 6, enables[AxisY_Num], 检测X[1].Value);
                if (IsFOF)
                {
                    FOF检测Y[0].Value = MovePoint(AxisY_Num, 7, enables[AxisY_Num], FOF检测X[0].Value);
                    FOF检测Y[1].Value = MovePoint(AxisY_Num, 8, enables[AxisY_Num], FOF检测X[1].Value);
                }
            }

            // 取/放/固化位置
            if (AxisYx.Count == 0 && !IsDoubleY)
            {
                // Single Y sets up take, place and cure positions with slot 0; double Y sets up
                // both axes with slots 0 and 1. When AxisYx.Count and IsDoubleY match neither
                // pairing, no take, place or cure position is driven.
                InitPosition(SingleY, 0, enables[0]);
                if (IsUV)
                    InitSim(SingleY, 0, enables[0]);
            }
            else if (AxisYx.Count == 2 && IsDoubleY)
            {
                InitPosition(0, 0, enables[0]);
                InitPosition(1, 1, enables[1]);
                if (IsUV)
                {
                    InitSim(0, 0, enables[0]);
                    InitSim(1, 1, enables[1]);
                }
            }

            // 双 Y 下的 AxisY_Num / AxisCamY_Num 切换
            if (IsDoubleY)
            {
                // When DF holds on one of a platform's datum values or vacuum valves, that
                // platform becomes the active Y axis. Platform 1 is checked last, so its number
                // wins when both platforms report in the same call.
                SwitchYNum(基准Y[0][0].Value, 0);
                if (IsDoublePanle)
                    SwitchYNum(基准Y[0][1].Value, 0);
                SwitchYNum(平台[0].Panel[0].Vacuum.Valve, 0);
                if (IsDoublePanle)
                    SwitchYNum(平台[0].Panel[1].Vacuum.Valve, 0);

                SwitchYNum(基准Y[1][0].Value, 1);
                if (IsDoublePanle)
                    SwitchYNum(基准Y[1][1].Value, 1);
                SwitchYNum(平台[1].Panel[0].Vacuum.Valve, 1);
                if (IsDoublePanle)
                    SwitchYNum(平台[1].Panel[1].Vacuum.Valve, 1);
            }

            // Z 待机/点胶
            PLC.YKM.YK_Controler.Dot_PRun(AxisZ, 0, ManualIdle(), Z轴等待X.Value, false);
            // Z轴等待Y is also true while the request Z轴等待X itself is on, so this output does not
            // wait for Z to reach point 0.
            Z轴等待Y.Value = AxisZ.DotFlag(0) || Z轴等待X.Value;

            // Z dispense point 10 is allowed only while AxisX lies within a platform's span. With
            // double Y, either platform's span counts.
            if (IsDoubleY)
                PLC.YKM.YK_Controler.Dot_PRun(AxisZ, 10, ManualIdle() && (OverPlatform(0) || OverPlatform(1)), Z轴点胶X.Value, false);
            else
                PLC.YKM.YK_Controler.Dot_PRun(AxisZ, 10, ManualIdle() && OverPlatform(0), Z轴点胶X.Value, false);
            Z轴点胶Y.Value = AxisZ.DotFlag(10);

            // 擦胶/排胶
            擦胶位置Y.Value = UpdateDXY(13, 擦胶位置X.Value);
            // The wipe and purge points, 13 and 14, move only X and Z through UpdateDXY. They need
            // ManualIdle but no load-area enable.
            排胶位置Y.Value = UpdateDXY(14, 排胶位置X.Value);

            // Go 启动逻辑
            if (PLC.Data.PLC.DF(Go) && ManualIdle() && enables[AxisY_Num])
            {
                // The Go target is written into point 15 on X, on the active Y and on Z. It adds
                // OriginPos and, on Z, CamPos_Z. The first case group also adds the MoveOffset row
                // picked by Go_MoveOffsetSelect. For example, Go_X 10, OriginPos->X 100 and offset
                // X 2 give an X target of 112.
                switch (Go_Type)
                {
                    case DJ_Type.Move:
                    case DJ_Type.移动:
                    case DJ_Type.起始点:
                    case DJ_Type.直线:
                    case DJ_Type.多段线:
                    case DJ_Type.组合直线:
                    case DJ_Type.点涂:
                    case DJ_Type.三点圆弧:
                    case DJ_Type.圆心圆弧:
                    case DJ_Type.曲线:
                        var off1 = new PLC.Data.Main.BaseStructure.XYZPosition
                        {
                            X = MoveOffset.X[Go_MoveOffsetSelect],
                            Y = MoveOffset.Y[Go_MoveOffsetSelect],
                            Z = MoveOffset.Z[Go_MoveOffsetSelect]
                        };
                        AxisX.DotPosition[15] = Go_X + OriginPos->X + off1.X;
                        (IsDoubleY ? AxisYx[AxisY_Num] : AxisY).DotPosition[15] = Go_Y + OriginPos->Y + off1.Y;
                        AxisZ.DotPosition[15] = CamPos_Z + Go_Z + OriginPos->Z + off1.Z;
                        break;
                    case DJ_Type.定位拍照:
                    case DJ_Type.视觉检测:
                    case DJ_Type.阵列:
                        AxisX.DotPosition[15] = Go_X + OriginPos->X;
                        (IsDoubleY ? AxisYx[AxisY_Num] : AxisY).DotPosition[15] = Go_Y + OriginPos->Y;
                        AxisZ.DotPosition[15] = Go_Z + OriginPos->Z + CamPos_Z;
                        break;
                    // Any other Go_Type clears Go, so the Dot_Run below receives false for this
                    // request.
                    default:
                        Go = false;
                        break;
                }
            }

            // Point 15 runs on the Y axis picked by AxisY_Num, with that platform's enable.
            if (IsDoubleY)
                PLC.YKM.YK_Controler.Dot_Run(AxisX, AxisYx[AxisY_Num], AxisZ, 0, true, 15, ManualIdle() && enables[AxisY_Num], Go);
            else
                PLC.YKM.YK_Controler.Dot_Run(AxisX, AxisY, AxisZ, 0, true, 15, ManualIdle() && enables[AxisY_Num], Go);

            // 路径测试
            if (PLC.Data.PLC.DF(路径测试X.Value) && (单元启用HR[0].Value || (单元启用HR[1].Value && IsDoubleY)) &&
                ManualIdle() && enables[0] && enables[1] && !PLC.Data.PLC.DotBusy)
            {
                // The path test takes the first panel whose vacuum valve is on, in the order
                // platform 0 panel 0, platform 0 panel 1, platform 1 panel 0, platform 1 panel 1,
                // skipping panels the layout lacks. If no valve is on, bd stays false and nothing
                // starts. For example, double Y with only 平台[1].Panel[0] on gives AxisY_Num 1 and
                // PanleAB 0.
                bool bd = false;
                int newAxisYNum = 0, newCamYNum = 0, newAB = 0;

                if (IsDoublePanle)
                {
                    if (IsDoubleY)
                    {
                        if (平台[0].Panel[0].Vacuum.Valve) { newAxisYNum = 0; newCamYNum = 0; newAB = 0; bd = true; }
                        else if (平台[0].Panel[1].Vacuum.Valve) { newAxisYNum = 0; newCamYNum = 0; newAB = 1; bd = true; }
                        else if (平台[1].Panel[0].Vacuum.Valve) { newAxisYNum = 1; newCamYNum = 1; newAB = 0; bd = true; }
                        else if (平台[1].Panel[1].Vacuum.Valve) { newAxisYNum = 1; newCamYNum = 1; newAB = 1; bd = true; }
                    }
                    else
                    {
                        if (平台[0].Panel[0].Vacuum.Valve) { newAxisYNum = 0; newCamYNum = 0; newAB = 0; bd = true; }
                        else if (平台[0].Panel[1].Vacuum.Valve) { newAxisYNum = 0; newCamYNum = 0; newAB = 1; bd = true; }
                    }
                }
                else
                {
                    if (IsDoubleY)
                    {
                        if (平台[0].Panel[0].Vacuum.Valve) { newAxisYNum = 0; newCamYNum = 0; newAB = 0; bd = true; }
                        else if (平台[1].Panel[0].Vacuum.Valve) { newAxisYNum = 1; newCamYNum = 1; newAB = 0; bd = true; }
                    }
                    else
                    {
                        if (平台[0].Panel[0].Vacuum.Valve) { newAxisYNum = 0; newCamYNum = 0; newAB = 0; bd = true; }
                    }
                }

                if (bd)
                {
                    AxisY_Num = newAxisYNum;
                    // With double Y and no camera X axis, AxisCamY_Num keeps its previous value.
                    if (AxisCamX != null || !IsDoubleY)
                        AxisCamY_Num = newCamYNum;
                    PanleAB = newAB;
                    // Without a camera, the panel goes straight to 点胶. With a camera, a panel
                    // already in 校准 state starts 点胶运行 directly; any other panel is set to 点胶 and
                    // 相机运行 starts instead.
                    if (AxisCamX == null)
                    {
                        平台[AxisY_Num].Panel[PanleAB].PanelState = PLC.Data.Main.BaseStructure.UnitObject_Base.PanelState.点胶;
                        点胶运行 = true;
                    }
                    else
                    {
                        if (平台[AxisY_Num].Panel[PanleAB].PanelState == PLC.Data.Main.BaseStructure.UnitObject_Base.PanelState.校准)
                        {
                            点胶运行 = true;
                        }
                        else
                        {
                            平台[AxisY_Num].Panel[PanleAB].PanelState = PLC.Data.Main.BaseStructure.UnitObject_Base.PanelState.点胶;
                            相机运行 = true;
                        }
                    }
                }
            }

            // 擦胶启动
            if (PLC.Data.PLC.DF(擦胶X.Value) && ManualIdle() && !PLC.Data.PLC.DotBusy)
            {
                // Wiping needs neither platform enable, only ManualIdle and DotBusy being false.
                擦胶运行 = true;
                擦胶暂停 = true;
            }

            // 校准启动
            if (PLC.Data.PLC.DF(校准X[0].Value) && ManualIdle() && enables[0] && !PLC.Data.PLC.DotBusy)
                校准运行[0] = true;

            // 校准运行[1] is passed to JZ or JZ1 only in the double-Y branch below, so its start is
            // offered only with double Y.
            if (IsDoubleY)
            {
                if (PLC.Data.PLC.DF(校准X[1].Value) && ManualIdle() && enables[1] && !PLC.Data.PLC.DotBusy)
                    校准运行[1] = true;
            }

            // 擦胶过程
            switch (ValveType)
            {
                // Each valve type has its own wiping sequence; Spray has none, so its wipe request
                // ends at once.
                case PLC.YKM.YK_Controler.ValveType.Jet1: Jet1_CJ(AxisX, AxisZ, PLC.Data.PLC.Wait[ProgramNum, UnitNum], PLC.YKM.YK_Controler.Card.EmgTime.Out && PLC.Data.PLC.回零完成[ProgramNum], ref 擦胶运行); break;
                case PLC.YKM.YK_Controler.ValveType.Jet2: Jet2_CJ(AxisX, AxisZ, PLC.Data.PLC.Wait[ProgramNum, UnitNum], PLC.YKM.YK_Controler.Card.EmgTime.Out && PLC.Data.PLC.回零完成[ProgramNum], ref 擦胶运行); break;
                // Needle and LongNeedle share one sequence. A valve type not listed here leaves
                // 擦胶运行 unchanged.
                case PLC.YKM.YK_Controler.ValveType.Needle:
                case PLC.YKM.YK_Controler.ValveType.LongNeedle: Needle_CJ(AxisX, AxisZ, PLC.Data.PLC.Wait[ProgramNum, UnitNum], PLC.YKM.YK_Controler.Card.EmgTime.Out && PLC.Data.PLC.回零完成[ProgramNum], ref 擦胶运行); break;
                case PLC.YKM.YK_Controler.ValveType.Spray: 擦胶运行 = false; break;
            }

            // 点胶/校准主流程
            if (AxisYx.Count == 0 && !IsDoubleY)
            {
                // Each sequence call receives EmgTime.Out && 回零完成 as its permission; JZ and JZ1
                // also require manual mode. If AxisYx.Count and IsDoubleY match neither branch, no
                // sequence is called.
                DJ(AxisX, AxisY, AxisZ, PLC.YKM.YK_Controler.Card.EmgTime.Out && PLC.Data.PLC.回零完成[ProgramNum], ref 点胶运行);
                if (AxisCamX == null)
                    JZ(0, AxisX, AxisY, AxisZ, PLC.YKM.YK_Controler.Card.EmgTime.Out && PLC.Data.PLC.回零完成[ProgramNum] && PLC.Data.PLC.Manual[ProgramNum], ref 校准运行[0]);
                else
                {
                    PZ(AxisCamX, AxisY, PLC.YKM.YK_Controler.Card.EmgTime.Out && PLC.Data.PLC.回零完成[ProgramNum], ref 相机运行);
                    JZ1(0, AxisCamX, AxisX, AxisY, AxisZ, PLC.YKM.YK_Controler.Card.EmgTime.Out && PLC.Data.PLC.回零完成[ProgramNum] && PLC.Data.PLC.Manual[ProgramNum], ref 校准运行[0]);
                }
            }
            else if (AxisYx.Count == 2 && IsDoubleY)
            {
                // DJ and PZ use the currently selected Y axis, while JZ and JZ1 always get both
                // axes with their own run flags.
                DJ(AxisX, AxisYx[AxisY_Num], AxisZ, PLC.YKM.YK_Controler.Card.EmgTime.Out && PLC.Data.PLC.回零完成[ProgramNum], ref 点胶运行);
                if (AxisCamX == null)
                {
                    JZ(0, AxisX, AxisYx[0], AxisZ, PLC.YKM.YK_Controler.Card.EmgTime.Out && PLC.Data.PLC.回零完成[ProgramNum] && PLC.Data.PLC.Manual[ProgramNum], ref 校准运行[0]);
                    JZ(1, AxisX, AxisYx[1], AxisZ, PLC.YKM.YK_Controler.Card.EmgTime.Out && PLC.Data.PLC.回零完成[ProgramNum] && PLC.Data.PLC.Manual[ProgramNum], ref 校准运行[1]);
                }
                else
                {
                    PZ(AxisCamX, AxisYx[AxisCamY_Num], PLC.YKM.YK_Controler.Card.EmgTime.Out && PLC.Data.PLC.回零完成[ProgramNum], ref 相机运行);
                    JZ1(0, AxisCamX, AxisX, AxisYx[0], AxisZ, PLC.YKM.YK_Controler.Card.EmgTime.Out && PLC.Data.PLC.回零完成[ProgramNum] && PLC.Data.PLC.Manual[ProgramNum], ref 校准运行[0]);
                    JZ1(1, AxisCamX, AxisX, AxisYx[1], AxisZ, PLC.YKM.YK_Controler.Card.EmgTime.Out && PLC.Data.PLC.回零完成[ProgramNum] && PLC.Data.PLC.Manual[ProgramNum], ref 校准运行[1]);
                }
            }
        }

        // 上料单元不在平台区域内且门已关闭
        private bool LoadAreaClear(int offset)
        {
            // A loader counts as clear when it is absent, its Cylinder[0] is Off, or DotFlag is
            // false for point 上料AxisNum + offset with PlatformWidth. Offset 0 or 1 picks the
            // platform, so the loader point checked for platform 1 is one above that for platform
            // 0. The door must also be closed.
            return (上料[0] == null || 上料[0].Cylinder[0].Off || !上料Axis[0].DotFlag(上料AxisNum[0] + offset, PlatformWidth))
                && (上料[1] == null || 上料[1].Cylinder[0].Off || !上料Axis[1].DotFlag(上料AxisNum[1] + offset, PlatformWidth))
                && PLC.Data.PLC.DoorClose[ProgramNum];
        }

        // 手动状态下各流程均空闲
        private bool ManualIdle()
        {
            // Manual mode, a closed door and completed homing are required, and every run flag
            // must be clear. A flow started by Man therefore blocks all manual moves for as long
            // as its flag stays set.
            return PLC.Data.PLC.Manual[ProgramNum] && PLC.Data.PLC.DoorClose[ProgramNum] && PLC.Data.PLC.回零完成[ProgramNum]
                && !点胶运行 && !相机运行 && !擦胶运行 && !校准运行[0] && !校准运行[1];
        }

        // 点位移动并返回到位状态；有相机 X 轴时由相机 X 轴移动，Z 轴不参与到位判断（camCheckZ 除外）
        private bool MovePoint(int yNum, ushort point, bool enable, bool start, bool camCheckZ = false)
        {
            // With a camera X axis, the move uses AxisCamX instead of AxisX. Z then counts toward
            // the result only when camCheckZ is true.
            var axisY = yNum == SingleY ? AxisY : AxisYx[yNum];
            if (AxisCamX == null)
            {
                PLC.YKM.YK_Controler.Dot_Run(AxisX, axisY, AxisZ, 0, true, point, ManualIdle() && enable, start);
                return AxisX.DotFlag(point) && axisY.DotFlag(point) && AxisZ.DotFlag(point);
            }

            PLC.YKM.YK_Controler.Dot_Run(AxisCamX, axisY, AxisZ, 0, false, point, ManualIdle() && enable, start);
            return AxisCamX.DotFlag(point) && axisY.DotFlag(point) && (!camCheckZ || AxisZ.DotFlag(point));
        }

        // 取料/放料位置
        private unsafe void InitPosition(int yNum, int index, bool enable)
        {
            var axisY = yNum == SingleY ? AxisY : AxisYx[yNum];
            // Take and place moves on Y are allowed only while the Z position is no greater than
            // Z's point 0 position, the same point Man drives for Z轴等待.
            PLC.YKM.YK_Controler.Dot_PRun(axisY, 11, ManualIdle() && enable && AxisZ.Position <= AxisZ.DotPosition[0], 取料位置X[index].Value, false);
            取料位置Y[index].Value = axisY.DotFlag(11);
            PLC.YKM.YK_Controler.Dot_PRun(axisY, 12, ManualIdle() && enable && AxisZ.Position <= AxisZ.DotPosition[0], 放料位置X[index].Value, false);
            放料位置Y[index].Value = axisY.DotFlag(12);
        }

        // 固化位置：平台无独立轴时由 Y 轴移动，否则在平台轴的两个点位间切换
        private unsafe void InitSim(int yNum, int index, bool enable)
        {
            // Without a platform axis, the cure position is point 10 on the Y axis, under the same
            // Z condition. With a platform axis, each DF on 固化位置X flips the target: at point 0 N
            // becomes 1, otherwise 0. 固化位置Y only reports point 1, so an axis sent back to 0 shows
            // false.
            if (平台[index].Axiss == null)
            {
                var axisY = yNum == SingleY ? AxisY : AxisYx[yNum];
                PLC.YKM.YK_Controler.Dot_PRun(axisY, 10, ManualIdle() && enable && AxisZ.Position <= AxisZ.DotPosition[0], 固化位置X[index].Value, false);
                固化位置Y[index].Value = axisY.DotFlag(10);
            }
            else
            {
                var uvAxis = PLC.YKM.YK_Controler.Card.Axis[平台[index].Axiss[0]];
                if (PLC.Data.PLC.DF(固化位置X[index].Value))
                {
                    if (uvAxis.DotFlag(0))
                        N[index] = 1;
                    else
                        N[index] = 0;
                }
                // This move needs ManualIdle and a clear load area; it does not check the Z height.
                PLC.YKM.YK_Controler.Dot_PRun(uvAxis, N[index], ManualIdle() && enable, 固化位置X[index].Value, false);
                固化位置Y[index].Value = uvAxis.DotFlag(1);
            }
        }

        /// <summary>
        /// Changes the active Y number only in manual mode and only when it differs. AxisCamY_Num
        /// follows only when a camera X axis exists.
        /// </summary>
        private void SwitchYNum(bool guard, int num)
        {
            if (PLC.Data.PLC.DF(guard) && PLC.Data.PLC.Manual[ProgramNum] && AxisY_Num != num)
            {
                AxisY_Num = num;
                if (AxisCamX != null) AxisCamY_Num = num;
            }
        }

        // X 轴位于平台基准范围内
        private bool OverPlatform(int index)
        {
            // The window is centred on L基准X[index] and is PlatformWidth wide, with both ends
            // included. For example, a centre of 200 and a width of 100 give 150 to 250. Dividing
            // by 2d keeps the half width fractional.
            return AxisX.Position >= L基准X[index].Value - PlatformWidth / 2d
                && AxisX.Position <= L基准X[index].Value + PlatformWidth / 2d;
        }

        private bool UpdateDXY(ushort point, bool start)
        {
            // This Dot_Run call takes only X and Z, so both points are reached without any Y axis,
            // and only the X and Z flags form the result.
            PLC.YKM.YK_Controler.Dot_Run(AxisX, AxisZ, 0, true, point, ManualIdle(), start);
            return AxisX.DotFlag(point) && AxisZ.DotFlag(point);
        }
    }
}
