using System;
using System.Collections.Generic;
using YKCat2;

namespace PLC.YKM
{
    /// <summary>One axis of the card. Its status is read once a scan by YK_Controler.Refresh.</summary>
    public class YK_Axis
    {
        private const double Tolerance = 0.001;
        private double target = double.NaN;

        public readonly uint Num;
        public readonly double[] DotPosition = new double[16];
        public readonly double[] DotMaxVel = new double[16];
        /// <summary>The axis's own speed, used where a point has no speed of its own.</summary>
        public double Vel = 100;
        public double Acc = 1000;
        public double Position { get; private set; }
        public bool Busy { get; private set; }
        public bool INP { get; private set; }
        public bool IsHomed { get; private set; }
        public bool PowerOn { get; private set; }

        public YK_Axis(uint num)
        {
            Num = num;
        }

        /// <summary>Not busy and at point n within the in-position tolerance.</summary>
        public bool DotFlag(int n) => !Busy && Math.Abs(Position - DotPosition[n]) <= Tolerance;

        /// <summary>Within range of point n.</summary>
        public bool DotFlag(int n, double range) => Math.Abs(Position - DotPosition[n]) <= range;

        internal void Update()
        {
            var status = new YKM_AxisStatus();
            Data.PLC.ErrProcess("YKM_GetAxisStatus", ProCon.YKM_GetAxisStatus(Num, ref status));
            Position = status.position;
            Busy = status.busy != 0;
            PowerOn = status.powerOn != 0;
            IsHomed = status.homed != 0;
            INP = !Busy && (double.IsNaN(target) || Math.Abs(Position - target) <= Tolerance);
        }

        internal void MoveTo(double position, double velocity)
        {
            if (Busy ? position == target : Math.Abs(Position - position) <= Tolerance) return;
            var config = new YKM_MoveAbsoluteConfig { position = position, velocity = velocity, acceleration = Acc, deceleration = Acc, jerk = Acc * 30 };
            Data.PLC.ErrProcess("YKM_MoveAbsolute", ProCon.YKM_MoveAbsolute(Num, config));
            target = position;
            Busy = true;
            INP = false;
        }
    }

    /// <summary>One digital output of the card.</summary>
    public class YK_Y
    {
        public struct WordBit { public double Addr; }
        public struct CardBit { public int CH, No; }

        /// <summary>Its WY word.bit.</summary>
        public WordBit Addr;
        /// <summary>Its card byte and bit.</summary>
        public CardBit ActualAddr;
        /// <summary>The card's output state, read each scan.</summary>
        public bool Out;
        /// <summary>The card drives this output itself; its Y image is not written.</summary>
        public bool Y_EX;

        public YK_Y(int number)
        {
            Addr.Addr = number / 16 + number % 16 / 100.0;
            ActualAddr.CH = number / 8;
            ActualAddr.No = number % 8;
        }
    }

    public class YK_X { }

    public enum CmpareMode { Immediately = 0, CompletedDistAlternate = 1 }

    /// <summary>An interpolation group of card axes.</summary>
    public class Group
    {
        public readonly uint Index;
        public readonly List<uint> Axiss;

        public Group(uint index, uint[] axes)
        {
            Index = index;
            Axiss = new List<uint>(axes);
        }

        /// <summary>Sets the group up on the card with an empty buffer, and registers it in YK_Controler.Groups.</summary>
        public void InitGroup()
        {
            Data.PLC.ErrProcess("YKM_CreateGroup", ProCon.YKM_CreateGroup(Index, Axiss.ToArray()));
            YK_Controler.Groups[Index] = this;
        }
    }
}
