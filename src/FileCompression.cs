/*
 * Static helpers that compress and decompress data with LZMA from the SevenZip SDK and with ZIP
 * and GZip from SharpZipLib, for both files and byte arrays. The LZMA data starts with a 5-byte
 * coder property block and an 8-byte uncompressed length, then the encoded stream. The file-based
 * LZMA methods read and write that length in the machine's byte order. The byte-array LZMA
 * decoders read it as big-endian. String variants decode the unpacked bytes as UTF-8.
 */
using System;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.GZip;

using SevenZip.Compression;
using SevenZip.Compression.LZMA;

public class FileCompression
{
    /// <summary>
    /// 使用LZMA7a方式压缩文件
    /// </summary>
    /// <param name="inFile">源文件路径</param>
    /// <param name="outFile">压缩后文件路径</param>
    public static void CompressFileLZMA(string inFile, string outFile)
    {
        // Output layout is 5 property bytes, then the 8-byte source length, then the encoded data;
        // DecompressFileLZMA reads that same layout back.
        Encoder coder = new Encoder();
        FileStream source = new FileStream(inFile, FileMode.Open);
        FileStream destination = new FileStream(outFile, FileMode.Create);

        // Write the encoder properties
        coder.WriteCoderProperties(destination);

        // Write the decompressed file size.
        destination.Write(BitConverter.GetBytes(source.Length), 0, 8);

        // Encode the file.
        coder.Code(source, destination, source.Length, -1, null);
        destination.Flush();
        destination.Close();
        source.Flush();
        source.Close();
    }

    /// <summary>
    /// 用LZMA7方式解压文件
    /// </summary>
    /// <param name="inFile">压缩文件路径</param>
    /// <param name="outFile">解压后文件路径</param>
    public static void DecompressFileLZMA(string inFile, string outFile)
    {
        Decoder coder = new Decoder();
        FileStream source = new FileStream(inFile, FileMode.Open);
        FileStream destination = new FileStream(outFile, FileMode.Create);

        // Read the decoder properties
        byte[] properties = new byte[5];
        // The first 5 bytes are the coder properties written by WriteCoderProperties.
        source.Read(properties, 0, 5);

        // Read in the decompress file size.
        byte[] fileLengthBytes = new byte[8];
        source.Read(fileLengthBytes, 0, 8);
        // Decoded in machine byte order, matching what CompressFileLZMA writes on the same kind of
        // machine.
        long fileLength = BitConverter.ToInt64(fileLengthBytes, 0);

        // Decompress the file.
        coder.SetDecoderProperties(properties);
        // The output size tells the decoder how many bytes to produce before it stops.
        coder.Code(source, destination, source.Length, fileLength, null);
        destination.Flush();
        destination.Close();
        source.Flush();
        source.Close();
    }

    /// <summary>
    /// LZMA7解压bytes返回string
    /// </summary>
    public static string DecompressBytesToString(byte[] bytes)
    {
        Decoder coder = new Decoder();
        MemoryStream source = new MemoryStream(bytes);
        MemoryStream destination = new MemoryStream();

        // Read the decoder properties
        byte[] properties = new byte[5];
        source.Read(properties, 0, properties.Length);

        // Read in the decompress file size.
        byte[] fileLengthBytes = new byte[8];
        source.Read(fileLengthBytes, 0, fileLengthBytes.Length);
        if (BitConverter.IsLittleEndian)
        {
            // Reversing on little-endian machines reads the length as big-endian: bytes 00 00 00
            // 00 00 00 01 00 give 256.
            Array.Reverse(fileLengthBytes);
        }
        long fileLength = BitConverter.ToInt64(fileLengthBytes, 0);

        // Decompress the file.
        coder.SetDecoderProperties(properties);
        coder.Code(source, destination, source.Length, fileLength, null);

        // The decoded stream is rewound and copied whole into an array before being turned into
        // text.
        byte[] _source = new byte[destination.Length];
        destination.Position = 0;
        destination.Read(_source, 0, _source.Length);
        string t = System.Text.Encoding.UTF8.GetString(_source);
        destination.Flush();
        destination.Close();
        source.Flush();
        source.Close();
        return t;
    }

