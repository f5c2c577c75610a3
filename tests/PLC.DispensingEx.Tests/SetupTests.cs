/*
 * Tests station set-up for DispensingEx. It checks that group slots follow StartNum, and that Init
 * and InitPlatformA bind each signal object to fixed PLC bank addresses. It also covers ToGroup's
 * axis order for each TableMode, setters that reject values out of range, and how
 * InterlockArcClass maps its indexers onto LW words.
 */
using System;
using PLC.Data.Main.BaseStructure;
using PLC.YKM;
using Xunit;
using SoftPLC = PLC.Data.PLC;

namespace PLC.DispensingEx.Tests
{
    /// <summary>Station set-up, its property rules, and InterlockArcClass.</summary>
    public class SetupTests
    {
        /// <summary>
        /// The static station list and PLC banks are shared, so Rig.Reset runs before each test.
        /// </summary>
        public SetupTests() { Rig.Reset(); }

        [Fact]
        public void Stations_take_slots_in_order_and_bind_their_signals_to_the_documented_addresses()
        {
            // With StartNum 2, the two stations built and added in turn get group indexes 2 and 3.
            DispensingEx.StartNum = 2;
            var first = new DispensingEx();
            DispensingEx.Dis.Add(first);
            var second = new DispensingEx();
            DispensingEx.Dis.Add(second);
            Assert.Equal(new uint[] { 2, 3 }, new[] { first.GroupIndex, second.GroupIndex });

            // As the asserts below show, the leading numbers act as bases: 40 for the WX and WY
            // words, 50 for WHR, 2000 for DT and 60 for WS.
            second.Init(40, 50, 2000, 60, false, true, false, false, false, YK_Controler.ValveType.Jet1, false, 2, 300);
            second.InitPlatformA(30.0, 1, 0.02, new Data.Mem.UnitObject(2, 0));
            // Bit_Base is indexed by the station's group index, 3.
            Assert.Equal(40, YK_Controler.DisBase.Bit_Base[3].AddrWX);
            Assert.True(second.IsDoublePanle);
            Assert.Equal(YK_Controler.ValveType.Jet1, second.ValveType);

            // Bit 3 of WX 42 is read by 校准X[1], and bit 14 of WX 40 by 胶阀X.
            SoftPLC.WXBase[42][3] = true;
            Assert.True(second.校准X[1].Value);
            SoftPLC.WXBase[40][14] = true;
            Assert.True(second.胶阀X.Value);
            second.基准Y[1][1].Value = true;
            Assert.True(SoftPLC.WYBase[40][5]);
            // The valve lamp sits 200 words above card output 2 (WY 0.02); the vacuum output is output 1 itself.
            second.胶阀Y.Value = true;
            Assert.True(SoftPLC.WYBase[200][2]);
            second.平台真空Y_Out[0][0].Value = true;
            Assert.True(SoftPLC.Y[0.01]);
            // 单元启用HR[1] is bit 1 of WHR 50, giving the word value 2.
            second.单元启用HR[1].Value = true;
            Assert.Equal(2, SoftPLC.WHRBase[50].U);
            second.L间距.Value = 12.5;
            // L间距 is a FLOAT with 3 decimals at DT 2016, which is 16 above the DT base.
            Assert.Equal(12.5, new DoubleClass(SoftPLC.DTBase, SoftPLC.DT_Type.FLOAT, 2016, 3).Value);
            // Assert.Same shows the station holds the bank's own WS objects: 点胶流程 at WS 63, and
            // 平台自动流程[1] at WS 70.
            Assert.Same(SoftPLC.WS[63], second.点胶流程);
            Assert.Same(SoftPLC.WS[70], second.平台自动流程[1]);
        }

        [Fact]
        public void ToGroup_lists_the_axes_in_the_documented_order_for_each_mode()
        {
            var axis = YK_Controler.Card.Axis;
            var d = new DispensingEx { AxisX = axis[0], AxisY = axis[1], AxisZ = axis[2], AxisA = axis[3], AxisC = axis[4] };
            d.Mode = DispensingEx.TableMode.XY;
            Assert.Equal(new uint[] { 0, 1 }, d.ToGroup().Axiss);
            d.Mode = DispensingEx.TableMode.XYZAC;
            Assert.Equal(new uint[] { 0, 1, 2, 3, 4 }, d.ToGroup().Axiss);
            d.AxisCamX = axis[5];
            d.AxisYx.AddRange(new[] { axis[1], axis[4] });
            d.Mode = DispensingEx.TableMode.XYZ;
            // With a camera X axis and AxisYx holding axes 1 and 4, XYZ yields 0, 5, 1, 4, 2.
            Assert.Equal(new uint[] { 0, 5, 1, 4, 2 }, d.ToGroup().Axiss);
            d.Mode = DispensingEx.TableMode.XXZ;
            // XXZ is not handled by ToGroup and throws ArgumentException.
            Assert.Throws<ArgumentException>(() => d.ToGroup());
        }

        [Fact]
        public void Properties_keep_only_values_in_their_ranges()
        {
            var d = new DispensingEx();
            d.SubNo = 0;
            Assert.Equal(0, d.SubNo);
            d.SubNo = 3;
            d.UseNum = 2;
            // UseNum 3 is rejected, so 2 stays.
            d.UseNum = 3;
            Assert.Equal(2, d.UseNum);
            d.AxisY_Num = 1;
            d.AxisY_Num = 2;
            // Each setter below keeps its old value on a bad input: AxisY_Num stays 1,
            // AxisCamY_Num 0, PanleAB 1, PanleCamAB 0, and Go_MoveOffsetSelect 999.
            d.AxisCamY_Num = -1;
            d.PanleAB = 1;
            d.PanleAB = 5;
            d.PanleCamAB = 2;
            d.Go_MoveOffsetSelect = 999;
            d.Go_MoveOffsetSelect = 1000;
            Assert.Equal(new[] { 1, 0, 1, 0, 999 }, new[] { d.AxisY_Num, d.AxisCamY_Num, d.PanleAB, d.PanleCamAB, d.Go_MoveOffsetSelect });
        }

        [Fact]
        public void InterlockArcClass_keeps_flags_and_panel_states_in_its_LW_words()
        {
            var link = new InterlockArcClass(100, 2000);
            // Station D's OutVacuum flag becomes bit 3 of LW 103, so the word value is 8.
            link[InterlockArcClass.Transport_BType.OutVacuum, InterlockArcClass.DisNo.D] = true;
            Assert.Equal(1 << 3, SoftPLC.LW[103].U);
            // The panel state for index 2 is stored as a whole word in LW 107.
            link[2] = UnitObject_Base.PanelState.等待固化;
            Assert.Equal((ushort)UnitObject_Base.PanelState.等待固化, SoftPLC.LW[107].U);
            link[InterlockArcClass.Dis_BType.Alm, InterlockArcClass.DisNo.B] = true;
            Assert.True(SoftPLC.LW[3000][6]);
            // A state written straight into LW 3003 is read back through the indexer for station
            // B, unit 2.
            SoftPLC.LW[3003].U = (ushort)UnitObject_Base.PanelState.错位;
            Assert.Equal(UnitObject_Base.PanelState.错位, link[InterlockArcClass.DisNo.B, 2]);
        }
    }
}
