/*
 * Tests the soft-PLC runtime that station jobs use: edge detection keyed by call order within a
 * scan, an on-delay timer that can pause, bit and number mapping onto word banks, and a toggle
 * helper. Tests share static PLC state, so the constructor resets it before each one.
 */
using System.Threading;
using PLC.Data.Main.BaseStructure;
using Xunit;
using SoftPLC = PLC.Data.PLC;

namespace PLC.DispensingEx.Tests
{
    /// <summary>The soft-PLC rules the station jobs rest on.</summary>
    public class RuntimeTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so Rig.Reset runs before every one.
        /// </summary>
        public RuntimeTests() { Rig.Reset(); }

        [Fact]
        public void Edges_are_kept_per_call_site_in_scan_order()
        {
            // Each call to Site starts a scan and makes four edge calls; the fourth DF call tracks
            // b on its own because history is held per call position, not per method.
            bool[] Site(bool a, bool b)
            {
                SoftPLC.Scan();
                return new[] { SoftPLC.DF(a), SoftPLC.DN(a), SoftPLC.DFN(a), SoftPLC.DF(b) };
            }
            Site(false, false);
            // When a goes from false to true, DF and DFN fire and DN does not; when it falls, DN
            // and DFN fire instead.
            Assert.Equal(new[] { true, false, true, false }, Site(true, false));
            Assert.Equal(new[] { false, false, false, true }, Site(true, true));
            Assert.Equal(new[] { false, true, true, false }, Site(false, true));
            Assert.Equal(new[] { false, false, false, false }, Site(false, false));
            // A site whose input is false still keeps its place in the scan order.
            SoftPLC.Scan();
            // This call takes the first slot, so the DF below is a second slot with no history and
            // reports a rising edge.
            SoftPLC.DF(false);
            Assert.True(SoftPLC.DF(true));
            SoftPLC.Scan();
            // In the new scan, slot one saw false before and fires; slot two saw true and does
            // not.
            Assert.True(SoftPLC.DF(true));
            Assert.False(SoftPLC.DF(true));
        }

        [Fact]
        public void On_delay_timer_holds_while_paused_and_the_internal_bank_is_apart()
        {
            // Tim_Internal picks which timer bank T indexes, so index 4000 gives a different
            // object with the flag off.
            SoftPLC.Tim_Internal = true;
            var t = SoftPLC.T[4000];
            SoftPLC.Tim_Internal = false;
            Assert.NotSame(t, SoftPLC.T[4000]);

            t.Tim(true, 40);
            Assert.False(t.Out);
            t.Pause = true;
            // The 60 ms that pass here exceed the 40 ms preset, but Out stays false because time
            // is not counted while paused.
            Thread.Sleep(60);
            t.Tim(true, 40);
            Assert.False(t.Out);
            t.Pause = false;
            Thread.Sleep(60);
            t.Tim(true, 40, SoftPLC.Tim_Type.MS常开, SoftPLC.Dir.加);
            Assert.True(t.Out);
            // A false input drops Out at once.
            t.Tim(false, 40);
            Assert.False(t.Out);
        }

        [Fact]
        public void BoolClass_bits_past_15_run_into_the_next_words()
        {
            // Bit 35 of word 10 is two whole words on plus bit 3, so it lands in word 12 as 8.
            new BoolClass(SoftPLC.WXBase, 10.35).Value = true;
            Assert.Equal(1 << 3, SoftPLC.WXBase[12].U);
            new BoolClass(SoftPLC.WXBase, 10.15).Value = true;
            Assert.Equal(0x8000, SoftPLC.WXBase[10].U);
            Assert.False(SoftPLC.Y[0.01]);
            SoftPLC.Y[0.01] = true;
            Assert.Equal(2, SoftPLC.WYBase[0].U);
        }

        [Fact]
        public void DoubleClass_round_trips_each_type_with_decimals()
        {
            // A FLOAT spans two words; -12.5 as an IEEE single is 0xC1480000, with 0xC148 in the
            // upper word DT 101.
            var f = new DoubleClass(SoftPLC.DTBase, SoftPLC.DT_Type.FLOAT, 100, 3);
            f.Value = -12.5;
            Assert.Equal(-12.5, f.Value);
            Assert.Equal(0xC148, SoftPLC.DTBase[101].U);

            var i = new DoubleClass(SoftPLC.DTBase, SoftPLC.DT_Type.INT, 110, 3);
            // An INT with 3 decimals stores value × 1000, so -70000125 as 32 bits, low word first.
            i.Value = -70000.125;
            Assert.Equal(-70000.125, i.Value);
            Assert.Equal(unchecked((uint)-70000125), (uint)(SoftPLC.DTBase[110].U | SoftPLC.DTBase[111].U << 16));

            var u = new DoubleClass(SoftPLC.DTBase, SoftPLC.DT_Type.U_INT, 120, 1);
            u.Value = 6000.3;
            // A U_INT with 1 decimal stores 60003 in one word and leaves DT 121 at zero.
            Assert.Equal(60003, SoftPLC.DTBase[120].U);
            Assert.Equal(6000.3, u.Value, 6);
            Assert.Equal(0, SoftPLC.DTBase[121].U);
        }

        [Fact]
        public void Control_toggles_only_when_enabled()
        {
            bool state = false;
            // State flips only when both arguments are true.
            SoftPLC.Control(true, false, ref state);
            Assert.False(state);
            SoftPLC.Control(true, true, ref state);
            Assert.True(state);
            SoftPLC.Control(false, true, ref state);
            Assert.True(state);
            SoftPLC.Control(true, true, ref state);
            Assert.False(state);
        }
    }
}
