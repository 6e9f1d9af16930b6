// Stand-in for the LZMA SDK coders (SevenZip.Compression.LZMA Encoder/Decoder, CoderPropID), working through SharpCompress's LzmaStream.
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip
{
	public enum CoderPropID
	{
		DictionarySize,
		NumFastBytes,
		EndMarker,
	}
}

namespace SevenZip.Compression.LZMA
{
	public class Encoder : IWriteCoderProperties, ISetCoderProperties
	{
		bool endMarker;
		int dictionarySize = 1 << 20;
		int numFastBytes = 32;

		LzmaEncoderProperties Props()
		{
			return new LzmaEncoderProperties(endMarker, dictionarySize, numFastBytes);
		}

		public void SetCoderProperties(CoderPropID[] propIDs, object[] properties)
		{
			for (int i = 0; i < propIDs.Length; i++)
			{
				switch (propIDs[i])
				{
					case CoderPropID.DictionarySize: dictionarySize = Convert.ToInt32(properties[i]); break;
					case CoderPropID.NumFastBytes: numFastBytes = Convert.ToInt32(properties[i]); break;
					case CoderPropID.EndMarker: endMarker = Convert.ToBoolean(properties[i]); break;
				}
			}
		}

		// The 5 property bytes (lc/lp/pb byte + dictionary size) that a Decoder needs.
		public void WriteCoderProperties(Stream outStream)
		{
			var lzma = new LzmaStream(Props(), false, Stream.Null);
			byte[] p = lzma.Properties;
			lzma.Dispose();
			outStream.Write(p, 0, p.Length);
		}

		// Compresses inSize bytes of inStream (all of it when inSize < 0) onto outStream, without the header.
		public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
		{
			long outStart = outStream.CanSeek ? outStream.Position : 0;
			long done = 0;
			var buffer = new byte[1 << 16];
			var lzma = new LzmaStream(Props(), false, outStream);
			while (inSize < 0 || done < inSize)
			{
				int want = inSize < 0 ? buffer.Length : (int)Math.Min(buffer.Length, inSize - done);
				int n = inStream.Read(buffer, 0, want);
				if (n <= 0) break;
				lzma.Write(buffer, 0, n);
				done += n;
			}
			lzma.Dispose();
			if (progress != null) progress.SetProgress(done, outStream.CanSeek ? outStream.Position - outStart : -1);
		}
	}

	public class Decoder : ISetDecoderProperties
	{
		byte[] properties;

		public void SetDecoderProperties(byte[] properties)
		{
			if (properties == null || properties.Length < 5) throw new ArgumentException("LZMA properties need 5 bytes");
			this.properties = (byte[])properties.Clone();
		}

		// Decompresses outSize bytes (up to the end marker when outSize < 0) from inStream onto outStream.
		// inSize is not needed: the data tells where it ends.
		public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
		{
			if (properties == null) throw new InvalidOperationException("SetDecoderProperties was not called");
			var lzma = new LzmaStream(properties, inStream, -1, outSize);
			var buffer = new byte[1 << 16];
			long done = 0;
			int n;
			while ((outSize < 0 || done < outSize) && (n = lzma.Read(buffer, 0, outSize < 0 ? buffer.Length : (int)Math.Min(buffer.Length, outSize - done))) > 0)
			{
				outStream.Write(buffer, 0, n);
				done += n;
			}
			if (outSize >= 0 && done < outSize) throw new EndOfStreamException("LZMA data ends after " + done + " of " + outSize + " bytes");
			if (progress != null) progress.SetProgress(-1, done);
		}
	}
}
