using System.Collections.Generic;

namespace PLC.Data.Main
{
    /// <summary>The alarm table: one flag per alarm type and index.</summary>
    public class AlmControler
    {
        public enum AlmType
        {
            擦胶辊超时,
            擦胶即将到期,
            离线状态,
            角度偏差超范围,
            检测点距离超范围,
            两个检测点重合,
            检测失败,
            测高失败,
            内部程序执行异常,
            外部程序异常,
            无胶型权限,
            视觉识别报警,
        }

        private readonly bool[,] table = new bool[System.Enum.GetValues<AlmType>().Length, 256];

        public bool this[AlmType type, byte index]
        {
            get { return table[(int)type, index]; }
            set { table[(int)type, index] = value; }
        }
    }

    /// <summary>One result of the vision program; offsets in µm.</summary>
    public class CameraResult
    {
        public double Q_COL, Q_ROW;
    }

    /// <summary>The mailbox between the stations and the vision program, per camera number.</summary>
    public static class Camera
    {
        public const int Count = 8;
        private static readonly bool[] man = new bool[Count];
        private static readonly List<CameraResult>[] latest = new List<CameraResult>[Count];
        public static readonly List<CameraResult>[] Result = new List<CameraResult>[Count];

        static Camera()
        {
            for (int i = 0; i < Count; i++) { latest[i] = new List<CameraResult>(); Result[i] = new List<CameraResult>(); }
        }

        /// <summary>Raises (or withdraws) a manual shot request.</summary>
        public static void SetMan(int cam, bool on) { man[cam] = on; }

        /// <summary>True while the manual request is pending.</summary>
        public static bool GetMan(int cam) { return man[cam]; }

        /// <summary>Copies the vision program's latest results into Result[cam].</summary>
        public static void GetResult(int cam)
        {
            Result[cam] = new List<CameraResult>(latest[cam]);
        }

        /// <summary>The vision program posts its results here, which finishes the request.</summary>
        public static void Post(int cam, List<CameraResult> results)
        {
            latest[cam] = new List<CameraResult>(results);
            man[cam] = false;
        }
    }
}
