using PLC.Data;

namespace PLC.YKM.YK_Driver
{
    /// <summary>The motion card: its axes by number, its outputs by number, and the emergency timer.</summary>
    public class YK_Card
    {
        public readonly YK_Axis[] Axis;
        public readonly YK_Y[] ControlerY;
        /// <summary>Out once the emergency input has been released for its preset.</summary>
        public readonly PLC.Data.PLC.TimerClass EmgTime = new PLC.Data.PLC.TimerClass();

        public YK_Card(uint axes, int outputs)
        {
            Axis = new YK_Axis[axes];
            for (uint i = 0; i < axes; i++) Axis[i] = new YK_Axis(i);
            ControlerY = new YK_Y[outputs];
            for (int i = 0; i < outputs; i++) ControlerY[i] = new YK_Y(i);
        }
    }
}
