/*
 * Red-packet item on the wish-well page that reports its first click to PageXuYuanChi through
 * MainPageMgr.
 */
using UnityEngine;
using EZData;

/// <summary>
/// 福豆滚滚红包样式Item
/// </summary>
public class XuYuanChiRewardItem : BaseItemContext {

    /// <summary>
    /// 是否可领取
    /// </summary>
    public EZData.Property<bool> IsRewardProperty = new EZData.Property<bool>();
    public bool IsReward
    {
        get { return IsRewardProperty.GetValue(); }
        set { IsRewardProperty.SetValue(value); }
    }

    /// <summary>
    /// 特效
    /// </summary>
    public EZData.Property<string> GetEffectProperty = new EZData.Property<string>();
    public string GetEffect
    {
        get { return GetEffectProperty.GetValue(); }
        set { GetEffectProperty.SetValue(value); }
    }
    
    /// <summary>
    /// 点击单个红包
    /// </summary>
    public override void OnClickItem()
    {
        // IsReward stops the same packet from being counted twice; DelayShowReward sets it back to
        // false when the packet is dealt again.
        if (IsReward)
            return;
        IsReward = true;
        GetEffect = "1";
        MonoSingleton<MainPageMgr>.instance.Context.pageXuYuanChi.OnClickItem();
    }

}
