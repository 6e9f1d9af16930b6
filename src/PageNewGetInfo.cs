/*
 * Shows where an item can be obtained. PageNewGetInfoContext adds two bindable values to the base
 * item context: whether any source exists and the tip shown when none does. On each bring-in the
 * page resets its scroll, then fills the context in one of two modes chosen by onlyGet. It counts
 * the visible entries to set IsHave, and when there are none it shows a localized tip. When a page
 * above it closes, every visible entry is initialized again.
 */
using EZData;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PageNewGetInfoContext : BaseItemContext
{
    /// <summary>
    /// Each Property wrapper backs one public value; the plain property reads and writes through it
    /// so bound UI sees the change.
    /// </summary>
    private readonly Property<bool> _privateIsHaveProperty = new Property<bool>();
    private readonly Property<string> _privateNoHaveTipProperty = new Property<string>();

    public Property<bool> IsHaveProperty
    {
        get
        {
            return this._privateIsHaveProperty;
        }
    }

    public bool IsHave
    {
        get
        {
            return this.IsHaveProperty.GetValue();
        }
        set
        {
            this.IsHaveProperty.SetValue(value);
        }
    }

    public Property<string> NoHaveTipProperty
    {
        get
        {
            return this._privateNoHaveTipProperty;
        }
    }

    public string NoHaveTip
    {
        get
        {
            return this.NoHaveTipProperty.GetValue();
        }
        set
        {
            this.NoHaveTipProperty.SetValue(value);
        }
    }
}

public class PageNewGetInfo : TweenPage
{
    private PageNewGetInfoContext context;

    /// <summary>
    /// With onlyGet set, this is a ';'-separated list of ids; otherwise it is used as a single CID.
    /// </summary>
    public string cid;

    public UIScrollView scroll;

    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageNewGetInfo = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageNewGetInfoCtx;
    }

    /// <summary>
    /// Callers set onlyGet and cid before the page is brought in, because OnPreBringIn reads both.
    /// </summary>
    public bool onlyGet;

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();

        scroll.ResetPosition();

        if (onlyGet)
        {
            // Example: "101;0;205" produces two entries, 101 and 205; "0" entries are skipped.
            string[] infos = cid.Split(';');
            List<BaseGetInfoContext> tempList = new List<BaseGetInfoContext>();
            if (infos != null)
            {
                for (int i = 0; i < infos.Length; i ++)
                {
                    if (infos[i] == "0")
                    {
                        continue;
                    }
                    BaseGetInfoContext bic = new BaseGetInfoContext();
                    bic.CID = infos[i];
                    tempList.Add(bic);
                }
                // The new entries are copied into the bound GetInfos list, and name and hero flag
                // are reset for this mode.
                Tools.CopyContextList(tempList, context.GetInfos);
                context.Name = string.Empty;
                context.IsHero = false;
                context.Icon = "xxxx";
            }
        }
        else
        {
            // In this branch only CID is assigned; this method does not rebuild GetInfos itself.
            context.CID = cid;
        }

        // IsHave is true when at least one entry in GetInfos has IsShow set.
        context.IsHave = (GetInfosNum() != 0) ? true : false;

        if (!context.IsHave)
        {
            context.NoHaveTip = DataSingleton<LocalizationMgr>.instance.GetValue("此物可遇不可求，期待来日降临！");
        }
    }

    /// <summary>
    /// Counts only entries with IsShow set, so rows held in the collection but hidden do not count.
    /// </summary>
    private int GetInfosNum()
    {
        int infosNum = 0;
        for (int i = 0; i < context.GetInfos.Count; i ++)
        {
            BaseGetInfoContext bgic = context.GetInfos.GetItem(i);
            if (bgic.IsShow)
            {
                infosNum ++;
            }
        }
        return infosNum;
    }

    /// <summary>
    /// Returns true and skips the base handler.
    /// </summary>
    public override bool OnClickMask()
    {
        return true;
    }

    /// <summary>
    /// Runs after base so that entries shown again are re-initialized; hidden rows are skipped.
    /// </summary>
    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        base.OnCloseHigherPage(higherPage);

        int count = context.GetInfos.Count;
        for (int i = 0; i < context.GetInfos.Count; i ++)
        {
            BaseGetInfoContext bgic = context.GetInfos.GetItem(i);
            if (!bgic.IsShow)
            {
                continue;
            }
            context.GetInfos.GetItem(i).Init();
        }
    }
}
