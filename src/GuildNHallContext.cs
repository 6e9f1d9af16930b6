/*
 * Holds the bindable state of the guild hall view and turns its button presses into requests or
 * page openings. Each value lives in an EZData Property, exposed both as the Property object for
 * binding and as a plain wrapper that calls GetValue/SetValue, so setting a value from code
 * updates whatever is bound to it. The owning page fills these properties, and the action methods
 * either send a coded request through the HttpRequestControl singleton or open another page
 * through MainPageMgr. Leaving or dissolving goes through a two-button alert whose confirm
 * callback sends the request, so nothing is sent until the player confirms.
 */
using UnityEngine;
using EZData;
using System.Collections.Generic;

public class GuildNHallContext : Context
{
    #region Property
    /// <summary>
    /// Every property below follows one pattern: a readonly Property created once with the context,
    /// a getter exposing that object for binding, and a value wrapper over GetValue/SetValue.
    /// </summary>
    private readonly Property<string> _privateGNameProperty = new Property<string>();
    public Property<string> GNameProperty { get { return _privateGNameProperty; } }
    public string GName
    {
        get { return GNameProperty.GetValue(); }
        set { GNameProperty.SetValue(value); }
    }

    private readonly Property<string> _privateGuildIconProperty = new Property<string>();
    public Property<string> GuildIconProperty { get { return _privateGuildIconProperty; } }
    public string GuildIcon
    {
        get { return GuildIconProperty.GetValue(); }
        set { GuildIconProperty.SetValue(value); }
    }

    private readonly Property<string> _privateGuildIDProperty = new Property<string>();
    public Property<string> GuildIDProperty { get { return _privateGuildIDProperty; } }
    public string GuildID
    {
        get { return GuildIDProperty.GetValue(); }
        set { GuildIDProperty.SetValue(value); }
    }

    private readonly Property<string> _privateGuildPresidentProperty = new Property<string>();
    public Property<string> GuildPresidentProperty { get { return _privateGuildPresidentProperty; } }
    public string GuildPresident
    {
        get { return GuildPresidentProperty.GetValue(); }
        set { GuildPresidentProperty.SetValue(value); }
    }

    private readonly Property<string> _privateGMemberNumberProperty = new Property<string>();
    public Property<string> GMemberNumberProperty { get { return _privateGMemberNumberProperty; } }
    public string GMemberNumber
    {
        get { return GMemberNumberProperty.GetValue(); }
        set { GMemberNumberProperty.SetValue(value); }
    }

    private readonly Property<string> _privateGuildLevelProperty = new Property<string>();
    public Property<string> GuildLevelProperty { get { return _privateGuildLevelProperty; } }
    public string GuildLevel
    {
        get { return GuildLevelProperty.GetValue(); }
        set { GuildLevelProperty.SetValue(value); }
    }

    private readonly Property<string> _privateGuildMaterialProperty = new Property<string>();
    public Property<string> GuildMaterialProperty { get { return _privateGuildMaterialProperty; } }
    public string GuildMaterial
    {
        get { return GuildMaterialProperty.GetValue(); }
        set { GuildMaterialProperty.SetValue(value); }
    }

    private readonly Property<string> _privateGuildVowsProperty = new Property<string>();
    public Property<string> GuildVowsProperty { get { return _privateGuildVowsProperty; } }
    public string GuildVows
    {
        get { return GuildVowsProperty.GetValue(); }
        set { GuildVowsProperty.SetValue(value); }
    }

    private readonly Property<string> _privateGuildPostProperty = new Property<string>();
    public Property<string> GuildPostProperty { get { return _privateGuildPostProperty; } }
    public string GuildPost
    {
        get { return GuildPostProperty.GetValue(); }
        set { GuildPostProperty.SetValue(value); }
    }

    private readonly Property<string> _privatePersonContributionProperty = new Property<string>();
    public Property<string> PersonContributionProperty { get { return _privatePersonContributionProperty; } }
    public string PersonContribution
    {
        get { return PersonContributionProperty.GetValue(); }
        set { PersonContributionProperty.SetValue(value); }
    }

    private readonly Property<string> _privateGuildGoldCoinProperty = new Property<string>();
    public Property<string> GuildGoldCoinProperty { get { return _privateGuildGoldCoinProperty; } }
    public string GuildGoldCoin
    {
        get { return GuildGoldCoinProperty.GetValue(); }
        set { GuildGoldCoinProperty.SetValue(value); }
    }

    /// <summary>
    /// Set by the hall page to true only for post value 3, false for every other post.
    /// </summary>
    private readonly Property<bool> _privateIsManagerProperty = new Property<bool>();
    public Property<bool> IsManagerProperty { get { return _privateIsManagerProperty; } }
    public bool IsManager
    {
        get { return IsManagerProperty.GetValue(); }
        set { IsManagerProperty.SetValue(value); }
    }

    /// <summary>
    /// OnPressDown and OnPressUp at the end of the class switch this, so it is true only while a
    /// press is held.
    /// </summary>
    private readonly Property<bool> _privateIsShowRewardInfoProperty = new Property<bool>();
    public Property<bool> IsShowRewardInfoProperty { get { return _privateIsShowRewardInfoProperty; } }
    public bool IsShowRewardInfo
    {
        get { return IsShowRewardInfoProperty.GetValue(); }
        set { IsShowRewardInfoProperty.SetValue(value); }
    }

