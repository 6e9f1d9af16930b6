/*
 * Downloads a remote file to a local path on a coroutine and returns a DownLoadAysn handle that
 * the caller polls for progress, completion and error. One request reads the remote size and a
 * second fetches the data; a partly written local file is resumed with an HTTP Range header. The
 * body is copied in chunks of at most 80 KB, one chunk per frame, and the handle's fields are
 * updated after each chunk. On failure or completion the handle's isDone is set and its streams
 * are closed.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Net;
using System.IO;

/// <summary>
/// 文件下载管理工具
/// </summary>
public class DownloadFileManager : MonoSingleton<DownloadFileManager>
{
    /// <summary>
    /// 根据文件路径下载文件
    /// </summary>
    /// <param name="url">下载文件路径</param>
    /// <param name="targetPath">本地存储路径（全路径字段）</param>
    public DownLoadAysn Download(string url, string targetPath)
    {
        // The handle is returned at once, before any network work; callers check isDone and error
        // on later frames.
        DownLoadAysn aysn = new DownLoadAysn();
        StartCoroutine(Download_Yield(aysn, url, targetPath));
        return aysn;
    }

    private IEnumerator Download_Yield(DownLoadAysn aysn, string url, string targetPath)
    {
        // Takes everything before the last '/', so "data/pack/a.bin" gives "data/pack"; the target
        // path must contain a '/'.
        string folderPath = targetPath.Substring(0, targetPath.LastIndexOf('/'));

        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
        HttpWebRequest requestForSize = (HttpWebRequest)WebRequest.Create(url);

        request.Timeout = 8000;
        requestForSize.Timeout = 8000;

        if (!Directory.Exists(folderPath))
        {
            DirectoryInfo di = Directory.CreateDirectory(folderPath);
        }
        FileStream fs;
        // Check if target file exists
        if (!File.Exists(targetPath))
        {
            // If not, create file and open
            fs = File.Create(targetPath);
            fs.Close();
            // The new empty file is reopened for writing so both branches leave fs as a writable
            // stream at position 0.
            fs = new FileStream(targetPath, FileMode.Create, FileAccess.Write);
        }
        else
        {
            // An existing file keeps its bytes; its length is treated as the count already
            // downloaded.
            fs = File.OpenWrite(targetPath);
        }

        // Local file length
        long readSumCtn = fs.Length;

        HttpWebResponse response = null;
        HttpWebResponse sizeResponse = null;

        long fileSize = 0;

        try
        {
            // Request to get file size
            sizeResponse = (HttpWebResponse)requestForSize.GetResponse();
            // ContentLength is -1 when the server sends no length, which falls into the
            // invalid-size branch below.
            fileSize = sizeResponse.ContentLength;
            sizeResponse.Close();
            // If file size is invalid
            if (fileSize <= 0)
            {
                aysn.isDone = true;
                aysn.progress = 1;
                aysn.error = "file size is 0!";
                fs.Close();
                yield break;
            }
            // checking local file with remote file
            if (readSumCtn >= fileSize)
            {
                aysn.isDone = true;
                aysn.progress = 1;
                aysn.needDecompress = false;
                fs.Close();
                yield break;
            }
            // Setting download start position
            if (readSumCtn > 0)
            {
                request.AddRange((int)readSumCtn);
                fs.Seek(readSumCtn, SeekOrigin.Current);
            }

            // Iitiate http response
            response = (HttpWebResponse)request.GetResponse();
        }
        catch (Exception ex)
        {
            aysn.isDone = true;
            aysn.error = ex.Message;

            fs.Close();

            if (sizeResponse != null) sizeResponse.Close();
            if (response != null) response.Close();
            Debuger.LogError("DownloadFile Error:" + ex.Message);
            yield break;
        }

        //get network stream
        Stream stream = response.GetResponseStream();

        // Caps each read at 81920 bytes, so the copy spreads across frames.
        int len = 1024 * 80;

        // Downloading
        while (readSumCtn < fileSize)
        { 
            // The last buffer shrinks to what is left; with fileSize 200000 and 163840 read, it
            // holds 36160 bytes.
            long remainCtn = fileSize - readSumCtn;
            byte[] buffer = null;
            if (remainCtn > len)
            {
                buffer = new byte[len];
            }
            else
            {
                buffer = new byte[remainCtn];
            }
            try
            {
                int readCtn = stream.Read(buffer, 0, buffer.Length);
                // A zero-byte read before fileSize is reached means the server closed early, which
                // is reported as an error.
                if (readCtn == 0) throw new IOException("Connection closed before download completed");

                readSumCtn += readCtn;
                fs.Write(buffer, 0, readCtn);

                // Progress is a fraction from 0 to 1, reaching 1 when the last chunk is written.
                aysn.progress = readSumCtn / (float)fileSize;
                aysn.currentSize = readSumCtn;
                aysn.fileSize = fileSize;
            }
            catch (Exception ex)
            {
                Debuger.LogError("Download Read Error:" + ex.Message);
                aysn.isDone = true;
                aysn.error = ex.Message;
                
                if (stream != null) stream.Close();
                if (response != null) response.Close();
                if (fs != null) fs.Close();

                yield break;
            }

            // Yields once per chunk so the main thread keeps running between reads.
            yield return null;
        }
        Debuger.Log("Over!!");
        aysn.isDone = true;
        aysn.error = null;

        stream.Close();
        response.Close();
        fs.Close();
    }
}

/// <summary>
/// Progress handle shared between the download coroutine and the caller: isDone is set when the
/// coroutine stops, error is non-null on a failure, and needDecompress is false when the file was
/// already complete.
/// </summary>
public class DownLoadAysn : YieldInstruction
{
    public float progress;
    public bool isDone;
    public string error;
    public bool needDecompress = true;
    public long fileSize;
    public long currentSize;

    public DownLoadAysn()
    {
        progress = 0;
        isDone = false;
        error = null;
        needDecompress = true;
    }
}
