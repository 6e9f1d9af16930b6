/*
 * Keeps chapter star-reward claim records keyed by chapter, loaded with request "2047" during
 * InitData. HasGetReward reads one per-slot flag field from a chapter's record.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserCkstarRewardMgr : DataSingleton<UserCkstarRewardMgr>
{
	public UserCkstarRewardMgr()
	{

	}
	
	public override string GetMainKey()
	{
        return UserCkstarRewardKey.chapter.ToString();
	}

    public override void InitData()
    {
        base.InitData();

        MonoSingleton<HttpRequestControl>.instance.SendRequest("2047", null, true);
    }
	
	
	public override void ApplyDataBase(List<object> values)
	{
        base.ApplyDataBase(values);
	}
	
	

	/// <summary>
	/// The index must be 1 to 3, and anything else logs an error and returns false. An empty id, or
	/// an id with no record, gives false. Otherwise the field "idx" + index is read, so index 2
	/// reads "idx2", and only "1" counts as claimed.
	/// </summary>
	public bool HasGetReward(string sceneRewardId, int index)
	{
        if (index > 3 || index < 1)
        {
            Debuger.LogError("HasGetReward index error");
            return false;
        }
		if(string.IsNullOrEmpty(sceneRewardId))
		{
			return false;
		}
        if (idDataDic.ContainsKey(sceneRewardId) && _GetValueByPropertyName(sceneRewardId, "idx" + index) == "1")
		{
			return true;
		}
		return false;
	}
}
