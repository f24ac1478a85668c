// Stands in for Unity's audio: AudioClip (samples really kept, for voice chat), AudioSource
// (plays nothing; it reports playing for the clip's length, and prints and keeps each clip it is
// told to play), AudioListener (the master volume) and Microphone (one device when the device
// folder holds microphone.wav: a recording holds that sound, repeated, for as long as it ran).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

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

        // The clips played by every audio source, in order.
        public static readonly List<AudioClip> Played = new List<AudioClip>();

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
            if (clip != null)
            {
                Played.Add(clip);
                Debug.Log("audio: " + gameObject.name + " plays " + clip.name + " (" + clip.length.ToString("0.00") + " s)");
            }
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

        private static string SoundFile
        {
            get { return Device.File("microphone.wav"); }
        }

        public static string[] devices
        {
            get { return File.Exists(SoundFile) ? new[] { "Microphone" } : new string[0]; }
        }

        // A clip of lengthSec seconds; it gets the device's sound when the recording ends.
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            s_Clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false, false);
            s_StartTime = Time.time;
            return s_Clip;
        }

        // The recording ends: the clip holds the device's sound up to where it got.
        public static void End(string deviceName)
        {
            if (s_Clip != null && File.Exists(SoundFile))
            {
                float[] sound = Samples(File.ReadAllBytes(SoundFile));
                float[] data = new float[GetPosition(deviceName)];
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = sound[i % sound.Length];
                }
                s_Clip.SetData(data, 0);
            }
            s_Clip = null;
        }

        // The samples of a 16-bit mono PCM wave file.
        private static float[] Samples(byte[] wav)
        {
            int at = 12;
            while (Encoding.ASCII.GetString(wav, at, 4) != "data")
            {
                at += 8 + BitConverter.ToInt32(wav, at + 4);
            }
            float[] samples = new float[BitConverter.ToInt32(wav, at + 4) / 2];
            for (int i = 0; i < samples.Length; i++)
            {
                samples[i] = BitConverter.ToInt16(wav, at + 8 + 2 * i) / 32768f;
            }
            return samples;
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