    /// <summary>
    /// LZMA7解压bytes返回bytes
    /// </summary>
    public static byte[] DecompressBytesToBytes(byte[] bytes)
    {
        // Same header handling as DecompressBytesToString, including the big-endian length, but
        // the raw decoded bytes are returned.
        Decoder coder = new Decoder();
        MemoryStream source = new MemoryStream(bytes);
        MemoryStream destination = new MemoryStream();

        // Read the decoder properties
        byte[] properties = new byte[5];
        source.Read(properties, 0, properties.Length);

        // Read in the decompress file size.
        byte[] fileLengthBytes = new byte[8];
        source.Read(fileLengthBytes, 0, fileLengthBytes.Length);
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(fileLengthBytes);
        }
        long fileLength = BitConverter.ToInt64(fileLengthBytes, 0);

        // Decompress the file.
        coder.SetDecoderProperties(properties);
        coder.Code(source, destination, source.Length, fileLength, null);

        byte[] result = new byte[destination.Length];
        destination.Position = 0;
        destination.Read(result, 0, result.Length);
        destination.Flush();
        destination.Close();
        source.Flush();
        source.Close();
        return result;
    }

    /// <summary>
    /// ZIP压缩byte[]
    /// </summary>
    public static byte[] ZIPCompressToBytes(byte[] bytes)
    {
        MemoryStream stream = new MemoryStream();
        ZipOutputStream zipOutputStream = new ZipOutputStream(stream);
        // The payload is stored as one entry named "0"; the ZIP decompress helpers read only the
        // first entry.
        zipOutputStream.PutNextEntry(new ZipEntry("0"));
        zipOutputStream.Write(bytes, 0, bytes.Length);
        zipOutputStream.CloseEntry();
        // Finish writes the archive's central directory; without it the bytes would not form a
        // complete ZIP.
        zipOutputStream.Finish();
        stream.Flush();
        stream.Close();
        // MemoryStream.ToArray still returns the contents after the stream is closed.
        return stream.ToArray();
    }

    /// <summary>
    /// Zip解压byte[] 返回 string
    /// </summary>
    public static string ZIPDecompressBytesToString(byte[] bytes)
    {
        MemoryStream _newMs = new MemoryStream();
        MemoryStream memory = new MemoryStream(bytes);
        ZipInputStream zipInputStream = new ZipInputStream(memory);
        // Only the first entry is read; any later entries in the archive are ignored.
        zipInputStream.GetNextEntry();
        byte[] buffer = new byte[1024];
        int ctn = -1;
        // Copies 1 KB at a time until the entry's data is exhausted, signalled by a read of 0
        // bytes.
        while ((ctn = zipInputStream.Read(buffer, 0, buffer.Length)) > 0)
        {
            _newMs.Write(buffer, 0, ctn);
        }
        string t = System.Text.Encoding.UTF8.GetString(_newMs.ToArray());
        _newMs.Flush();
        _newMs.Close();
        memory.Flush();
        memory.Close();
        zipInputStream.CloseEntry();
        return t;
    }

    /// <summary>
    /// ZIP解压byte[] 返回 byte[]
    /// </summary>
    public static byte[] ZIPDecompressBytesToBytes(byte[] bytes)
    {
        MemoryStream _newMs = new MemoryStream();
        MemoryStream memory = new MemoryStream(bytes);
        ZipInputStream zipInputStream = new ZipInputStream(memory);
        zipInputStream.GetNextEntry();
        byte[] buffer = new byte[1024];
        int ctn = -1;
        while ((ctn = zipInputStream.Read(buffer, 0, buffer.Length)) > 0)
        {
            _newMs.Write(buffer, 0, ctn);
        }
        _newMs.Flush();
        _newMs.Close();
        memory.Flush();
        memory.Close();
        zipInputStream.CloseEntry();
        // The contents are taken after Close, which MemoryStream allows.
        return _newMs.ToArray();
    }

    /// <summary>
    /// GZIP压缩byte[]
    /// </summary>
    public static byte[] GZIPCompressToBytes(byte[] bytes)
    {
        MemoryStream stream = new MemoryStream();
        GZipOutputStream zipOutputStream = new GZipOutputStream(stream);

        zipOutputStream.Write(bytes, 0, bytes.Length);
        // Closing writes the GZip trailer; the array must be taken afterwards to include it.
        zipOutputStream.Close();

        var t = stream.ToArray();
        return t;
    }

    /// <summary>
    /// GZIP解压string格式bytes
    /// </summary>
    public static string GZIPDecompressBytesToString(byte[] bytes)
    {
        GZipInputStream s = new GZipInputStream(new MemoryStream(bytes));

        MemoryStream memoryStream = new MemoryStream();
        int n = 0;
        byte[] buffer = new byte[1024];
        // Reads until the GZip stream returns 0, then joins the pieces into one array.
        while ((n = s.Read(buffer, 0, buffer.Length)) != 0)
        {
            memoryStream.Write(buffer, 0, n);
        }
        byte[] Res = memoryStream.ToArray();
        return System.Text.Encoding.UTF8.GetString(Res);
    }

    /// <summary>
    /// GZIP解压bytes压缩包
    /// </summary>
    public static byte[] GZIPDecompressBytesToBytes(byte[] bytes)
    {
        GZipInputStream s = new GZipInputStream(new MemoryStream(bytes));
        MemoryStream memoryStream = new MemoryStream();
        int n = 0;
        byte[] buffer = new byte[1024];
        while ((n = s.Read(buffer, 0, buffer.Length)) != 0)
        {
            memoryStream.Write(buffer, 0, n);
        }
        byte[] Res = memoryStream.ToArray();
        return Res;
    }

    /// <summary>
    /// 压缩文件
    /// </summary>
    /// <param name="sourcefilename">源文件</param>
    /// <param name="zipfilename">压缩后文件</param>
    public static bool GZipFile(string sourcefilename, string zipfilename)
    {
        bool result = true;
        FileStream buffer = File.OpenRead(sourcefilename);
        GZipOutputStream stream = new GZipOutputStream(File.Open(zipfilename, FileMode.Create));
        try
        {
            //拷贝源文件
            byte[] bufferStream = new byte[buffer.Length];
            buffer.Read(bufferStream, 0, (int)buffer.Length);
            stream.Write(bufferStream, 0, bufferStream.Length);
        }
        catch (Exception ex)
        {
            // Exceptions during the copy are printed and reported as a false return instead of
            // being thrown.
            Console.WriteLine(ex.Message);
            result = false;
        }
        buffer.Close();
        // Closing the GZip stream writes its trailer and closes the output file.
        stream.Close();
        return result;
    }


    /// <summary>
    /// 解压文件
    /// </summary>
    /// <param name="zipfilename">被解压文件</param>
    /// <param name="unzipfilename">解压后文件</param>
    public static bool UnGzipFile(string zipfilename, string unzipfilename)
    {
        bool result = true;
        GZipInputStream stream = new GZipInputStream(File.OpenRead(zipfilename));
        FileStream buffer = File.Open(unzipfilename, FileMode.Create);
        try
        {
            int size = 2048;
            byte[] data = new byte[size];
            // The loop ends when a read returns 0; that last pass writes 0 bytes, which has no
            // effect.
            while (size > 0)
            {
                size = stream.Read(data, 0, size);
                buffer.Write(data, 0, size);
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            result = false;
        }
        buffer.Close();

        stream.Close();
        return result;
    }
}
