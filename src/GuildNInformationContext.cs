/*
 * Holds the editable state of the guild settings view: the displayed guild values plus two stepper
 * settings, an entry condition that cycles through 0 to 2 and a required level held between 0 and
 * 60. The page fills both the display strings and the integer fields CurrentCondition and
 * CurrentBasicLevel, and each step method changes its integer and then rewrites the matching
 * display string. CorrectOK only shows a confirmation alert; its confirm callback sends name,
 * icon, condition and level together in one request. All four step methods share one timestamp, so
 * an accepted step blocks every other step for a quarter second.
 */
using UnityEngine;
using EZData;
using System.Collections.Generic;

public class GuildNInformationContext : Context
{
    /// <summary>
    /// Integer twins of the GCondition and GBasicLevel displays. The page seeds them from stored
    /// guild data, and the request sends these integers, not the display strings.
    /// </summary>
    [HideInInspector]
    public int CurrentCondition;
    [HideInInspector]
    public int CurrentBasicLevel;
    /// <summary>
    /// Time.time of the last accepted step. It starts at 0, so the first press is accepted once
    /// Time.time is above 0.25.
    /// </summary>
    private float lastTime = 0;
    #region Property
    private readonly Property<string> _privateGNameProperty = new Property<string>();
    public Property<string> GNameProperty { get { return _privateGNameProperty; } }
    public string GName
    {
        get { return GNameProperty.GetValue(); }
        set { GNameProperty.SetValue(value); }
    }

    private readonly Property<string> _privateGuildIDProperty = new Property<string>();
    public Property<string> GuildIDProperty { get { return _privateGuildIDProperty; } }
    public string GuildID
    {
        get { return GuildIDProperty.GetValue(); }
        set { GuildIDProperty.SetValue(value); }
    }

    private readonly Property<string> _privateGLevelProperty = new Property<string>();
    public Property<string> GLevelProperty { get { return _privateGLevelProperty; } }
    public string GLevel
    {
        get { return GLevelProperty.GetValue(); }
        set { GLevelProperty.SetValue(value); }
    }

    private readonly Property<string> _privateGIconProperty = new Property<string>();
    public Property<string> GIconProperty { get { return _privateGIconProperty; } }
    public string GIcon
    {
        get { return GIconProperty.GetValue(); }
        set { GIconProperty.SetValue(value); }
    }

    private readonly Property<string> _privateGMaterialProperty = new Property<string>();
    public Property<string> GMaterialProperty { get { return _privateGMaterialProperty; } }
    public string GMaterial
    {
        get { return GMaterialProperty.GetValue(); }
        set { GMaterialProperty.SetValue(value); }
    }

    private readonly Property<string> _privateGMemberProperty = new Property<string>();
    public Property<string> GMemberProperty { get { return _privateGMemberProperty; } }
    public string GMember
    {
        get { return GMemberProperty.GetValue(); }
        set { GMemberProperty.SetValue(value); }
    }

