/*
 * Tracks normal tasks in the base id dictionary, keyed by task id, and tracks bounty tasks in two
 * separate dictionaries. InitData sends "4001", then "4002" with view 0. ApplyDataBase(List)
 * replaces every task record, while the Dictionary overload merges progress updates and newly
 * added tasks. The bounty handlers take server responses whose "data" entry is a dictionary. They
 * update bountyDatas (keyed by task id) and bountyBoxDatas (box fields such as fetchState and
 * receiveCount), then broadcast Messenger events so views and red points refresh. The query
 * methods scan the stored records for claimable rewards, and the box check uses bit masks over an
 * activity task's state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserDailyTaskMgr : DataSingleton<UserDailyTaskMgr>
{
    public UserDailyTaskMgr()
    {

    }
    //过了零点时间
    public long lastGetBountyTime = 0;
    //赏金任务星级上限
	public int bountyStarLimit = 0;

	public int isTask = 1;
	/// <summary>
	/// Bounty task records keyed by their "id" field, with every value stored as a string. The
	/// handlers set "state" to "2" when a task is opened and to "3" in CostGetBountyReward, and
	/// HaveBountyTaskReward looks for "3".
	/// </summary>
	public Dictionary<string,Dictionary<string,string>> bountyDatas = new Dictionary<string, Dictionary<string, string>>();
	/// <summary>
	/// Holds the taskInfo fields from ApplyBountyData, including "fetchState" (a digit string,
	/// reset to "0000") and "receiveCount".
	/// </summary>
	public Dictionary<string,string> bountyBoxDatas = new Dictionary<string, string>();

    /// <summary>
    /// IsBountyUpHero treats a hero as boosted only when it is in this list and not in curHeroList.
    /// </summary>
    public List<string> bountyUpHeros = new List<string>();
    public List<string> curHeroList = new List<string>();

    public override void InitData()
    {
        base.InitData();

        MonoSingleton<HttpRequestControl>.instance.SendRequest("4001", null, true);
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("view", 0);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("4002", data, true);
    }

    /// <summary>
    /// Replaces the base loader. It clears all records, converts each entry's values with ToString,
    /// and keys each record by its task field. A repeated task id makes Dictionary.Add throw.
    /// "ResetDailyTasks" is broadcast afterwards.
    /// </summary>
    public override void ApplyDataBase(List<object> values)
    {
        idDataDic.Clear();
        foreach (Dictionary<string, object> entry in values)
        {
            var newDic = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> kv in entry)
            {
                if (!newDic.ContainsKey(kv.Key.ToString()))
                {
                    newDic.Add(kv.Key, kv.Value.ToString());
                }

            }
            idDataDic.Add(newDic[UserDailyTaskKey.task + string.Empty], newDic);
        }
        Messenger.Broadcast("ResetDailyTasks");
    }

    #region 赏金任务相关接口逻辑处理
    /// <summary>
    /// The task id from the response must already be in bountyDatas, or the indexer throws. The
    /// response also updates the stamp, the hero list and the box receiveCount, and the task's
    /// state becomes "2".
    /// </summary>
    public void OpenBountyTask(object datas)
    {
        Dictionary<string, object> data = datas as Dictionary<string, object>;
        Dictionary<string, object> data2 = data["data"] as Dictionary<string, object>;
        string taskId = data2["taskId"].ToString();
        bountyDatas[taskId]["stamp"] = data2["stamp"].ToString();
		bountyDatas[taskId]["state"] = "2";
		bountyDatas[taskId]["heros"] = data2["heros"].ToString();
		bountyBoxDatas["receiveCount"] = data2["receiveCount"].ToString();
        Messenger.Broadcast("ShowBountyTaskData");
        Messenger.Broadcast("ShowBountyTopTaskData");
    }

    /// <summary>
    /// Stores the first taskList entry under its own "id", overwriting any record with that id and
    /// leaving other records untouched. An empty taskList throws. When the response has "diamCost",
    /// that value is written into the user's diam property.
    /// </summary>
    public void GetBountyReward(object datas)
    {
        Dictionary<string, object> data = datas as Dictionary<string, object>;
        Dictionary<string, object> data2 = data["data"] as Dictionary<string, object>;
		bountyBoxDatas["fetchState"] = data2["fetchState"].ToString();

		List<object> taskList = data2["taskList"] as List<object>;
		Dictionary<string, object> temData = (Dictionary<string, object>)taskList[0];
		var newDic = new Dictionary<string, string>();
        foreach (KeyValuePair<string, object> kv in temData)
        {
            if (!newDic.ContainsKey(kv.Key.ToString()))
            {
                newDic.Add(kv.Key, kv.Value.ToString());
            }
        }
		string newTaskId = newDic["id"];
		bountyDatas[newTaskId] = newDic;

		if(data2.ContainsKey("diamCost"))
		{
			DataSingleton<UserMgr>.instance.SetValue(UserKey.diam+string.Empty,data2["diamCost"].ToString(),true);
		}
		
        Messenger.Broadcast("ShowBountyTaskData");
        Messenger.Broadcast("ShowBountyTopTaskData");
        Messenger.Broadcast("RefreshRedPoints");
    }

	/// <summary>
	/// First applies the user property changes from the response, then marks the named task's state
	/// as "3".
	/// </summary>
	public void CostGetBountyReward(object datas)
    {
        Dictionary<string, object> data = datas as Dictionary<string, object>;
        Dictionary<string, object> data2 = data["data"] as Dictionary<string, object>;
		DataSingleton<UserMgr>.instance.UpdateUserProperty(data2);
		string taskId = data2["taskId"].ToString();
		bountyDatas[taskId]["state"] = "3";
        Messenger.Broadcast("ShowBountyTaskData");
        Messenger.Broadcast("RefreshRedPoints");
    }

	/// <summary>
	/// Hands the "rewards" dictionary to UserMgr to apply and display, then stores the new box
	/// fetchState.
	/// </summary>
	public void GetBountyBoxReward(object datas)
	{
		Dictionary<string, object> data = datas as Dictionary<string, object>;
        Dictionary<string, object> data2 = data["data"] as Dictionary<string, object>;
		Dictionary<string, object> data3 = data2["rewards"] as Dictionary<string, object>;
		DataSingleton<UserMgr>.instance.UpdateAndShowRewards(data3);
		bountyBoxDatas["fetchState"] = data2["fetchState"].ToString();
		Messenger.Broadcast("ShowBountyTopTaskData");
		Messenger.Broadcast("RefreshRedPoints");
	}

    /// <summary>
    /// Resetting fetchState to "0000" means it holds no '1', so HaveBountyBoxReward reports false
    /// until new data arrives.
    /// </summary>
    public void ResetBountyBoxData()
    {
        lastGetBountyTime = MonoSingleton<ServerTimeMgr>.instance.ServerTime;
        bountyBoxDatas["fetchState"] = "0000";
        bountyBoxDatas["receiveCount"] = "0";
        Messenger.Broadcast("ShowBountyTopTaskData");
        Messenger.Broadcast("RefreshRedPoints");
    }

	/// <summary>
	/// Fully replaces both bounty dictionaries from the response's taskList and taskInfo. A
	/// repeated task id makes Add throw.
	/// </summary>
	public void ApplyBountyData(Dictionary<string,object> dic2)
	{
		List<object> taskList = dic2["taskList"] as List<object>;
        bountyDatas.Clear();
        bountyBoxDatas.Clear();
		foreach (Dictionary<string, object> entry in taskList)
        {
            var newDic = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> kv in entry)
            {
                if (!newDic.ContainsKey(kv.Key.ToString()))
                {
                    newDic.Add(kv.Key, kv.Value.ToString());
                }
            }
            bountyDatas.Add(newDic["id"],newDic);
		}
		Dictionary<string,object> taskInfo = dic2["taskInfo"] as Dictionary<string, object>;
		foreach(KeyValuePair<string,object> kv in taskInfo)
		{
			if (!bountyBoxDatas.ContainsKey(kv.Key.ToString()))
			{
				bountyBoxDatas.Add(kv.Key, kv.Value.ToString());
			}
		}
        lastGetBountyTime = MonoSingleton<ServerTimeMgr>.instance.ServerTime;
		Messenger.Broadcast("ApplyBountyData");
        Messenger.Broadcast("RefreshRedPoints");
    }
    #endregion

    /// <summary>
    /// This is an overload, not an override, and it merges incremental task updates into the
    /// existing records. It does nothing unless the result has a task entry. isDaily and isDab
    /// record which task groups changed, so the view can refresh each group.
    /// </summary>
    public void ApplyDataBase(Dictionary<string, object> result)
    {
        if (result != null)
        {
            if (result.ContainsKey(UserDailyTaskKey.task + string.Empty))
            {
                bool isDaily = false;
                bool isDab = false;
                Dictionary<string, object> dic2 = result[UserDailyTaskKey.task + string.Empty] as Dictionary<string,object>;
                if(dic2.ContainsKey(UserDailyTaskKey.progress + string.Empty))
                {
                    List<object> progress = dic2[UserDailyTaskKey.progress + string.Empty] as List<object>;
                    for (int i = 0; i < progress.Count; i++)
                    {
                        Dictionary<string, object> dic = progress[i] as Dictionary<string, object>;
                        string taskId = dic[UserDailyTaskKey.task + string.Empty].ToString();
                        // Progress entries for task ids that are not stored are ignored.
                        if (idDataDic.ContainsKey(taskId))
                        {
                            TaskType type = (TaskType)(int.Parse(idDataDic[taskId][UserDailyTaskKey.type + string.Empty].ToString()));
                            // Achievement tasks reported with state 1 are removed from the store
                            // instead of being updated.
                            if (type == TaskType.Achieve && int.Parse(dic[UserDailyTaskKey.state + string.Empty].ToString()) == 1)
                            {
                                idDataDic.Remove(taskId);
                                isDab = true;
                            }
                            else
                            {
                                if (type == TaskType.DailyTask || type == TaskType.Activity)
                                {
                                    isDaily = true;
                                }
                                else
                                {
                                    isDab = true;
                                }
                                // Copies the progress, stamp and state strings onto the existing
                                // record for every kept task.
                                idDataDic[taskId][UserDailyTaskKey.progress + string.Empty] = dic[UserDailyTaskKey.progress + string.Empty].ToString();
                                idDataDic[taskId][UserDailyTaskKey.stamp + string.Empty] = dic[UserDailyTaskKey.stamp + string.Empty].ToString();
                                idDataDic[taskId][UserDailyTaskKey.state + string.Empty] = dic[UserDailyTaskKey.state + string.Empty].ToString();
                            }
                        }
                    }
                    
                }

                if (dic2.ContainsKey("add"))
                {
                    List<object> data2 = dic2["add"] as List<object>;
                    for (int i = 0; i < data2.Count; i++)
                    {
                        Dictionary<string, object> dic = data2[i] as Dictionary<string, object>;
                        Dictionary<string, string> newDic = new Dictionary<string, string>();
                        foreach (KeyValuePair<string, object> kv in dic)
                        {
                            if (!newDic.ContainsKey(kv.Key.ToString()))
                            {
                                newDic.Add(kv.Key, kv.Value.ToString());
                            }
                        }
                        // Added tasks go through Dictionary.Add, so an id that is already stored
                        // throws.
                        idDataDic.Add(newDic[UserDailyTaskKey.task + string.Empty], newDic);
                        TaskType type = (TaskType)(int.Parse(newDic[UserDailyTaskKey.type + string.Empty]));
                        if (type == TaskType.DailyTask || type == TaskType.Activity)
                        {
                            isDaily = true;
                        }
                        else
                        {
                            isDab = true;
                        }
                    }
                }

                // Broadcasts only while the daily task page exists and is shown. It passes true
                // for the daily/activity group and false for the other group, and both can fire in
                // one call.
                if (MonoSingleton<MainPageMgr>.IsExist() 
                    && MonoSingleton<MainPageMgr>.instance.pageDailyTask
                    && MonoSingleton<MainPageMgr>.instance.pageDailyTask.IsShow)
                {
                    if (isDaily)
                    {
                        Messenger<bool>.Broadcast("GetDailyTaskData", true);
                    }
                    if (isDab)
                    {
                        Messenger<bool>.Broadcast("GetDailyTaskData", false);
                    }
                }

                Messenger.Broadcast("RefreshRedPoints");
                Messenger.Broadcast("UpdateCurrentTask");
            }
        }
    }

    /// <summary>
    /// State 3 counts as a claimable reward. With isTask "1", only DailyTask-type tasks are
    /// checked, and with "2", every other type is checked. Any other isTask value always returns
    /// false.
    /// </summary>
    public bool HaveDailyTaskReward(string isTask = "1")
    {
        foreach(Dictionary<string,string> taskInfo in IdDataDic.Values)
        {
            Dictionary<string, string> dic = taskInfo;
			TaskType type = (TaskType)(int.Parse(dic[UserDailyTaskKey.type.ToString()].ToString()));
            int state = int.Parse(dic[UserDailyTaskKey.state.ToString()].ToString());

            if (state == 3)
            {
                if((isTask == "2" && type != TaskType.DailyTask ) || (isTask == "1" && type == TaskType.DailyTask ))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// For each Activity-type task, bit i of its state is paired with the i-th ActivityMgr key, in
    /// the dictionary's enumeration order, and that key's activityreq. The method returns true when
    /// a set bit meets its requirement. For example, with state 5 (binary 101), bits 0 and 2 are
    /// set; if progress is 60 and key 0 needs 50, it returns true.
    /// </summary>
    public bool HaveDailyTaskBoxReward()
    {
        foreach (Dictionary<string, string> taskInfo in IdDataDic.Values)
        {
            Dictionary<string, string> dic = taskInfo;
            TaskType type = (TaskType)(int.Parse(dic[UserDailyTaskKey.type.ToString()].ToString()));
            if (type == TaskType.Activity)
            {
                int progress = int.Parse(dic[UserDailyTaskKey.progress.ToString()].ToString());
                int state = int.Parse(dic[UserDailyTaskKey.state.ToString()].ToString());
                List<string> actList = new List<string>();
                foreach(var act in DataSingleton<ActivityMgr>.instance.IdDataDic.Keys)
                {
                    actList.Add(act);
                }

                for (int i = 0; i < actList.Count; i++)
                {
                    int need = int.Parse(DataSingleton<ActivityMgr>.instance._GetValueByPropertyName(actList[i], ActivityKey.activityreq.ToString()));
                    int rewardState = (int)GetByte((ulong)state, (byte)i, 1);
                    if (rewardState == 1 && progress >= need)
                    {
                        return true;
                    }
                }

                
            }
           
        }
        return false;
    }

    /// <summary>
    /// Builds a mask of count bits starting at index and returns the masked bits shifted down. For
    /// example, with data 13 (1101), index 2 and count 2, the mask is 1100 and the result is 3. Bit
    /// positions are wrapped with &amp; 63.
    /// </summary>
    public ulong GetByte(ulong data, byte index, byte count)
    {
        ulong val = 0;
        for (int i = index; i < index + count; i++)
        {
            val |= (ulong)1 << (i & 63);
        }
        return (data & val) >> index;
    }

    /// <summary>
    /// Flips the bit at index with XOR, so data 6 with index 1 gives 4. A bit that was 0 becomes 1.
    /// </summary>
    public uint MakeZero(uint data, byte index)
    {
        return (uint)(data ^ (1 << index));
    }

    /// <summary>
    /// Returns data with the bit at index set, so 4 with index 0 gives 5. The ref argument itself
    /// is not changed.
    /// </summary>
    public uint MakeOne(ref uint data, byte index)
    {
        return data | ((uint)1 << index);
    }

	/// <summary>
	/// True as soon as any bounty record has state "3".
	/// </summary>
	public bool HaveBountyTaskReward()
    {
		
        foreach(Dictionary<string,string> taskInfo in bountyDatas.Values)
        {
            if(taskInfo["state"] == "3")
            {
                return true;
            }
        }
        return false;
    }

	/// <summary>
	/// True when fetchState holds any '1'. It throws if fetchState is missing, for example before
	/// any bounty data has been applied.
	/// </summary>
	public bool HaveBountyBoxReward()
	{
		//xx1x
		return bountyBoxDatas["fetchState"].Contains("1");
	}

    public bool IsBountyUpHero(string hid)
    {
        return bountyUpHeros.Contains(hid) && !curHeroList.Contains(hid);
    }

    #region 神域之巅星位赛相关变量
    public Dictionary<string, object> godPvpMatchData = null;
    public Dictionary<string, object> godPvpFightData = null;
    public List<object> godPvpRanks = null;
    public Dictionary<string, object> godPvpMyRank = null;
    public List<object> godPvpHistorys = null;
    public Dictionary<string, object> myGodPvpRank = null;
    #endregion
}
