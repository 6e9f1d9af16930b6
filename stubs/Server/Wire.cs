// Stand-in for the game server: the client's wire formats (DES-CBC with key = IV, GZip, LZMA with a big-endian length).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using ICSharpCode.SharpZipLib.GZip;
using SharpCompress.Compressors.LZMA;

namespace GameServer
{
	public static class Wire
	{
		// The key HttpRequestControl passes to Tools.EncryptToBytes / DecryptBytesToBytes.
		public const string DesKey = "CHANGEME";

		static ICryptoTransform Des(bool encrypt)
		{
			var des = new DESCryptoServiceProvider();
			des.Mode = CipherMode.CBC;
			des.Key = Encoding.UTF8.GetBytes(DesKey);
			des.IV = Encoding.UTF8.GetBytes(DesKey);
			return encrypt ? des.CreateEncryptor() : des.CreateDecryptor();
		}

		static byte[] Run(ICryptoTransform t, byte[] data)
		{
			var ms = new MemoryStream();
			var cs = new CryptoStream(ms, t, CryptoStreamMode.Write);
			cs.Write(data, 0, data.Length);
			cs.FlushFinalBlock();
			return ms.ToArray();
		}

		public static byte[] Encrypt(byte[] data) { return Run(Des(true), data); }
		public static byte[] Decrypt(byte[] data) { return Run(Des(false), data); }

		public static byte[] GZip(byte[] data)
		{
			var ms = new MemoryStream();
			var gz = new GZipOutputStream(ms);
			gz.Write(data, 0, data.Length);
			gz.Close();
			return ms.ToArray();
		}

		// A request body as HttpRequestControl sends it: DES(UTF-8 JSON).
		public static string ReadRequest(byte[] body)
		{
			return Encoding.UTF8.GetString(Decrypt(body));
		}

		// A reply as HttpRequestControl reads it: DES(GZip(UTF-8 JSON)).
		public static byte[] WriteReply(string json)
		{
			return Encrypt(GZip(Encoding.UTF8.GetBytes(json)));
		}

		// config{ver}.bytes as FileCompression.DecompressBytesToString reads it: 5 property bytes,
		// the 8-byte length big-endian, then the LZMA data.
		public static byte[] Lzma(byte[] data)
		{
			var outMs = new MemoryStream();
			var lzma = new LzmaStream(new LzmaEncoderProperties(false, 1 << 20, 32), false, outMs);
			byte[] props = lzma.Properties;
			lzma.Write(data, 0, data.Length);
			lzma.Dispose();
			byte[] len = BitConverter.GetBytes((long)data.Length);
			if (BitConverter.IsLittleEndian) Array.Reverse(len);
			var result = new MemoryStream();
			result.Write(props, 0, 5);
			result.Write(len, 0, 8);
			byte[] packed = outMs.ToArray();
			result.Write(packed, 0, packed.Length);
			return result.ToArray();
		}
	}
}
