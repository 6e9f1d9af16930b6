/*
 * Drives a daily reward page that shows one hero's six skills and three rewards for the next claim
 * day, and sends the claim request. Page30GetHero binds to a RewardGetHeroContext, which it either
 * takes from MainPageMgr or creates itself. It then fills the context in Init each time the page
 * opens or the "Rebrush30GetHero" message arrives. Init decides CanGetReward from the user's last
 * fetch time and fetch count, and Update rewrites the countdown text every frame. The context's
 * GetReward and ClosePlane read back through its page30GetHero reference, so Awake must set that
 * reference first.
 */
using System.Collections.Generic;
using UnityEngine;
using EZData;
/// <summary>
/// View-bound state for the reward page: the skill and reward lists that Init rebuilds, the claim
/// flag and the countdown text.
/// </summary>
public class RewardGetHeroContext : Context
{
    readonly EZData.Collection<Reward30Infor> _privateRewardList = new EZData.Collection<Reward30Infor>(false);
    readonly EZData.Collection<BaseSkillContext> _privateSkillInforList = new EZData.Collection<BaseSkillContext>(false);
    readonly Property<bool> _privateCanGetRewardProperty = new Property<bool>();
    readonly Property<string> _privateGetTimeInforProperty = new Property<string>();

    /// <summary>
    /// Assigned in Page30GetHero.Awake. GetReward reads Dates through it, so it must be set before
    /// the claim button can be used.
    /// </summary>
    public Page30GetHero page30GetHero;

    public EZData.Collection<Reward30Infor> RewardList { get { return _privateRewardList; } }

    public EZData.Collection<BaseSkillContext> SkillInforList { get { return _privateSkillInforList; } }

    public EZData.Property<bool> CanGetRewardProperty { get { return _privateCanGetRewardProperty; } }

    /// <summary>
    /// Init sets this only when both lastFetchTime and fetchDays exist and fetchDays is below 30.
    /// Otherwise it keeps whatever value it held before.
    /// </summary>
    public bool CanGetReward { get { return CanGetRewardProperty.GetValue(); } set { CanGetRewardProperty.SetValue(value); } }

    public EZData.Property<string> GetTimeInforProperty { get { return _privateGetTimeInforProperty; } }

    public string GetTimeInfor { get { return GetTimeInforProperty.GetValue(); } set { GetTimeInforProperty.SetValue(value); } }

    /// <summary>
    /// Claims the reward for day Dates + 1, marked with isGet "1", through request "8011". When
    /// CanGetReward is false, nothing is sent and a localized tip is shown instead.
    /// </summary>
    public void GetReward()
    {
        if (CanGetReward)
        {
            Dictionary<string, object> body = new Dictionary<string, object>();
            // For example, Dates "4" sends day "5", the same day whose rewards Init displayed.
            string dates = (int.Parse(page30GetHero.Dates) + 1).ToString();
            body.Add("day", dates);
            body.Add("isGet", "1");
            MonoSingleton<HttpRequestControl>.instance.SendRequest("8011", body, true);
        }
        else
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("今天已经领取了，明天再来吧！"));
        }

    }

    /// <summary>
    /// Both branches close this page, send a heartbeat and broadcast "CloseRebrushLobbyData".
    /// Without a MainPageMgr the page belongs to CommonPageMgr, which also opens the first-pass
    /// page with LevelManager's firstPassData.
    /// </summary>
    public void ClosePlane()
    {
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            MonoSingleton<MainPageMgr>.instance.BringPage30GetHero(false, string.Empty);
            MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);
            Messenger.Broadcast("CloseRebrushLobbyData");
        }
        else
        {
            MonoSingleton<CommonPageMgr>.instance.BringPage30GetHero(false, null);
            MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);
            Messenger.Broadcast("CloseRebrushLobbyData");
            MonoSingleton<CommonPageMgr>.instance.BringPageFirstPass(true, MonoSingleton<LevelManager>.instance.firstPassData);
        }
    }

}

