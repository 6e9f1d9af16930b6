/*
 * Checks two game classes without a server: ByteUtil round-trips a map through a ByteBuffer, and
 * TypeGuildMgr maps contributions to levels.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameClassesTests
{
    // Tags 1-12 (byte[] is the one array Serialize writes as an array; other arrays are ILists).
    [Fact]
    public void ByteUtilRoundTripsEveryTagThroughByteBuffer()
    {
        var src = new Dictionary<object, object>
        {
            { "double", 1.5d }, { "float", 2.25f }, { "long", -1234567890123L }, { "int", -42 },
            { "short", (short)-7 }, { "byte", (byte)200 }, { "char", '汉' }, { "bool", true },
            { "string", "聊天 chat" },
            { "list", new List<object> { 1, "two" } },
            { "map", new Dictionary<object, object> { { "k", 3L } } },
            { "bytes", new byte[] { 0, 10, 255 } },
        };
        ByteBuffer sent = ByteUtil.Serialize(src);
        // Four bytes are far fewer than the message, so the test also expects WriteBytes to grow
        // the buffer.
        ByteBuffer received = ByteBuffer.Allocate(4);
        received.WriteBytes(sent.ToArray());

        var back = (Dictionary<object, object>)ByteUtil.Unserialize(received);

        Assert.Equal(0, received.ReadableBytes());
        Assert.Equal(src.Count, back.Count);
        foreach (var pair in src)
        {
            // Values are boxed, so each must come back with its own type: the map's 3L as a long,
            // not an int.
            Assert.Equal(pair.Value, back[pair.Key]);
        }
    }

    [Fact]
    public void TypeGuildMgrLoadsItsTableAndFindsTheLevelOfAContribution()
    {
        var mgr = new GameObject("TypeGuildMgr").AddComponent<TypeGuildMgr>();
        mgr.LoadTxtData("战队等级\nid\tdemand\tmaxmember\n1\t100\t20\n2\t200\t25\n3\t300\t30\n");

        // The level is the first whose demand exceeds the contribution, capped at the last row: 99
        // gives 1, 150 gives 2 (maxmember 25) and 350 gives 3. Progress is 150 less the previous
        // demand of 100, out of level 2's demand of 200.
        Assert.Equal(1, mgr.GuildLevelByContribution(99));
        Assert.Equal(3, mgr.GuildLevelByContribution(350));
        Assert.Equal("25", mgr.GetGuildInforByContribution(150, TypeGuildKey.maxmember));
        int current, max;
        mgr.GetContributionProgressValues(150, TypeGuildKey.demand, out current, out max);
        Assert.Equal(50, current);
        Assert.Equal(200, max);
    }
}
