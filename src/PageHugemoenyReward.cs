/*
 * Fills the shared reward context the first time the reward page is brought in. Awake fetches
 * hugemoenyRewardContext from MainPageMgr and registers this page there. Each OnPreBringIn then
 * calls RefreshReward, which builds one HugemoenyRewardInfo for each GuildRankingReward record,
 * but only while RewardList is empty. Because the list lives in MainPageMgr's context rather than
 * on the page, its entries persist between openings and are not rebuilt.
 */
using UnityEngine;

public class PageHugemoenyReward : TweenPage
{
    HugemoenyRewardContext Context;

    protected override void Awake()
    {
        base.Awake();
        Context = MonoSingleton<MainPageMgr>.instance.Context.hugemoenyRewardContext;
        MonoSingleton<MainPageMgr>.instance.Context.pageHugemoenyReward = this;
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();

        RefreshReward();

    }

    private void RefreshReward()
    {
        // This empty check makes the build run once. Later bring-ins leave RewardList as it is,
        // even if GuildRankingRewardMgr's data has changed since.
        if (Context.RewardList.Count == 0)
        {
            var i = 0;
            foreach (var each in DataSingleton<GuildRankingRewardMgr>.instance.IdDataDic.Values)
            {
                var rewardinfo = new HugemoenyRewardInfo();
                // The info is added to the list before its fields are filled. It is the same
                // object either way, so the list sees the RankingNumber and icons set below.
                Context.RewardList.Add(rewardinfo);
                rewardinfo.RankingNumber = DataSingleton<LocalizationMgr>.instance.GetValue("第{0}名奖励：", each[GuildRankingRewardKey.id.ToString()]);
                var rewardStr = each[GuildRankingRewardKey.type_guildRankingReward.ToString()];
                // The reward field is a comma-separated list of cid&count pairs. For example,
                // "1001&5,1002&20" yields two icons: cid 1001 with Count "5", and cid 1002 with
                // Count "20". An entry without '&' makes the [1] index below throw
                // IndexOutOfRangeException.
                var rewardArr = rewardStr.Split(new char[1] { ',' });
                for (int a = 0; a < rewardArr.Length; a++)
                {
                    string cid = rewardArr[a].Split(new char[1] { '&' })[0];
                    string count = rewardArr[a].Split(new char[1] { '&' })[1];
                    var icon = new HugemoenyRewardIcon();
                    icon.cid = cid;
                    // The icon name is looked up from the cid, while Count keeps the raw text
                    // after '&' unchanged. IsShow is set true for every parsed entry.
                    icon.Icon = Tools.GetIconByDataId(cid);
                    icon.Count = count;
                    icon.IsShow = true;
                    rewardinfo.IconList.Add(icon);
                }
                i++;
            }
        }
    }
}
