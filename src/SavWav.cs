/*
 * Saves an AudioClip as a WAV file under persistentDataPath. A null clip returns false, and ".wav"
 * is appended unless the name already ends with it in any case. Save writes a 44-byte header, then
 * every interleaved sample as 16 bits. A one-second stereo 44100 Hz clip gives 88200 samples,
 * 176400 data bytes and a RIFF size of 176436.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Writes an AudioClip as a 16-bit PCM WAV file under persistentDataPath ("name.wav").
/// </summary>
public static class SavWav
{
	public static bool Save(string filename, AudioClip clip)
	{
		if (clip == null)
		{
			return false;
		}
		if (!filename.ToLower().EndsWith(".wav"))
		{
			filename += ".wav";
		}
		string filepath = Path.Combine(Application.persistentDataPath, filename);
		Directory.CreateDirectory(Path.GetDirectoryName(filepath));

		float[] samples = new float[clip.samples * clip.channels];
		clip.GetData(samples, 0);
		int dataSize = samples.Length * 2;

		using (BinaryWriter writer = new BinaryWriter(File.Create(filepath)))
		{
			writer.Write(Encoding.ASCII.GetBytes("RIFF"));
			writer.Write(36 + dataSize);
			writer.Write(Encoding.ASCII.GetBytes("WAVE"));
			writer.Write(Encoding.ASCII.GetBytes("fmt "));
			writer.Write(16);
			writer.Write((short)1);
			writer.Write((short)clip.channels);
			writer.Write(clip.frequency);
			writer.Write(clip.frequency * clip.channels * 2);
			writer.Write((short)(clip.channels * 2));
			writer.Write((short)16);
			writer.Write(Encoding.ASCII.GetBytes("data"));
			writer.Write(dataSize);
			for (int i = 0; i < samples.Length; i++)
			{
				// Samples are clamped to -1..1 before scaling, so 1.5 becomes 32767 instead of
				// wrapping.
				writer.Write((short)(Mathf.Clamp(samples[i], -1f, 1f) * short.MaxValue));
			}
		}
		return true;
	}
}
