// Stand-in for the motion card's SDK (YKCat2). The real card is a device this project does not
// have; this file simulates one in memory so that the controller layer (PLC.YKM) and the station
// code can run. It is written from its callers and holds only the calls they make.
// A single-axis move completes at the next axis status read; a started group runs one buffered
// segment (line, delay or output) per group status read, so pause, resume and stop can be seen.
using System;
using System.Collections.Generic;

namespace YKCat2
{
    public enum RetCode { OK = 0, ERR_AXIS = 1, ERR_GROUP = 2, ERR_PARAM = 3 }
    public enum YKM_BufferMode { Buffered, BlendingLow }
    public enum YKM_TransitionMode { distNone, distRadius }
    public enum YKM_AxisCmpType { AXIS }
    public enum YKM_CrdCmpareMode { CMP_Immediately = 0, CMP_NumAlternate = 6 }
    public enum YKM_CrdDoMode { CrdDo_Out }

    public struct YKM_TransPara { public double x, y, z; }

    public struct YKM_MoveLinearAbsoluteConfigEx
    {
        public uint mark, axis_num;
        public uint[] axis_list;
        public double[] position;
        public double velocity, acceleration, deceleration, jerk;
        public YKM_BufferMode bufferMode;
        public YKM_TransitionMode transMode;
        public YKM_TransPara transPara;
    }

    public struct YKM_CrdDelayConfig { public uint delay_us, mark; }

    public struct YKM_CrdDoConfig
    {
        public uint byte_index, bit_offset, value, span, mark, number, alter_unit;
        public YKM_AxisCmpType cmp_src;
        public YKM_CrdCmpareMode cmp_mode;
        public YKM_CrdDoMode out_mode;
        public double time_dist_rate, time_dist_on, time_dist_off;
    }

    public struct YKM_MoveAbsoluteConfig { public double position, velocity, acceleration, deceleration, jerk; }

    public struct YKM_AxisStatus { public double position; public uint busy, powerOn, homed; }

    public struct YKM_GroupStatus { public uint Done, BufferIdel, movMark, WarnID; }

    /// <summary>The simulated card's state; tests and the example set it up as the machine would be.</summary>
    public static class Simulator
    {
        public class Axis { public double Position, Target; public bool Busy, PowerOn = true, Homed = true; }

        internal class Group
        {
            public uint[] Axes;
            public readonly Queue<Action> Segments = new Queue<Action>();
            public bool Running, Paused;
            public uint Mark, WarnID;
        }

        public const uint BufferSize = 1024;
        public static Axis[] Axes = new Axis[0];
        public static bool[] Outputs = new bool[0];
        /// <summary>The emergency-stop input: true while the button is pressed.</summary>
        public static bool Emergency;
        internal static readonly Dictionary<uint, Group> Groups = new Dictionary<uint, Group>();

        /// <summary>A fresh card with axes 0..axes-1 powered and homed, and outputBytes bytes of outputs.</summary>
        public static void Reset(uint axes, uint outputBytes)
        {
            Axes = new Axis[axes];
            for (int i = 0; i < axes; i++) Axes[i] = new Axis();
            Outputs = new bool[outputBytes * 8];
            Emergency = false;
            Groups.Clear();
        }
    }

    public static class ProCon
    {
        private static bool Bad(uint axis) => axis >= Simulator.Axes.Length;

        public static RetCode YKM_MoveAbsolute(uint axis, YKM_MoveAbsoluteConfig config)
        {
            if (Bad(axis)) return RetCode.ERR_AXIS;
            var a = Simulator.Axes[axis];
            if (!a.PowerOn) return RetCode.ERR_AXIS;
            a.Target = config.position;
            a.Busy = true;
            return RetCode.OK;
        }

        public static RetCode YKM_GetAxisStatus(uint axis, ref YKM_AxisStatus status)
        {
            if (Bad(axis)) return RetCode.ERR_AXIS;
            var a = Simulator.Axes[axis];
            if (a.Busy) { a.Position = a.Target; a.Busy = false; }
            status.position = a.Position;
            status.busy = a.Busy ? 1u : 0u;
            status.powerOn = a.PowerOn ? 1u : 0u;
            status.homed = a.Homed ? 1u : 0u;
            return RetCode.OK;
        }

        public static RetCode YKM_SetDigitalOutput(uint byteIndex, uint bit, uint value)
        {
            if (byteIndex * 8 + bit >= Simulator.Outputs.Length || bit > 7) return RetCode.ERR_PARAM;
            Simulator.Outputs[byteIndex * 8 + bit] = value != 0;
            return RetCode.OK;
        }

