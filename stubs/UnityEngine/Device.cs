// The host's device folder, stubs/device (beside src/): the files from which the device stand-ins
// answer, location.json for the location service and microphone.wav for the microphone.
using System.IO;

namespace UnityEngine
{
    internal static class Device
    {
        public static string File(string name)
        {
            return Path.Combine(Resources.RootFolder, "..", "..", "..", "stubs", "device", name);
        }
    }
}
