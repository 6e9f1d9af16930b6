/*
 * Keeps bytes in one array that doubles in size when needed, with two cursors. Writes append at
 * the writer index and reads consume from ReaderIndex. ReadableBytes, ToArray and Write(other) all
 * see only the span between the two cursors. Every multi-byte number passes through WriteBigEndian
 * or ReadBigEndian, floats and doubles as their raw bit patterns, and strings as an int byte count
 * followed by UTF-8. MarkReaderIndex and ResetReaderIndex let a caller try a read and rewind,
 * while DiscardReadBytes and Clear reclaim space.
 */
using System;
using System.Text;

/// <summary>
/// Growable byte buffer with separate reader and writer indices, big-endian like the server's
/// DataOutput: short/int/long/float/double, char as 2 bytes, bool as 1 byte, UTF-8 strings with a
/// length prefix. Readable bytes lie between ReaderIndex and the writer index.
/// </summary>
public class ByteBuffer
{
	public enum LengthType
	{
		INT,
	}

	private byte[] buf;
	private int readerIndex;
	private int writerIndex;
	private int markedReaderIndex;

	private ByteBuffer(int capacity)
	{
		// The minimum of 1 means Allocate(0) still gets an array that EnsureWritable can double,
		// since doubling a length of 0 would stay 0.
		buf = new byte[Math.Max(capacity, 1)];
	}

	public static ByteBuffer Allocate(int capacity)
	{
		return new ByteBuffer(capacity);
	}

	public int ReaderIndex
	{
		get { return readerIndex; }
		set
		{
			if (value < 0 || value > writerIndex)
			{
				throw new IndexOutOfRangeException("ReaderIndex " + value);
			}
			readerIndex = value;
		}
	}

	public int ReadableBytes()
	{
		return writerIndex - readerIndex;
	}

	private void EnsureWritable(int count)
	{
		if (writerIndex + count <= buf.Length)
		{
			return;
		}
		// Doubles until the request fits. For example, length 8, writerIndex 6 and count 20 need
		// 26, so the size goes 16 and then 32. Only the bytes below writerIndex are copied, since
		// nothing above it can be read.
		int size = buf.Length * 2;
		while (size < writerIndex + count)
		{
			size *= 2;
		}
		byte[] bigger = new byte[size];
		Array.Copy(buf, bigger, writerIndex);
		buf = bigger;
	}

	private void CheckReadable(int count)
	{
		if (ReadableBytes() < count)
		{
			throw new IndexOutOfRangeException("need " + count + " bytes, readable " + ReadableBytes());
		}
	}

	private void WriteBigEndian(long value, int size)
	{
		EnsureWritable(size);
		// Fills from the last byte back, so the most significant byte comes first: 0x01020304 is
		// stored as 01 02 03 04. Negative shorts and ints are widened to long with their sign, and
		// only the low size bytes are kept.
		for (int i = size - 1; i >= 0; i--)
		{
			buf[writerIndex + i] = (byte)value;
			value >>= 8;
		}
		writerIndex += size;
	}

	private long ReadBigEndian(int size)
	{
		CheckReadable(size);
		long value = 0;
		for (int i = 0; i < size; i++)
		{
			// Rebuilds the value with the most significant byte first. The callers' casts restore
			// the sign: FF FE reads as 0xFFFE, which ReadShort turns into -2, while ReadChar keeps
			// it as 0xFFFE.
			value = (value << 8) | buf[readerIndex + i];
		}
		readerIndex += size;
		return value;
	}

	#region 写
	public void WriteByte(byte value)
	{
		EnsureWritable(1);
		buf[writerIndex++] = value;
	}

	public void WriteBoolean(bool value)
	{
		WriteByte(value ? (byte)1 : (byte)0);
	}

	public void WriteShort(short value)
	{
		WriteBigEndian(value, 2);
	}

	public void WriteChar(char value)
	{
		WriteBigEndian(value, 2);
	}

	public void WriteInt(int value)
	{
		WriteBigEndian(value, 4);
	}

	public void WriteLong(long value)
	{
		WriteBigEndian(value, 8);
	}

