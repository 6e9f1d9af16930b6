/*
 * A tweened page that, before each bring-in, rebuilds the rule text and two reward lists in the
 * shared ProtossRuleContext from configuration tables. BrushRule resets the scroll view, empties
 * both lists, loads the rule text, and then calls SetReward for the rank table and for the reach
 * table. SetReward turns each table row into a ProtossRuleReInfor with a title and three reward
 * icon/amount slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EZData;

public class PageProtossRule : TweenPage
{
	public UIScrollView sv;
	private ProtossRuleContext protossRuleContext;
	protected override void Awake()
	{
		base.Awake();
		// The context comes from MainPageMgr, so the lists filled here are the ones the bound UI
		// shows.
		protossRuleContext = MonoSingleton<MainPageMgr>.instance.Context.protossRuleContext;
	}
	
	protected override void OnPreBringIn()
	{
		base.OnPreBringIn();
		BrushRule();
	}
    
	void BrushRule()
	{
		if(sv!=null)
		{
			sv.ResetPosition();
		}
		// 奖励数据初始化
		if(protossRuleContext.ReachRewardList!=null&&protossRuleContext.ReachRewardList.Count>=1)
		{
			// Emptied before refilling so that opening the page again does not duplicate rows.
			protossRuleContext.ReachRewardList.Clear();
		}
        if (protossRuleContext.RankRewardList != null && protossRuleContext.RankRewardList.Count >= 1)
        {
            protossRuleContext.RankRewardList.Clear();
        }
		
		// 规则
		protossRuleContext.RuleContext = MonoSingleton<FirstInitData>.instance.ConfigDatas["GuildProtossRule.txt"].ToString();
		
		// 配置表内容奖励 -- 排名
		var RankDic = DataSingleton<GuildProtossRewardMgr>.instance.IdDataDic;
		// 配置表内容奖励 -- 达标
		var ReachDic = DataSingleton<GuildprotossReachMgr>.instance.IdDataDic;
		
		// 基本信息数据初始化
        SetReward(RankDic, protossRuleContext.RankRewardList, 0);
        SetReward(ReachDic, protossRuleContext.ReachRewardList, 1);

	}
	/// <summary>
	///  配置表内容与内存数据配置
	/// </summary>
	/// <param name="RankDic">Rank dic. 配置表数据</param>
	/// <param name="ReList">Re list.	 对应的数据源</param>
	/// <param name="Types">Types. 0-排名奖励   1-达成奖励 </param>
    void SetReward(Dictionary<string, Dictionary<string, string>> RankDic, Collection<ProtossRuleReInfor> ReList, int Types)
	{
		// Adds one row per table entry, in dictionary enumeration order.
		foreach (var item in RankDic)
		{
			ProtossRuleReInfor reInfor = new ProtossRuleReInfor();
			if(Types==0)
			{
				reInfor.ReTitle = item.Value[GuildProtossRewardKey.rankName.ToString()];
			}
			else{
				// Reach rows get a localised title built from the row id; rank rows use the
				// table's rankName.
				reInfor.ReTitle = DataSingleton<LocalizationMgr>.instance.GetValue("{0}以上",item.Value[GuildProtossRankKey.id.ToString()]);
			}
			string Rewards = string.Empty;
			if (Types == 0)
			{
				Rewards = DataSingleton<GuildProtossRewardMgr>.instance._GetValueByPropertyName(item.Value[GuildProtossRankKey.id.ToString()], GuildProtossRewardKey.protossRankingReward.ToString());
			}
			if (Types == 1)
			{
                Rewards = DataSingleton<GuildprotossReachMgr>.instance.GetValue(item.Value[GuildProtossRankKey.id.ToString()]);
			}
			
			
			// Split always returns at least one element, so an empty reward string is checked
			// first and leaves the first slot empty.
			if(!string.IsNullOrEmpty(Rewards) && Rewards.Split(',').Length>=1)
			{
				// Each reward is "itemId&amount". For example, "a&3,b&1" fills slot 1 with a's
				// icon and 3, slot 2 with b's icon and 1, and slot 3 with the placeholder.
				string temp1 = Rewards.Split(',')[0];
				reInfor.ReIcon1 = Tools.GetIconByDataId(temp1.Split('&')[0]);
				reInfor.ReNumber1 = temp1.Split('&')[1];
			}
			else
			{
				// An unused slot gets a fixed placeholder sprite name and an empty amount.
				reInfor.ReIcon1 = "AAAACCCC";
				reInfor.ReNumber1 = "";
			}
			
			if(Rewards.Split(',').Length>=2)
			{
				string temp2 = Rewards.Split(',')[1];
				reInfor.ReIcon2 = Tools.GetIconByDataId(temp2.Split('&')[0]);
				reInfor.ReNumber2 = temp2.Split('&')[1];
			}
			else
			{
				reInfor.ReIcon2 = "AAAACCCC";
				reInfor.ReNumber2 = "";
			}
			
			// Rewards after the third one are not shown.
			if(Rewards.Split(',').Length>=3)
			{
				string temp3 = Rewards.Split(',')[2];
				reInfor.ReIcon3 = Tools.GetIconByDataId(temp3.Split('&')[0]);
				reInfor.ReNumber3 = temp3.Split('&')[1];
			}
			else
			{
				reInfor.ReIcon3 = "AAAACCCC";
				reInfor.ReNumber3 = "";
			}
            ReList.Add(reInfor);
		}
	}
	// Use this for initialization
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		
	}
}
