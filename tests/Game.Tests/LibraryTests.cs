/*
 * Unit tests for shared client libraries that need no server and no player frames: the round trips
 * of FileCompression's LZMA, GZip and Zip helpers, including the config.bytes layout; Messenger
 * delivering teach-step broadcasts to a TeachEventReciveBase receiver; and the JSON body that
 * HttpRequestControl queues for a request. Each test builds its own inputs and objects and then
 * removes them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

public class LibraryTests
{
    /// <summary>
    /// 2000 tab-separated lines with ids repeating every 37, and multi-byte UTF-8 text, so the data
    /// compresses well and also tests non-ASCII bytes.
    /// </summary>
    static byte[] Sample()
    {
        var sb = new StringBuilder();
        for (int i = 0; i < 2000; i++) sb.Append("type_hero.txt\tid\t").Append(i % 37).Append("\t英雄\n");
        return Encoding.UTF8.GetBytes(sb.ToString());
    }

    [Fact]
    public void FileCompressionRoundTripsLzmaFilesAndConfigBytes()
    {
        byte[] data = Sample();
        // A unique temporary folder keeps parallel runs from overwriting each other's files.
        string dir = Path.Combine(Path.GetTempPath(), "lzma_" + Guid.NewGuid());
        Directory.CreateDirectory(dir);
        string src = Path.Combine(dir, "in"), packed = Path.Combine(dir, "packed"), back = Path.Combine(dir, "back");
        File.WriteAllBytes(src, data);
        FileCompression.CompressFileLZMA(src, packed);
        FileCompression.DecompressFileLZMA(packed, back);
        Assert.Equal(data, File.ReadAllBytes(back));

        // config{ver}.bytes: the same 5 property bytes and LZMA data, with the length big-endian.
        byte[] config = File.ReadAllBytes(packed);
        // The repetitive sample must shrink to under a quarter of its size.
        Assert.True(config.Length < data.Length / 4);
        // Bytes 5 to 12 are the 8-byte length after the 5 property bytes; reversing them turns the
        // file's little-endian length into the big-endian order that the byte-array decompressors
        // read.
        Array.Reverse(config, 5, 8);
        Assert.Equal(Encoding.UTF8.GetString(data), FileCompression.DecompressBytesToString(config));
        Assert.Equal(data, FileCompression.DecompressBytesToBytes(config));
        // The folder is removed only when every assertion has passed.
        Directory.Delete(dir, true);
    }

    [Fact]
    public void FileCompressionRoundTripsGZipAndZip()
    {
        byte[] data = Sample();
        byte[] gz = FileCompression.GZIPCompressToBytes(data);
        // 0x1f is the first byte of the GZip header.
        Assert.Equal(0x1f, gz[0]);
        Assert.Equal(data, FileCompression.GZIPDecompressBytesToBytes(gz));
        Assert.Equal(Encoding.UTF8.GetString(data), FileCompression.GZIPDecompressBytesToString(gz));
        // Zip is only checked as a round trip, without any header byte.
        Assert.Equal(data, FileCompression.ZIPDecompressBytesToBytes(FileCompression.ZIPCompressToBytes(data)));
    }

    /// <summary>
    /// Makes the receiver's protected isBegin flag readable in the test.
    /// </summary>
    class StepProbe : TeachEventReciveBase
    {
        public bool Begun { get { return isBegin; } }
    }

    [Fact]
    public void MessengerBroadcastReachesListenerRegisteredBySrcClass()
    {
        var probe = new GameObject("probe").AddComponent<StepProbe>();
        probe.stepID = "lib_1";
        // A broadcast for a different step id must leave the probe untouched.
        Messenger<string>.Broadcast("OnOpenStep", "other");
        Assert.False(probe.Begun);
        Messenger<string>.Broadcast("OnOpenStep", "lib_1");
        Assert.True(probe.Begun);
        // The close broadcast for its own step clears the flag again.
        Messenger<string>.Broadcast("OnCloseStep", "lib_1");
        Assert.False(probe.Begun);
        UnityEngine.Object.DestroyImmediate(probe.gameObject);
        // Once the object is destroyed, the receiver must no longer react, so the flag stays
        // false.
        Messenger<string>.Broadcast("OnOpenStep", "lib_1");
        Assert.False(probe.Begun);
    }

    [Fact]
    public void HttpRequestBodyParsesBackToItsValues()
    {
        // The control gets a settings object whose releaseVersion is the one the body must carry.
        var ctrl = new GameObject("http").AddComponent<HttpRequestControl>();
        ctrl.serverSetting = new ServerSetting();
        ctrl.serverSetting.releaseVersion = "1.2.3";
        var values = new Dictionary<string, object>();
        values.Add("name", "勇者 \"A\"\n");
        values.Add("count", 42);
        values.Add("rate", 0.5);
        values.Add("ids", new List<object> { 1, "x", true, null });
        // The URL points at port 1 on loopback; the test reads the queued request rather than the
        // reply, so the network plays no part.
        ctrl.SendRequestByUrl("1001", values, false, "http://127.0.0.1:1/va");

        // requestList is private, so reflection reads it; the last entry is the request just
        // queued.
        var list = (List<RequestPack>)typeof(HttpRequestControl)
            .GetField("requestList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ctrl);
        RequestPack pack = list[list.Count - 1];
        UnityEngine.Object.DestroyImmediate(ctrl.gameObject);
        // What goes on the wire: the DES'd JSON, decrypted as the server does.
        byte[] wire = Tools.EncryptToBytes(pack.json, "CHANGEME");
        string json = Encoding.UTF8.GetString(Tools.DecryptBytesToBytes(wire, "CHANGEME"));
        var body = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;

        Assert.Equal("1001", body["cmd"]);
        Assert.Equal("勇者 \"A\"\n", body["name"]);
        // MiniJSON reads JSON integers as long, so 42 comes back as 42L, and the list's 1 as 1L.
        Assert.Equal(42L, body["count"]);
        Assert.Equal(0.5, body["rate"]);
        Assert.Equal(new List<object> { 1L, "x", true, null }, body["ids"]);
        // Beside the caller's values, the control adds cmd, the release version, a numeric
        // requestId and a numeric time.
        Assert.Equal("1.2.3", body["version"]);
        Assert.IsType<long>(body["requestId"]);
        Assert.IsType<long>(body["time"]);
    }
}
