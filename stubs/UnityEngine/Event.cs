// Stands in for UnityEngine.Event, the immediate-mode GUI input event that the swipe and drag
// code reads. There is no GUI input here: the current event is always a layout pass.
namespace UnityEngine
{
    public sealed class Event
    {
        private static readonly Event s_Current = new Event();

        public static Event current
        {
            get { return s_Current; }
        }

        public EventType type
        {
            get { return EventType.Layout; }
        }

        public Vector2 mousePosition
        {
            get { return Vector2.zero; }
        }
    }

    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        MouseDrag = 3,
        Layout = 8
    }
}
