// Stand-in for Unity's WWW: HTTP GET/POST through System.Net and file:// reads, done in the background and polled by isDone.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Each request counts itself in s_InFlight and runs Fetch on a thread-pool thread, which fills
    /// result or failure and then sets the volatile done flag. error and bytes read those fields
    /// only after done is set. Local paths are read from disk, and an HTTP error status still keeps
    /// the response body.
    /// </summary>
    public class WWW
    {
        readonly string url;
        volatile bool done;
        byte[] result;
        string failure;
        AudioClip clip;
        static int s_InFlight;

        /// <summary>Requests not answered yet (a player that runs frames back to back waits for them).</summary>
        public static int inFlight { get { return s_InFlight; } }

        public WWW(string url) : this(url, null) { }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            Interlocked.Increment(ref s_InFlight);
            ThreadPool.QueueUserWorkItem(_ => Fetch(postData));
        }

        void Fetch(byte[] postData)
        {
            try
            {
                string path = LocalPath(url);
                if (path != null)
                {
                    if (File.Exists(path)) result = File.ReadAllBytes(path);
                    else failure = "Couldn't open file " + path;
                    return;
                }
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                if (req.RequestUri.IsLoopback) req.Proxy = null;
                if (postData != null)
                {
                    req.Method = "POST";
                    req.ServicePoint.Expect100Continue = false;
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = postData.Length;
                    using (Stream s = req.GetRequestStream()) s.Write(postData, 0, postData.Length);
                }
                using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
                    result = ReadAll(resp);
            }
            catch (WebException e)
            {
                HttpWebResponse resp = e.Response as HttpWebResponse;
                if (resp != null)
                {
                    failure = (int)resp.StatusCode + " " + resp.StatusDescription;
                    using (resp) result = ReadAll(resp);
                }
                else failure = e.Message;
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
            finally
            {
                done = true;
                Interlocked.Decrement(ref s_InFlight);
            }
        }

        // file:// URLs and plain paths name a local file; anything else is fetched over HTTP.
        static string LocalPath(string url)
        {
            if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                return "/" + Uri.UnescapeDataString(url.Substring(5)).TrimStart('/');
            return url.Contains("://") ? null : url;
        }

        static byte[] ReadAll(WebResponse resp)
        {
            using (Stream s = resp.GetResponseStream())
            using (MemoryStream m = new MemoryStream())
            {
                s.CopyTo(m);
                return m.ToArray();
            }
        }

        public bool isDone { get { return done; } }
        /// <summary>Null on success, else the reason (an HTTP status line or the exception's message).</summary>
        public string error { get { return done ? failure : null; } }
        public byte[] bytes { get { return done && result != null ? result : new byte[0]; } }

        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        /// <summary>No audio decoding here: a blank clip named after the URL.</summary>
        public AudioClip audioClip { get { return clip ?? (clip = Resources.Blank<AudioClip>(url)); } }

        public void Dispose() { }

        public static string EscapeURL(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s ?? string.Empty))
            {
                char c = (char)b;
                if (char.IsLetterOrDigit(c) && b < 128 || c == '-' || c == '_' || c == '.') sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
