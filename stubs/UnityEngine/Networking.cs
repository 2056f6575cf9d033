// Stand-in for the Unity engine: web requests (UnityEngine.Networking), for the audio clips that the
// scripts load from file URIs. A request reads a PCM WAV file; a missing file ends as a network error.
using System;
using System.IO;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Loads audio clips from file URIs by reading 16-bit PCM WAV files at once: SendWebRequest
    /// does all the work and returns an operation that is already done, whereas the engine's
    /// request runs asynchronously.
    /// </summary>
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        internal Uri uri;
        internal AudioClip clip;

        public bool isNetworkError { get; private set; }
        public string error { get; private set; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                clip = ReadWav(uri.LocalPath);
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation { isDone = true };
        }

        static AudioClip ReadWav(string path)
        {
            using (var reader = new BinaryReader(File.OpenRead(path)))
            {
                if (new string(reader.ReadChars(4)) != "RIFF") throw new InvalidDataException("Not a RIFF file: " + path);
                reader.ReadInt32();
                if (new string(reader.ReadChars(4)) != "WAVE") throw new InvalidDataException("Not a WAVE file: " + path);
                int channels = 0, frequency = 0, bits = 0;
                while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
                {
                    string id = new string(reader.ReadChars(4));
                    int size = reader.ReadInt32();
                    if (id == "fmt ")
                    {
                        short format = reader.ReadInt16();
                        channels = reader.ReadInt16();
                        frequency = reader.ReadInt32();
                        reader.ReadInt32();
                        reader.ReadInt16();
                        bits = reader.ReadInt16();
                        reader.ReadBytes(size - 16);
                        if (format != 1 || bits != 16) throw new InvalidDataException("Only 16-bit PCM is read: " + path);
                    }
                    else if (id == "data" && channels > 0)
                    {
                        var data = new float[size / 2];
                        for (int i = 0; i < data.Length; i++) data[i] = reader.ReadInt16() / 32768f;
                        AudioClip clip = AudioClip.Create(Path.GetFileNameWithoutExtension(path), data.Length / channels, channels, frequency, false);
                        clip.SetData(data, 0);
                        return clip;
                    }
                    else
                    {
                        reader.ReadBytes(size);
                    }
                }
                throw new InvalidDataException("No audio data in " + path);
            }
        }

        public void Dispose()
        {
        }
    }

    public static class UnityWebRequestMultimedia
    {
        /// <summary>
        /// The audio type is ignored, and every file is read as WAV.
        /// </summary>
        public static UnityWebRequest GetAudioClip(Uri uri, AudioType audioType)
        {
            return new UnityWebRequest { uri = uri };
        }
    }

    public static class DownloadHandlerAudioClip
    {
        public static AudioClip GetContent(UnityWebRequest www) { return www.clip; }
    }
}
