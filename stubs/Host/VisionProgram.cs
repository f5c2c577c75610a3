// Stand-in for the vision program, a host program that takes the camera shots. It does not look
// at an image: it answers each pending camera request with the offset it was given.
using System.Collections.Generic;
using PLC.Data.Main;

namespace Host
{
    public static class VisionProgram
    {
        /// <summary>The offset (µm) each camera answers with; null answers with no result.</summary>
        public static readonly CameraResult[] Offset = new CameraResult[Camera.Count];

        /// <summary>Answers every pending request; call it once a scan.</summary>
        public static void Service()
        {
            for (int cam = 0; cam < Camera.Count; cam++)
                if (Camera.GetMan(cam))
                    Camera.Post(cam, Offset[cam] == null ? new List<CameraResult>() : new List<CameraResult> { Offset[cam] });
        }
    }
}
