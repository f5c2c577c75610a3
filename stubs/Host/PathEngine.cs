// Stand-in for the dispensing-path engine, a host program that serves the stations' Run()
// requests. It does not run a path: it takes the request, reports busy, marks the vision
// calculation complete on a later service, then finishes with the result code it was given.
using PLC.YKM;
using static PLC.DispensingEx.DispensingEx;

namespace Host
{
    public static class PathEngine
    {
        private static readonly int[] stage = new int[YK_Controler.DisBase.Bit_Base.Length];

        /// <summary>The code each slot's next run finishes with.</summary>
        public static readonly DJ_ALM[] Code = new DJ_ALM[YK_Controler.DisBase.Bit_Base.Length];

        /// <summary>One service of every slot; call it once a scan.</summary>
        public static void Service()
        {
            for (int i = 0; i < stage.Length; i++)
            {
                ref var slot = ref YK_Controler.DisBase.Bit_Base[i];
                switch (stage[i])
                {
                    case 0:
                        if (!slot.RunEn) break;
                        slot.RunEn = false;
                        slot.Busy = true;
                        stage[i] = 1;
                        break;
                    case 1:
                        slot.CCD_Pos.IsCalculateComplete = true;
                        stage[i] = 2;
                        break;
                    default:
                        slot.ALM_Code = (int)Code[i];
                        slot.Busy = false;
                        stage[i] = 0;
                        break;
                }
            }
        }

        public static void Reset()
        {
            System.Array.Clear(stage);
            System.Array.Clear(Code);
        }
    }
}
