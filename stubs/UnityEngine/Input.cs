// Stands in for UnityEngine.Input: there is no keyboard, mouse, touch screen or GPS here, so no
// key is down, no touch is on the screen and the location service never runs.
using System;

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

        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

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
        public bool isEnabledByUser
        {
            get { return false; }
        }

        public LocationServiceStatus status { get; private set; }

        public LocationInfo lastData
        {
            get { return default(LocationInfo); }
        }

        // No GPS device: the service fails at once.
        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters)
        {
            status = LocationServiceStatus.Failed;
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
        public float latitude { get; }

        public float longitude { get; }

        public float altitude { get; }
    }
}
