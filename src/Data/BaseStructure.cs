using System;
using PLC.Data.Mem;

namespace PLC.Data.Main.BaseStructure
{
    /// <summary>
    /// One bit of a word area, addressed word.bit with the bit in hundredths; bits past 15 run on
    /// into the next words, so 10.35 is word 12, bit 3.
    /// </summary>
    public class BoolClass
    {
        private readonly Mem_Base16[] area;
        private readonly int word, bit;

        public BoolClass(Mem_Base16[] area, double address)
        {
            this.area = area;
            int w = (int)Math.Floor(address);
            int b = (int)Math.Round((address - w) * 100);
            word = w + b / 16;
            bit = b % 16;
        }

        public bool Value
        {
            get { return area[word][bit]; }
            set { area[word][bit] = value; }
        }
    }

    /// <summary>
    /// A number in DT words: FLOAT is an IEEE single over two words; INT a signed 32-bit value
    /// over two words; U_INT one unsigned word. The integer types hold Value times 10^decimals.
    /// </summary>
    public class DoubleClass
    {
        private readonly Mem_Base16[] area;
        private readonly PLC.DT_Type type;
        private readonly int word;
        private readonly double scale;

        public DoubleClass(Mem_Base16[] area, PLC.DT_Type type, ushort word, int decimals)
        {
            this.area = area;
            this.type = type;
            this.word = word;
            scale = Math.Pow(10, decimals);
        }

        private uint Raw32
        {
            get { return area[word].U | (uint)area[word + 1].U << 16; }
            set { area[word].U = (ushort)value; area[word + 1].U = (ushort)(value >> 16); }
        }

        public double Value
        {
            get
            {
                switch (type)
                {
                    case PLC.DT_Type.FLOAT: return BitConverter.UInt32BitsToSingle(Raw32);
                    case PLC.DT_Type.INT: return (int)Raw32 / scale;
                    default: return area[word].U / scale;
                }
            }
            set
            {
                switch (type)
                {
                    case PLC.DT_Type.FLOAT: Raw32 = BitConverter.SingleToUInt32Bits((float)value); break;
                    case PLC.DT_Type.INT: Raw32 = (uint)(int)Math.Round(value * scale); break;
                    default: area[word].U = (ushort)Math.Round(value * scale); break;
                }
            }
        }
    }

    public struct XYZPosition
    {
        public double X, Y, Z;
    }

    public struct XYZCPosition
    {
        public double X, Y, Z, C;
    }

    /// <summary>The camera position handed to the dispensing-path engine with a Run() request.</summary>
    public struct CCDPosition
    {
        /// <summary>Set by the path engine once its vision calculation is done.</summary>
        public bool IsCalculateComplete;

        public void Init()
        {
            this = default;
        }
    }

    public class UnitObject_Base
    {
        public enum PanelState
        {
            None,
            上料,
            OK,
            等待点胶,
            等待固化,
            错位,
            出料,
            点胶 = OK,
            校准 = 等待点胶,
        }
    }
}
