/*
 * Bindable state for the wish-well page: EZData properties and collections that PageXuYuanChi
 * writes and the view reads, such as cost, VIP text, countdown, log rows and reward packets. The
 * click handlers hold no logic of their own; each forwards to the page instance registered in
 * MainPageMgr's context, so PageXuYuanChi's Awake must have run first.
 */
using UnityEngine;
using EZData;

public class PageXuYuanChiContext : Context
{
    /// <summary>
    /// 活动排须VIP等级
    /// </summary>
    public EZData.Property<string> NeedVipLevelProperty = new EZData.Property<string>();
    public string NeedVipLevel
    {
        get { return NeedVipLevelProperty.GetValue(); }
        set { NeedVipLevelProperty.SetValue(value); }
    }

    /// <summary>
    /// 许愿记录
    /// </summary>
    public Collection<XuYuanChiLogItem> Logs = new Collection<XuYuanChiLogItem>(false);

    /// <summary>
    /// 是否显示许愿获得水晶球
    /// </summary>
    public EZData.Property<bool> HaveBallProperty = new EZData.Property<bool>();
    public bool HaveBall
    {
        get { return HaveBallProperty.GetValue(); }
        set { HaveBallProperty.SetValue(value); }
    }

    /// <summary>
    /// 弹出领取界面
    /// </summary>
    public EZData.Property<bool> IsShowGetProperty = new EZData.Property<bool>();
    public bool IsShowGet
    {
        get { return IsShowGetProperty.GetValue(); }
        set { IsShowGetProperty.SetValue(value); }
    }

    /// <summary>
    /// 红包样式个数
    /// </summary>
    public Collection<XuYuanChiRewardItem> Items = new Collection<XuYuanChiRewardItem>(false);

    /// <summary>
    /// 一次许愿所需钻石
    /// </summary>
    public EZData.Property<string> CostDiamProperty = new EZData.Property<string>();
    /// <summary>
    /// Kept as text, but PageXuYuanChi.OnClickLucky parses it with int.Parse, so it must hold a
    /// number when the player wishes.
    /// </summary>
    public string CostDiam
    {
        get { return CostDiamProperty.GetValue(); }
        set { CostDiamProperty.SetValue(value); }
    }

    /// <summary>
    /// 福豆滚滚玩法
    /// </summary>
    public EZData.Property<string> InfoContentProperty = new EZData.Property<string>();
    public string InfoContent
    {
        get { return InfoContentProperty.GetValue(); }
        set { InfoContentProperty.SetValue(value); }
    }

    /// <summary>
    /// 获得半球特效
    /// </summary>
    public EZData.Property<string> BollEffectProperty = new EZData.Property<string>();
    /// <summary>
    /// Used as a flag string: empty, or "1" once DelayShowReward starts a round.
    /// </summary>
    public string BollEffect
    {
        get { return BollEffectProperty.GetValue(); }
        set { BollEffectProperty.SetValue(value); }
    }

    /// <summary>
    /// 是否可以许愿
    /// </summary>
    public EZData.Property<bool> CanXuYuanProperty = new EZData.Property<bool>();
    /// <summary>
    /// False once the grade from the server exceeds the configured maximum.
    /// </summary>
    public bool CanXuYuan
    {
        get { return CanXuYuanProperty.GetValue(); }
        set { CanXuYuanProperty.SetValue(value); }
    }

    /// <summary>
    /// 是否有记录
    /// </summary>
    public EZData.Property<bool> HaveLogProperty = new EZData.Property<bool>();
    public bool HaveLog
    {
        get { return HaveLogProperty.GetValue(); }
        set { HaveLogProperty.SetValue(value); }
    }

    /// <summary>
    /// 活动剩余时间
    /// </summary>
    public EZData.Property<string> LastTimeProperty = new EZData.Property<string>();
    /// <summary>
    /// Countdown text refreshed about once per second by PageXuYuanChi.UpdateTimes, or the ended
    /// message.
    /// </summary>
    public string LastTime
    {
        get { return LastTimeProperty.GetValue(); }
        set { LastTimeProperty.SetValue(value); }
    }
    
    /// <summary>
    /// 返回
    /// </summary>
    public void OnClickBack()
    {
        // Closing goes through MainPageMgr rather than hiding the page directly.
        MonoSingleton<MainPageMgr>.instance.BringPageXuYuanChi(false);
    }

    /// <summary>
    /// 许愿
    /// </summary>
    public void OnClickLucky()
    {
        // The page checks the VIP level and the diamond cost before sending the wish request.
        MonoSingleton<MainPageMgr>.instance.Context.pageXuYuanChi.OnClickLucky();
    }

    /// <summary>
    /// 打开规则
    /// </summary>
    public void OnClickRule()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageXuYuanChi.OnClickRule();
    }

    /// <summary>
    /// 领取
    /// </summary>
    public void OnClickGet()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageXuYuanChi.OnClickGet();
    }

    /// <summary>
    /// 隐藏规则
    /// </summary>
    public void OnClickHide()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageXuYuanChi.OnClickHide();
    }
}