	public void WriteFloat(float value)
	{
		// GetBytes and ToInt32 use the same machine byte order, so the int carries the float's
		// IEEE bits unchanged and WriteBigEndian then sets the wire order. ReadFloat undoes the
		// same steps.
		WriteInt(BitConverter.ToInt32(BitConverter.GetBytes(value), 0));
	}

	public void WriteDouble(double value)
	{
		WriteLong(BitConverter.DoubleToInt64Bits(value));
	}

	public void WriteBytes(byte[] bytes)
	{
		WriteBytes(bytes, bytes.Length);
	}

	public void WriteBytes(byte[] bytes, int length)
	{
		EnsureWritable(length);
		Array.Copy(bytes, 0, buf, writerIndex, length);
		writerIndex += length;
	}

	/// <summary>
	/// Appends the readable bytes of another buffer, leaving that buffer unchanged.
	/// </summary>
	public void Write(ByteBuffer other)
	{
		int length = other.ReadableBytes();
		EnsureWritable(length);
		// Reads the other buffer's array directly, so that buffer's ReaderIndex stays where it
		// was.
		Array.Copy(other.buf, other.readerIndex, buf, writerIndex, length);
		writerIndex += length;
	}

	public void WriteUTF8String(string value, LengthType lengthType)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(value);
		WriteInt(bytes.Length);
		WriteBytes(bytes);
	}
	#endregion

	#region 读
	public byte ReadByte()
	{
		CheckReadable(1);
		return buf[readerIndex++];
	}

	public bool ReadBoolean()
	{
		return ReadByte() != 0;
	}

	public short ReadShort()
	{
		return (short)ReadBigEndian(2);
	}

	public char ReadChar()
	{
		return (char)ReadBigEndian(2);
	}

	public int ReadInt()
	{
		return (int)ReadBigEndian(4);
	}

	public long ReadLong()
	{
		return ReadBigEndian(8);
	}

	public float ReadFloat()
	{
		return BitConverter.ToSingle(BitConverter.GetBytes(ReadInt()), 0);
	}

	public double ReadDouble()
	{
		return BitConverter.Int64BitsToDouble(ReadLong());
	}

	public void ReadBytes(byte[] dst, int dstIndex, int length)
	{
		CheckReadable(length);
		Array.Copy(buf, readerIndex, dst, dstIndex, length);
		readerIndex += length;
	}

	public string ReadUTF8String(LengthType lengthType)
	{
		int length = ReadInt();
		CheckReadable(length);
		string value = Encoding.UTF8.GetString(buf, readerIndex, length);
		readerIndex += length;
		return value;
	}

	/// <summary>
	/// Absolute read; does not move ReaderIndex.
	/// </summary>
	public byte GetByte(int index)
	{
		if (index < 0 || index >= writerIndex)
		{
			throw new IndexOutOfRangeException("GetByte " + index);
		}
		return buf[index];
	}
	#endregion

	public void MarkReaderIndex()
	{
		markedReaderIndex = readerIndex;
	}

	public void ResetReaderIndex()
	{
		// The mark is not checked against writerIndex here, unlike a value given to the
		// ReaderIndex setter.
		readerIndex = markedReaderIndex;
	}

	public void Clear()
	{
		// Only the indices are reset. The array keeps its size and old bytes, which later writes
		// overwrite.
		readerIndex = writerIndex = markedReaderIndex = 0;
	}

	/// <summary>
	/// Moves the unread bytes to the front, freeing the space already read.
	/// </summary>
	public void DiscardReadBytes()
	{
		int length = ReadableBytes();
		Array.Copy(buf, readerIndex, buf, 0, length);
		// Keeps the mark on the same byte after the shift. A mark that was already behind
		// ReaderIndex is clamped to 0.
		markedReaderIndex = Math.Max(markedReaderIndex - readerIndex, 0);
		readerIndex = 0;
		writerIndex = length;
	}

	/// <summary>
	/// Copy of the readable bytes.
	/// </summary>
	public byte[] ToArray()
	{
		byte[] bytes = new byte[ReadableBytes()];
		Array.Copy(buf, readerIndex, bytes, 0, bytes.Length);
		return bytes;
	}
}
