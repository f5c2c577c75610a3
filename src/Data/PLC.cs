using System;
using System.Collections.Generic;
using System.Diagnostics;
using PLC.Data.Main;
using PLC.Data.Main.BaseStructure;
using PLC.Data.Mem;

namespace PLC.Data
{
    /// <summary>
    /// The soft PLC: word memory, timers, edges, mode flags and alarms. Each scan the caller calls
    /// <see cref="Scan"/> once, then Work() of every station.
    /// </summary>
    public static class PLC
    {
        public delegate void WorkEventHandler();
        public enum DT_Type { FLOAT, INT, U_INT }
        public enum Tim_Type { MS常开, OutDelay }
        public enum Dir { 加, UpDown }

        private static Mem_Base16[] Area(int words)
        {
            var area = new Mem_Base16[words];
            for (int i = 0; i < words; i++) area[i] = new Mem_Base16();
            return area;
        }

        public static readonly Mem_Base16[] WXBase = Area(65536);
        public static readonly Mem_Base16[] WYBase = Area(65536);
        public static readonly Mem_Base16[] WHRBase = Area(65536);
        public static readonly Mem_Base16[] DTBase = Area(65536);
        /// <summary>Step words of the sequences.</summary>
        public static readonly Mem_Base16[] WS = Area(65536);
        /// <summary>Link words shared with other units.</summary>
        public static readonly Mem_Base16[] LW = Area(65536);

        /// <summary>The bit view of WY, addressed word.bit as BoolClass is.</summary>
        public static readonly BitView Y = new BitView(WYBase);

        public class BitView
        {
            private readonly Mem_Base16[] area;
            public BitView(Mem_Base16[] area) { this.area = area; }
            public bool this[double address]
            {
                get { return new BoolClass(area, address).Value; }
                set { new BoolClass(area, address).Value = value; }
            }
        }

        /// <summary>Dry run: HR 9999.00.</summary>
        public static readonly BoolClass 空跑模式 = new BoolClass(WHRBase, 9999.0);

        public const int Programs = 16;
        public static readonly bool[] Manual = new bool[Programs];
        public static readonly bool[] AutoRun = new bool[Programs];
        public static readonly bool[] AutoStart = new bool[Programs];
        public static readonly bool[] AutoStop = new bool[Programs];
        public static readonly bool[] DoorClose = new bool[Programs];
        public static readonly bool[] 回零完成 = new bool[Programs];
        public static readonly bool[] 报警复位按钮 = new bool[Programs];
        public static readonly bool[,] Wait = new bool[Programs, Programs];
        public static bool DotBusy;
        public static bool PLCRun;

        public static readonly AlmControler Alm = new AlmControler();

        #region 定时器
        /// <summary>While true, T[n] is the internal bank, counted from InternalTimAddr.</summary>
        public static bool Tim_Internal;
        public static int InternalTimAddr;
        public static readonly TimerBank T = new TimerBank();

        public class TimerBank
        {
            private readonly TimerClass[] user = new TimerClass[4096];
            private readonly TimerClass[] inside = new TimerClass[4096];
            public TimerClass this[int n]
            {
                get
                {
                    var bank = Tim_Internal ? inside : user;
                    return bank[n] ??= new TimerClass();
                }
            }
        }

        /// <summary>On-delay timer in milliseconds.</summary>
        public class TimerClass
        {
            private long elapsed, last;
            public bool Out;
            /// <summary>While true the elapsed time is held.</summary>
            public bool Pause;

            public void Tim(bool input, uint preset, Tim_Type type, Dir dir) => Tim(input, preset);

            public void Tim(bool input, uint preset)
            {
                long now = Stopwatch.GetTimestamp();
                if (!input) elapsed = 0;
                else if (!Pause && last != 0) elapsed += now - last;
                last = now;
                Out = input && elapsed * 1000 >= preset * Stopwatch.Frequency;
            }
        }
        #endregion

        #region 边沿
        private static readonly List<bool> edges = new List<bool>();
        private static int edgeIndex;

        private static bool Last(bool x)
        {
            if (edgeIndex == edges.Count) edges.Add(false);
            bool last = edges[edgeIndex];
            edges[edgeIndex++] = x;
            return last;
        }

        /// <summary>Rising edge of x at this call site.</summary>
        public static bool DF(bool x) => !Last(x) && x;
        /// <summary>Falling edge of x at this call site.</summary>
        public static bool DN(bool x) => Last(x) && !x;
        /// <summary>Either edge of x at this call site.</summary>
        public static bool DFN(bool x) => x != Last(x);
        #endregion

        /// <summary>Starts a scan: timer and edge sites count from the start again, and the card is refreshed.</summary>
        public static void Scan()
        {
            InternalTimAddr = 0;
            edgeIndex = 0;
            YKM.YK_Controler.Refresh();
        }

        /// <summary>A manual toggle: when trigger and enable, state flips.</summary>
        public static void Control(bool trigger, bool enable, ref bool state)
        {
            if (trigger && enable) state = !state;
        }

        /// <summary>
        /// A card call that did not answer OK becomes an exception naming the call and the code;
        /// Source, when given, is named too.
        /// </summary>
        public static void ErrProcess(string name, YKCat2.RetCode code, bool Show = true, object Source = null)
        {
            if (code != YKCat2.RetCode.OK)
                throw new InvalidOperationException($"{name} failed: {code}{(Source == null ? "" : " (" + Source + ")")}");
        }
    }

    public class StopWatch : Stopwatch { }

    /// <summary>The loaded panel program.</summary>
    public static unsafe class Panle
    {
        public static double DownThickness;
        /// <summary>The four mark positions, in unmanaged memory.</summary>
        public static readonly XYZPosition* Mark = (XYZPosition*)System.Runtime.InteropServices.NativeMemory.AllocZeroed(4, (nuint)sizeof(XYZPosition));
    }
}
