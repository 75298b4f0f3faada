// Stand-in for Unity's AudioClip, AudioSource and Microphone (plain: no sound is played; a clip "plays"
// for its length of simulated time; the microphone records silence or the samples of a WAV file).
using System;
using System.IO;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public sealed class AudioClip : Object
    {
        float[] data;
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency == 0 ? 0f : (float)samples / frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            for (int i = 0; i < data.Length && start + i < this.data.Length; i++) this.data[start + i] = data[i];
            return true;
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            for (int i = 0; i < data.Length; i++) data[i] = this.data.Length == 0 ? 0f : this.data[(start + i) % this.data.Length];
            return true;
        }

        /// <summary>Reads a PCM16 WAV file (any header chunks); returns null when it is not one.</summary>
        internal static AudioClip FromWav(byte[] b, string name)
        {
            if (b.Length < 12 || b[0] != 'R' || b[1] != 'I' || b[2] != 'F' || b[3] != 'F') return null;
            int channels = 1, rate = 44100, bits = 16, pos = 12;
            while (pos + 8 <= b.Length)
            {
                string id = System.Text.Encoding.ASCII.GetString(b, pos, 4);
                int size = BitConverter.ToInt32(b, pos + 4);
                if (id == "fmt ")
                {
                    channels = BitConverter.ToInt16(b, pos + 10);
                    rate = BitConverter.ToInt32(b, pos + 12);
                    bits = BitConverter.ToInt16(b, pos + 22);
                }
                else if (id == "data")
                {
                    if (bits != 16 || channels < 1) return null;
                    size = Math.Min(size, b.Length - pos - 8);
                    int count = size / 2;
                    var clip = Create(name, count / channels, channels, rate, false);
                    for (int i = 0; i < count; i++) clip.data[i] = BitConverter.ToInt16(b, pos + 8 + i * 2) / 32768f;
                    return clip;
                }
                pos += 8 + size + (size & 1);
            }
            return null;
        }
    }

    public class AudioSource : Behaviour
    {
        double playStart = -1;
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float minDistance = 1f;
        public float maxDistance = 500f;
        public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;

        public bool isPlaying
        {
            get { return playStart >= 0 && clip != null && (loop || Engine.time - playStart < clip.length); }
        }
        public float time { get { return isPlaying ? (float)((Engine.time - playStart) % Math.Max(clip.length, 1e-6f)) : 0f; } }
        /// <summary>
        /// Only the start time is recorded, so volume, distances and rolloff have no effect here,
        /// while Unity plays the clip through its audio system.
        /// </summary>
        public void Play() { if (clip != null) playStart = Engine.time; }
        public void Stop() { playStart = -1; }
    }

    public static class Microphone
    {
        /// <summary>Setting: a 16-bit PCM WAV file whose samples the microphone "records" (else UNITY_MICROPHONE_WAV, else silence).</summary>
        public static string WavFile;
        static AudioClip recording;
        static bool looping;
        static double startTime;

        public static string[] devices { get { return new[] { "Stand-in Microphone" }; } }

        /// <summary>
        /// The device name is ignored and every call replaces the one shared recording, whereas
        /// Unity records from the named device.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            var clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            string wav = WavFile ?? Environment.GetEnvironmentVariable("UNITY_MICROPHONE_WAV");
            if (!string.IsNullOrEmpty(wav) && File.Exists(wav))
            {
                var src = AudioClip.FromWav(File.ReadAllBytes(wav), "wav");
                if (src != null)
                {
                    var mono = new float[Math.Min(src.samples, clip.samples)];
                    var all = new float[src.samples * src.channels];
                    src.GetData(all, 0);
                    for (int i = 0; i < mono.Length; i++) mono[i] = all[i * src.channels];
                    clip.SetData(mono, 0);
                }
            }
            recording = clip; looping = loop; startTime = Engine.time;
            return clip;
        }

        /// <summary>
        /// True for any device name while a recording exists; Unity answers for the named device
        /// only.
        /// </summary>
        public static bool IsRecording(string deviceName) { return recording != null; }

        public static int GetPosition(string deviceName)
        {
            if (recording == null) return 0;
            long pos = 1 + (long)((Engine.time - startTime) * recording.frequency); // the first sample arrives at once (voice.StartRecord waits for it)
            return (int)(looping ? pos % Math.Max(1, recording.samples) : Math.Min(pos, recording.samples));
        }

        public static void End(string deviceName) { recording = null; }

        internal static void ResetState() { recording = null; WavFile = null; }
    }
}
