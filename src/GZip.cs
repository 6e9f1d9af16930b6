/*
 * Packs the top-level files of a folder into one GZip file and unpacks them again. Compress reads
 * each file into a serializable name-and-bytes record, puts the records in an ArrayList,
 * serializes the list with BinaryFormatter and gzips the result. DeCompress gunzips into memory
 * and deserializes through a binder that accepts only those two types, then writes each record
 * into the target folder under its bare file name. Gzip and DeGzip compress or expand a single
 * file with the framework's GZipStream.
 */
using System.Collections;
using System.IO;
using System.IO.Compression;
using System;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;

public class GZip
{
    /// <summary>
    /// Record for one packed file; the name is the full path given at pack time, and only its file
    /// name part is used when unpacking.
    /// </summary>
    [Serializable]
    class SerializeFileInfo
    {
        String fileName;

        /// <summary>
        /// 文件名
        /// </summary>
        public String FileName
        {
            get { return fileName; }
        }

        byte[] fileBuffer;

        /// <summary>
        /// 文件字节流
        /// </summary>
        public byte[] FileBuffer
        {
            get { return fileBuffer; }
        }

        public SerializeFileInfo(String name, byte[] buffer)
        {
            fileName = name;
            fileBuffer = buffer;
        }
    }

    /// <summary>
    /// 只允许反序列化文件列表类型
    /// </summary>
    sealed class SerializeFileInfoBinder : System.Runtime.Serialization.SerializationBinder
    {
        /// <summary>
        /// Limits deserialization to ArrayList and SerializeFileInfo by their full type names; any
        /// other type throws, which aborts the deserialization.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(ArrayList).FullName)
            {
                return typeof(ArrayList);
            }
            if (typeName == typeof(SerializeFileInfo).FullName)
            {
                return typeof(SerializeFileInfo);
            }
            throw new System.Runtime.Serialization.SerializationException("Unexpected type: " + typeName);
        }
    }

    /// <summary>
    /// 压缩一个目录下的所有文件。
    /// </summary>
    /// <param name="dirPath">被压缩的目录全路径。</param>
    /// <param name="fileName">压缩后的文件名。</param>
    public static void Compress(string dirPath, string fileName)
    {
        ArrayList alFiles = new ArrayList();
        // Only files directly in the folder are packed; subfolders are not searched.
        string[] files = Directory.GetFiles(dirPath);
        foreach (string filePath in files)
        {
            byte[] buffer = File.ReadAllBytes(filePath);
            SerializeFileInfo sfi = new SerializeFileInfo(filePath, buffer);
            alFiles.Add(sfi);
        }

        System.Runtime.Serialization.IFormatter formatter
        = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        using (Stream stream = new MemoryStream())
        {
            formatter.Serialize(stream, alFiles);//序列化保存要压缩的文件。
            // Rewinds so CreateCompressFile reads the serialized data from its start.
            stream.Position = 0;
            CreateCompressFile(stream, fileName);//压缩文件
        }
    }

    /// <summary>
    /// 解压一个压缩文件到指定目录。
    /// </summary>
    /// <param name="fileName">压缩文件的全路径。</param>
    /// <param name="dirPath">指定被解压到的目录。</param>
    public static void DeCompress(string fileName, String dirPath)
    {
        using (Stream inFile = File.OpenRead(fileName))
        {
            using (Stream streams = new MemoryStream())
            {
                GZipInputStream zipInputStream = new GZipInputStream(inFile);
                int size = 2048;
                byte[] buffer = new byte[size];
                // Inflates 2 KB at a time into memory until a read returns 0.
                while (size > 0)
                {
                    size = zipInputStream.Read(buffer, 0, size);
                    streams.Write(buffer, 0, size);
                }
                streams.Flush();
                // Rewinds so the deserializer starts at the first byte.
                streams.Position = 0;
                DeSerializeFiles(streams, dirPath);
                zipInputStream.Close();
            }
        }
    }

    /// <summary>
    /// 解压一个压缩文件到指定目录。
    /// </summary>
    /// <param name="streamBytes">压缩包格式bytes数组。</param>
    /// <param name="dirPath">指定被解压到的目录。</param>
    public static void DeCompress(byte[] streamBytes, String dirPath)
    {
        using (Stream inFile = new MemoryStream(streamBytes))
        {
            using (Stream streams = new MemoryStream())
            {
                GZipInputStream zipInputStream = new GZipInputStream(inFile);
                int size = 2048;
                byte[] buffer = new byte[size];
                while (size > 0)
                {
                    size = zipInputStream.Read(buffer, 0, size);
                    streams.Write(buffer, 0, size);
                }
                streams.Flush();
                streams.Position = 0;
                DeSerializeFiles(streams, dirPath);
                zipInputStream.Close();
            }
        }
    }

    /// <summary>
    /// 反序列化流为文件
    /// </summary>
    static void DeSerializeFiles(Stream s, string dirPath)
    {
        System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        formatter.Binder = new SerializeFileInfoBinder();
        ArrayList al = (ArrayList)formatter.Deserialize(s);

        // Each list element is cast to SerializeFileInfo as the loop runs.
        foreach (SerializeFileInfo sfi in al)
        {
            // The folder and the name are joined as strings, so dirPath needs a trailing
            // separator: "out/" and "a.txt" give "out/a.txt", but "out" gives "outa.txt".
            string d = dirPath + Path.GetFileName(sfi.FileName);
            using (FileStream fs = new FileStream(d, FileMode.Create, FileAccess.Write))
            {
                fs.Write(sfi.FileBuffer, 0, sfi.FileBuffer.Length);
                fs.Close();
            }
        }
    }

    /// <summary>
    /// [private]生产压缩流.
    /// </summary>
    static void CreateCompressFile(Stream source, String destinationName)
    {
        // Reads the whole source into one buffer and gzips it into the named file, closing both
        // streams at the end.
        GZipOutputStream zipOutputStream = new GZipOutputStream(File.Open(destinationName, FileMode.Create));
        try
        {
            // 拷贝源文件。
            byte[] buffer = new byte[source.Length];
            source.Read(buffer, 0, (int)source.Length);
            zipOutputStream.Write(buffer, 0, buffer.Length);
        }
        catch (Exception ex)
        {
            // Errors during the copy are printed and not rethrown, so the caller sees no failure.
            Console.WriteLine(ex.Message);
        }
        source.Close();
        zipOutputStream.Close();
    }


    public static void Gzip(string SourceFile, string GzipFile)
    {
        using (FileStream inFile = File.OpenRead(SourceFile))
        {
            FileStream outFile = File.Create(GzipFile);
            // Copies in 40 KB chunks; the final pass reads 0 bytes and writes nothing.
            byte[] buffer = new byte[1024 * 40];
            GZipStream zip = null;
            try
            {
                zip = new GZipStream(outFile, CompressionMode.Compress);
                int n = 0;
                do
                {
                    n = inFile.Read(buffer, 0, buffer.Length);
                    zip.Write(buffer, 0, n);
                }
                while (n > 0);
            }
            catch
            {
                // Rethrows unchanged; the finally block still closes all three streams.
                throw;
            }
            finally
            {
                zip.Close();
                inFile.Close();
                outFile.Close();
            }
        }
    }

    public static void DeGzip(string GzipFile, string FilePath)
    {
        FileStream inFile = File.OpenRead(GzipFile);
        // Strips the file name to get the folder, so "a/b/c.txt" becomes "a/b". Missing folders
        // are created before the output file is opened.
        string path = Path.GetDirectoryName(FilePath);
        if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        FileStream outFile = File.Create(FilePath);
        GZipStream zip = null;
        byte[] buffer = new byte[1024 * 40];
        try
        {
            // leaveOpen is true, so closing zip leaves inFile open; inFile is closed on its own in
            // the finally block.
            zip = new GZipStream(inFile, CompressionMode.Decompress, true);
            int morebytes = 0;
            do
            {
                morebytes = zip.Read(buffer, 0, buffer.Length);
                outFile.Write(buffer, 0, morebytes);
            } while (morebytes > 0);
        }
        catch
        {
            throw;
        }
        finally
        {
            inFile.Close();
            outFile.Close();
            zip.Close();
        }

    }
}
