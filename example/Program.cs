// The host's part, and no more: the simulated card, one station on it (single platform, no
// camera X axis, needle valve), manual mode, then two operator actions run through PLC scans.
using System;
using Host;
using PLC.DispensingEx;
using PLC.Data.Mem;
using PLC.YKM;
using PLC.YKM.YK_Driver;
using YKCat2;
using SoftPLC = PLC.Data.PLC;

Simulator.Reset(3, 8);
YK_Controler.Card = new YK_Card(3, 64);
var platform = new UnitObject(1, 0);
var station = new DispensingEx { AxisX = YK_Controler.Card.Axis[0], AxisY = YK_Controler.Card.Axis[1], AxisZ = YK_Controler.Card.Axis[2] };
DispensingEx.Dis.Add(station);
// Buttons and lamps at WX/WY 10.00-12.03, enables at HR 10, settings from DT 1000, steps from WS 20,
// the valve on card output 0.
station.Init(10, 10, 1000, 20, false, false, false, false, false, YK_Controler.ValveType.Needle, false, 0, 300);
// Vacuum sensor at WX 30.00, vacuum on card output 1, blow-off on card output 2.
station.InitPlatformA(30.0, 1, 0.02, platform);
// Tape motor and spray on card outputs 3 and 4.
station.InitCJ(0.03, 0.04);
station.Mode = DispensingEx.TableMode.XYZ;
station.ToGroup().InitGroup();

station.L基准X[0].Value = 100;
station.L基准Y[0].Value = 50;
station.L基准Z[0].Value = 5;
station.LZ相机位置.Value = 20;
station.单元启用HR[0].Value = true;
station.出胶有效HR.Value = true;
SoftPLC.Manual[0] = SoftPLC.DoorClose[0] = SoftPLC.回零完成[0] = SoftPLC.PLCRun = true;

int scans = 0;
void Scan()
{
    SoftPLC.Scan();
    foreach (var d in DispensingEx.Dis) d.Work();
    PathEngine.Service();
    VisionProgram.Service();
    scans++;
}
void Until(Func<bool> done)
{
    while (!done())
    {
        if (scans > 100000) throw new TimeoutException("no result after " + scans + " scans");
        Scan();
        System.Threading.Thread.Sleep(1);
    }
}

// The emergency timer runs out once the emergency input has been released for its preset.
Until(() => YK_Controler.Card.EmgTime.Out);

// (a) The reference-point A button, until its lamp lights.
station.基准X[0][0].Value = true;
Scan();
station.基准X[0][0].Value = false;
Until(() => station.基准Y[0][0].Value);
Console.WriteLine($"reference A reached after {scans} scans: X={station.AxisX.Position} Y={station.AxisY.Position} Z={station.AxisZ.Position}");

// (b) Load a panel: the vacuum button, the sensor answers; then the path-test button.
station.平台真空X[0][0].Value = true;
Scan();
station.平台真空X[0][0].Value = false;
station.平台真空Sensor[0][0].Value = true;
Until(() => platform.Panel[0].Vacuum.On);
station.路径测试X.Value = true;
Scan();
station.路径测试X.Value = false;
Until(() => !station.点胶运行);
Console.WriteLine($"dispense run ended after {scans} scans: panel state {platform.Panel[0].PanelState}");
