/*
 * Lets the player put up to three heroes into the hugemoney formation and submit them to the
 * server. Showing the page brings up the shared bottom hero list for PosType.hugemoneyPos. Clicks
 * on that list arrive as the OnClickBottom message and toggle the hero's hugemoneyPos slot value
 * in UserRolesMgr. RefreshTeam then rebuilds the three slot entries and their summed fight value
 * in the shared context. Submitting asks for confirmation only when all three slots show a hero,
 * and SaveHeroData then posts request 7239. The success message hides the bottom list, closes this
 * page and posts request 7236.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageHugemoneySendHero : TweenPage
{
    /// <summary>
    /// Shared with MainPageMgr's context, so the slot entries and fight value written here are what
    /// the page's bindings display.
    /// </summary>
    HugemoneySendHeroContext hugemoneySendHeroContext;
    /// <summary>
    /// Tracks whether the bottom hero list is up for this page; BringFightPage compares against it
    /// so repeated show or hide calls do nothing.
    /// </summary>
    private bool isShowTeamWindow;      //   界面显示状态


    //   初始化
    protected override void Awake()
    {
        // Takes the shared context, registers this page with MainPageMgr and subscribes to three
        // messages; OnDestroy must remove exactly these three, with the same names and handlers.
        base.Awake();
        hugemoneySendHeroContext = MonoSingleton<MainPageMgr>.instance.Context.hugemoneySendHeroContext;
        MonoSingleton<MainPageMgr>.instance.Context.pageHugemoneySendHero = this;
        Messenger<string>.AddListener("OnClickBottom", OnClickBottom);
        Messenger<PosType>.AddListener("ChangeHeroTeam", ChangeHeroTeam);
        Messenger.AddListener("SendHugemoneyHeroDataSuccess", SendHugemoneyHeroDataSuccess);
    }

    // 点击发送英雄mask
    public override bool OnClickMask()
    {
        // The bottom hero list is hidden before the base mask handling runs, so it does not stay
        // open after this page goes away.
        BringFightPage(false);
        return base.OnClickMask();
    }

    //   销毁
    void OnDestroy()
    {
        Messenger<string>.RemoveListener("OnClickBottom", OnClickBottom);
        Messenger<PosType>.RemoveListener("ChangeHeroTeam", ChangeHeroTeam);
        Messenger.RemoveListener("SendHugemoneyHeroDataSuccess", SendHugemoneyHeroDataSuccess);
    }

    /// <summary>
    /// 发送头怪英雄数据成功
    /// </summary>
    void SendHugemoneyHeroDataSuccess()
    {
        // Runs when the submit request reports success: shows a tip, hides the hero list, closes
        // this page, then posts request 7236 with type "3".
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("提交上场英雄数据成功！"));
        BringFightPage(false);
        // 关闭发送页面
        MonoSingleton<MainPageMgr>.instance.BringPageHugemoneySendHero(false);

        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("type", "3");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7236", dic);
    }

    /// <summary>
    /// 界面显示前的处理
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Each time the page comes in, the hero list is opened; if it is already open,
        // BringFightPage returns at once.
        BringFightPage(true);
    }

    #region 事件 头怪界面
    /// <summary>
    /// 呼出英雄选择界面
    /// </summary>
    /// <param name="isIn">是否显示</param>
    public void BringFightPage(bool isIn)
    {
        // Example: calling BringFightPage(true) twice opens the bottom page once, because the
        // second call finds isShowTeamWindow already true.
        if (isShowTeamWindow == isIn)
        {
            return;
        }

        // The bottom page is tied to this page and to the hugemoneyPos formation, so its checks
        // and clicks refer to that formation.
        MonoSingleton<MainPageMgr>.instance.BringBottomPage(isIn, this, PosType.hugemoneyPos);
        if (isIn)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageBottom.RefreshBottom(true);
            // Marks on the bottom list which heroes already have a hugemoneyPos slot;
            // OnClickBottom repeats this call after each change.
            MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowTeamChecks(true, UserRolesKey.hugemoneyPos, 2);
            // 更新上次数据
            RefreshFightPage();
        }
        else
        {

        }

        // Set only after the show or hide work is done, so the early return above can compare
        // against it.
        isShowTeamWindow = isIn;
    }



    /// <summary>
    /// 改动头怪队伍
    /// </summary>
    /// <param name="posType">目标的阵型类型</param>
    void ChangeHeroTeam(PosType posType)
    {
        // ChangeHeroTeam is broadcast for every formation type, so only a hugemoneyPos change
        // rebuilds these slots.
        if (posType == PosType.hugemoneyPos)
        {
            RefreshFightPage();
        }
    }

    void RefreshFightPage()
    {
        int fv = 0;
        // RefreshTeam also writes FightVal itself; the assignment below stores the same total
        // again.
        RefreshTeam(hugemoneySendHeroContext.huntFightPageCtx.HeroCollection, ref fv);
        hugemoneySendHeroContext.huntFightPageCtx.FightVal = fv.ToString();
    }

    #region 点击
    /// <summary>
    /// 点击英雄
    /// </summary>
    void OnClickBottom(string hid)
    {
        // Ignores clicks that come while this page is hidden or its hero list is closed, since
        // other pages listen to the same message.
        if (!IsShow || !isShowTeamWindow)
        {
            return;
        }

        // A non-empty value other than "0" means the hero already holds a slot, so the click takes
        // the hero off; otherwise it tries to put the hero on.
        string posData = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.hugemoneyPos.ToString());
        if (!string.IsNullOrEmpty(posData) && posData != "0")
        {
            DownHero(hid);
        }
        else
        {
            UpHero(hid);
        }
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowTeamChecks(true, UserRolesKey.hugemoneyPos, 2);
    }

    /// <summary>
    /// 英雄上阵
    /// </summary>
    /// <param name="hid"></param>
    void UpHero(string hid)
    {
        // Fills the first free slot from 1 to 3. Example: slot 1 is taken and slot 2 is empty, so
        // the hero's hugemoneyPos becomes "2". When all three slots are taken, nothing changes.
        for (int i = 0; i < 3; i++)
        {
            string id = DataSingleton<UserRolesMgr>.instance.GetHidByPos(i + 1, PosType.hugemoneyPos.ToString());
            if (string.IsNullOrEmpty(id) || id == "0")
            {
                // Writes the slot number straight into the hero's row in UserRolesMgr; GetHidByPos
                // reads these rows to find which hero holds a slot.
                DataSingleton<UserRolesMgr>.instance.IdDataDic[hid][UserRolesKey.hugemoneyPos.ToString()] = (i + 1).ToString();
                int outFightVal = 0;
                RefreshTeam(hugemoneySendHeroContext.huntFightPageCtx.HeroCollection, ref outFightVal);
                // 刷新战力
                hugemoneySendHeroContext.huntFightPageCtx.FightVal = outFightVal.ToString();
                return;
            }
        }
    }

    /// <summary>
    /// 英雄下阵
    /// </summary>
    /// <param name="hid"></param>
    public void DownHero(string hid)
    {
        // "0" is the value that both OnClickBottom and UpHero read as having no slot.
        DataSingleton<UserRolesMgr>.instance.IdDataDic[hid][UserRolesKey.hugemoneyPos.ToString()] = "0";
        int outFightVal = 0;
        RefreshTeam(hugemoneySendHeroContext.huntFightPageCtx.HeroCollection, ref outFightVal);
        hugemoneySendHeroContext.huntFightPageCtx.FightVal = outFightVal.ToString();
    }

    #endregion

    /// <summary>
    /// 刷新头怪战斗英雄
    /// </summary>
    void RefreshTeam(EZData.Collection<HeroBottomCtx> heroCollection, ref int outFightVal)
    {
        // Rebuilds the three display slots from the hero that UserRolesMgr reports for each of
        // positions 1 to 3, and sums those heroes' fight values.
        int fightVal = 0;
        // 初始化队伍容器
        if (heroCollection.Count == 0)
        {
            // The three entries are created only once, on the first refresh; every later call
            // reuses them by index, and IsTeamEmpty relies on them existing.
            for (int i = 0; i < 3; i++)
            {
                HeroBottomCtx heroCtx = new HeroBottomCtx() { };
                heroCollection.Add(heroCtx);
                heroCtx.IsShow = false;
            }
        }

        // 刷新容器信息
        for (int i = 0; i < 3; i++)
        {
            HeroBottomCtx heroCtx = heroCollection.GetItem(i);

            string id = DataSingleton<UserRolesMgr>.instance.GetHidByPos(i + 1, PosType.hugemoneyPos.ToString());
            // An empty position hides its slot and adds nothing to the total. Example: heroes with
            // fight values 1200 and 800 in slots 1 and 3 give a total of 2000.
            if (string.IsNullOrEmpty(id))
            {
                heroCtx.IsShow = false;
            }
            else
            {
                heroCtx.IsShow = true;
                heroCtx.SetHeroInfo(id);

                fightVal += DataSingleton<RoleMgr>.instance.GetFightVal(id);
            }
        }

        // The total is written both to the context and to the ref parameter, so callers can use
        // either.
        hugemoneySendHeroContext.huntFightPageCtx.FightVal = fightVal.ToString();
        outFightVal = fightVal;
    }

    /// <summary>
    /// 点击发布
    /// </summary>
    public void SendHeroData()
    {
        // IsTeamEmpty returns true only when all three slots are shown, so the confirmation dialog
        // appears only for a full team; with fewer heroes a tip is shown instead.
        if (IsTeamEmpty())
        {
            // SaveHeroData runs only if the player confirms; cancelling sends nothing.
            MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue("队伍提交后[ff0000]不可再更改[-]，是否确认提交？"), SaveHeroData, "确定", null, "取消");
        }
        else
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("选择三个英雄才可以提交"));
        }
    }

    /// <summary>
    /// 保存英雄数据并提交到服务端
    /// </summary>
    public void SaveHeroData()
    {
        List<object> heroIdList = new List<object>();
        int fv = 0;
        // Positions are read in order 1 to 3, so the ids in "rids" keep the slot order.
        for (int i = 1; i <= 3; i++)
        {
            // The value for a position is added even when that position has no hero, so the list
            // always has three items.
            heroIdList.Add(DataSingleton<UserRolesMgr>.instance.GetValueByPos(i, UserRolesKey.id.ToString(), PosType.hugemoneyPos));

            string hid = DataSingleton<UserRolesMgr>.instance.GetHidByPos(i, PosType.hugemoneyPos.ToString());
            if (!string.IsNullOrEmpty(hid))
            {
                fv += DataSingleton<RoleMgr>.instance.GetFightVal(hid);
            }
        }

        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("rids", heroIdList);
        // "sword" carries the summed fight value of the heroes that were found, worked out as in
        // RefreshTeam.
        dic.Add("sword", fv);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7239", dic);
    }

    /// <summary>
    /// 头怪阵型是否已满三人
    /// </summary>
    /// <returns></returns>
    bool IsTeamEmpty()
    {
        // Counts the shown slots among the three entries that RefreshTeam created; it reads
        // GetItem(0..2), so RefreshTeam must have run first.
        int count = 0;
        for (int i = 0; i < 3; i++)
        {
            HeroBottomCtx heroCtx = hugemoneySendHeroContext.huntFightPageCtx.HeroCollection.GetItem(i);
            if (heroCtx.IsShow)
            {
                count++;
            }
        }
        // True only when all three slots are shown; two or fewer return false.
        if (count == 3)
        {
            return true;
        }

        return false;
    }

    #endregion

    #region Unity事件


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    #endregion
}
