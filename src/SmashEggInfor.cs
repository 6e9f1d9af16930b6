/// <summary>
/// 砸蛋界面实体类,图标信息用于砸蛋数据获取
/// </summary>
public class SmashEggInfor : EZData.Context
{
    /// <summary>
    /// 是否在砸蛋
    /// </summary>
    public bool DoSmashingEgg = false;
    /// <summary>
    /// 蛋道具信息
    /// </summary>
    public string ItemIdAndNumber = string.Empty;
    /// <summary>
    /// 英雄图标
    /// </summary>
    public EZData.Property<string> IconProperty { get; private set; } = new EZData.Property<string>();
    /// <summary>
    /// Same bindable pattern as SmashEggIconInfor. This entry, kept in the context's EggList, also
    /// takes the clicks for its slot and is overwritten with the won item when the egg opens.
    /// </summary>
    public string Icon
    {
        get { return this.IconProperty.GetValue(); }
        set { this.IconProperty.SetValue(value); }
    }
    /// <summary>
    /// 是否为英雄
    /// </summary>
    public EZData.Property<bool> IsHeroProperty { get; private set; } = new EZData.Property<bool>();
    public bool IsHero
    {
        get { return this.IsHeroProperty.GetValue(); }
        set { this.IsHeroProperty.SetValue(value); }
    }
    /// <summary>
    /// 英雄碎片背景
    /// </summary>
    public EZData.Property<string> HeroBgProperty { get; private set; } = new EZData.Property<string>();
    public string HeroBg
    {
        get { return this.HeroBgProperty.GetValue(); }
        set { this.HeroBgProperty.SetValue(value); }
    }
    /// <summary>
    /// 物品数目
    /// </summary>
    public EZData.Property<string> ItemNumberProperty { get; private set; } = new EZData.Property<string>();
    public string ItemNumber
    {
        get { return this.ItemNumberProperty.GetValue(); }
        set { this.ItemNumberProperty.SetValue(value); }
    }
    /// <summary>
    /// 英雄框
    /// </summary>
    public EZData.Property<string> HeroBoxProperty { get; private set; } = new EZData.Property<string>();
    public string HeroBox
    {
        get { return this.HeroBoxProperty.GetValue(); }
        set { this.HeroBoxProperty.SetValue(value); }
    }
    /// <summary>
    /// 特效
    /// </summary>
    public EZData.Property<string> EffectProperty { get; private set; } = new EZData.Property<string>();
    public string Effect
    {
        get { return this.EffectProperty.GetValue(); }
        set { this.EffectProperty.SetValue(value); }
    }
    /// <summary>
    /// 漩涡特效光
    /// </summary>
    public EZData.Property<string> SelectEffectProperty { get; private set; } = new EZData.Property<string>();
    /// <summary>
    /// Set to "1" by DelayShowReward one second after this egg's smash reply.
    /// </summary>
    public string SelectEffect
    {
        get { return this.SelectEffectProperty.GetValue(); }
        set { this.SelectEffectProperty.SetValue(value); }
    }
    /// <summary>
    /// 点击砸蛋
    /// </summary>
    public void OnClickSmashEgg()
    {
        // Both values are parsed as ints; the cost is the same constant that Update shows in its
        // countdown tip.
        int smashEggCost = int.Parse(DataSingleton<ConstantMgr>.instance.GetValue("poundsEgg_cost_diam").ToString());
        int userDiams = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam));
        // Diamonds are checked only once one smash is done, so the first smash passes with any
        // balance. This check runs before the other guards, so a short balance shows the tip even
        // while smashing is locked.
        if (MonoSingleton<MainPageMgr>.instance.Context.pageGetGoldEggReward.SmashNumber == 1 && userDiams < smashEggCost)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("你的钻石不足"));
            return;
        }
        // DoSmashingEgg is set below and never cleared here, so each egg instance takes at most
        // one smash; a slot rebuild in GetSmashEggData creates fresh instances.
        if (DoSmashingEgg)
        {
            return;
        }

        if (MonoSingleton<MainPageMgr>.instance.Context.pageGetGoldEggReward.isEnd)
            return;

        if (!MonoSingleton<MainPageMgr>.instance.Context.pageGetGoldEggReward.IsCanSmack)
            return;

        // At most two smashes per round. ToEnd resets SmashNumber to 0, but the isEnd guard above
        // still blocks further clicks.
        if (MonoSingleton<MainPageMgr>.instance.Context.pageGetGoldEggReward.SmashNumber >= 2)
            return;

        DoSmashingEgg = true;
        // ItemIdAndNumber holds this slot's index as text, which SmashGoldEgg parses.
        MonoSingleton<MainPageMgr>.instance.Context.pageGetGoldEggReward.SmashGoldEgg(ItemIdAndNumber);
    }

    /// <summary>
    /// 长按按钮
    /// </summary>
    public void OnPressDown()
    {
        // Shows a tip for cid, which stays empty until this egg's item is revealed.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, this.cid + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    /// <summary>
    /// 松开按键
    /// </summary>
    public void OnPressUp()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
    /// <summary>
    /// cid
    /// </summary>
    public string cid = string.Empty;
}
