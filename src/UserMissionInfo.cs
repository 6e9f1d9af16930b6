/*
 * Holds one mission's progress and sorts it by the digits of its id: normal, elite or nightmare.
 */
using System;

public class UserMissionInfo
{
    public string missionId;
    public int fightTime;
    public int star;
    public bool hasWin;
    public int reqLv;
    public bool canReplay;
    public int resetCount;
    public bool getFirstPassReward;

    /// <summary>
    /// Closed only when the mission is won and replay is off.
    /// </summary>
    public bool IsCloseByWin()
    {
        if (!canReplay && hasWin) 
        { 
            return true; 
        }
        return false;
    }

    /// <summary>
    /// "1" is normal by itself. Other ids need at least three characters, or Substring throws.
    /// Example: "102005" has prefix 102, starts with "1" and gives true; "104001" gives false.
    /// </summary>
    public bool IsNormal()
    {
        if (string.IsNullOrEmpty(missionId))
        {
            return false;
        }
        if (missionId == "1")
        {
            return true;
        }
        int parent = int.Parse(missionId.Substring(0, 3));
        return missionId.StartsWith("1") && parent <= 103;
    }

    public bool IsElite()
    {
        if (string.IsNullOrEmpty(missionId))
        {
            return false;
        }
        return missionId.StartsWith("2");
    }

    public bool IsNightmare()
    {
        if (string.IsNullOrEmpty(missionId))
        {
            return false;
        }
        return missionId.StartsWith("3");
    }
}
