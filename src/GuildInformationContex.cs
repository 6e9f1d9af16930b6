/*
 * Backs the guild information screen, where the guild's entry condition, minimum level, name and
 * icon can be changed and then sent by CorrectOK. PageGuildInformation fills the bound properties
 * and the two plain ints from the guild and member managers. The Add and Reduce handlers then step
 * those ints and rewrite the matching display strings, so the ints are the values actually sent.
 * DissolutionGuild reads the post number that page stored on itself and asks for confirmation
 * before sending request 7210 or 7211.
 */
using UnityEngine;
using EZData;
using System.Collections.Generic;

public class GuildInformationContex : Context
{
    /// <summary>
    /// The entry condition index, kept in the range 0 to 2 by the step handlers. It is shown
    /// through GCondition and sent as limitType.
    /// </summary>
    [HideInInspector]
    public int CurrentCondition;
    /// <summary>
    /// The minimum level, kept between 0 and 60 by the step handlers. It is mirrored as text in
    /// GBasicLevel and sent as requireLv.
    /// </summary>
    [HideInInspector]
    public int CurrentBasicLevel;

    private readonly Property<string> _privateGNameProperty = new Property<string> ();

    public Property<string> GNameProperty {
        get {
            return _privateGNameProperty;
        }
    }

    public string GName {
        get {
            return GNameProperty.GetValue ();
        }
        set {
            GNameProperty.SetValue (value);
        }
    }

    private readonly Property<string> _privateGuildIDProperty = new Property<string> ();

    public Property<string> GuildIDProperty {
        get {
            return _privateGuildIDProperty;
        }
    }

    public string GuildID {
        get {
            return GuildIDProperty.GetValue ();
        }
        set {
            GuildIDProperty.SetValue (value);
        }
    }

    /// <summary>
    /// PageGuildInformation sets this true only for posts 2 and 3.
    /// </summary>
    private readonly Property<bool> _privateIsManagerProperty = new Property<bool> ();

    public Property<bool> IsManagerProperty {
        get {
            return _privateIsManagerProperty;
        }
    }

    public bool IsManager {
        get {
            return IsManagerProperty.GetValue ();
        }
        set {
            IsManagerProperty.SetValue (value);
        }
    }

    private readonly Property<string> _privateGLevelProperty = new Property<string> ();

    public Property<string> GLevelProperty {
        get {
            return _privateGLevelProperty;
        }
    }

    public string GLevel {
        get {
            return GLevelProperty.GetValue ();
        }
        set {
            GLevelProperty.SetValue (value);
        }
    }

    private readonly Property<string> _privateGIconProperty = new Property<string> ();

    public Property<string> GIconProperty {
        get {
            return _privateGIconProperty;
        }
    }

    public string GIcon {
        get {
            return GIconProperty.GetValue ();
        }
        set {
            GIconProperty.SetValue (value);
        }
    }

    private readonly Property<string> _privateGMemberProperty = new Property<string> ();

    public Property<string> GMemberProperty {
        get {
            return _privateGMemberProperty;
        }
    }

    public string GMember {
        get {
            return GMemberProperty.GetValue ();
        }
        set {
            GMemberProperty.SetValue (value);
        }
    }

    private readonly Property<string> _privateGContributionProperty = new Property<string>
        ();

    public Property<string> GContributionProperty {
        get {
            return _privateGContributionProperty;
        }
    }

    public string GContribution {
        get {
            return GContributionProperty.GetValue ();
        }
        set {
            GContributionProperty.SetValue (value);
        }
    }

    private readonly Property<string> _privateGMaterialProperty = new Property<string> ();

    public Property<string> GMaterialProperty {
        get {
            return _privateGMaterialProperty;
        }
    }

    public string GMaterial {
        get {
            return GMaterialProperty.GetValue ();
        }
        set {
            GMaterialProperty.SetValue (value);
        }
    }

