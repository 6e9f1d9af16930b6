/*
 * Keeps world boss ranking data received as lists of loosely typed dictionaries, plus public
 * fields for the player's own rank, cooldowns and rob data. Each Apply method clears its private
 * list and refills it in place, so a list obtained earlier through its getter shows the new
 * contents. Items are cast with as, so an element that is not a Dictionary<string, object> is
 * stored as null instead of throwing.
 */
using System.Collections.Generic;

public class WorldBossRankMgr : DataSingleton<WorldBossRankMgr>
{
    private List<Dictionary<string, object>> userRankDatas = new List<Dictionary<string, object>>();
    private List<Dictionary<string, object>> guildRankDatas = new List<Dictionary<string, object>>();
    private List<Dictionary<string, object>> robIntegralUser = new List<Dictionary<string, object>>();

    /// <summary>
    /// No method of this class writes these public lists.
    /// </summary>
    public List<Dictionary<string, object>> topGuildData = new List<Dictionary<string, object>>();
    public List<Dictionary<string, object>> topUserData = new List<Dictionary<string, object>>();

    public List<Dictionary<string, object>> UserRankDatas
    {
        get { return userRankDatas; }
    }
    public List<Dictionary<string, object>> GuildRankDatas
    {
        get { return guildRankDatas; }
    }
    public List<Dictionary<string, object>> RobIntegralUser
    {
        get { return robIntegralUser; }
    }

    public int myRank = 0;
    public int myGRank = 0;
    public Dictionary<string, object> myRankDatas = new Dictionary<string, object>();
    public Dictionary<string, object> myGuildRankDatas = new Dictionary<string, object>();
    public string StartTimeStamp = string.Empty;

    public int bossCd;
    public int userRobCd;
    public Dictionary<string, object> robProtectTime = new Dictionary<string, object>();
    public List<object> robUserRoleData = new List<object>();

    public int totalSize;

    List<Dictionary<string, object>> notices = new List<Dictionary<string, object>>();
    public List<Dictionary<string, object>> Notices { get { return notices; } }

    public void ApplyNoticesDatas(List<object> list)
    {
        // Old notices are dropped before the new ones are added, so the list holds only the latest
        // call's items; a null list throws after the clear, leaving the list empty.
        notices.Clear();
        foreach (object item in list)
        {
            Dictionary<string, object> d = item as Dictionary<string, object>;
            notices.Add(d);
        }
    }

    public void ApplyUserRankDatas(List<object> list)
    {
        // Follows the same replace-in-place pattern as notices; entry order follows the incoming
        // list.
        userRankDatas.Clear();
        foreach (object item in list)
        {
            Dictionary<string, object> d = item as Dictionary<string, object>;
            userRankDatas.Add(d);
        }
    }

    public void ApplyGuildRankDatas(List<object> list)
    {
        guildRankDatas.Clear();

        foreach (object item in list)
        {
            Dictionary<string, object> d = item as Dictionary<string, object>;
            guildRankDatas.Add(d);
        }
    }

    public void ApplyRobIntegralUserDatas(List<object> list)
    {
        robIntegralUser.Clear();

        foreach (object item in list)
        {
            Dictionary<string, object> d = item as Dictionary<string, object>;
            robIntegralUser.Add(d);
        }
    }
}
