/*
 * Drives one three-axis linear interpolation group on the motion controller for dispensing. Linear
 * moves, delays and position-triggered digital outputs are queued into the group's buffer, and
 * Execute starts them. Each controller call's return code goes to ErrProcess. Group status sits in
 * the shared slot YK_Controler.DisBase.Bit_Base[GroupIndex]. GetState refreshes that slot, and
 * Busy, GetFreeBuffer and GetCurMark only read it, so call GetState first to get current values.
 */
using System;
using PLC.Data;
using PLC.Data.Main;
using PLC.YKM;
using YKCat2;

namespace PLC.DispensingEx
{
    public class DispensingXYZ
    {
        public readonly uint GroupIndex;
        public YK_Axis AxisX, AxisY, AxisZ;
        /// <summary>
        /// Corner blending radius applied to x, y and z when a Conti_Line segment blends into the
        /// next one.
        /// </summary>
        public double CornerDistance = 0.2;

        public DispensingXYZ(uint GroupIndex, YK_Axis AxisX, YK_Axis AxisY, YK_Axis AxisZ, double CornerDistance = 0.2)
        {
            this.GroupIndex = GroupIndex;
            this.CornerDistance = CornerDistance;

            this.AxisX = AxisX;
            this.AxisY = AxisY;
            this.AxisZ = AxisZ;
        }

        /// <summary> 对应软件里的线性插补组，一个驱动器只能是一个线性插补组 </summary>
        public Group ToGroup()
        {
            // Group membership is the three axis numbers in X, Y, Z order, matching the axis_list
            // order used by Conti_Line.
            return new Group(GroupIndex, new uint[] { AxisX.Num, AxisY.Num, AxisZ.Num });
        }


        public YKM_GroupStatus GroupStatus
        {
            // Reads the cached status only and does not query the controller, so the value is as
            // fresh as the last GetState call.
            get { return YK_Controler.DisBase.Bit_Base[(int)GroupIndex].GroupStatus; }
        }


        /// <summary> 点胶线性插补组是否在动作中 </summary>
        public bool Busy
        {
            // True whenever the cached Done flag is zero. Assigning true does nothing; assigning
            // false stops the group through Stop.
            get { return Convert.ToBoolean(GroupStatus.Done) ? false : true; }
            set
            {
                //set只可置false，取消动作使用
                if (!value)
                    Stop();
            }
        }

        /// <summary> 直线、空间圆弧插补需设置好各轴的加速度，此函数采用了X轴的加速度 
        /// 多点走胶采用：EndVel>0情况，最后一段驱动器缓存里没有数据，又给的下个EndVel>0，驱动器会误认为还有数据要跑，卡顿问题，故采用下个EndVel为0 .，即连续跑一个工件的多点，然后一定给最后一点connect =true，下个工件开始跑，最后一段速度一定为0</summary>
        /// <param name="EndDot">终点</param>
        /// <param name="Vel">速度, 单位：mm/s</param>
        /// <param name="EndVel"> </param>
        /// <param name="mark">轨迹标记值，可用于完成时确认该指令的执行</param>
        public void Conti_Line(BaseStructure.XYZPosition EndDot, double Vel,
            double EndVel, uint mark)
        {
            YKM_MoveLinearAbsoluteConfigEx config = new YKM_MoveLinearAbsoluteConfigEx();
            config.mark = mark;
            RetCode ret;
            #region 判断前提条件是否满足

            if (!PLC.Data.PLC.PLCRun || !AxisX.PowerOn || (!AxisY.PowerOn)
                  || !AxisZ.PowerOn)
                throw new ArgumentException("执行Conti_Line时驱动器未使能号.....  ");
            if (!AxisX.IsHomed || (!AxisY.IsHomed) || !AxisZ.IsHomed)
                throw new ArgumentException("执行Conti_Line时无轴归零完成信号.....  ");

            if (Vel <= 0.0)
            {
                throw new ArgumentException("执行Conti_Line时速度必须>0.....  ");
            }
            #endregion

            // axis_list holds each axis's position within the group's axis list, not its axis
            // number. The arrays are sized 32, but only the first axis_num entries (three) are
            // filled.
            config.axis_list = new uint[32];
            config.axis_list[0] = (uint)YK_Controler.Groups[(int)GroupIndex].Axiss.IndexOf(AxisX.Num);
            config.axis_list[1] = (uint)YK_Controler.Groups[(int)GroupIndex].Axiss.IndexOf(AxisY.Num);
            config.axis_list[2] = (uint)YK_Controler.Groups[(int)GroupIndex].Axiss.IndexOf(AxisZ.Num);

            config.axis_num = (uint)3;
            // Acceleration and deceleration both come from the X axis, and jerk is thirty times
            // that, so Acc 1000 gives jerk 30000.
            config.acceleration = AxisX.Acc;
            config.deceleration = AxisX.Acc;
            config.jerk = AxisX.Acc * 30;
            // Only the sign of EndVel is used; its value is never sent. A positive EndVel blends
            // into the next queued segment with CornerDistance; zero or less queues a buffered
            // move that stops at the end point.
            if (EndVel > 0.0)
            {
                config.bufferMode = YKM_BufferMode.BlendingLow;
                config.transMode = YKM_TransitionMode.distRadius;
                config.transPara.x = CornerDistance;
                config.transPara.y = CornerDistance;
                config.transPara.z = CornerDistance;
            }
            else
            {
                config.bufferMode = YKM_BufferMode.Buffered;
                config.transMode = YKM_TransitionMode.distNone;
            }
            config.velocity = Vel;
            config.position = new double[32];
            // Positions follow the axis_list order, so entry 0 is X, 1 is Y and 2 is Z.
            config.position[0] = EndDot.X;
            config.position[1] = EndDot.Y;
            config.position[2] = EndDot.Z;

            // Only queues the segment; motion begins after Execute.
            ret = ProCon.YKM_MoveLinearAbsoluteEx(GroupIndex, config);
            PLC.Data.PLC.ErrProcess("YKM_MoveLinearAbsoluteEx", ret);
        }

