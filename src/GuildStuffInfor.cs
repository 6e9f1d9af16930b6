/*
 * Represents one row of the joinable guild list. It holds bound text for the name, icon, level,
 * required level, member count, manifesto and the join button's label and background, plus flags
 * for whether joining is enabled and whether a rejoin wait is still running. PageCreateGuild
 * builds a fresh instance for each server entry; for rows already shown, it calls Copy to move the
 * values into the existing bound row. JoinBuild sends the join request for GuildID and may switch
 * the row to its applied state first.
 */
using EZData;
using UnityEngine;
using System.Collections.Generic;

public class GuildStuffInfor : BaseItemContext
{
    private readonly Property<string> _privateGNameProperty = new Property<string>();

    private readonly Property<bool> _privatecanJoinGuildProperty = new Property<bool>();
    private readonly Property<string> _privatejoinBtnBgProperty = new Property<string>();

    private readonly Property<string> _privateGIconProperty = new Property<string>();

    private readonly Property<string> _privateBasicLevelProperty = new Property<string>();

    private readonly Property<string> _privateGLevelProperty = new Property<string>();

    private readonly Property<string> _privateGuildIDProperty = new Property<string>();

    private readonly Property<string> _privateGStuffNumberProperty = new Property<string>();

    private readonly Property<bool> _privateHasExitTimeProperty = new Property<bool>();

    private readonly Property<string> _privateBtnNameProperty = new Property<string>();

    private readonly Property<string> _privateGVowsProperty = new Property<string>();

    /// <summary>
    /// Plain field rather than a Property. Copy carries it over, while the join request uses
    /// GuildID instead.
    /// </summary>
    public string GID = string.Empty;
    #region Inherited class

    public Property<string> GNameProperty
    {
        get { return _privateGNameProperty; }
    }

    public string GName
    {
        get { return GNameProperty.GetValue(); }
        set { GNameProperty.SetValue(value); }
    }

    public Property<bool> canJoinGuildProperty
    {
        get { return _privatecanJoinGuildProperty; }
    }

    public bool canJoinGuild
    {
        get { return canJoinGuildProperty.GetValue(); }
        set { canJoinGuildProperty.SetValue(value); }
    }

    public Property<string> joinBtnBgProperty
    {
        get { return _privatejoinBtnBgProperty; }
    }

    public string joinBtnBg
    {
        get { return joinBtnBgProperty.GetValue(); }
        set { joinBtnBgProperty.SetValue(value); }
    }

    public Property<string> GIconProperty
    {
        get { return _privateGIconProperty; }
    }

    public string GIcon
    {
        get { return GIconProperty.GetValue(); }
        set { GIconProperty.SetValue(value); }
    }

    public Property<string> BasicLevelProperty
    {
        get { return _privateBasicLevelProperty; }
    }

    public string BasicLevel
    {
        get { return BasicLevelProperty.GetValue(); }
        set { BasicLevelProperty.SetValue(value); }
    }

    public Property<string> GLevelProperty
    {
        get { return _privateGLevelProperty; }
    }

    public string GLevel
    {
        get { return GLevelProperty.GetValue(); }
        set { GLevelProperty.SetValue(value); }
    }

    public Property<string> GuildIDProperty
    {
        get { return _privateGuildIDProperty; }
    }

    public string GuildID
    {
        get { return GuildIDProperty.GetValue(); }
        set { GuildIDProperty.SetValue(value); }
    }

    public Property<string> GStuffNumberProperty
    {
        get { return _privateGStuffNumberProperty; }
    }

    public string GStuffNumber
    {
        get { return GStuffNumberProperty.GetValue(); }
        set { GStuffNumberProperty.SetValue(value); }
    }

    public Property<bool> HasExitTimeProperty
    {
        get { return _privateHasExitTimeProperty; }
    }

    public bool HasExitTime
    {
        get { return HasExitTimeProperty.GetValue(); }
        set { HasExitTimeProperty.SetValue(value); }
    }

    public Property<string> BtnNameProperty
    {
        get { return _privateBtnNameProperty; }
    }

    public string BtnName
    {
        get { return BtnNameProperty.GetValue(); }
        set { BtnNameProperty.SetValue(value); }
    }

    public Property<string> GVowsProperty
    {
        get { return _privateGVowsProperty; }
    }

    public string GVows
    {
        get { return GVowsProperty.GetValue(); }
        set { GVowsProperty.SetValue(value); }
    }
    #endregion

    /// <summary>
    /// Copies every bound value and GID from source, which must be a GuildStuffInfor, into this
    /// existing row, then lets the base class copy its own part. Views bound to this row see the
    /// new guild without the row object being replaced.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        GuildStuffInfor sourceData = source as GuildStuffInfor;
        this.GName = sourceData.GName;
        this.GIcon = sourceData.GIcon;
        this.GIcon = sourceData.GIcon;
        this.BasicLevel = sourceData.BasicLevel;
        this.GLevel = sourceData.GLevel;
        this.GuildID = sourceData.GuildID;
        this.GStuffNumber = sourceData.GStuffNumber;
        this.BtnName = sourceData.BtnName;
        this.GVows = sourceData.GVows;
        this.GID = sourceData.GID;
        this.HasExitTime = sourceData.HasExitTime;
        this.canJoinGuild = sourceData.canJoinGuild;
        this.joinBtnBg = sourceData.joinBtnBg;
        base.Copy(source);
    }


    /// <summary>
    /// Public entry point for the join button; the work happens in DoJoinBuild.
    /// </summary>
    public void JoinBuild()
    {
        DoJoinBuild();
    }

    /// <summary>
    /// Sends the join request with the guild id under "gid". The request goes out whether or not a
    /// rejoin wait is running; only the local button change depends on that.
    /// </summary>
    private void DoJoinBuild()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("gid", GuildID);

        // Applies when no rejoin wait is running and the button does not show the localized
        // immediate-join label. The row is then switched locally to disabled, with the applied
        // label, before the request goes out. An immediate-join row keeps its label and button.
        if (!HasExitTime && !BtnName.Equals(LocalizationMgr.instance.GetValue("立即加入")))
        {
            canJoinGuild = false;
            BtnName = LocalizationMgr.instance.GetValue("已申请");
        }

        HttpRequestControl.instance.SendRequest("7203", data);
    }
}