    private readonly Property<string> _privateGContributionProperty = new Property<string>();
    public Property<string> GContributionProperty { get { return _privateGContributionProperty; } }
    public string GContribution
    {
        get { return GContributionProperty.GetValue(); }
        set { GContributionProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateIsManagerProperty = new Property<bool>();
    public Property<bool> IsManagerProperty { get { return _privateIsManagerProperty; } }
    public bool IsManager
    {
        get { return IsManagerProperty.GetValue(); }
        set { IsManagerProperty.SetValue(value); }
    }

    private readonly Property<float> _privateSlideValueProperty = new Property<float>();
    public Property<float> SlideValueProperty { get { return _privateSlideValueProperty; } }
    public float SlideValue
    {
        get { return SlideValueProperty.GetValue(); }
        set { SlideValueProperty.SetValue(value); }
    }

    private readonly Property<string> _privateGConditionProperty = new Property<string>();
    public Property<string> GConditionProperty { get { return _privateGConditionProperty; } }
    public string GCondition
    {
        get { return GConditionProperty.GetValue(); }
        set { GConditionProperty.SetValue(value); }
    }

    private readonly Property<string> _privateContributionLevelProperty = new Property<string>();
    public Property<string> ContributionLevelProperty { get { return _privateContributionLevelProperty; } }
    public string ContributionLevel
    {
        get { return ContributionLevelProperty.GetValue(); }
        set { ContributionLevelProperty.SetValue(value); }
    }

    private readonly Property<string> _privateMaterialInforProperty = new Property<string>();
    public Property<string> MaterialInforProperty { get { return _privateMaterialInforProperty; } }
    public string MaterialInfor
    {
        get { return MaterialInforProperty.GetValue(); }
        set { MaterialInforProperty.SetValue(value); }
    }

    private readonly Property<string> _privateGBasicLevelProperty = new Property<string>();
    public Property<string> GBasicLevelProperty { get { return _privateGBasicLevelProperty; } }
    public string GBasicLevel
    {
        get { return GBasicLevelProperty.GetValue(); }
        set { GBasicLevelProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateIsShowRewardInfoProperty = new Property<bool>();
    public Property<bool> IsShowRewardInfoProperty { get { return _privateIsShowRewardInfoProperty; } }
    public bool IsShowRewardInfo
    {
        get { return IsShowRewardInfoProperty.GetValue(); }
        set { IsShowRewardInfoProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateIsMamageProperty = new Property<bool>();
    public Property<bool> IsMamageProperty { get { return _privateIsMamageProperty; } }
    public bool IsMamage
    {
        get { return IsMamageProperty.GetValue(); }
        set { IsMamageProperty.SetValue(value); }
    }
     #endregion

    /// <summary>
    /// Steps forward and wraps: 0 -&gt; 1 -&gt; 2, and from 2 or anything higher it goes back to 0;
    /// for example, pressing twice from 1 gives 2 and then 0.
    /// </summary>
    public void AddCondition()
    {
        // Presses within 0.25 s of the previous accepted step are ignored, which throttles
        // repeated or held input.
        if (Time.time - lastTime > 0.25f)
        {
            if (CurrentCondition >= 2)
            {
                CurrentCondition = 0;

            }
            else
            {
                CurrentCondition++;
            }
            // The display text comes from Tools.GuildConditon, which is given the number as a
            // string, matching how the page builds it from stored data.
            GCondition = Tools.GuildConditon(CurrentCondition.ToString());
            lastTime = Time.time;
        }
    }
    /// <summary>
    /// Mirror of AddCondition: 2 -&gt; 1 -&gt; 0, and from 0 or anything lower it wraps to 2.
    /// </summary>
    public void ReduceCondition()
    {
        if (Time.time - lastTime > 0.25f)
        {
            if (CurrentCondition <= 0)
            {
                CurrentCondition = 2;

            }
            else
            {
                CurrentCondition--;
            }
            GCondition = Tools.GuildConditon(CurrentCondition.ToString());
            lastTime = Time.time;
        }
    }


    /// <summary>
    /// Unlike the condition, the level clamps instead of wrapping: at 60 or above it is set to 60,
    /// otherwise it rises by one. For example, 59 becomes 60 and then stays 60, and a seeded 75 is
    /// pulled down to 60.
    /// </summary>
    public void AddBasicLevel()
    {
        if (Time.time - lastTime > 0.25f)
        {
            if (CurrentBasicLevel >= 60)
            {
                CurrentBasicLevel = 60;

            }
            else
            {
                CurrentBasicLevel++;
            }
            GBasicLevel = CurrentBasicLevel.ToString();
            lastTime = Time.time;
        }
    }
    /// <summary>
    /// Clamps at the bottom: a negative value is lifted to 0, 0 stays 0, and anything else drops by
    /// one.
    /// </summary>
    public void ReduceBasicLevel()
    {
        if (Time.time - lastTime > 0.25f)
        {
            if (CurrentBasicLevel <= 0)
            {
                CurrentBasicLevel = 0;
            }
            else
            {
                CurrentBasicLevel--;
            }
            // The timestamp is updated even when the value did not change, so a press at the limit
            // still starts the 0.25 s wait.
            GBasicLevel = CurrentBasicLevel.ToString();
            lastTime = Time.time;
        }
    }

    public void CorrectGuildIcon()
    {
        
    }
    public void CorrectGuildName()
    {
       // Opens the rename page with an empty string rather than the current name.
       MonoSingleton<MainPageMgr>.instance.BringPageCorrectBuildName(true,string.Empty);

    }
    public void CorrectOK()
    {
        // Only asks for confirmation; the request is sent by ComfirmCorrect when the player
        // confirms.
        MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue("确定修改战队信息吗？"),ComfirmCorrect, "确定",null, "取消");
    }
    void ComfirmCorrect()
    {
        // limitType and requireLv go out as ints, while type is the string "2"; name and icon are
        // whatever the bound properties hold at confirm time.
        Dictionary<string, object> _DicCorrectGuild = new Dictionary<string, object>();
        _DicCorrectGuild.Add("name", GName);
        _DicCorrectGuild.Add("icon", GIcon);
        _DicCorrectGuild.Add("limitType", CurrentCondition);
        _DicCorrectGuild.Add("requireLv", CurrentBasicLevel);
        _DicCorrectGuild.Add("type", "2");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7205", _DicCorrectGuild, true);
    }
     
    /// <summary>
    /// Press pair: the reward info is shown only while the press is held.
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
