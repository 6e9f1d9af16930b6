/*
 * Holds light-battle data as public fields of untyped lists, dictionaries and strings, with no
 * behavior of its own.
 */
using System.Collections.Generic;

public class LightBattleModel
{
    public List<object> rankData;
    public Dictionary<string, object> mData;
    public Dictionary<string, object> rewardRecord;
    public string mRank;
    public string rewardScore;
    public List<object> users;
    public List<object> talents;
    public List<object> roles;
}
