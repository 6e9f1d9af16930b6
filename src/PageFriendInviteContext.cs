/*
 * Declares the EZData view models for the friend-invite UI: the page context, a left-button
 * context, a panel context reused for the code panel and both reward lists, and a per-row reward
 * context, plus the PageInviteModel message. Each bindable value is a Property<T> or Collection<T>
 * behind a plain accessor, so setting it goes through EZData to the bound widgets. Click handlers
 * here only forward to MainPageMgr.Context.pageFriendInvite, which PageFriendInvite.Awake sets, so
 * they work only once that page exists. Rows reach the bound collections through
 * InviteRebateItemContext.Copy.
 */
using System;
using System.Collections.Generic;
using EZData;
using UnityEngine;

//PageFriendInvite	Context	[PageFriendInvite.Context]
//PageFriendInvite->
[TableObject( true)]
public class PageFriendInviteContext : Context
{
    //PageFriendInvite->PageFriendInviteRebateCtx
    private readonly Property<PageFriendInviteRebateContext> _privatePageFriendInviteRebateCtxProperty = new Property<PageFriendInviteRebateContext>();
    /// <summary>
    /// PageFriendInvite.Awake replaces this with a new instance. RefreshRewards and ReadTableData
    /// fill its rows for function IDs up to 2.
    /// </summary>
    public Property<PageFriendInviteRebateContext> PageFriendInviteRebateCtxProperty { get { return _privatePageFriendInviteRebateCtxProperty; } }
    public PageFriendInviteRebateContext PageFriendInviteRebateCtx { get { return PageFriendInviteRebateCtxProperty.GetValue(); } set { PageFriendInviteRebateCtxProperty.SetValue(value); } }

    //PageFriendInvite->InfoText
    private readonly Property<string> _privateInfoTextProperty = new Property<string>();
    public Property<string> InfoTextProperty { get { return _privateInfoTextProperty; } }
    /// <summary>
    /// Rule text from the config file, with '|' already turned into line breaks.
    /// </summary>
    public string InfoText { get { return InfoTextProperty.GetValue(); } set { InfoTextProperty.SetValue(value); } }

    //PageFriendInvite->IsShowInfo
    private readonly Property<bool> _privateIsShowInfoProperty = new Property<bool>();
    public Property<bool> IsShowInfoProperty { get { return _privateIsShowInfoProperty; } }
    /// <summary>
    /// Awake sets this to false, OpenInfo sets it to true and CloseInfo clears it again.
    /// </summary>
    public bool IsShowInfo { get { return IsShowInfoProperty.GetValue(); } set { IsShowInfoProperty.SetValue(value); } }

    //PageFriendInvite->PageInputCDKCtx
    private readonly Property<PageFriendInviteRebateContext> _privatePageInputCDKCtxProperty = new Property<PageFriendInviteRebateContext>();
    public Property<PageFriendInviteRebateContext> PageInputCDKCtxProperty { get { return _privatePageInputCDKCtxProperty; } }
    /// <summary>
    /// Of the same type as the reward lists, but used as the code panel, so only its code, prompt,
    /// count, description, time and input-box fields are set.
    /// </summary>
    public PageFriendInviteRebateContext PageInputCDKCtx { get { return PageInputCDKCtxProperty.GetValue(); } set { PageInputCDKCtxProperty.SetValue(value); } }

    //PageFriendInvite->PageFriendTogetherCtx
    private readonly Property<PageFriendInviteRebateContext> _privatePageFriendTogetherCtxProperty = new Property<PageFriendInviteRebateContext>();
    public Property<PageFriendInviteRebateContext> PageFriendTogetherCtxProperty { get { return _privatePageFriendTogetherCtxProperty; } }
    /// <summary>
    /// Holds the together rows for function IDs 3 to 6 in RefreshRewards, and for any ID above 2 in
    /// ReadTableData.
    /// </summary>
    public PageFriendInviteRebateContext PageFriendTogetherCtx { get { return PageFriendTogetherCtxProperty.GetValue(); } set { PageFriendTogetherCtxProperty.SetValue(value); } }