    private readonly Property<string> _privateGConditionProperty = new Property<string> ();

    public Property<string> GConditionProperty {
        get {
            return _privateGConditionProperty;
        }
    }

    public string GCondition {
        get {
            return GConditionProperty.GetValue ();
        }
        set {
            GConditionProperty.SetValue (value);
        }
    }

    private readonly Property<string> _privateGBasicLevelProperty = new Property<string> ();

    public Property<string> GBasicLevelProperty {
        get {
            return _privateGBasicLevelProperty;
        }
    }

    public string GBasicLevel {
        get {
            return GBasicLevelProperty.GetValue ();
        }
        set {
            GBasicLevelProperty.SetValue (value);
        }
    }

    /// <summary>
    /// A display string from Tools.GetGuildPostByPostType, not the numeric post. DissolutionGuild
    /// uses the page's int PPost instead.
    /// </summary>
    private readonly Property<string> _privatePPostProperty = new Property<string> ();

    public Property<string> PPostProperty {
        get {
            return _privatePPostProperty;
        }
    }

    public string PPost {
        get {
            return PPostProperty.GetValue ();
        }
        set {
            PPostProperty.SetValue (value);
        }
    }

    private readonly Property<string> _privatePContributionProperty = new Property<string>
        ();

    public Property<string> PContributionProperty {
        get {
            return _privatePContributionProperty;
        }
    }

    public string PContribution {
        get {
            return PContributionProperty.GetValue ();
        }
        set {
            PContributionProperty.SetValue (value);
        }
    }

    private readonly Property<string> _privatePGoldCoinProperty = new Property<string> ();

    public Property<string> PGoldCoinProperty {
        get {
            return _privatePGoldCoinProperty;
        }
    }

    public string PGoldCoin {
        get {
            return PGoldCoinProperty.GetValue ();
        }
        set {
            PGoldCoinProperty.SetValue (value);
        }
    }

	/// <summary>
	/// The label of the shared dissolve/exit button: the dissolve text for post 3 and the exit text
	/// for every other post, matching the branch DissolutionGuild takes.
	/// </summary>
	private readonly Property<string> _privatebtnNameProperty = new Property<string> ();
	public Property<string> btnNameProperty {
		get {
			return _privatebtnNameProperty;
		}
	}
	public string btnName {
		get { 
			return btnNameProperty.GetValue ();
		}
		set {
			btnNameProperty.SetValue (value);
		}
	}

    /// <summary>
    /// The progress fraction, the current contribution value divided by the next threshold; for
    /// example, 300 and 1000 give 0.3.
    /// </summary>
    private readonly Property<float> _privateSlideValueProperty = new Property<float> ();

    public Property<float> SlideValueProperty {
        get {
            return _privateSlideValueProperty;
        }
    }

    public float SlideValue {
        get {
            return SlideValueProperty.GetValue ();
        }
        set {
            SlideValueProperty.SetValue (value);
        }
    }

    /// <summary>
    /// The same two values as text, for example "300/1000".
    /// </summary>
    private readonly Property<string> _privateContributionLevelProperty = new Property<string>
        ();

    public Property<string> ContributionLevelProperty {
        get {
            return _privateContributionLevelProperty;
        }
    }

    public string ContributionLevel {
        get {
            return ContributionLevelProperty.GetValue ();
        }
        set {
            ContributionLevelProperty.SetValue (value);
        }
    }

    /// <summary>
    /// Cycles forward 0, 1, 2, 0. At 2 or above it wraps to 0, so an out-of-range value from loaded
    /// data also lands on 0. GCondition is rebuilt from the new index each time.
    /// </summary>
    public void AddCondition ()
    {
        if (CurrentCondition >= 2) {
            CurrentCondition = 0;
        } else {
            CurrentCondition += 1;
        }
        GCondition = Tools.GuildConditon (CurrentCondition.ToString ());
    }

