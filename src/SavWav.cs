using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Writes an AudioClip as a 16-bit PCM WAV file, as RecordManager.Save needs for the recorded pages.
/// </summary>
public static class SavWav {

    /// <summary>Writes the clip to filepath, creating its folder.</summary>
    /// <returns>whether there was a clip to write</returns>
    public static bool Save(string filepath, AudioClip clip) {

        if (clip == null) {
            return false;
        }

        Directory.CreateDirectory(Path.GetDirectoryName(filepath));

        float[] samples = new float[clip.samples * clip.channels];
        clip.GetData(samples, 0);
        int dataSize = samples.Length * 2;

        using (BinaryWriter writer = new BinaryWriter(File.Create(filepath))) {
            writer.Write(Encoding.ASCII.GetBytes("RIFF"));
            writer.Write(36 + dataSize);
            writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            writer.Write(16);
            writer.Write((short)1); // PCM
            writer.Write((short)clip.channels);
            writer.Write(clip.frequency);
            writer.Write(clip.frequency * clip.channels * 2); // bytes per second
            writer.Write((short)(clip.channels * 2)); // bytes per sample frame
            writer.Write((short)16);
            writer.Write(Encoding.ASCII.GetBytes("data"));
            writer.Write(dataSize);

            foreach (float sample in samples) {
                writer.Write((short)(Mathf.Clamp(sample, -1f, 1f) * 32767));
            }
        }

        return true;
    }
}
