/*
 * Runs a three-tier first-recharge page. In Awake it registers itself in the MainPageMgr context,
 * builds three tags and loads each tier's rewards and attribute text from FirstPayMgr. It then
 * listens for two messages. "GetNewFirstPayData" copies each tier's state from a server list.
 * "GetNewFirstRewards" shows the granted rewards, sets that tier to 1, and broadcasts the close of
 * activity "30" once all three tiers are 1. When a higher page closes, any tier in state 2 drops
 * to 0 if the user's recharge total divided by 10 reaches that tier's configured requirement.
 */
using EZData;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PageNewFirstPay : TweenPage
{
    /// <summary>
    /// Shared context owned by MainPageMgr, so tier states and tags live there and outlast this
    /// component; it is assigned in Awake before anything here reads it.
    /// </summary>
    private PageNewFirstPayContext context;

    /// <summary>
    /// One tween per tier. ResetState plays all three backwards before OnClickTag plays the chosen
    /// one forwards.
    /// </summary>
    public UIPlayTween one;
    public UIPlayTween two;
    public UIPlayTween three;

    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageNewFirstPay = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageNewFirstPayCtx;
        // Clearing first keeps the list at exactly three tags even if Awake runs again on the same
        // shared context. Tag ids 1 to 3 match the server ids "1" to "3".
        context.Tags.Clear();
        for (int i = 1; i <= 3; i ++)
        {
            FirstPayTagItem fpti = new FirstPayTagItem();
            fpti.tagId = i;
            context.Tags.Add(fpti);
        }
        // Init must run after context is assigned, since it writes the reward lists into it.
        Init();
        // Both listeners are removed again in OnDestroy.
        Messenger<List<object>>.AddListener("GetNewFirstPayData", GetNewFirstPayData);
        Messenger<Dictionary<string, object>>.AddListener("GetNewFirstRewards", GetNewFirstRewards);
    }

    private void OnDestroy()
    {
        Messenger<List<object>>.RemoveListener("GetNewFirstPayData", GetNewFirstPayData);
        Messenger<Dictionary<string, object>>.RemoveListener("GetNewFirstRewards", GetNewFirstRewards);
    }

    private void ResetState()
    {
        one.Play(false);
        two.Play(false);
        three.Play(false);
    }

    /// <summary>
    /// Each list entry must be a dictionary with "id" and "state". A missing key throws, and so
    /// does a state that isn't an integer; ids other than "1", "2" and "3" are ignored.
    /// </summary>
    private void GetNewFirstPayData(List<object> list)
    {
        for (int i = 0; i < list.Count; i ++)
        {
            Dictionary<string, object> temp = list[i] as Dictionary<string, object>;
            string id = temp["id"].ToString();
            int state = int.Parse(temp["state"].ToString());
            if (id == "1")
            {
                context.State1 = state;
            }
            else if (id == "2")
            {
                context.State2 = state;
            }
            else if (id == "3")
            {
                context.State3 = state;
            }
        }
        OpenAll();
    }

    /// <summary>
    /// The payload needs both "rewards" and "id". Rewards are shown before the tier state changes.
    /// </summary>
    private void GetNewFirstRewards(Dictionary<string, object> dic)
    {
        Dictionary<string, object> rewards = dic["rewards"] as Dictionary<string, object>;
        DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewards);
        string id = dic["id"].ToString();
        if (id == "1")
        {
            context.State1 = 1;
        }
        else if (id == "2")
        {
            context.State2 = 1;
        }
        else if (id == "3")
        {
            context.State3 = 1;
        }
        // Only when all three tiers hold 1 is the activity closed; a later duplicate reward
        // message just broadcasts the close again.
        if (context.State1 == 1 && context.State2 == 1 && context.State3 == 1)
        {
            Messenger<string, bool>.Broadcast("ActivityClose", "30", false);
        }
    }

    /// <summary>
    /// Example: a recharge value of 989 gives pay 98 through integer division. A tier needing 60 in
    /// state 2 becomes 0, while a tier needing 100 stays 2. Tiers in any other state are left as
    /// they are.
    /// </summary>
    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        // int.Parse throws if the stored recharge value is empty or not numeric.
        int pay = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.recharge + string.Empty)) / 10;
        int payNeed = 0;
        if (context.State1 == 2)
        {
            payNeed = int.Parse(DataSingleton<FirstPayMgr>.instance._GetValueByPropertyName("1", FirstPayKey.recharge));
            if (pay >= payNeed)
            {
                context.State1 = 0;
            }
        }
        if (context.State2 == 2)
        {
            payNeed = int.Parse(DataSingleton<FirstPayMgr>.instance._GetValueByPropertyName("2", FirstPayKey.recharge));
            if (pay >= payNeed)
            {
                context.State2 = 0;
            }
        }
        if (context.State3 == 2)
        {
            payNeed = int.Parse(DataSingleton<FirstPayMgr>.instance._GetValueByPropertyName("3", FirstPayKey.recharge));
            if (pay >= payNeed)
            {
                context.State3 = 0;
            }
        }
        base.OnCloseHigherPage(higherPage);
    }

    private void Init()
    {
        for (int i = 1; i <= 3; i ++)
        {
            string rewards = DataSingleton<FirstPayMgr>.instance._GetValueByPropertyName(i + string.Empty, FirstPayKey.rewards + string.Empty);
            // Each '|' in the attribute text becomes a line break. Tier 1's attribute text is read
            // but not stored.
            string attr = DataSingleton<FirstPayMgr>.instance._GetValueByPropertyName(i + string.Empty, FirstPayKey.attrAdd + string.Empty).Replace('|', '\n');
            if (i == 1)
            {
                // Reward strings are split with ';' between items and '&' inside an item; the
                // press callbacks open and close the item tip.
                Tools.SetItemRewards(context.Rewards1, rewards, ';', '&', OnPressItem, OnPressUpItem);
            }
            else if (i == 2)
            {
                Tools.SetItemRewards(context.Rewards2, rewards, ';', '&', OnPressItem, OnPressUpItem);
                context.Attr2 = attr;
            }
            else if (i == 3)
            {
                Tools.SetItemRewards(context.Rewards3, rewards, ';', '&', OnPressItem, OnPressUpItem);
                context.Attr3 = attr;
            }
        }
    }

    /// <summary>
    /// index is 1-based while Tags is 0-based, hence index - 1. Any index other than 1 or 2 plays
    /// the third tween.
    /// </summary>
    public void OnClickTag(int index)
    {
        context.Tags.SelectItem(index - 1);
        context.id = index;
        ResetState();
        if (index == 1)
        {
            one.Play(true);
        }
        else if (index == 2)
        {
            two.Play(true);
        }
        else
        {
            three.Play(true);
        }
    }

    public void OpenAll()
    {
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
    }

    public override void OnClickBack()
    {
        base.OnClickBack();
        MonoSingleton<MainPageMgr>.instance.BringPageNewFirstPay(false);
    }

    /// <summary>
    /// Always returns false, whatever the base call does.
    /// </summary>
    public override bool OnClickMask()
    {
        base.OnClickMask();
        return false;
    }

    /// <summary>
    /// Shows the tip for the pressed item's CID above it; OnPressUpItem hides it again with an
    /// empty id.
    /// </summary>
    private void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom);
    }

    private void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom);
    }
}