    /// <summary>
    /// Label of the leave/dissolve button; the hall page picks one of two localized labels by post
    /// value.
    /// </summary>
    private readonly Property<string> _privatebtnNameProperty = new Property<string>();
    public Property<string> btnNameProperty { get { return _privatebtnNameProperty; } }
    public string btnName
    {
        get { return btnNameProperty.GetValue(); }
        set { btnNameProperty.SetValue(value); }
    }

    /// <summary>
    /// Formatted material description built by the hall page from storage cap, daily limit and
    /// today's contribution.
    /// </summary>
    private readonly Property<string> _privateMaterialInforProperty = new Property<string>();
    public Property<string> MaterialInforProperty { get { return _privateMaterialInforProperty; } }
    public string MaterialInfor
    {
        get { return MaterialInforProperty.GetValue(); }
        set { MaterialInforProperty.SetValue(value); }
    }

    /// <summary>
    /// The hall page sets this to false for post value 1 and to true otherwise, switching a
    /// collider's enabled state at the same time.
    /// </summary>
    private readonly Property<bool> _privateControllerVowsProperty = new Property<bool>();
    public Property<bool> ControllerVowsProperty { get { return _privateControllerVowsProperty; } }
    public bool ControllerVows
    {
        get { return ControllerVowsProperty.GetValue(); }
        set { ControllerVowsProperty.SetValue(value); }
    }
     #endregion
     //祈祷
    public void ShowGuildPray()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageGuildPray(true);
    }
    //鏖战boss
    public void GuildBossFight()
    {
        // Unlike the other request methods here, this one follows its request with a heartbeat
        // call.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7220", null, true);
        MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);
    }
    //拦截世界boss
    public void GuildWorldBossFight()
    {
        MonoSingleton<HttpRequestControl>.instance.SendRequest("11001", null, true);
    }
    //战队商店
    public void GuildStore()
    {
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7216", null, true);
    }
    //战队任务
    public void GuildTask()
    {
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7225", null, true);
    }
    //战队捐赠
    public void GuildHugemoney()
    {
        // A new dictionary is built on each call, so parameters never carry over between presses;
        // the type goes out as the string "0".
        Dictionary<string, object> _DicGuildHugemoney = new Dictionary<string, object>();
        _DicGuildHugemoney.Add("type", "0");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7236", _DicGuildHugemoney, true);
    }

    //战队日志
    public void GuildLog()
    {
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7214", null, true);
    }
    //修改战队宣言
    public void CorrectVows()
    {
        Dictionary<string, object> _DicCorrectGuildVows = new Dictionary<string, object>();
        // The manifesto is read from the bound GuildVows value at the moment of the press and
        // passed through Tools.ShieldStr before it is sent. The same request code also carries an
        // icon change with type "1" from the hall page and full settings with type "2" from the
        // information context.
        _DicCorrectGuildVows.Add("manifesto", Tools.ShieldStr(GuildVows));
        _DicCorrectGuildVows.Add("type", "1");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7205", _DicCorrectGuildVows, true);

    }
    //修改战队图标
    public void CorrectGuildIcon()
    {
        // Opens the icon picker in mode 2 with the current icon; the hall page's CorrectGuildIcon
        // listener acts only when the type it gets back is 2.
        MonoSingleton<MainPageMgr>.instance.BringPageCorrectGuildIcon(true, 2,GuildIcon);
    }
    //修改战队名称
    public void CorrectGuildName()
    {
     // Passes the current name to the rename page, whereas the information context passes an empty
     // string.
     MonoSingleton<MainPageMgr>.instance.BringPageCorrectBuildName(true,GName);
    }

    
    

    //战队解散、退出
    public void DissolutionGuild()
    {
        // Post value 3 gets the dissolve prompt wired to IsDissolutionGuild, and every other post
        // gets the quit prompt wired to IsExitGuild. Both prompts format the guild_into_interval
        // constant as a readable duration through Tools.GetTimeNameBySecond.
        int MyPost = DataSingleton<GuildMemberMgr>.instance.GetPost();
        if (MyPost == 3)
        {
            MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue("dissolve_guild_wanted", Tools.GetTimeNameBySecond((int)DataSingleton<ConstantMgr>.instance.GetValue("guild_into_interval"))),IsDissolutionGuild, "确定", null, "取消");
        }
        else
        {
            Debuger.Log("Constant.guild_into_interval=" + Constant.guild_into_interval);
            MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue("quit_guild_wanted", Tools.GetTimeNameBySecond((int)DataSingleton<ConstantMgr>.instance.GetValue("guild_into_interval"))),IsExitGuild, "确定", null, "取消");
        }
    }
    /// <summary>
    /// Confirm callback of the dissolve prompt; it takes no arguments and sends a request with no
    /// parameters.
    /// </summary>
    void IsDissolutionGuild()
    {
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7210", null, true);
    }
    /// <summary>
    /// Confirm callback of the quit prompt, built the same way as IsDissolutionGuild.
    /// </summary>
    void IsExitGuild()
    {
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7211", null, true);
    }
    /// <summary>
    /// OnPressUp and OnPressDown form a pair, so the reward info is shown only while the press
    /// lasts.
    /// </summary>
    public void OnPressUp()
    {
        IsShowRewardInfo = false;
    }
    public void OnPressDown()
    {
        IsShowRewardInfo = true;
    }
   
}
