/*
 * Keeps the player's per-stage records, keyed by the stage id field. InitData loads them by
 * sending request "2045". Each chapter query scans every stored record and asks SceneTypeMgr for
 * that stage's chapter and type. It then sums stars or checks the pass flags of the stages that
 * match. On an empty store, the sums are 0 and the pass check is false.
 */
using System;
using UnityEngine;

public class UserCkpotMgr : DataSingleton<UserCkpotMgr>
{
	#region Overrides of DataSingleton<UserCkpotMgr>

    public UserCkpotMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();

        MonoSingleton<HttpRequestControl>.instance.SendRequest("2045", null, true);
    }

    public override string GetMainKey()
    {
        return UserCkpotKey.ckid.ToString();
    }
	#endregion

	/// <summary>
	/// Adds up the "star" field of every record whose stage matches both the chapter and the
	/// mission type. For example, matching stages holding 3 and 2 give 5. int.Parse throws if a
	/// stored star value is not an integer.
	/// </summary>
	public int GetStarByChapter(string missionType, string chapterId)
	{
		int starNum = 0;
		foreach(var dic in IdDataDic.Values)
		{
			string missionId = dic[UserCkpotKey.ckid.ToString()];
			string chapterIdTemp = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId,SceneTypeKey.chapter1);
			string missionTypeTemp = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId,SceneTypeKey.type);
			if(chapterIdTemp == chapterId && missionTypeTemp == missionType)
			{
				starNum += int.Parse(dic[UserCkpotKey.star.ToString()]);
			}
		}
		return starNum;
	}

	/// <summary>
	/// Works like GetStarByChapter, but only counts stages whose SceneTypeMgr isStar value equals
	/// "1".
	/// </summary>
	public int GetTotalStarByChapter(string missionType ,string chapterId)
	{
        int starNum = 0;
        foreach (var dic in IdDataDic.Values)
        {
            string missionId = dic[UserCkpotKey.ckid.ToString()];
            string chapterIdTemp = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId, SceneTypeKey.chapter1);
            string missionTypeTemp = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId, SceneTypeKey.type);
            string isStar = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId, SceneTypeKey.isStar.ToString());
			
            if (chapterIdTemp == chapterId && missionTypeTemp == missionType && isStar.Equals ("1"))
            {
                starNum += int.Parse(dic[UserCkpotKey.star.ToString()]);
            }
        }
        return starNum;
	}

	/// <summary>
	/// Returns true only when at least one record matches and no matching record has passed equal
	/// to 0. The first unpassed match returns false at once, and having no matches also gives
	/// false.
	/// </summary>
	public bool hasPassChapter(string missionType ,string chapterId)
	{
		bool haveChapter = false;
		foreach(var dic in IdDataDic.Values)
		{
			string missionId = dic[UserCkpotKey.ckid.ToString()];
			string chapterIdTemp = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId,SceneTypeKey.chapter1);
			string missionTypeTemp = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId,SceneTypeKey.type);
			if(chapterIdTemp == chapterId && missionTypeTemp == missionType)
			{
				haveChapter = true;
				int isPass = int.Parse(dic[UserCkpotKey.passed.ToString()]);
				if(isPass == 0)
				{
					return false;//没有通过
				}
			}
		}
		if(haveChapter)
		{
			return true;//有该关者，且通过
		}
		return false;
	}

	public bool IsPassed(string missionId)
	{
		// A stage counts as passed only when its stored passed value is exactly the string "1".
		return _GetValueByPropertyName(missionId, UserCkpotKey.passed.ToString()) == "1";
	}

	
}
