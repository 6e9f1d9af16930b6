/*
 * Holds bindable data for a ranking reward list: the root context keeps a collection of rows, and
 * each row carries a ranking range text and its own collection of reward icon entries.
 */
using UnityEngine;
using EZData;

// 排行榜奖励
public class HugemoenyRewardContext : Context
{
    private readonly Collection<HugemoenyRewardInfo> _privateRewardList = new Collection<HugemoenyRewardInfo>(false);
    /// <summary>
	/// 排行榜奖励信息
	/// </summary>
	public Collection<HugemoenyRewardInfo> RewardList
    {
        get { return _privateRewardList; }
    }
}
/// <summary>
/// 具体奖励信息
/// </summary>
public class HugemoenyRewardInfo : Context
{
    /// <summary>
    /// One reward row; RankingNumber holds the rank range as display text, not as a number.
    /// </summary>
    private readonly Property<string> _privateRankingNumberProperty = new Property<string>();
    /// <summary>
    /// 综合排名区间
    /// </summary>
    public Property<string> RankingNumberProperty
    {
        get { return _privateRankingNumberProperty; }
    }
    /// <summary>
    /// 综合排名区间
    /// </summary>
    public string RankingNumber
    {
        get { return RankingNumberProperty.GetValue(); }
        set { RankingNumberProperty.SetValue(value); }
    }

    private readonly Collection<HugemoenyRewardIcon> _privateIconList = new Collection<HugemoenyRewardIcon>(false);
    /// <summary>
    /// 奖励信息
    /// </summary>
    public Collection<HugemoenyRewardIcon> IconList
    {
        get { return _privateIconList; }
    }
}
