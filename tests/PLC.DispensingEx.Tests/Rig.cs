using System;
using Host;
using PLC.Data.Main;
using PLC.Data.Main.BaseStructure;
using PLC.Data.Mem;
using PLC.DispensingEx;
using PLC.YKM;
using PLC.YKM.YK_Driver;
using YKCat2;
using Xunit;
using SoftPLC = PLC.Data.PLC;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PLC.DispensingEx.Tests
{
    /// <summary>
    /// The host's part for the tests: a fresh simulated card and PLC memory, stations built as a
    /// caller builds them, and the scan loop (PLC scan, Work of each station, the host stand-ins).
    /// Card axes: 0 X, 1 Y (or Y of platform A), 2 Z, 3 camera X, 4 Y of platform B, 5 platform axis.
    /// </summary>
    public static class Rig
    {
        public static UnitObject[] Platforms;

        public static void Reset()
        {
            Simulator.Reset(6, 8);
            YK_Controler.Card = new YK_Card(6, 64);
            Array.Clear(YK_Controler.DisBase.Bit_Base);
            Array.Clear(YK_Controler.Groups);
            DispensingEx.Dis.Clear();
            DispensingEx.StartNum = 0;
            foreach (var area in new[] { SoftPLC.WXBase, SoftPLC.WYBase, SoftPLC.WHRBase, SoftPLC.DTBase, SoftPLC.WS, SoftPLC.LW })
                foreach (var word in area) word.U = 0;
            foreach (var flags in new[] { SoftPLC.Manual, SoftPLC.AutoRun, SoftPLC.AutoStart, SoftPLC.AutoStop, SoftPLC.DoorClose, SoftPLC.回零完成, SoftPLC.报警复位按钮 })
                Array.Clear(flags);
            Array.Clear(SoftPLC.Wait);
            SoftPLC.DotBusy = false;
            SoftPLC.PLCRun = true;
            foreach (var type in Enum.GetValues<AlmControler.AlmType>())
                for (int i = 0; i < 256; i++) SoftPLC.Alm[type, (byte)i] = false;
            PathEngine.Reset();
            Array.Clear(VisionProgram.Offset);
            for (int cam = 0; cam < Camera.Count; cam++) Camera.Post(cam, new());
        }

        /// <summary>
        /// One station as the example builds it: buttons and lamps at WX/WY 10.00, enables at HR
        /// 10, settings from DT 1000, steps from WS 20, valve on card output 0, vacuum sensor A1 at
        /// WX 30.00 with its valve on output 1 and blow-off on output 2, tape motor and spray on
        /// outputs 3 and 4. Reference A at X 100, Y 50, Z 5; camera height 20; spacing 40.
        /// Manual mode, door closed, homed, emergency timer run out.
        /// </summary>
        public static DispensingEx Station(bool doubleY = false, bool doublePanel = false, bool camX = false, bool uv = false,
            YK_Controler.ValveType valve = YK_Controler.ValveType.Needle, uint[] platformAxes = null)
        {
            Reset();
            var card = YK_Controler.Card;
            var d = new DispensingEx { AxisX = card.Axis[0], AxisZ = card.Axis[2], AxisCamX = camX ? card.Axis[3] : null };
            if (doubleY) { d.AxisYx.Add(card.Axis[1]); d.AxisYx.Add(card.Axis[4]); }
            else d.AxisY = card.Axis[1];
            DispensingEx.Dis.Add(d);
            d.Init(10, 10, 1000, 20, doubleY, doublePanel, false, uv, false, valve, false, 0, 300);
            Platforms = new[] { new UnitObject(2, 1, platformAxes ?? new uint[0]), new UnitObject(2, 1) };
            d.InitPlatformA(30.0, 1, 0.02, Platforms[0]);
            d.平台[1] = Platforms[1];
            d.InitCJ(0.03, 0.04);
            if (uv) d.InitUVA(0.05);
            d.Mode = DispensingEx.TableMode.XYZ;
            d.ToGroup().InitGroup();
            d.L基准X[0].Value = 100;
            d.L基准Y[0].Value = 50;
            d.L基准Z[0].Value = 5;
            d.L基准X[1].Value = 400;
            d.L基准Y[1].Value = 60;
            d.LZ相机位置.Value = 20;
            d.L间距.Value = 40;
            d.单元启用HR[0].Value = true;
            d.单元启用HR[1].Value = doubleY;
            d.出胶有效HR.Value = true;
            // A first scan out of manual mode ends whatever the point moves of an earlier station left.
            Scan();
            SoftPLC.Manual[0] = SoftPLC.DoorClose[0] = SoftPLC.回零完成[0] = true;
            Assert.True(Until(() => card.EmgTime.Out));
            return d;
        }

        /// <summary>Binds the vacuum signals of a panel that InitPlatformA leaves unbound: sensor at WX 31.0n, valve on output 5 + n.</summary>
        public static void BindVacuum(DispensingEx d, int platform, int panel)
        {
            int n = platform * 2 + panel;
            d.平台真空Sensor[platform][panel] = new BoolClass(SoftPLC.WXBase, 31 + n / 100.0);
            d.平台真空Y[platform][panel] = new BoolClass(SoftPLC.WYBase, 205 + n / 100.0);
            d.平台真空Y_Out[platform][panel] = new BoolClass(SoftPLC.WYBase, 0.05 + n / 100.0);
        }

        public static int Scans;

        public static void Scan()
        {
            SoftPLC.Scan();
            foreach (var d in DispensingEx.Dis) d.Work();
            PathEngine.Service();
            VisionProgram.Service();
            Scans++;
        }

        /// <summary>Scans until done holds after a scan, or gives up after a few thousand scans.</summary>
        public static bool Until(Func<bool> done, int max = 3000)
        {
            for (int i = 0; i < max; i++)
            {
                Scan();
                if (done()) return true;
                System.Threading.Thread.Sleep(1);
            }
            return false;
        }

        /// <summary>A button held for one scan, then released for one.</summary>
        public static void Press(BoolClass button)
        {
            button.Value = true;
            Scan();
            button.Value = false;
            Scan();
        }

        /// <summary>The loader puts a panel down on a platform: suction on, vacuum sensed.</summary>
        public static void Load(DispensingEx d, int platform, int panel)
        {
            Platforms[platform].Panel[panel].Vacuum.Valve = true;
            d.平台真空Sensor[platform][panel].Value = true;
        }

        /// <summary>The loader takes a panel: suction off, sensor clear.</summary>
        public static void Unload(DispensingEx d, int platform, int panel)
        {
            Platforms[platform].Panel[panel].Vacuum.Valve = false;
            d.平台真空Sensor[platform][panel].Value = false;
        }
    }
}
