// Stands in for UnityEngine.Input: there is no keyboard, mouse or touch screen here, so no key is
// down and no touch is on the screen; the pointer stays where the host's drag last moved it. The location service answers from the device folder's
// location file, stubs/device/location.json ({"latitude": .., "longitude": .., "altitude": ..}).
using System;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly LocationService s_Location = new LocationService();

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }

        public static Vector3 mousePosition { get; set; }

        public static int touchCount
        {
            get { return 0; }
        }

        public static bool multiTouchEnabled { get; set; }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        public static LocationService location
        {
            get { return s_Location; }
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public struct Touch
    {
        public Vector2 position { get; }

        public TouchPhase phase { get; }
    }

    public enum TouchPhase
    {
        Moved = 1
    }

    public class LocationService
    {
        private LocationInfo m_Data;

        private static string DeviceFile
        {
            get { return Path.Combine(Resources.RootFolder, "..", "..", "..", "stubs", "device", "location.json"); }
        }

        public bool isEnabledByUser
        {
            get { return File.Exists(DeviceFile); }
        }

        public LocationServiceStatus status { get; private set; }

        public LocationInfo lastData
        {
            get { return m_Data; }
        }

        // Runs at once with the device file's location; without the file the service fails.
        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters)
        {
            if (!isEnabledByUser)
            {
                status = LocationServiceStatus.Failed;
                return;
            }
            JsonElement json = JsonDocument.Parse(File.ReadAllText(DeviceFile)).RootElement;
            m_Data = new LocationInfo(json.GetProperty("latitude").GetSingle(), json.GetProperty("longitude").GetSingle(), json.GetProperty("altitude").GetSingle());
            status = LocationServiceStatus.Running;
        }

        public void Stop()
        {
            status = LocationServiceStatus.Stopped;
        }
    }

    public enum LocationServiceStatus
    {
        Stopped = 0,
        Initializing = 1,
        Running = 2,
        Failed = 3
    }

    public struct LocationInfo
    {
        internal LocationInfo(float latitude, float longitude, float altitude)
        {
            this.latitude = latitude;
            this.longitude = longitude;
            this.altitude = altitude;
        }

        public float latitude { get; }

        public float longitude { get; }

        public float altitude { get; }
    }
}
