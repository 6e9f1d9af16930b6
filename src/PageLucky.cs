/*
 * Fills the prize-box page and plays its draws from data pushed through Messenger. "GetLuckyData"
 * fills each slot's counters, last free-open times and guarantee tips. "ShowLucky" carries a draw
 * result into DelayShowLucky, and "HideGetHero" lets that coroutine move on after a hero reveal.
 * The click handlers send request "7001", either at once for a free single draw or after a cost
 * confirm. They also set curLRC, which the coroutine and back handling read. Update recomputes
 * each slot's free state and countdown text from server time once per second.
 */
using UnityEngine;
using EZData;
using System.Collections.Generic;
using System;

/// <summary>
/// Prize box screen with three fixed slots (IDs 1, 3, 5 from Init). It drives the single and ten
/// draws, the free-draw countdowns, and a coroutine that plays the box animation and then reveals
/// each reward.
/// </summary>
public class PageLucky : TweenPage
{
    /// <summary>
    /// Taken from MainPageMgr's context rather than created here. This page fills its slot
    /// collection and flags.
    /// </summary>
    private PageLuckyContext context;

    /// <summary>
    /// Bound to the selected slot in OnClickOpenDetail, so the detail view shows that slot.
    /// </summary>
    public NguiItemDataContext two;

    /// <summary>
    /// Parents whose particle systems ShowOrHideEffects turns on or off for single and ten results.
    /// </summary>
    public Transform oneRewards;
    public Transform tenRewards;

    public Transform boxOne;
    public Transform boxTen;

    /// <summary>
    /// 开动画播放时间
    /// </summary>
    public float effectTime = 3;

    /// <summary>
    /// Set at the start of DelayShowLucky and cleared when it ends. The click handlers return early
    /// while it is set, and back is limited.
    /// </summary>
    private bool isPlaying = false;

    /// <summary>
    /// Set while a hero drop waits on the hero page. HideGetHero clears it, which lets the
    /// coroutine continue.
    /// </summary>
    public bool showHero = false;

    /// <summary>
    /// 魔方动画
    /// </summary>
    public MofangControl[] mofangs;

    /// <summary>
    /// Set from diamOpenFlag by both the data handler and the result coroutine.
    /// </summary>
    private bool isFirstOpen = false;

    /// <summary>
    /// Played forward, a tween brings the single or ten result panel in. Played backward, it takes
    /// the panel out.
    /// </summary>
    public UIPlayTween oneTween;
    public UIPlayTween tenTween;

    protected override void Awake()
    {
        base.Awake();
        // Registers this page and reads the shared context before Init fills it, so Init always
        // finds context set.
        MonoSingleton<MainPageMgr>.instance.Context.pageLucky = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageLuckyCtx;
        // OnDestroy removes each of these listeners.
        Messenger<object>.AddListener("GetLuckyData", GetLuckyData);
        Messenger<object>.AddListener("ShowLucky", ShowLucky);
        Messenger.AddListener("HideGetHero", HideGetHero);
        Init();
    }

    private void HideGetHero()
    {
        showHero = false;
    }

