/*
 * Shows the guild forecast reward page. On each bring-in it sets the rule text, and the first time
 * only it builds one reward entry per row of the forecast reward table, each with one icon per
 * configured item. The shared context from MainPageMgr keeps those entries, so later openings
 * reuse them.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageGuildForcastReward : TweenPage
{

    public PageGuildForcastRewardContext Context;

    #region System
    protected override void Awake ()
    {
        base.Awake ();
        Context = MainPageMgr.instance.Context.pageGuildForcastRewardContext;
    }


    protected override void OnPreBringIn ()
    {
        // 父方法把页面显示好
        base.OnPreBringIn ();
        RefreshRewards ();
    }
    #endregion


    /// <summary>
    /// 刷新奖励列表
    /// </summary>
    private void RefreshRewards ()
    {
        Context.InfoText = DataSingleton<LocalizationMgr>.instance.GetValue ("1.成功预测1支队伍，可获得三等奖\n2.成功预测2支队伍，可获得二等奖\n3.成功预测所有队伍，可获得一等奖");
        // The list lives in the shared context, so it is filled only while empty and then kept.
        if (Context.RewardList.Count == 0) {
            int nextRewardIndex = 1;
            foreach (Dictionary<string,string> tDic in DataSingleton<GuildForecastRewardMgr>.instance.IdDataDic.Values) {
                PageGuildForcastRewardContext.RewardContext tReward = new PageGuildForcastRewardContext.RewardContext ();
                Context.RewardList.Add (tReward);
                tReward.Name = DataSingleton<LocalizationMgr>.instance.GetValue ("{0}等奖",Tools.GetChineseNumber (nextRewardIndex));
                string strItemList = tDic [GuildForecastRewardKey.type_guildForecastReward.ToString ()];
                // Items are comma separated and each is written as id&count. For example,
                // "12&3,15&1" gives two icons: id 12 with count 3 and id 15 with count 1.
                string[] arrItem = strItemList.Split (',');


                for (int i = 0; i<arrItem.Length; i++) {
                    string strItem = arrItem [i].Split ('&') [0];
                    string count = arrItem [i].Split ('&') [1];
                    PageGuildForcastRewardContext.RewardIconContext tIconContext = new PageGuildForcastRewardContext.RewardIconContext ();
                    tReward.IconList.Add (tIconContext);
                    tIconContext.IsShow = true;
                    tIconContext.Icon = Tools.GetIconByDataId (strItem);
                    tIconContext.Count = count;
                    
                }
                nextRewardIndex++;
            }
        }

    }
}