/// <summary>
/// View-bound data for one reward slot. Page30GetHero.Init fills it from the day's reward row in
/// SignIn30DayMgr.
/// </summary>
public class Reward30Infor : Context
{
    readonly EZData.Property<string> _privateRewardIconProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateRewardNumberProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateHeroStarProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateEquipNameProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateEquipDescriptProperty = new EZData.Property<string>();
    readonly EZData.Property<bool> _privateIsHeroProperty = new EZData.Property<bool>();
    readonly EZData.Property<string> _privateEffectProperty = new EZData.Property<string>();
    /// <summary>
    /// Value from reward column 6. It is the key passed to the press tips and the id classified by
    /// Tools.GetDataIdType.
    /// </summary>
    public string cid;
    public EZData.Property<string> RewardIconProperty { get { return _privateRewardIconProperty; } }

    public string RewardIcon { get { return RewardIconProperty.GetValue(); } set { RewardIconProperty.SetValue(value); } }

    public EZData.Property<string> RewardNumberProperty { get { return _privateRewardNumberProperty; } }

    public string RewardNumber { get { return RewardNumberProperty.GetValue(); } set { RewardNumberProperty.SetValue(value); } }

    public EZData.Property<string> HeroStarProperty { get { return _privateHeroStarProperty; } }

    public string HeroStar { get { return HeroStarProperty.GetValue(); } set { HeroStarProperty.SetValue(value); } }

    public EZData.Property<string> EquipNameProperty { get { return _privateEquipNameProperty; } }

    public string EquipName { get { return EquipNameProperty.GetValue(); } set { EquipNameProperty.SetValue(value); } }

    public EZData.Property<string> EquipDescriptProperty { get { return _privateEquipDescriptProperty; } }

    public string EquipDescript { get { return EquipDescriptProperty.GetValue(); } set { EquipDescriptProperty.SetValue(value); } }

    public EZData.Property<bool> IsHeroProperty { get { return _privateIsHeroProperty; } }

    public bool IsHero { get { return IsHeroProperty.GetValue(); } set { IsHeroProperty.SetValue(value); } }

    public EZData.Property<string> EffectProperty { get { return _privateEffectProperty; } }

    public string Effect { get { return EffectProperty.GetValue(); } set { EffectProperty.SetValue(value); } }


    /// <summary>
    /// Releasing the press hides the tip that RewardOnPressDown opened.
    /// </summary>
    public void RewardOnPressUp()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    public void RewardOnPressDown()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, cid, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
}

/// <summary>
/// Page that fills the reward context for the current claim day and keeps its countdown text
/// current.
/// </summary>
public class Page30GetHero : TweenPage
{
    public NguiRootContext view;

    private RewardGetHeroContext rewardGetHeroContext;

    /// <summary>
    /// Claimed-day count as a decimal string. Init accepts 0 to 30 and treats 0 as 1. int.Parse
    /// throws if the text is not an integer.
    /// </summary>
    public string Dates = string.Empty;

    public bool IsGetReward;

