// Stands in for UnityEngine.Input: there is no keyboard or mouse here, so no key is down; the
// pointer stays where the host's drag last moved it. The touch screen has the host's finger: while
// it is on an object (finger, set by the host's press until its release) the screen holds one touch
// at the pointer, moved once the pointer moved. The location service answers from the device folder's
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

        private static GameObject s_Finger;
        private static Vector3 s_FingerDown;

        public static Vector3 mousePosition { get; set; }

        // The object the host's finger is on, or null.
        public static GameObject finger
        {
            get { return s_Finger; }
            set
            {
                s_Finger = value;
                s_FingerDown = mousePosition;
            }
        }

        public static int touchCount
        {
            get { return s_Finger != null ? 1 : 0; }
        }

        public static bool multiTouchEnabled { get; set; }

        public static Touch GetTouch(int index)
        {
            if (index >= touchCount)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return new Touch(mousePosition, mousePosition == s_FingerDown ? TouchPhase.Stationary : TouchPhase.Moved);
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
        internal Touch(Vector2 position, TouchPhase phase)
        {
            this.position = position;
            this.phase = phase;
        }

        public Vector2 position { get; }

        public TouchPhase phase { get; }
    }

    public enum TouchPhase
    {
        Moved = 1,
        Stationary = 2
    }

    public class LocationService
    {
        private LocationInfo m_Data;

        private static string DeviceFile
        {
            get { return Device.File("location.json"); }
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
