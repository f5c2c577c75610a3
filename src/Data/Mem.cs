using System.Runtime.InteropServices;
using PLC.Data.Main.BaseStructure;

namespace PLC.Data.Mem
{
    /// <summary>One 16-bit word of PLC memory.</summary>
    public class Mem_Base16
    {
        public ushort U;

        public bool this[int bit]
        {
            get { return (U >> bit & 1) != 0; }
            set { U = value ? (ushort)(U | 1 << bit) : (ushort)(U & ~(1 << bit)); }
        }
    }

    /// <summary>A valve with two confirmed states.</summary>
    public class Cylinder
    {
        /// <summary>The command.</summary>
        public bool Valve;
        public bool On, Off;
        private readonly PLC.TimerClass onTimer = new PLC.TimerClass(), offTimer = new PLC.TimerClass();

        /// <summary>
        /// In manual mode a button press flips Valve; EN false drops it. On and Off turn true once
        /// the sensor has confirmed the commanded state for its delay, in 0.1 s.
        /// </summary>
        public void Ex_S(bool manual, bool button, bool sensorOn, bool sensorOff, int onDelay, int offDelay, bool EN)
        {
            if (PLC.DF(button) && manual) Valve = !Valve;
            if (!EN) Valve = false;
            onTimer.Tim(Valve && sensorOn, (uint)onDelay * 100);
            offTimer.Tim(!Valve && sensorOff, (uint)offDelay * 100);
            On = onTimer.Out;
            Off = offTimer.Out;
        }
    }

    /// <summary>A loader or a platform.</summary>
    public unsafe class UnitObject : UnitObject_Base
    {
        public class PanelObject
        {
            public PanelState PanelState;
            /// <summary>Valve = suction, On = vacuum sensed.</summary>
            public readonly Cylinder Vacuum = new Cylinder();
            public readonly CCDPosition* CCDPos = (CCDPosition*)NativeMemory.AllocZeroed((nuint)sizeof(CCDPosition));
        }

        /// <summary>Card axis numbers, or null.</summary>
        public readonly uint[] Axiss;
        public readonly PanelObject[] Panel;
        public readonly Cylinder[] Cylinder;

        public UnitObject(int panels, int cylinders, params uint[] axes)
        {
            Axiss = axes.Length == 0 ? null : axes;
            Panel = new PanelObject[panels];
            for (int i = 0; i < panels; i++) Panel[i] = new PanelObject();
            Cylinder = new Cylinder[cylinders];
            for (int i = 0; i < cylinders; i++) Cylinder[i] = new Cylinder();
        }
    }
}
