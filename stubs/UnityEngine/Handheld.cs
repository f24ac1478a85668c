// Stands in for UnityEngine.Handheld: the phone's vibrator, which this machine does not have.
namespace UnityEngine
{
    public static class Handheld
    {
        /// <summary>
        /// Only logs; Unity's Vibrate vibrates the device.
        /// </summary>
        public static void Vibrate()
        {
            Debug.Log("Handheld.Vibrate (no vibrator here)");
        }
    }
}