        /// <summary>
        /// 缓存延时
        /// </summary>
        /// <param name="delayTime"></param>
        /// <param name="mark"></param>
        public void BufDelay(double delayTime, uint mark)
        {
            // A zero delay queues nothing, so its mark never appears as the current mark.
            if (delayTime == 0)
                return;
            // delayTime is in milliseconds: 2.5 becomes 2500 microseconds, and the uint cast drops
            // any fraction of a microsecond.
            var config = new YKM_CrdDelayConfig { delay_us = (uint)(delayTime * 1000), mark = mark };
            PLC.Data.PLC.ErrProcess("YKM_GroupDelay", ProCon.YKM_GroupDelay(GroupIndex, config));
        }

        ///   <param name="TimeDistRate">(0,1] 仅在四种TimeDisOn相关模式时，周期百分比</param>
        ///   <param name="Span">持续周期，0为无效，在DoneAlternate时才有效</param>
        ///   <param name="Count">每一段持续距离 或 动作周期：记数次数</param>
        ///  <param name="mark">输出控制标记值，在指定位置输出 。标记0为无效</param>
        public void Output_Out(YK_Y Out, bool Value, double TimeDistRate,
            CmpareMode Mode, uint Span = 0, uint Count = 0, double TimeDistOn = 0, double TimeDistOff = 0,
            uint mark = 0)
        {
            YKM_CrdDoConfig config = new YKM_CrdDoConfig();
            // The output bit is addressed by its channel byte and bit number from the output's
            // actual address.
            config.byte_index = (uint)Out.ActualAddr.CH;
            config.bit_offset = (uint)Out.ActualAddr.No;
            config.value = Convert.ToUInt32(Value);
            config.span = Span;
            config.mark = mark;

            config.cmp_src = YKM_AxisCmpType.AXIS;//比较源固定为轴为距离
            config.time_dist_rate = TimeDistRate;//仅在四种TimeDisOn相关模式时有效
            config.alter_unit = 0;//这四种有效

            // Only CompletedDistAlternate is mapped by hand, to NumAlternate, with its count and
            // on/off lengths. Every other mode is cast numerically, so those CmpareMode values
            // must match YKM_CrdCmpareMode, and count and on/off are zeroed.
            switch (Mode)
            {
                case CmpareMode.CompletedDistAlternate:
                    config.cmp_mode = YKM_CrdCmpareMode.CMP_NumAlternate;
                    config.out_mode = YKM_CrdDoMode.CrdDo_Out;//这三种有效
                    config.number = Count;
                    config.time_dist_on = TimeDistOn;
                    config.time_dist_off = TimeDistOff;
                    break;
                default:
                    config.cmp_mode = (YKM_CrdCmpareMode)Mode;
                    config.out_mode = YKM_CrdDoMode.CrdDo_Out;
                    config.number = 0;
                    config.time_dist_on = 0;
                    config.time_dist_off = 0;
                    break;
            }

            Curve_Set_Cur_Trig_Output(config);
        }

