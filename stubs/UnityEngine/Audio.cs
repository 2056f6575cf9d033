// Stand-in for the Unity engine (UnityEngine): audio. Nothing is heard, but clips hold real samples,
// sources play for their clip's length in stand-in time, and the microphone (a device stand-in) fills
// its clip with what the host hands it (Host.Microphone(present, hears)), or silence.
using System;

namespace UnityEngine
{
    public enum AudioType { WAV = 20 }

    public class AudioClip : Object
    {
        internal float[] data = new float[0];

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip
            {
                name = name,
                samples = lengthSamples,
                channels = channels,
                frequency = frequency,
                data = new float[lengthSamples * channels]
            };
        }

        /// <summary>Copies interleaved samples out, from the given sample frame on.</summary>
        public bool GetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            Array.Copy(this.data, start, data, 0, Math.Min(data.Length, this.data.Length - start));
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            Array.Copy(data, 0, this.data, start, Math.Min(data.Length, this.data.Length - start));
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop, playOnAwake = true;
        public float volume = 1f;
        bool playing;
        double startedAt;

        /// <summary>True from Play until Stop or, without loop, until the clip's length has passed.</summary>
        public bool isPlaying
        {
            get { return playing && clip && (loop || Engine.time - startedAt < clip.length); }
        }

        public void Play()
        {
            playing = clip;
            startedAt = Engine.time;
        }

        public void Stop() { playing = false; }
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }

    public static class Microphone
    {
        internal static bool device = true;
        internal static AudioClip heard;
        static AudioClip recording;
        static bool looping;
        static double startedAt;
        static long written;

        /// <summary>A mono clip of lengthSec x frequency samples that fills as stand-in time passes.</summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            if (!device) return null;
            recording = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            looping = loop;
            startedAt = Engine.time;
            written = 0;
            return recording;
        }

        public static bool IsRecording(string deviceName) { return recording != null; }

        public static int GetPosition(string deviceName)
        {
            Capture();
            return recording == null ? 0 : (int)(written % recording.samples);
        }

        public static void End(string deviceName)
        {
            Capture();
            recording = null;
        }

        /// <summary>Zero for both means that any rate is taken.</summary>
        public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq)
        {
            minFreq = 0;
            maxFreq = 0;
        }

        internal static void Capture()
        {
            if (recording == null) return;
            long until = (long)((Engine.time - startedAt) * recording.frequency + 1e-6);
            if (!looping && until >= recording.samples)
            {
                until = recording.samples;
            }
            for (long i = written; i < until; i++)
            {
                // The first channel of what the host hands in, repeated; silence without it.
                float sample = heard && heard.samples > 0 ? heard.data[i % heard.samples * heard.channels] : 0f;
                recording.data[i % recording.samples] = sample;
            }
            written = until;
            if (!looping && written >= recording.samples) recording = null;
        }

        internal static void Reset()
        {
            device = true;
            heard = null;
            recording = null;
        }
    }
}
