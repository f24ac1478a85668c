// Stands in for Unity's legacy animation as the game uses it: Animation (clips played by name on
// UI panels and effects), AnimationState, and AnimationCurve/Keyframe (curves the effects and
// toasts evaluate). No animation runs here: Play finishes at once.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> m_States = new List<AnimationState>();

        /// <summary>
        /// An unknown name makes a new state here; Unity gives null.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in m_States)
                {
                    if (s.name == name)
                    {
                        return s;
                    }
                }
                AnimationState state = new AnimationState(name);
                m_States.Add(state);
                return state;
            }
        }

        public bool isPlaying
        {
            // Always false; Unity is true while a clip plays.
            get { return false; }
        }

        public bool Play()
        {
            return true;
        }

        /// <summary>
        /// True even for an unknown name; Unity gives false.
        /// </summary>
        public bool Play(string animation)
        {
            this[animation].time = 0f;
            return true;
        }

        public void Stop()
        {
        }

        public void Rewind()
        {
            foreach (AnimationState s in m_States)
            {
                s.time = 0f;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return m_States.GetEnumerator();
        }
    }

    public sealed class AnimationState
    {
        internal AnimationState(string name)
        {
            this.name = name;
        }

        public string name { get; }

        public bool enabled { get; set; }

        public float speed { get; set; } = 1f;

        public float time { get; set; }
    }

    // A key made with Keyframe(time, value) has flat tangents.
    public struct Keyframe
    {
        internal readonly float m_Time;
        internal readonly float m_Value;

        public Keyframe(float time, float value)
        {
            m_Time = time;
            m_Value = value;
        }
    }

    public class AnimationCurve
    {
        private Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys = keys;
        }

        // Between two flat keys the curve eases in and out (Hermite with zero tangents); it is
        // clamped at the ends.
        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0)
            {
                return 0f;
            }
            if (time <= m_Keys[0].m_Time)
            {
                return m_Keys[0].m_Value;
            }
            for (int i = 1; i < m_Keys.Length; i++)
            {
                Keyframe a = m_Keys[i - 1];
                Keyframe b = m_Keys[i];
                if (time <= b.m_Time)
                {
                    float dt = b.m_Time - a.m_Time;
                    float s = dt <= 0f ? 1f : (time - a.m_Time) / dt;
                    return a.m_Value + (b.m_Value - a.m_Value) * s * s * (3f - 2f * s);
                }
            }
            return m_Keys[m_Keys.Length - 1].m_Value;
        }
    }
}