        /// <summary> 执行组操作，启动插补组 </summary>
        public void Execute()
        {
            RetCode ret;
            // Starts running whatever segments, delays and outputs are queued in the group buffer.
            ret = ProCon.YKM_StartGroup(GroupIndex);
            PLC.Data.PLC.ErrProcess("YKM_StartGroup", ret);
        }

        /// <summary> 子程序参数，再启动一次Dis时调用一次 </summary>
        public void Path_Param()
        {
            // Re-initialises the group's setup in YK_Controler before a new dispensing run is
            // queued.
            PLC.YKM.YK_Controler.Groups[(int)GroupIndex].InitGroup();
        }

        /// <summary> 返回组合插补动作是否已完成 </summary>
        public bool CheckBufferOK()
        {
            // Refreshes the status first, so the result reflects the controller now rather than
            // the cache.
            GetState();
            return Convert.ToBoolean(GroupStatus.Done);
        }

        private bool AxisFree()
        {
            //可以被访问的轴则可以设置，各轴的设置
            return (!AxisX.Busy && !AxisY.Busy && !AxisZ.Busy);
        }

        /// <summary> 插补组的信息：当前剩余允许程序点的空间、当前执行程序点的标记 </summary>
        public void GetState()
        {
            // Writes straight into the shared status slot by ref; GroupStatus and every reader
            // built on it see the result.
            RetCode ret = ProCon.YKM_GetGroupStatus(GroupIndex, ref YK_Controler.DisBase.Bit_Base[(int)GroupIndex].GroupStatus);
            PLC.Data.PLC.ErrProcess("YKM_GetGroupStatus", ret);
        }

        public uint GetFreeBuffer()
        {
            // Free buffer space as of the last GetState.
            return GroupStatus.BufferIdel;
        }

        public uint GetCurMark()
        {
            // Mark of the instruction currently executing, which can be compared with the marks
            // passed to Conti_Line, BufDelay or Output_Out.
            return GroupStatus.movMark;
        }

        #region 基础线性插补指令
        /// <summary>输出口可设置为：（距离位置)当前已跑距离大于设置距离时，开启设置时间；
        /// 在插补指定位置段停止信号输出（末端）</summary>
        /// <param name="config"></param>
        private void Curve_Set_Cur_Trig_Output(YKM_CrdDoConfig config)
        {
            RetCode ret;
            ret = ProCon.YKM_GroupDigitalOutput(GroupIndex, config);
            PLC.Data.PLC.ErrProcess("YKM_GroupDigitalOutput", ret);
        }

        /// <summary> 1指定点完成时返回完成，2不指定点时提前完成 </summary>
        private void Stop()
        {
            // Refreshes before testing Busy, so no stop command is sent to a group whose Done flag
            // is already set.
            GetState();
            if (!Busy) return;
            RetCode ret;
            ret = ProCon.YKM_StopGroup(GroupIndex);
            PLC.Data.PLC.ErrProcess("YKM_StopGroup", ret);
        }

        public void Pause()
        {
            // Same refresh-then-check pattern: the pause is sent only while Done is zero.
            GetState();
            if (!Busy) return;
            RetCode ret;
            ret = ProCon.YKM_PauseGroup(GroupIndex);
            PLC.Data.PLC.ErrProcess("YKM_PauseGroup", ret);
        }

        public void Resume()
        {
            // The resume is sent only if the refreshed status still has Done at zero.
            GetState();
            if (!Busy) return;
            RetCode ret;
            ret = ProCon.YKM_ResumeGroup(GroupIndex);
            PLC.Data.PLC.ErrProcess("YKM_ResumeGroup", ret);
        }
        #endregion
    }
}