    //PageFriendInvite->State
    private readonly Property<int> _privateStateProperty = new Property<int>();
    public Property<int> StateProperty { get { return _privateStateProperty; } }
    /// <summary>
    /// Set to 1, 2 or 3 by the page's rebate, together and code tab handlers.
    /// </summary>
    public int State { get { return StateProperty.GetValue(); } set { StateProperty.SetValue(value); } }

    //PageFriendInvite->Wanted
    private readonly Property<string> _privateWantedProperty = new Property<string>();
    public Property<string> WantedProperty { get { return _privateWantedProperty; } }
    public string Wanted { get { return WantedProperty.GetValue(); } set { WantedProperty.SetValue(value); } }

    //PageFriendInvite->CdkDestri
    private readonly Property<string> _privateCdkDestriProperty = new Property<string>();
    public Property<string> CdkDestriProperty { get { return _privateCdkDestriProperty; } }
    public string CdkDestri { get { return CdkDestriProperty.GetValue(); } set { CdkDestriProperty.SetValue(value); } }

    //PageFriendInvite->Title
    private readonly Property<string> _privateTitleProperty = new Property<string>();
    public Property<string> TitleProperty { get { return _privateTitleProperty; } }
    /// <summary>
    /// Filled from the name column of activity row "44" during Init.
    /// </summary>
    public string Title { get { return TitleProperty.GetValue(); } set { TitleProperty.SetValue(value); } }

    //PageFriendInvite->OnClickBack()
    public void OnClickBack()
    {
        // Forwards to the page, so the back button acts the same whether it starts here or on the
        // page.
        MonoSingleton<MainPageMgr>.instance.Context.pageFriendInvite.OnClickBack();
    }

    //PageFriendInvite->CloseInfo()
    public void CloseInfo()
    {
        IsShowInfo = false;
    }
}

//InviteBtn	Context	[InviteBtn.Context]
//InviteBtn->
[TableObject( true)]
public class InviteBtnContext : Context
{
    /// <summary>
    /// These are plain fields, not properties, so changing them notifies no widget. RefreshTitle
    /// sets them once per button.
    /// </summary>
    public int functionId = 0;
    /// <summary>
    /// RefreshTitle makes this 1-based, and SetSelect is given index - 1. The default of -1 would
    /// therefore select no button.
    /// </summary>
    public int index = -1;
    //InviteBtn->Name
    private readonly Property<string> _privateNameProperty = new Property<string>();
    public Property<string> NameProperty { get { return _privateNameProperty; } }
    public string Name { get { return NameProperty.GetValue(); } set { NameProperty.SetValue(value); } }

    //InviteBtn->IsSelect
    private readonly Property<bool> _privateIsSelectProperty = new Property<bool>();
    public Property<bool> IsSelectProperty { get { return _privateIsSelectProperty; } }
    public bool IsSelect { get { return IsSelectProperty.GetValue(); } set { IsSelectProperty.SetValue(value); } }

    //InviteBtn->RedPointId
    private readonly Property<int> _privateRedPointIdProperty = new Property<int>();
    public Property<int> RedPointIdProperty { get { return _privateRedPointIdProperty; } }
    /// <summary>
    /// Holds one of 77 to 82 from GetId, or 0 for an unknown function ID.
    /// </summary>
    public int RedPointId { get { return RedPointIdProperty.GetValue(); } set { RedPointIdProperty.SetValue(value); } }

    //InviteBtn->InviteRebate()
    public void InviteRebate()
    {
        // The tab-level calls reset a panel to its first button, while the ...View calls below
        // select this button's own function.
        MonoSingleton<MainPageMgr>.instance.Context.pageFriendInvite.InviteRebate();
    }

    //InviteBtn->GameTogether()
    public void GameTogether()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageFriendInvite.GameTogether();
    }

    public void GameTogetherView()
    {
        // Passes this button's index and function ID, so the page highlights it and requests that
        // function's rewards.
        MonoSingleton<MainPageMgr>.instance.Context.pageFriendInvite.GameTogeterView(index,functionId);
    }

    public void InviteRebateView()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageFriendInvite.InviteRebateView(index, functionId);
    }
}