        public static RetCode YKM_GetDigitalOutput(uint byteIndex, uint bit, ref uint value)
        {
            if (byteIndex * 8 + bit >= Simulator.Outputs.Length || bit > 7) return RetCode.ERR_PARAM;
            value = Simulator.Outputs[byteIndex * 8 + bit] ? 1u : 0u;
            return RetCode.OK;
        }

        public static RetCode YKM_GetEmergency(ref uint value)
        {
            value = Simulator.Emergency ? 1u : 0u;
            return RetCode.OK;
        }

        /// <summary>Sets a group up with its axes; its buffer starts empty.</summary>
        public static RetCode YKM_CreateGroup(uint group, uint[] axes)
        {
            foreach (var a in axes) if (Bad(a)) return RetCode.ERR_AXIS;
            Simulator.Groups[group] = new Simulator.Group { Axes = (uint[])axes.Clone() };
            return RetCode.OK;
        }

        private static RetCode Queue(uint group, Action segment, uint mark)
        {
            if (!Simulator.Groups.TryGetValue(group, out var g)) return RetCode.ERR_GROUP;
            if (g.Segments.Count >= Simulator.BufferSize) return RetCode.ERR_PARAM;
            g.Segments.Enqueue(() => { segment(); g.Mark = mark; });
            return RetCode.OK;
        }

        public static RetCode YKM_MoveLinearAbsoluteEx(uint group, YKM_MoveLinearAbsoluteConfigEx config)
        {
            if (!Simulator.Groups.TryGetValue(group, out var g)) return RetCode.ERR_GROUP;
            var axes = new uint[config.axis_num];
            var target = new double[config.axis_num];
            for (int i = 0; i < config.axis_num; i++)
            {
                if (config.axis_list[i] >= g.Axes.Length)
                {
                    g.WarnID = 1;
                    return RetCode.ERR_AXIS;
                }
                axes[i] = g.Axes[config.axis_list[i]];
                target[i] = config.position[i];
            }
            return Queue(group, () =>
            {
                for (int i = 0; i < axes.Length; i++) Simulator.Axes[axes[i]].Position = Simulator.Axes[axes[i]].Target = target[i];
            }, config.mark);
        }

        public static RetCode YKM_GroupDelay(uint group, YKM_CrdDelayConfig config)
        {
            return Queue(group, () => { }, config.mark);
        }

        public static RetCode YKM_GroupDigitalOutput(uint group, YKM_CrdDoConfig config)
        {
            if (config.byte_index * 8 + config.bit_offset >= Simulator.Outputs.Length) return RetCode.ERR_PARAM;
            return Queue(group, () => Simulator.Outputs[config.byte_index * 8 + config.bit_offset] = config.value != 0, config.mark);
        }

        public static RetCode YKM_StartGroup(uint group)
        {
            if (!Simulator.Groups.TryGetValue(group, out var g)) return RetCode.ERR_GROUP;
            g.Running = true;
            g.Paused = false;
            return RetCode.OK;
        }

        public static RetCode YKM_StopGroup(uint group)
        {
            if (!Simulator.Groups.TryGetValue(group, out var g)) return RetCode.ERR_GROUP;
            g.Segments.Clear();
            g.Running = false;
            return RetCode.OK;
        }

        public static RetCode YKM_PauseGroup(uint group)
        {
            if (!Simulator.Groups.TryGetValue(group, out var g)) return RetCode.ERR_GROUP;
            g.Paused = true;
            return RetCode.OK;
        }

        public static RetCode YKM_ResumeGroup(uint group)
        {
            if (!Simulator.Groups.TryGetValue(group, out var g)) return RetCode.ERR_GROUP;
            g.Paused = false;
            return RetCode.OK;
        }

        /// <summary>Reads the group's status; a running, unpaused group first executes one segment.</summary>
        public static RetCode YKM_GetGroupStatus(uint group, ref YKM_GroupStatus status)
        {
            if (!Simulator.Groups.TryGetValue(group, out var g)) return RetCode.ERR_GROUP;
            if (g.Running && !g.Paused && g.Segments.Count > 0) g.Segments.Dequeue()();
            if (g.Segments.Count == 0) g.Running = false;
            status.Done = g.Segments.Count == 0 ? 1u : 0u;
            status.BufferIdel = Simulator.BufferSize - (uint)g.Segments.Count;
            status.movMark = g.Mark;
            status.WarnID = g.WarnID;
            return RetCode.OK;
        }

        public static RetCode YKM_ClearGroupWarn(uint group)
        {
            if (!Simulator.Groups.TryGetValue(group, out var g)) return RetCode.ERR_GROUP;
            g.WarnID = 0;
            return RetCode.OK;
        }
    }
}
