/*
 * Tier data comes from ActivityRewardMgr.MeiZuReward, a list of dictionaries with "grade" and
 * "state", passed through Tools.GetOrderListByState. Each tier's grade is then the key for its
 * title, text and reward string in MeiZuRewardMgr. The built MeiZuRewardInfor objects go to
 * Tools.DelayCopyContextList, which fills the bound MeiZuRewardContent.RewardList. Claims leave
 * through MeiZuRewardInfor.OnClickGetReward using the grade stored as RewardId. The page keeps no
 * tier state between rebuilds.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Page that lists each gift tier with its title, text, reward items and claim state, rebuilt on
/// every show and on every data update message.
/// </summary>
public class PageMeiZuReward : TweenPage {
    private MeiZuRewardContent meiZuRewardContent;

    public UIScrollView usv;

    protected override void Awake() {
        base.Awake();
        // The content object is owned by the main page context; this page only fills it, and
        // registers itself there so other code can reach it.
        meiZuRewardContent = MonoSingleton<MainPageMgr>.instance.Context.meiZuRewardContent;
        MonoSingleton<MainPageMgr>.instance.Context.pageMeiZuReward = this;

        Messenger.AddListener("UpdateMeizuRewardData", UpdateMeizuRewardData);
    }

    /// <summary>
    /// Removing the listener here keeps the messenger from calling back into a destroyed page.
    /// </summary>
    private void OnDestroy() {
        Messenger.RemoveListener("UpdateMeizuRewardData", UpdateMeizuRewardData);
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    private void UpdateMeizuRewardData() {
        BindData();
    }

    /// <summary>
    /// Rebuilding before the page is brought in means every show reflects the manager's current
    /// tier list.
    /// </summary>
    protected override void OnPreBringIn() {
        base.OnPreBringIn();
        BindData();
    }

    private void BindData() {
        // Both texts are fixed localization lookups, rewritten on every rebuild though they never
        // depend on tier data.
        meiZuRewardContent.Title = DataSingleton<LocalizationMgr>.instance.GetValue("魅族好礼");
        meiZuRewardContent.Content = DataSingleton<LocalizationMgr>.instance.GetValue("MeizuRewardInfor");

        // An empty tier list sets NoReward so the view can show its empty state instead of a blank
        // list.
        if (DataSingleton<ActivityRewardMgr>.instance.MeiZuReward.Count == 0) {
            meiZuRewardContent.NoReward = true;
        } else {
            meiZuRewardContent.NoReward = false;
        }

        // Tiers come back ordered by their state, so the list order follows claim state rather
        // than grade.
        List<object> tiers = Tools.GetOrderListByState(DataSingleton<ActivityRewardMgr>.instance.MeiZuReward);
        List<MeiZuRewardInfor> rewardInfos = new List<MeiZuRewardInfor>();

        for (int i = 0; i < tiers.Count; i++) {
            // Entries that are not Dictionary<string, object> become null here and throw at the
            // next lookup.
            Dictionary<string, object> json = tiers[i] as Dictionary<string, object>;

            MeiZuRewardInfor ri = new MeiZuRewardInfor();
            // Every entry must carry "grade" and "state"; a missing key throws, and "state" must
            // parse as an int.
            string grade = json["grade"].ToString();

            // The grade doubles as the claim id that OnClickGetReward sends.
            ri.RewardId = grade;
            ri.ReTitle = DataSingleton<MeiZuRewardMgr>.instance._GetValueByPropertyName(grade, MeiZuRewardKey.text1);
            ri.ReContent = DataSingleton<MeiZuRewardMgr>.instance._GetValueByPropertyName(grade, MeiZuRewardKey.text2);
            // The state comes from the activity entry, while the texts and items come from the
            // grade table in MeiZuRewardMgr.
            ri.ReState = int.Parse(json["state"].ToString());

            // The rewards value is a ';'-separated list of "cid&amount" pairs, e.g.
            // "10001&5;20003&1" gives two items, 10001 x5 and 20003 x1.
            string reward = DataSingleton<MeiZuRewardMgr>.instance._GetValueByPropertyName(grade, MeiZuRewardKey.rewards);
            // The rewards value must be non-empty and every pair must contain '&'; an empty value
            // still splits into one empty cid, which fails the Substring below.
            for (int j = 0; j < reward.Split(';').Length; j++) {
                BaseItemContext bic = new BaseItemContext();
                string _CID = reward.Split(';')[j].Split('&')[0];
                // The frame sprite uses the last character of the cid, so "10003" gives
                // "head_box031a" and "head_box03b".
                bic.StepBorder = "head_box0" + _CID.Substring(_CID.Length - 1, 1) + "1a";
                bic.StepBg = "head_box0" + _CID.Substring(_CID.Length - 1, 1) + "b";
                bic.CID = _CID;
                // Amount stays a string, copied as written in the pair.
                bic.Amount = reward.Split(';')[j].Split('&')[1];
                bic.press = OnPressItem;
                bic.pressUp = OnPressUpItem;
                ri.RewardList.Add(bic);
            }
            rewardInfos.Add(ri);
        }
        // The list is copied into the bound collection by a coroutine, so the view fills in after
        // this method returns.
        StartCoroutine(Tools.DelayCopyContextList<MeiZuRewardInfor>(rewardInfos, meiZuRewardContent.RewardList, 0));

        // The scroll view is optional; when present it is moved back to the top after a rebuild.
        if (usv) {
            usv.ResetPosition();
        }
    }

    /// <summary>
    /// Holding an item shows its tip keyed by CID above it; OnPressUpItem hides the tip on release.
    /// </summary>
    private void OnPressItem(BaseItemContext bic) {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + "", PressDirection.Top, PressShowType.Custom, "");
    }

    private void OnPressUpItem() {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, "", PressDirection.Top, PressShowType.Custom, "");
    }
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