    /// <summary>
    /// Reads the server's draw state into the three slots. Slot order 0/1/2 must match the order
    /// used in Init.
    /// </summary>
    private void GetLuckyData(object obj)
    {
        // Expects the message to be shaped { data: { ... } }. A message without data changes
        // nothing.
        Dictionary<string, object> dic1 = obj as Dictionary<string, object>;
        if (dic1.ContainsKey("data"))
        {
            Dictionary<string, object> dic2 = dic1["data"] as Dictionary<string, object>;
            // A flag value of "0" counts as the first open. Every other value counts as not first.
            isFirstOpen = dic2["diamOpenFlag"].ToString() == "0";

            // Slot positions are fixed by Init: position 0 is ID 1, position 1 is ID 3 and
            // position 2 is ID 5.
            PageLuckyRewardContext plrcOne = context.LuckyRewardCollection.GetItem(0);
            PageLuckyRewardContext plrcTen = context.LuckyRewardCollection.GetItem(1);
            PageLuckyRewardContext plrcEquip = context.LuckyRewardCollection.GetItem(2);

            plrcOne.OpenTimes = int.Parse(dic2["usedCount"].ToString());
            plrcTen.OpenTimes = int.Parse(dic2["diamTenCount"].ToString());
            plrcEquip.OpenTimes = int.Parse(dic2["openedCount3"].ToString());

            // UpdateTimes compares these timestamps with ServerTime, treating both as
            // milliseconds.
            plrcOne.LastFreeOpenTime = long.Parse(dic2["openTimestamp1"].ToString());
            plrcTen.LastFreeOpenTime = long.Parse(dic2["openTimestamp2"].ToString());
            plrcEquip.LastFreeOpenTime = long.Parse(dic2["openTimestamp3"].ToString());

            // The single-draw slot never shows a guarantee tip.
            plrcOne.Tip1 = string.Empty;
            // Even counts pick the three-star tip and odd counts the two-star tip. For example, 4
            // ten-draws picks the three-star tip and 5 picks the two-star tip.
            if (plrcTen.OpenTimes % 2 == 0)
            {
                plrcTen.Tip1 = DataSingleton<LocalizationMgr>.instance.GetValue("本次十连抽必得三星英雄");
            }
            else
            {
                plrcTen.Tip1 = DataSingleton<LocalizationMgr>.instance.GetValue("本次十连抽必得二星英雄");
            }
            int diamTenCount1 = int.Parse(dic2["diamTenCount1"].ToString());
            // The equipment slot takes its parity from its own ten-draw counter, not from its
            // OpenTimes.
            if (diamTenCount1 % 2 == 0)
            {
                plrcEquip.Tip1 = DataSingleton<LocalizationMgr>.instance.GetValue("本次十连抽必得紫装");
            }
            else
            {
                plrcEquip.Tip1 = DataSingleton<LocalizationMgr>.instance.GetValue("本次十连抽必得套装图纸");
            }
        }
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Boxes are hidden on entry. A box is shown only when a slot is opened in detail.
        ShowMofang(false);
        // Refreshes the stone count on entry. OnCloseHigherPage does the same when a page opened
        // on top closes, so the count is current whenever this page shows again.
        context.CustomStoneNum = DataSingleton<LocalizationMgr>.instance.GetValue("通用魂石：{0}", DataSingleton<UserMgr>.instance.GetItemCtn("122999"));
    }

    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        base.OnCloseHigherPage(higherPage);
        context.CustomStoneNum = DataSingleton<LocalizationMgr>.instance.GetValue("通用魂石：{0}", DataSingleton<UserMgr>.instance.GetItemCtn("122999"));
    }

    private void ShowLucky(object obj)
    {
        // Runs the result as a coroutine, so the animation and the reveals can wait across frames.
        StartCoroutine(DelayShowLucky(obj));
    }

    /// <summary>
    /// Slot the player last opened in detail. It is null until OnClickOpenDetail runs.
    /// </summary>
    PageLuckyRewardContext curLRC;

    /// <summary>
    /// Runs one draw result in order: hide old rewards, play the box animation for effectTime,
    /// apply the changed user data, then reveal the rewards 0.5 s apart. isPlaying blocks other
    /// clicks until the end. curLRC must already be set by OnClickOpenDetail.
    /// </summary>
    System.Collections.IEnumerator DelayShowLucky(object obj)
    {
        // Hides every old reward of the slot first, so nothing from the previous draw shows during
        // the animation.
        for (int i = 0; i < curLRC.TenRewards.Count; i++)
        {
            curLRC.TenRewards.GetItem(i).IsShow = false;
        }
        for (int i = 0; i < curLRC.OneRewards.Count; i++)
        {
            curLRC.OneRewards.GetItem(i).IsShow = false;
        }

        Dictionary<string, object> dic1 = obj as Dictionary<string, object>;
        // Precondition: the message carries a data dictionary with diamOpenFlag and drop.
        Dictionary<string, object> dic2 = dic1["data"] as Dictionary<string, object>;

        isFirstOpen = dic2["diamOpenFlag"].ToString() == "0";

        isPlaying = true;
        // drop must be a list whose items are dictionaries.
        List<object> gets = dic2["drop"] as List<object>;
        bool isOneOrTen = true;
        // Exactly one drop is treated as a single draw. Any other count, including zero, is
        // treated as a ten draw.
        if (gets.Count == 1)
        {
            isOneOrTen = true;
            curLRC.OpenValue = 1;
        }
        else
        {
            isOneOrTen = false;
            curLRC.OpenValue = 10;
        }
        // Turns on the chosen panel's particles, clears all reward effect flags, and plays that
        // panel in.
        if (isOneOrTen)
        {
            ShowOrHideEffects(true, oneRewards);
            oneTween.Play(true);
        }
        else
        {
            ShowOrHideEffects(true, tenRewards);
            tenTween.Play(true);
        }
        // Starts the box sound together with the box animation.
        Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.RotationMatrix, true);
        curLRC.IsShowGUI = false;
        // ShowMofang makes this slot's box currentMofang, and PlayOpen then acts on that box.
        ShowMofang(true, curLRC.mofangIndex);
        currentMofang.PlayOpen();
        // The result UI stays hidden while the box animation plays.
        yield return new WaitForSeconds(effectTime);
        ShowMofang(false);
        // The result UI shows again once the box is hidden.
        curLRC.IsShowGUI = true;
        if (dic1.ContainsKey("data"))
        {
            Dictionary<string, object> resetAll;
            resetAll = dic2["changed"] as Dictionary<string, object>;
            // Hands the changed block to UserMgr to update the user properties before the counters
            // below are read.
            DataSingleton<UserMgr>.instance.UpdateUserProperty(resetAll);
            if (resetAll.ContainsKey("raffle"))
            {
                Dictionary<string, object> dic = resetAll["raffle"] as Dictionary<string, object>;
                // Slot IDs are 1, 3 and 5 (see Init), so the final else branch covers slot 5.
                if (curLRC.ID == 1)
                {
                    curLRC.OpenTimes = int.Parse(dic["usedCount"].ToString());
                    curLRC.LastFreeOpenTime = long.Parse(dic["openTimestamp1"].ToString());
                    curLRC.Tip1 = string.Empty;
                }
                else if (curLRC.ID == 3)
                {
                    curLRC.OpenTimes = int.Parse(dic["diamTenCount"].ToString());
                    curLRC.LastFreeOpenTime = long.Parse(dic["openTimestamp2"].ToString());
                    // Same parity rule as in GetLuckyData: an even count shows the three-star tip.
                    if (curLRC.OpenTimes % 2 == 0)
                    {
                        curLRC.Tip1 = DataSingleton<LocalizationMgr>.instance.GetValue("本次十连抽必得三星英雄");
                    }
                    else
                    {
                        curLRC.Tip1 = DataSingleton<LocalizationMgr>.instance.GetValue("this_get_twostar_hero");
                    }
                }
                else
                {
                    curLRC.OpenTimes = int.Parse(dic["openedCount3"].ToString());
                    curLRC.LastFreeOpenTime = long.Parse(dic["openTimestamp3"].ToString());

                    int OpenTenTimes = int.Parse(dic["diamTenCount1"].ToString());
                    if (OpenTenTimes % 2 == 0)
                    {
                        curLRC.Tip1 = DataSingleton<LocalizationMgr>.instance.GetValue("本次十连抽必得紫装");
                    }
                    else
                    {
                        curLRC.Tip1 = DataSingleton<LocalizationMgr>.instance.GetValue("本次十连抽必得套装图纸");

                    }
                }
            }
            // Each effect flag is cleared before it is set to "1", so setting "1" is a change even
            // if it was "1" from the last draw.
            curLRC.BoxIcon = curLRC.CloseIcon;
            curLRC.OpenOneEffect = string.Empty;
            curLRC.OpenTenEffect = string.Empty;
            curLRC.BoxIcon = curLRC.OpenIcon;
            if (curLRC.ID == 1)
            {
                curLRC.OpenOneEffect = "1";
            }
            else
            {
                curLRC.OpenTenEffect = "1";
            }

            // Only the list being refilled is cleared. The other list keeps its items.
            if (gets.Count == 1)
            {
                curLRC.OneRewards.Clear();
            }
            else
            {
                curLRC.TenRewards.Clear();
            }
            // Rewards are revealed one at a time in drop order. A drop may hold roles, equis or
            // res, and a later key overwrites the CID and Amount set by an earlier one.
            for (int i = 0; i < gets.Count; i++)
            {
                LuckyRewardItem lri = new LuckyRewardItem();
                lri.press = OnPressItem;
                lri.pressUp = OnPressUpItem;
                Dictionary<string, object> dic3 = gets[i] as Dictionary<string, object>;

                string cid = string.Empty;
                string heroId = string.Empty;
                int state = 0;
                string starLv = string.Empty;
                // A hero drop with soulId is shown as souls (state 0). Without soulId it is a new
                // hero (state 1), or a star upgrade (state 2) when upStarLv is present.
                if (dic3.ContainsKey("roles"))
                {
                    Dictionary<string, object> dic4 = dic3["roles"] as Dictionary<string, object>;
                    if (dic4.ContainsKey("soulId"))
                    {
                        state = 0;
                        // A soul drop shows the soul item with soulNum, while heroId keeps the
                        // hero's CID for the hero page.
                        cid = dic4["soulId"].ToString();
                        heroId = dic4["cid"].ToString();
                        lri.CID = cid;
                        lri.Amount = dic4["soulNum"].ToString();
                        starLv = dic4["starLv"].ToString();
                    }
                    else
                    {
                        if (dic4.ContainsKey("upStarLv"))
                        {
                            state = 2;
                        }
                        else
                        {
                            state = 1;
                        }
                        // A whole hero uses the hero CID both as the shown item and for the hero
                        // page.
                        heroId = cid = dic4["cid"].ToString();
                        lri.CID = cid;
                        lri.Amount = string.Empty;
                        // A star upgrade shows upStarLv and any other hero shows starLv. The value
                        // must parse as an int to get the star frame.
                        starLv = state == 2 ? dic4["upStarLv"].ToString() : dic4["starLv"].ToString();

                        lri.StarLv = Tools.GetHeroBoxByStarLv(int.Parse(starLv));
                    }
                    // Once set, showHero stays true until the "HideGetHero" message arrives. Later
                    // items in this batch also go through the hero page while it is true.
                    showHero = true;
                }
                if (dic3.ContainsKey("equis"))
                {
                    // Equipment and resource drops are "cid&amount" strings. A string without '&'
                    // throws on strs[1].
                    string[] strs = dic3["equis"].ToString().Split('&');
                    cid = strs[0];
                    lri.CID = cid;
                    lri.Amount = strs[1];
                }
                if (dic3.ContainsKey("res"))
                {
                    string[] strs = dic3["res"].ToString().Split('&');
                    cid = strs[0];
                    lri.CID = cid;
                    lri.Amount = strs[1];
                }

                // Every reward gets the base effect. The hero, pink or orange effect is added on
                // top by type and color.
                lri.ShowEffect = "1";
                if (lri.IsHero)
                {
                    lri.HeroEffect = "1";
                }
                else if (Tools.GetDataIdType(cid, false) == DataIdType.Equip)
                {

                    // Equipment color comes from EquipMgr's color field. All other non-hero items
                    // use ItemMgr's colour field.
                    string color = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color + string.Empty);
                    // Color 4 gets the pink effect and color 5 the orange effect. Other colors get
                    // only ShowEffect.
                    if (color == "4")
                    {
                        lri.PinkEffect = "1";
                    }
                    else if (color == "5")
                    {
                        lri.OrangleEffect = "1";
                    }
                }
                else
                {
                    string color = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(cid, ItemKey.colour + string.Empty);
                    if (color == "4")
                    {
                        lri.PinkEffect = "1";
                    }
                    else if (color == "5")
                    {
                        lri.OrangleEffect = "1";
                    }
                }
                if (showHero)
                {
                    // The hero page gets the hero ID, the state chosen above, the star level and
                    // the soul amount, which is empty for a whole hero.
                    MonoSingleton<MainPageMgr>.instance.BringGetHeroPage(true, heroId, state, starLv, lri.Amount);
                    // Waits one frame at a time until the hero page broadcasts "HideGetHero".
                    while (showHero)
                    {
                        yield return null;
                    }
                }
                else
                {
                    // Non-hero rewards play the common award sound instead.
                    Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.CommonAward, true);
                }

                lri.IsShow = true;

                // Single draws add to OneRewards and ten draws to TenRewards, matching the list
                // that was cleared above.
                if (gets.Count == 1)
                {
                    lri.PlayTween = "1";
                    curLRC.OneRewards.Add(lri);
                    // Each reveal waits 0.5 s, so ten rewards add about 5 s after effectTime.
                    yield return new WaitForSeconds(0.5f);
                }
                else
                {
                    lri.PlayTween = "1";
                    curLRC.TenRewards.Add(lri);
                    yield return new WaitForSeconds(0.5f);
                }
            }
        }

        // "LuckyEnd" fires only after every reward has been added. isPlaying is cleared after
        // that.
        Messenger.Broadcast("LuckyEnd");
        isPlaying = false;
    }

    /// <summary>
    /// Toggles every particle system under the target, including inactive ones. It also clears the
    /// effect flags of all rewards in all three slots, whatever the target is.
    /// </summary>
    private void ShowOrHideEffects(bool bo, Transform targetTransform)
    {
        ParticleSystem[] pss = targetTransform.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < pss.Length; i++)
        {
            pss[i].gameObject.SetActive(bo);
        }
        // Effect flags are strings: empty means off and "1" means on.
        for (int i = 0; i < context.LuckyRewardCollection.Count; i++)
        {
            PageLuckyRewardContext plrc = context.LuckyRewardCollection.GetItem(i);
            plrc.OpenOneEffect = string.Empty;
            plrc.OpenTenEffect = string.Empty;
            for (int j = 0; j < plrc.OneRewards.Count; j++)
            {
                LuckyRewardItem lri = plrc.OneRewards.GetItem(j);
                lri.OrangleEffect = string.Empty;
                lri.HeroEffect = string.Empty;
                lri.PinkEffect = string.Empty;
                lri.ShowEffect = string.Empty;
            }
            for (int j = 0; j < plrc.TenRewards.Count; j++)
            {
                LuckyRewardItem lri = plrc.TenRewards.GetItem(j);
                lri.OrangleEffect = string.Empty;
                lri.HeroEffect = string.Empty;
                lri.PinkEffect = string.Empty;
                lri.ShowEffect = string.Empty;
            }
        }
    }

    private void OnDestroy()
    {
        // Removes the three listeners that Awake added.
        Messenger<object>.RemoveListener("GetLuckyData", GetLuckyData);
        Messenger<object>.RemoveListener("ShowLucky", ShowLucky);
        Messenger.RemoveListener("HideGetHero", HideGetHero);
    }

    public override void OnClickBack()
    {
        Debuger.Log ("teach manager last step : " + MonoSingleton<TeachManager>.instance.lastStepId);
        // While a draw plays, back is ignored unless the teach step is "8_3".
        if (MonoSingleton<TeachManager>.instance.lastStepId != "8_3" && isPlaying == true) 
            return;
        Debuger.Log ("OnclickBack!");
        // Back closes one layer at a time: the draw results first, then the detail view, then the
        // page itself.
        if (curLRC != null && curLRC.OpenValue != 0)
        {
            // Both panels' particles are turned off and both panels are played out, whichever draw
            // was shown. OpenValue 0 marks that no result is shown.
            ShowOrHideEffects(false, oneRewards);
            ShowOrHideEffects(false, tenRewards);
            curLRC.OpenValue = 0;
            context.IsShowDetail = false;
            tenTween.Play(false);
            oneTween.Play(false);
        }
        else if (context.IsShowDetail)
        {
            // Leaving the detail view hides every box.
            context.IsShowDetail = false;
            ShowMofang(false);
        }
        else
        {
            MonoSingleton<MainPageMgr>.instance.BringLuckyPage(false);
        }
    }

    /// <summary>
    /// Mask clicks never close this page.
    /// </summary>
    public override bool OnClickMask()
    {
        return false;
    }

    /// <summary>
    /// Builds the three slots. Slot i uses table row 2i+1 for its single draw and row 2i+2 for its
    /// ten draw. For example, i = 1 gives ID 3 with rows 3 and 4.
    /// </summary>
    void Init()
    {
        // Cleared first so the collection always holds exactly three slots, which UpdateTimes
        // checks for.
        context.LuckyRewardCollection.Clear();
        for (int i = 0; i < 3; i++)
        {
            PageLuckyRewardContext plrc = new PageLuckyRewardContext();

            plrc.ID = i * 2 + 1;

            // Name, tip and icons come from the single-draw row, which has the odd ID.
            plrc.Tip3 = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName((i * 2 + 1) + string.Empty, RaffleKey.hint1 + string.Empty);
            plrc.Name = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName((i * 2 + 1) + string.Empty, RaffleKey.title + string.Empty);
            plrc.OpenIcon = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName((i * 2 + 1) + string.Empty, RaffleKey.icon2 + string.Empty);
            plrc.CloseIcon = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName((i * 2 + 1) + string.Empty, RaffleKey.icon1 + string.Empty);

            string free = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName((i * 2 + 1) + string.Empty, RaffleKey.free + string.Empty);
            // The free field is "count&minutes". For example, "5&10" gives TotalOpenTimes 5 and
            // DisFreeTime 600 seconds.
            string[] frees = free.Split('&');
            plrc.DisFreeTime = long.Parse(frees[1]) * 60;
            plrc.TotalOpenTimes = int.Parse(frees[0]);

            // Each slot reads both of its rows. GetPrice and GetGive send odd rows to the
            // single-draw fields and even rows to the ten-draw fields.
            GetPrice(plrc, (i * 2 + 1) + string.Empty);
            GetPrice(plrc, (i * 2 + 2) + string.Empty);

            GetGive(plrc, (i * 2 + 1) + string.Empty);
            GetGive(plrc, (i * 2 + 2) + string.Empty);
            // Slot index selects the matching element of mofangs, so mofangs needs at least three
            // entries.
            plrc.mofangIndex = i;
            context.LuckyRewardCollection.Add(plrc);
        }
    }

    /// <summary>
    /// 根据玩家等级现实赠送什么不差
    /// </summary>
    /// <param name="plrc"></param>
    /// <param name="id"></param>
    void GetGive(PageLuckyRewardContext plrc, string id)
    {
        //读取数据表
        int level = DataSingleton<UserMgr>.instance.GetLevel();//玩家等级

        // Level bands: 1–20 use gift1, 21–40 use gift2, and every level above 40 uses gift3.
        string give = string.Empty;
        if (level <= 20)
        {
            give = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName(id, RaffleKey.gift1 + string.Empty);
        }
        else if (level > 20 && level <= 40)
        {
            give = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName(id, RaffleKey.gift2 + string.Empty);
        }
        else
        {
            give = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName(id, RaffleKey.gift3 + string.Empty);
        }

        // The gift field is "itemId&amount". It is read only from Init, so the gift shown follows
        // the player's level at the time Init runs.
        string[] gives = give.Split('&');

        // A BaseItemContext holding the gift's CID supplies its icon.
        BaseItemContext bic = new BaseItemContext();
        bic.CID = gives[0];
        // Odd row IDs fill the single-draw gift and even row IDs fill the ten-draw gift.
        if (int.Parse(id) % 2 != 0)
        {
            plrc.OpenOneGiveIcon = bic.Icon;
            plrc.OpenOneGiveAmount = int.Parse(gives[1]);
        }
        else
        {
            plrc.OpenTenGiveIcon = bic.Icon;
            plrc.OpenTenGiveAmount = int.Parse(gives[1]);
        }
    }

    /// <summary>
    /// The price field is "resourceId&amp;amount". The resource ID also serves as the CostLimitType
    /// passed when paying.
    /// </summary>
    void GetPrice(PageLuckyRewardContext plrc, string id)
    {
        // For example, "2&300" on an odd row sets the single-draw type to 2 and its amount to 300,
        // and the icon comes from the resources table for ID 2.
        string price = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName(id, RaffleKey.price + string.Empty);
        string[] prices = price.Split('&');

        if (int.Parse(id) % 2 != 0)
        {
            plrc.OpenOnePriceIcon = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(prices[0], ResourcesKey.icon + string.Empty);
            plrc.OpenOnePriceType = int.Parse(prices[0]);
            plrc.OpenOnePriceAmount = int.Parse(prices[1]);
        }
        else
        {
            plrc.OpenTenPriceIcon = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(prices[0], ResourcesKey.icon + string.Empty);
            plrc.OpenTenPriceType = int.Parse(prices[0]);
            plrc.OpenTenPriceAmount = int.Parse(prices[1]);
        }
    }

    void Update()
    {
        // Unscaled real time is used, so the once-per-second refresh keeps running when timeScale
        // is 0.
        if (Time.realtimeSinceStartup - lastRefreshTime > 1f)
        {
            lastRefreshTime = Time.realtimeSinceStartup;
            UpdateTimes();
        }
    }

    /// <summary>
    /// Starts at 0, so the first countdown refresh waits until realtimeSinceStartup passes 1 s.
    /// </summary>
    float lastRefreshTime = 0;

    /// <summary>
    /// 更新按钮免费开启的时间
    /// </summary>
    void UpdateTimes()
    {
        //更新时间
        if (context.LuckyRewardCollection.Count != 3)
        {
            // Skips the refresh until Init has built all three slots.
            return;
        }

        PageLuckyRewardContext plrcOne = context.LuckyRewardCollection.GetItem(0);
        PageLuckyRewardContext plrcTen = context.LuckyRewardCollection.GetItem(1);
        PageLuckyRewardContext plrcEquip = context.LuckyRewardCollection.GetItem(2);

        // Time since each slot's last free open, in the same unit as ServerTime. DisFreeTime is in
        // seconds, hence the factor of 1000 below.
        long tickOne = MonoSingleton<ServerTimeMgr>.instance.ServerTime - plrcOne.LastFreeOpenTime;
        long tickTen = MonoSingleton<ServerTimeMgr>.instance.ServerTime - plrcTen.LastFreeOpenTime;
        long tickEquip = MonoSingleton<ServerTimeMgr>.instance.ServerTime - plrcEquip.LastFreeOpenTime;


        // Only the single-draw slot is also limited by a free-use count. The other two slots
        // depend on the timer alone.
        plrcOne.IsFree = tickOne >= plrcOne.DisFreeTime * 1000 && plrcOne.OpenTimes < plrcOne.TotalOpenTimes;
        plrcTen.IsFree = tickTen >= plrcTen.DisFreeTime * 1000;
        plrcEquip.IsFree = tickEquip >= plrcEquip.DisFreeTime * 1000;

        if (plrcOne.IsFree)
        {
            // In the free state the tip shows the free opens left, for example 3/5 after 2 of 5
            // are used.
            plrcOne.Tip2 = DataSingleton<LocalizationMgr>.instance.GetValue("可免费开启：{0}/{1}", plrcOne.TotalOpenTimes - plrcOne.OpenTimes, plrcOne.TotalOpenTimes);
        }
        else if (plrcOne.OpenTimes >= plrcOne.TotalOpenTimes)
        {
            // When the timer has run out but every free open is used, the tip shows 0 of the
            // total.
            plrcOne.Tip2 = DataSingleton<LocalizationMgr>.instance.GetValue("可免费开启：{0}/{1}", 0, plrcOne.TotalOpenTimes);
        }
        else
        {
            // Remaining time is the wait minus the elapsed time. For example, with DisFreeTime 600
            // and 450000 ms elapsed, 150000 ms remain and the label shows 00:02:30.
            tickOne = plrcOne.DisFreeTime * 1000 - tickOne;
            // This branch runs only while the timer has not run out, so the remaining time is
            // always positive here.
            TimeSpan ts = TimeSpan.FromMilliseconds(tickOne);
            // Days are folded into the hours, so 26 hours show as 26:00:00 rather than wrapping.
            plrcOne.Tip2 = DataSingleton<LocalizationMgr>.instance.GetValue("{0:D2}:{1:D2}:{2:D2}后免费", ts.Days * 24 + ts.Hours, ts.Minutes, ts.Seconds);

        }
        if (plrcTen.IsFree)
        {
            plrcTen.Tip2 = DataSingleton<LocalizationMgr>.instance.GetValue("免费开启");
        }
        else
        {
            // Same countdown as the single slot, with no free-open limit.
            tickTen = plrcTen.DisFreeTime * 1000 - tickTen;
            TimeSpan ts = TimeSpan.FromMilliseconds(tickTen);
            plrcTen.Tip2 = DataSingleton<LocalizationMgr>.instance.GetValue("{0:D2}:{1:D2}:{2:D2}后免费", ts.Days * 24 + ts.Hours, ts.Minutes, ts.Seconds);
        }
        if (plrcEquip.IsFree)
        {
            plrcEquip.Tip2 = DataSingleton<LocalizationMgr>.instance.GetValue("免费开启");
        }
        else
        {
            tickEquip = plrcEquip.DisFreeTime * 1000 - tickEquip;
            TimeSpan ts = TimeSpan.FromMilliseconds(tickEquip);
            plrcEquip.Tip2 = DataSingleton<LocalizationMgr>.instance.GetValue("{0:D2}:{1:D2}:{2:D2}后免费", ts.Days * 24 + ts.Hours,
                ts.Minutes, ts.Seconds);
        }

    }

    public void OnClickPreview(PageLuckyRewardContext plrc)
    {
        if (isPlaying) return;
        // The preview image name comes from the slot's own row.
        string tex = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName(plrc.ID + string.Empty, RaffleKey.previewicon1 + string.Empty);
        MonoSingleton<MainPageMgr>.instance.BringLuckyPreviewPage(true, tex);
    }

    public void OnClickOpenDetail(PageLuckyRewardContext plrc)
    {
        if (isPlaying) return;
        ShowOrHideEffects(true, oneRewards);
        ShowOrHideEffects(true, tenRewards);
        curLRC = plrc;
        // curLRC is set here and later used by the draw coroutine and by back handling.
        two.SetContext(plrc);
        context.IsShowDetail = true;
        // Shows the selected slot's box playing idle.
        ShowMofang(true, plrc.mofangIndex);
    }

    /// <summary>
    /// 单开
    /// </summary>
    /// <param name="plrc"></param>
    public void OnClickOpenOne(PageLuckyRewardContext plrc)
    {
        if (isPlaying) return;
        // A free open sends the request at once. A paid open sends the same request only from the
        // cost-confirm callback.
        if (plrc.IsFree)
        {
            // A single draw sends the slot ID itself, which is the odd row.
            ShowOrHideEffects(false, oneRewards);
            Dictionary<string, object> msgBody = new Dictionary<string, object>();
            msgBody.Add("id", plrc.ID);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7001", msgBody, true);
        }
        else
        {
            MonoSingleton<CommonPageMgr>.instance.BringCostLimit((CommonPageMgr.CostLimitType)plrc.OpenOnePriceType,
                plrc.OpenOnePriceAmount, () =>
                {
                    ShowOrHideEffects(false, oneRewards);
                    Dictionary<string, object> msgBody = new Dictionary<string, object>();
                    msgBody.Add("id", plrc.ID);
                    MonoSingleton<HttpRequestControl>.instance.SendRequest("7001", msgBody, true);
                }, string.Empty);
        }
    }

    public void OnClickConfirm()
    {
        Debuger.Log ("OnclickConfirm!");
        // Confirm acts like back and closes one layer.
        OnClickBack();
    }

    public void OnClickOpenTen(PageLuckyRewardContext plrc)
    {
        if (isPlaying) return;


        // Ten draws have no free path here. Every ten draw goes through the cost confirm with the
        // ten-draw price.
        MonoSingleton<CommonPageMgr>.instance.BringCostLimit((CommonPageMgr.CostLimitType)plrc.OpenTenPriceType,
            plrc.OpenTenPriceAmount, () =>
            {
                ShowOrHideEffects(false, oneRewards);
                Dictionary<string, object> msgBody = new Dictionary<string, object>();
                // A ten draw sends the even row ID, which is the slot ID + 1. For example, slot 3
                // sends "4".
                msgBody.Add("id", (plrc.ID + 1).ToString());
                MonoSingleton<HttpRequestControl>.instance.SendRequest("7001", msgBody, true);
            }, string.Empty);
    }

    private MofangControl currentMofang;

    /// <summary>
    /// Hiding deactivates every box. Showing plays idle only on the box at index and does not
    /// deactivate the others. An index outside the array leaves currentMofang unchanged.
    /// </summary>
    public void ShowMofang(bool isShow, int index = 0)
    {
        if (!isShow)
        {
            for (int i = 0; i < mofangs.Length; i++)
            {
                mofangs[i].gameObject.SetActive(false);
            }
            return;
        }
        for (int i = 0; i < mofangs.Length; i++)
        {
            if (index == i)
            {
                mofangs[i].PlayIdle();
                currentMofang = mofangs[i];
            }
        }
    }

    private void OnPressItem(BaseItemContext bic)
    {
        // Press shows the tip for the item's CID above it, and release hides it. DelayShowLucky
        // attaches both handlers to each reward.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    private void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
}