//PageFriendInvite->PageFriendInviteRebateCtx	Context	[PageFriendInviteRebateCtx.Context]
//PageFriendInvite->PageFriendInviteRebateCtx->
[TableObject( true)]
public class PageFriendInviteRebateContext : Context
{
    //PageFriendInvite->PageFriendInviteRebateCtx->IsShow
    private readonly Property<bool> _privateIsShowProperty = new Property<bool>();
    public Property<bool> IsShowProperty { get { return _privateIsShowProperty; } }
    /// <summary>
    /// Each tab handler sets one of the three panel contexts to true and the other two to false.
    /// </summary>
    public bool IsShow { get { return IsShowProperty.GetValue(); } set { IsShowProperty.SetValue(value); } }

    //PageFriendInvite->PageFriendInviteRebateCtx->InviteRebateItems
    private readonly Collection<InviteRebateItemContext> _privateInviteRebateItems = new Collection<InviteRebateItemContext>(false);
    /// <summary>
    /// DelayCopy hides surplus entries rather than removing them, so Count can exceed the number of
    /// rows on show.
    /// </summary>
    public Collection<InviteRebateItemContext> InviteRebateItems { get { return _privateInviteRebateItems; } }

    //PageFriendInvite->PageFriendInviteRebateCtx->LeftBtns
    private readonly Collection<InviteBtnContext> _privateLeftBtns = new Collection<InviteBtnContext>(false);
    /// <summary>
    /// RefreshTitle builds these buttons once, and SetSelect marks the one at a given position.
    /// </summary>
    public Collection<InviteBtnContext> LeftBtns { get { return _privateLeftBtns; } }

    //PageFriendInvite->PageFriendInviteRebateCtx->Destri
    private readonly Property<string> _privateDestriProperty = new Property<string>();
    public Property<string> DestriProperty { get { return _privateDestriProperty; } }
    public string Destri { get { return DestriProperty.GetValue(); } set { DestriProperty.SetValue(value); } }

    //PageFriendInvite->PageFriendInviteRebateCtx->GetCdkWanted
    private readonly Property<string> _privateGetCdkWantedProperty = new Property<string>();
    public Property<string> GetCdkWantedProperty { get { return _privateGetCdkWantedProperty; } }
    /// <summary>
    /// Shows either the code already used with its owner, or a prompt to enter a code.
    /// </summary>
    public string GetCdkWanted { get { return GetCdkWantedProperty.GetValue(); } set { GetCdkWantedProperty.SetValue(value); } }

    //PageFriendInvite->PageFriendInviteRebateCtx->Time
    private readonly Property<string> _privateTimeProperty = new Property<string>();
    public Property<string> TimeProperty { get { return _privateTimeProperty; } }
    public string Time { get { return TimeProperty.GetValue(); } set { TimeProperty.SetValue(value); } }

    //PageFriendInvite->PageFriendInviteRebateCtx->CDK
    private readonly Property<string> _privateCDKProperty = new Property<string>();
    public Property<string> CDKProperty { get { return _privateCDKProperty; } }
    /// <summary>
    /// Holds the player's own code from the latest message, which CopyOnClick copies.
    /// </summary>
    public string CDK { get { return CDKProperty.GetValue(); } set { CDKProperty.SetValue(value); } }

    //PageFriendInvite->PageFriendInviteRebateCtx->UserCount
    private readonly Property<string> _privateUserCountProperty = new Property<string>();
    public Property<string> UserCountProperty { get { return _privateUserCountProperty; } }
    /// <summary>
    /// The page shows an empty usedCount as 0 friends.
    /// </summary>
    public string UserCount { get { return UserCountProperty.GetValue(); } set { UserCountProperty.SetValue(value); } }

    //PageFriendInvite->PageFriendInviteRebateCtx->IsShowInputView
    private readonly Property<bool> _privateIsShowInputViewProperty = new Property<bool>();
    public Property<bool> IsShowInputViewProperty { get { return _privateIsShowInputViewProperty; } }
    /// <summary>
    /// Set to false once a code has been used, which hides the entry box. OpenInputCDKView and
    /// CloseInputCDKView flip it from the UI.
    /// </summary>
    public bool IsShowInputView { get { return IsShowInputViewProperty.GetValue(); } set { IsShowInputViewProperty.SetValue(value); } }