    /// <summary>
    /// With a MainPageMgr, the page shares the context that manager holds and registers itself
    /// there. Without one, it creates its own context and binds it to view.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            rewardGetHeroContext = MonoSingleton<MainPageMgr>.instance.Context.rewardGetHeroContext;
            MonoSingleton<MainPageMgr>.instance.Context.page30GetHero = this;
        }
        else
        {
            rewardGetHeroContext = new RewardGetHeroContext();
            view.SetContext(rewardGetHeroContext);
        }
        // The back-reference lets the context read Dates when it builds the claim request.
        rewardGetHeroContext.page30GetHero = this;
        // Paired with the removal in OnDestroy, so a destroyed page no longer receives refreshes.
        Messenger.AddListener("Rebrush30GetHero", Rebrush30GetHero);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("Rebrush30GetHero", Rebrush30GetHero);
    }

    /// <summary>
    /// Rebuilds the lists each time the page is brought in, so the displayed day follows the
    /// current Dates.
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        Init();
    }

    /// <summary>
    /// When Dates is 30, no further day exists, so a tip is shown and the page is closed through
    /// whichever manager owns it. Any other value rebuilds the page.
    /// </summary>
    void Rebrush30GetHero()
    {
        if (int.Parse(Dates) == 30)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip("开服奖励结束，谢谢参与！");
            if (MonoSingleton<MainPageMgr>.IsExist())
            {
                MonoSingleton<MainPageMgr>.instance.BringPage30GetHero(false, string.Empty);
            }
            else
            {
                MonoSingleton<CommonPageMgr>.instance.BringPage30GetHero(false, null);
            }
            return;
        }
        Init();
    }


    /// <summary>
    /// Fills the context for day Dates + 1 and works out whether a claim is possible now. It stops
    /// after logging an error when Dates is empty or outside 0..30. The red-point refresh is
    /// broadcast before these checks, so it happens even then.
    /// </summary>
    private void Init()
    {
        Messenger.Broadcast("RefreshRedPoints");

        if (string.IsNullOrEmpty(Dates))
        {
            Debuger.LogError("没有领取天数");
            return;
        }
        // Accepts 0 through 30. "-1" and "31" both log an error and leave the lists unchanged.
        if (int.Parse(Dates) <= -1 || int.Parse(Dates) > 30)
        {
            Debuger.LogError("错误的领取提天数 " + Dates);
            return;
        }
        // A count of 0 is shown as day 1, so rewards are looked up for day "2" rather than "1".
        if (int.Parse(Dates) == 0)
        {
            Dates = "1";
        }

        // Clearing before the rebuild keeps repeated calls from appending duplicate entries.
        if (rewardGetHeroContext.SkillInforList.Count >= 1)
        {
            rewardGetHeroContext.SkillInforList.Clear();
        }
        if (rewardGetHeroContext.RewardList.Count >= 1)
        {
            rewardGetHeroContext.RewardList.Clear();
        }



        // Loads skills one to six of role "101155" from the role table columns "skill1" to
        // "skill6".
        for (int i = 0; i < 6; i++)
        {
            BaseSkillContext inforR = new BaseSkillContext();
            inforR.CID = DataSingleton<RoleMgr>.instance._GetValueByPropertyName("101155", "skill" + (i + 1));
            rewardGetHeroContext.SkillInforList.Add(inforR);
        }
        // Reads reward slots 1 to 3 for day Dates + 1. Columns 6, 1, 2, 3 and 4 supply the id,
        // icon, amount, name and description.
        for (int i = 1; i <= 3; i++)
        {
            Reward30Infor inforR = new Reward30Infor();
            inforR.cid = DataSingleton<SignIn30DayMgr>.instance.GetHero30Reward((int.Parse(Dates) + 1).ToString(), i, 6);
            inforR.RewardIcon = DataSingleton<SignIn30DayMgr>.instance.GetHero30Reward((int.Parse(Dates) + 1).ToString(), i, 1);
            inforR.RewardNumber = DataSingleton<SignIn30DayMgr>.instance.GetHero30Reward((int.Parse(Dates) + 1).ToString(), i, 2);
            inforR.EquipName = DataSingleton<SignIn30DayMgr>.instance.GetHero30Reward((int.Parse(Dates) + 1).ToString(), i, 3);
            inforR.EquipDescript = DataSingleton<SignIn30DayMgr>.instance.GetHero30Reward((int.Parse(Dates) + 1).ToString(), i, 4);

            // A reward counts as a hero when its id type is Hero or HeroSpecify. Only heroes get a
            // HeroStar value.
            DataIdType dataType = Tools.GetDataIdType(inforR.cid, false);
            inforR.IsHero = (dataType == DataIdType.Hero || dataType == DataIdType.HeroSpecify);
            if (inforR.IsHero)
            {
                if (dataType == DataIdType.HeroSpecify)
                {
                    // For HeroSpecify the star level is the last character of the id. For example,
                    // an id ending in "5" gives star 5.
                    inforR.HeroStar = inforR.cid.Substring(inforR.cid.Length - 1);
                }
                else
                {
                    inforR.HeroStar = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(inforR.cid, RoleKey.star);
                }
                // HeroStar is replaced by what Tools.GetHeroBoxByStarLv returns for that star
                // number, so the view receives that value and not the number itself.
                inforR.HeroStar = Tools.GetHeroBoxByStarLv(int.Parse(inforR.HeroStar));
            }
            rewardGetHeroContext.RewardList.Add(inforR);
        }

        // Both stored values must be present before the claim state is re-evaluated.
        if (!string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.lastFetchTime.ToString()))
            && !string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.fetchDays)))
        {
            if (int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.fetchDays)) < 30)
            {
                long lastgetTime = 0;
                string temp = !string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.lastFetchTime.ToString())) ? DataSingleton<UserMgr>.instance.GetValue(UserKey.lastFetchTime.ToString()) : "0";
                if (!long.TryParse(temp, out lastgetTime))
                {
                    lastgetTime = 0;
                }
                // ServerTime and the fetch time are divided by 1000 and compared with 86400
                // seconds. For example, a fetch 90000 seconds ago allows a claim, whatever the
                // weekdays.
                if (lastgetTime != 0 && (MonoSingleton<ServerTimeMgr>.instance.ServerTime - lastgetTime) / 1000f >= 86400f)
                {
                    rewardGetHeroContext.CanGetReward = true;
                }
                else
                {
                    // Within 24 hours, a claim is still allowed when the weekday of the last fetch
                    // differs from Tools.GetWeekDay. For example, a fetch late one evening allows
                    // a claim just after the weekday changes.
                    if ((int)Tools.GetDateTimeByMilliseconds(lastgetTime).DayOfWeek != Tools.GetWeekDay())
                    {
                        rewardGetHeroContext.CanGetReward = true;
                    }
                    else
                    {
                        rewardGetHeroContext.CanGetReward = false;
                    }

                }
            }
        }
        // The countdown text only appears while a claim is blocked. Update repeats this choice
        // every frame.
        if (!rewardGetHeroContext.CanGetReward)
        {
            rewardGetHeroContext.GetTimeInfor = Tools.To24SpanTime() + DataSingleton<LocalizationMgr>.instance.GetValue("后领取");
        }
        else
        {
            rewardGetHeroContext.GetTimeInfor = string.Empty;
        }
    }

    /// <summary>
    /// Shows the press tip for a bound item, using its CID as text.
    /// </summary>
    void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
    void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }


    void Start()
    {

    }

    /// <summary>
    /// Recomputes the countdown text every frame so the time shown by Tools.To24SpanTime keeps
    /// moving.
    /// </summary>
    void Update()
    {
        if (!rewardGetHeroContext.CanGetReward)
        {
            rewardGetHeroContext.GetTimeInfor = Tools.To24SpanTime() + DataSingleton<LocalizationMgr>.instance.GetValue("后领取");
        }
        else
        {
            rewardGetHeroContext.GetTimeInfor = string.Empty;
        }
    }

    /// <summary>
    /// Resolves skill slot Number of role "101155" to a skill id and reads skillDataKey from the
    /// skill table. If that value is empty, it reads the same key from the halo table instead.
    /// </summary>
    private string getSkillData(int Number, SkillDataKey skillDataKey)
    {
        string DataValue = string.Empty;
        string skillID = DataSingleton<RoleMgr>.instance._GetValueByPropertyName("101155", "skill" + Number);
        DataValue = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillID, skillDataKey.ToString());
        if (string.IsNullOrEmpty(DataValue))
        {
            DataValue = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(skillID, skillDataKey.ToString());
        }
        return DataValue;
    }
    /// <summary>
    /// Builds a description for skill slot number of role "101155". The second argument to
    /// GetSkillDescript is true only when the skill table has an id entry for that skill.
    /// </summary>
    private string GetSkillDataDescrip(int number)
    {
        string DataValue = string.Empty;
        string skillID = DataSingleton<RoleMgr>.instance._GetValueByPropertyName("101155", "skill" + number);
        string skillid = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillID, SkillDataKey.id.ToString());
        if (!string.IsNullOrEmpty(skillid))
        {
            DataValue = DataSingleton<SkillDataMgr>.instance.GetSkillDescript(skillID, true, false, 1, "115");
        }
        else
        {
            DataValue = DataSingleton<SkillDataMgr>.instance.GetSkillDescript(skillID, false, false, 1, "115");
        }
        return DataValue;
    }
}
