/*
 * Holds the values the reel page binds to and forwards that page's buttons. Each handler reaches
 * PageLHJ through MainPageMgr, where PageLHJ.Awake registers the page, so the handlers only work
 * once that page exists. PageLHJ fills Tags with two entries and rebuilds Log on every tag switch.
 */
using EZData;
using UnityEngine;

public class PageLHJContext:Context
{
    /// <summary>
    /// Log entries for the selected tag. PageLHJ.OnClickTag replaces the contents on each switch.
    /// </summary>
    private readonly Collection<GodPvpFightLogItem> _privateLog = new Collection<GodPvpFightLogItem>();
    /// <summary>
    /// Remaining pull count as text. PageLHJ parses it before allowing a pull.
    /// </summary>
    private readonly Property<string> _privateGetNumProperty = new Property<string>();
    private readonly Collection<LHJTagItem> _privateTags = new Collection<LHJTagItem>();
    private readonly Property<string> _privateTotalDiamProperty = new Property<string>();
    /// <summary>
    /// Countdown text, rewritten once a second by PageLHJ.UpdateTimes.
    /// </summary>
    private readonly Property<string> _privateLastTimeProperty = new Property<string>();

    public Collection<GodPvpFightLogItem> Log
    {
        get
        {
            return this._privateLog;
        }
    }
    public Property<string> GetNumProperty
    {
        get
        {
            return this._privateGetNumProperty;
        }
    }
    public string GetNum
    {
        get
        {
            return this.GetNumProperty.GetValue();
        }
        set
        {
            this.GetNumProperty.SetValue(value);
        }
    }

    public Collection<LHJTagItem> Tags
    {
        get
        {
            return this._privateTags;
        }
    }
    public Property<string> TotalDiamProperty
    {
        get
        {
            return this._privateTotalDiamProperty;
        }
    }
    public string TotalDiam
    {
        get
        {
            return this.TotalDiamProperty.GetValue();
        }
        set
        {
            this.TotalDiamProperty.SetValue(value);
        }
    }
    public Property<string> LastTimeProperty
    {
        get
        {
            return this._privateLastTimeProperty;
        }
    }
    public string LastTime
    {
        get
        {
            return this.LastTimeProperty.GetValue();
        }
        set
        {
            this.LastTimeProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Activity description, with each '|' from the source text replaced by a line break.
    /// </summary>
    private readonly Property<string> _privatedescribeProperty = new Property<string>();
    public Property<string> describeProperty
    {
        get
        {
            return this._privatedescribeProperty;
        }
    }
    public string describe
    {
        get
        {
            return this.describeProperty.GetValue();
        }
        set
        {
            this.describeProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateRuleProperty = new Property<string>();
    public Property<string> RuleProperty
    {
        get
        {
            return this._privateRuleProperty;
        }
    }
    public string Rule
    {
        get
        {
            return this.RuleProperty.GetValue();
        }
        set
        {
            this.RuleProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateRechargeNumProperty = new Property<string>();
    public Property<string> RechargeNumProperty
    {
        get
        {
            return this._privateRechargeNumProperty;
        }
    }
    public string RechargeNum
    {
        get
        {
            return this.RechargeNumProperty.GetValue();
        }
        set
        {
            this.RechargeNumProperty.SetValue(value);
        }
    }

    public void OnClickBack()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLHJ.OnClickBack();
    }

    public void OnClickRule()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLHJ.OnClickRule();
    }

    public void OnClickLa()
    {
        // Goes to the request step rather than straight to the animation, so the pull-count and
        // busy checks apply.
        MonoSingleton<MainPageMgr>.instance.Context.pageLHJ.OnClickLaRequest();
    }

    public void OnClickCloseInfo()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLHJ.OnClickCloseInfo();
    }
}

/// <summary>
/// Tag button whose tagId, 0 or 1 as set in PageLHJ.Awake, picks which log is shown.
/// </summary>
public class LHJTagItem : BaseTagItem
{
    public override void OnClickItem()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLHJ.OnClickTag(tagId);
    }
}
