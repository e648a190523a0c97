/*
 * Maps a camera name string to a new ICamera instance through an exact, case-sensitive switch
 * match.
 */
using AppCamera.Interface;

namespace AppCamera
{
    public class CamreaFactory
    {
        public static ICamera CreateCamera(string strname)
        {
            switch (strname)
            {
                case "大华":
                    return new DHCamera();
                case "海康威视":
                    return new HKWSCamera();
            }
            // Any other name, including null, falls through to here, so callers must check for
            // null.
            return null;
        }
    }
}
