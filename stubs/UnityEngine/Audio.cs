// Stands in for Unity's audio: AudioClip (samples really kept, for voice chat), AudioSource
// (plays nothing; it reports playing for the clip's length), AudioListener (the master volume)
// and Microphone (no device here: a recording is silence).
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private float[] m_Data;

        public int samples { get; private set; }

        public int channels { get; private set; }

        public int frequency { get; private set; }

        public float length
        {
            get { return frequency == 0 ? 0f : (float)samples / frequency; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.samples = lengthSamples;
            clip.channels = channels;
            clip.frequency = frequency;
            clip.m_Data = new float[lengthSamples * channels];
            return clip;
        }

        // Reads from offsetSamples on, wrapping around the end as a looping clip does.
        public bool GetData(float[] data, int offsetSamples)
        {
            if (m_Data.Length == 0)
            {
                return false;
            }
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = m_Data[(offsetSamples * channels + i) % m_Data.Length];
            }
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            if (m_Data.Length == 0)
            {
                return false;
            }
            for (int i = 0; i < data.Length; i++)
            {
                m_Data[(offsetSamples * channels + i) % m_Data.Length] = data[i];
            }
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        private bool m_Playing;
        private float m_StartTime;

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public float volume { get; set; } = 1f;

        public bool isPlaying
        {
            get { return m_Playing && clip != null && (loop || Time.time - m_StartTime < clip.length); }
        }

        public float time
        {
            get { return isPlaying ? (Time.time - m_StartTime) % Math.Max(clip.length, 1e-6f) : 0f; }
            set { m_StartTime = Time.time - value; }
        }

        public void Play()
        {
            m_Playing = true;
            m_StartTime = Time.time;
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public static class Microphone
    {
        private static AudioClip s_Clip;
        private static float s_StartTime;

        public static string[] devices
        {
            get { return new string[0]; }
        }

        // Records silence: a clip of lengthSec seconds that stays all zeros.
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            s_Clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false, false);
            s_StartTime = Time.time;
            return s_Clip;
        }

        public static void End(string deviceName)
        {
            s_Clip = null;
        }

        public static bool IsRecording(string deviceName)
        {
            return s_Clip != null;
        }

        public static int GetPosition(string deviceName)
        {
            if (s_Clip == null)
            {
                return 0;
            }
            return Math.Min(s_Clip.samples, (int)((Time.time - s_StartTime) * s_Clip.frequency));
        }
    }
}
