/*
 * Shows a preview page listing items whose CIDs come from the '&'-separated previewTex string,
 * with press-and-hold tips per item. Awake registers the page and takes its context from
 * MainPageMgr, and each OnPreBringIn resets the scroll views and rebuilds the item list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using EZData;

public class PageLuckyPreviewContext : Context
{
    private readonly EZData.Collection<BaseItemContext> _privateItems = new EZData.Collection<BaseItemContext> (false);
    public EZData.Collection<BaseItemContext> Items {
        get {
            return _privateItems;
        }
    }
}

public class PageLuckyPreview : TweenPage
{
    /// <summary>
    /// Shared instance held by MainPageMgr, not created here, so the bound UI and this page see the
    /// same Items.
    /// </summary>
    private PageLuckyPreviewContext context;

    public UIScrollView[] scrolls;

    public string previewTex;

    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageLuckyPre = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageLuckyPreCtx;
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        Init();
    }

    public override void OnClickBack()
    {
        MonoSingleton<MainPageMgr>.instance.BringLuckyPreviewPage(false, string.Empty);
    }

    void Init()
    {
        ResetPos();
        // Example: "a&b" gives two items; an empty previewTex still gives one item with an empty
        // CID, and a null one throws.
        string[] strs = previewTex.Split('&');
        List<BaseItemContext> list = new List<BaseItemContext>();
        for (int i = 0; i < strs.Length; i++)
        {
            BaseItemContext bic = new BaseItemContext();
            bic.CID = strs[i];
            bic.press = OnPressItem;
            bic.pressUp = OnPressUpItem;
            list.Add(bic);
        }
        // The list is filled completely before being handed to Tools.CopyContextList for
        // context.Items.
        Tools.CopyContextList<BaseItemContext>(list, context.Items);
    }

    void ResetPos()
    {
        for (int i = 0; i < scrolls.Length; i++)
        {
            scrolls[i].ResetPosition();
        }
    }

    public override string GetPageName()
    {
        return DataSingleton<LocalizationMgr>.instance.GetValue("矩阵预览");
    }

    private void OnPressItem(BaseItemContext bic)
    {
        // Shows the tip above the pressed item using its CID; OnPressUpItem hides it again on
        // release.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    private void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
}