    /// <summary>
    /// Cycles backward 2, 1, 0, 2. At 0 or below it wraps to 2, so from 0 the next value is 2.
    /// </summary>
    public void ReduceCondition ()
    {
        if (CurrentCondition <= 0) {
            CurrentCondition = 2;
        } else {
            CurrentCondition -= 1;
        }
        GCondition = Tools.GuildConditon (CurrentCondition.ToString ());
    }

    /// <summary>
    /// At 60 or more the value is kept and an alert is shown; below that it rises by one, so 59
    /// becomes 60 and the next press alerts. GBasicLevel is rewritten either way, so it always
    /// matches the int afterwards.
    /// </summary>
    public void AddBasicLevel ()
    {
        if (CurrentBasicLevel >= 60) {
            CommonPageMgr.instance.BringAlertPage (DataSingleton<LocalizationMgr>.instance.GetValue ("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue ("不能超过召唤师最高级。")
                                                   , null, "确定"
                                                   , true);
        } else {
            CurrentBasicLevel += 1;
        }
        GBasicLevel = CurrentBasicLevel.ToString ();
    }

    /// <summary>
    /// At 0 or less the value is kept and an alert is shown; otherwise it drops by one. GBasicLevel
    /// is rewritten either way.
    /// </summary>
    public void ReduceBasicLevel ()
    {
        if (CurrentBasicLevel <= 0) {
            CommonPageMgr.instance.BringAlertPage (DataSingleton<LocalizationMgr>.instance.GetValue ("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue ("召唤师等级不为负数。")
                                                   , null, "确定"
                                                   , true);
        } else {
            CurrentBasicLevel -= 1;
        }
        GBasicLevel = CurrentBasicLevel.ToString ();
    }

    public void CorrectGuildIcon ()
    {
    }

    /// <summary>
    /// Opens the rename page, passing an empty string as its second argument.
    /// </summary>
    public void CorrectGuildName ()
    {
        MainPageMgr.instance.BringPageCorrectBuildName (true, string.Empty);
    }

    /// <summary>
    /// Sends the current name, icon, condition index and minimum level under request 7205. The two
    /// ints go as numbers rather than as their display strings, so they must reflect the last step
    /// handler call.
    /// </summary>
    public void CorrectOK ()
    {
        Dictionary<string, object> tDic = new Dictionary<string, object> ();
        tDic.Add ("name", GName);
        tDic.Add ("icon", GIcon);
        tDic.Add ("limitType", CurrentCondition);
        tDic.Add ("requireLv", CurrentBasicLevel);
        HttpRequestControl.instance.SendRequest ("7205", tDic);
    }

    /// <summary>
    /// Reads the int PPost that PageGuildInformation stored on itself, so that page must have
    /// registered in Awake and loaded its data first. Post 3 is asked to confirm dissolving and
    /// every other post to confirm leaving, with the matching private method passed as the callback
    /// next to the confirm label.
    /// </summary>
    public void DissolutionGuild ()
    {
        if (MainPageMgr.instance.Context.pageGuildInformation.PPost == 3) {
			CommonPageMgr.instance.BringAlertPageTwo (DataSingleton<LocalizationMgr>.instance.GetValue ("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue ("确定解散战队吗？"), IsDissolutionGuild, "确定", null, "取消");
        } else {
			CommonPageMgr.instance.BringAlertPageTwo (DataSingleton<LocalizationMgr>.instance.GetValue ("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue ("确定退出战队吗？"), IsExitGuild, "确定", null, "取消");
        }
    }

    /// <summary>
    /// The callback for dissolving, which sends request 7210 with no parameters.
    /// </summary>
    private void IsDissolutionGuild ()
    {
        HttpRequestControl.instance.SendRequest ("7210");
    }

    /// <summary>
    /// The callback for leaving, which sends request 7211.
    /// </summary>
    private void IsExitGuild ()
    {
        HttpRequestControl.instance.SendRequest ("7211");
    }


}