    //PageFriendInvite->PageFriendInviteRebateCtx->CopyOnClick()
    public void CopyOnClick()
    {
        // PlatformTools calls back with a string, and that string is shown as a tip.
        DataSingleton<PlatformTools>.instance.CopyText(CDK, CopyCallBack);
    }

    public void CopyCallBack(string str)
    {
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(str);
    }

    //PageFriendInvite->PageFriendInviteRebateCtx->ShareOnClick()
    public void ShareOnClick()
    {
        Debug.Log("分享");
    }

    //PageFriendInvite->PageFriendInviteRebateCtx->OpenInputCDKView()
    public void OpenInputCDKView()
    {
        IsShowInputView = true;
    }

    //PageFriendInvite->PageFriendInviteRebateCtx->CloseInputCDKView()
    public void CloseInputCDKView()
    {
        IsShowInputView = false;
    }

    //PageFriendInvite->PageFriendInviteRebateCtx->OkCDKOnClick()
    public void OkCDKOnClick()
    {
        // Validation and the request happen in the page's InputCdkOk.
        MonoSingleton<MainPageMgr>.instance.Context.pageFriendInvite.InputCdkOk();
    }

    public void OpenInfo()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageFriendInvite.OpenInfo();
    }
}

//PageFriendInvite->PageFriendInviteRebateCtx->InviteRebateItem	Context	[InviteRebateItemCtx.Context]
//PageFriendInvite->PageFriendInviteRebateCtx->InviteRebateItem->
[TableObject( true)]
public class InviteRebateItemContext : Context
{
    //PageFriendInvite->PageFriendInviteRebateCtx->InviteRebateItem->Id
    public string id = "-1";

    //PageFriendInvite->PageFriendInviteRebateCtx->InviteRebateItem->RewardItems
    private readonly Collection<BaseItemContext> _privateRewardItems = new Collection<BaseItemContext>(false);
    /// <summary>
    /// Copy replaces this collection's contents through Tools.CopyContextList.
    /// </summary>
    public Collection<BaseItemContext> RewardItems { get { return _privateRewardItems; } }

    //PageFriendInvite->PageFriendInviteRebateCtx->InviteRebateItem->Index
    private readonly Property<string> _privateIndexProperty = new Property<string>();
    public Property<string> IndexProperty { get { return _privateIndexProperty; } }
    public string Index { get { return IndexProperty.GetValue(); } set { IndexProperty.SetValue(value); } }

    //PageFriendInvite->PageFriendInviteRebateCtx->InviteRebateItem->Amuont
    private readonly Property<string> _privateAmuontProperty = new Property<string>();
    public Property<string> AmuontProperty { get { return _privateAmuontProperty; } }
    public string Amuont { get { return AmuontProperty.GetValue(); } set { AmuontProperty.SetValue(value); } }

    //PageFriendInvite->PageFriendInviteRebateCtx->InviteRebateItem->RewardIcon
    private readonly Property<string> _privateRewardIconProperty = new Property<string>();
    public Property<string> RewardIconProperty { get { return _privateRewardIconProperty; } }
    public string RewardIcon { get { return RewardIconProperty.GetValue(); } set { RewardIconProperty.SetValue(value); } }

    //PageFriendInvite->PageFriendInviteRebateCtx->InviteRebateItem->ContectText
    private readonly Property<string> _privateContectTextProperty = new Property<string>();
    public Property<string> ContectTextProperty { get { return _privateContectTextProperty; } }
    public string ContectText { get { return ContectTextProperty.GetValue(); } set { ContectTextProperty.SetValue(value); } }

    //PageFriendInvite->PageFriendInviteRebateCtx->InviteRebateItem->State
    private readonly Property<int> _privateStateProperty = new Property<int>();
    public Property<int> StateProperty { get { return _privateStateProperty; } }
    /// <summary>
    /// Holds a RebateItemState value set in RefreshRewards, which CompareRewards sorts on in
    /// ascending order.
    /// </summary>
    public int State { get { return StateProperty.GetValue(); } set { StateProperty.SetValue(value); } }

    //PageFriendInvite->PageFriendInviteRebateCtx->InviteRebateItem->IsShow
    private readonly Property<bool> _privateIsShowProperty = new Property<bool>();
    public Property<bool> IsShowProperty { get { return _privateIsShowProperty; } }
    /// <summary>
    /// DelayCopy sets this to false on surplus entries, so stale rows disappear without leaving the
    /// collection.
    /// </summary>
    public bool IsShow { get { return IsShowProperty.GetValue(); } set { IsShowProperty.SetValue(value); } }

    //PageFriendInvite->PageFriendInviteRebateCtx->InviteRebateItem->Descri
    private readonly Property<string> _privateDescriProperty = new Property<string>();
    public Property<string> DescriProperty { get { return _privateDescriProperty; } }
    public string Descri { get { return DescriProperty.GetValue(); } set { DescriProperty.SetValue(value); } }

    //PageFriendInvite->PageFriendInviteRebateCtx->InviteRebateItem->LimitGetTime
    private readonly Property<string> _privateLimitGetTimeProperty = new Property<string>();
    public Property<string> LimitGetTimeProperty { get { return _privateLimitGetTimeProperty; } }
    /// <summary>
    /// Progress label that RefreshRewards builds from the record counts and the table limit.
    /// </summary>
    public string LimitGetTime { get { return LimitGetTimeProperty.GetValue(); } set { LimitGetTimeProperty.SetValue(value); } }

    //PageFriendInvite->PageFriendInviteRebateCtx->InviteRebateItem->RMbCount
    private readonly Property<string> _privateRMbCountProperty = new Property<string>();
    public Property<string> RMbCountProperty { get { return _privateRMbCountProperty; } }
    public string RMbCount { get { return RMbCountProperty.GetValue(); } set { RMbCountProperty.SetValue(value); } }

    //PageFriendInvite->PageFriendInviteRebateCtx->InviteRebateItem->GetReward()
    public void GetReward()
    {
        // Claims this row's id. The page looks up the matching function ID.
        MonoSingleton<MainPageMgr>.instance.Context.pageFriendInvite.GetReward(id);
    }

    //PageFriendInvite->PageFriendInviteRebateCtx->InviteRebateItem->Copy(InviteRebateItemContext)
    public void Copy(InviteRebateItemContext item)
    {
        // Copy moves every field, including the plain id, so GetReward on a reused entry claims
        // the new row.
        this.id = item.id;
        // The source's items are first gathered into a List because Tools.CopyContextList takes
        // one.
        List<BaseItemContext> outList = new List<BaseItemContext>();
        for(int i=0;i< item.RewardItems.Count;i++)
        {
            outList.Add(item.RewardItems.GetItem(i));
        }
        Tools.CopyContextList(outList, RewardItems);
        Index = item.Index;
        Amuont = item.Amuont;
        RewardIcon = item.RewardIcon;
        ContectText = item.ContectText;
        IsShow = item.IsShow;
        State = item.State;
        Descri = item.Descri;
        LimitGetTime = item.LimitGetTime;
        RMbCount = item.RMbCount;
      
    }
}

#region manual
/// <summary>
/// Broadcast on "RefreshFriendInvite". cmd picks the page's branch, with "1" and "3" both
/// refreshing the rewards.
/// </summary>
public class PageInviteModel
{

    public string cmd;
    public string invitedCode;
    public string targetNickname;
    public string usedCode;
    public string functionId;
    /// <summary>
    /// A non-empty value makes the page show this code with targetNickname in place of the entry
    /// box.
    /// </summary>
    public string usedInvitedCode;
    public string usedCount;
    /// <summary>
    /// Keyed by reward id. Each value's string form is "pending,taken"; for example, "2,1" gives a
    /// pending count of 2 and a taken count of 1.
    /// </summary>
    public Dictionary<string, object> rewardsRecords;
}
#endregion
