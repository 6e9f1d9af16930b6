/*
 * Backs the guild hall screen with EZData properties that PageGuildHall fills from the guild and
 * member managers, plus a collection of GStaffListContext member rows and the button handlers.
 * Most handlers either open another page through MainPageMgr or send a numbered request through
 * HttpRequestControl without changing local state. The press handlers toggle IsShowRewardInfo, and
 * CorrectVows sends whatever GVows currently holds.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;

public class GuildHallContext : Context
{
    private readonly Property<string> _privateGlevelProperty = new Property<string> ();

    public Property<string> GlevelProperty {
        get {
            return _privateGlevelProperty;
        }
    }

    public string Glevel {
        get {
            return GlevelProperty.GetValue ();
        }
        set {
            GlevelProperty.SetValue (value);
        }
    }

    private readonly Property<string> _privateGnameProperty = new Property<string> ();

    public Property<string> GnameProperty {
        get {
            return _privateGnameProperty;
        }
    }

    public string Gname {
        get {
            return GnameProperty.GetValue ();
        }
        set {
            GnameProperty.SetValue (value);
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

    /// <summary>
    /// Holds the manifesto as shown, which PageGuildHall may have cut to 18 characters plus an
    /// ellipsis or replaced with default text when empty. CorrectVows sends whatever this holds at
    /// the time of the call.
    /// </summary>
    private readonly Property<string> _privateGVowsProperty = new Property<string>
        ();

    public Property<string> GVowsProperty {
        get {
            return _privateGVowsProperty;
        }
    }

    public string GVows {
        get {
            return GVowsProperty.GetValue ();
        }
        set {
            GVowsProperty.SetValue (value);
        }
    }

    /// <summary>
    /// Shown only while a press is held, because OnPressDown sets it true and OnPressUp sets it
    /// false.
    /// </summary>
    private readonly Property<bool> _privateIsShowRewardInfoProperty = new Property<bool> ();

    public Property<bool> IsShowRewardInfoProperty {
        get {
            return _privateIsShowRewardInfoProperty;
        }
    }

    public bool IsShowRewardInfo {
        get {
            return IsShowRewardInfoProperty.GetValue ();
        }
        set {
            IsShowRewardInfoProperty.SetValue (value);
        }
    }

    private readonly Property<string> _privateEquipNameProperty = new Property<string>
        ();

    public Property<string> EquipNameProperty {
        get {
            return _privateEquipNameProperty;
        }
    }

    public string EquipName {
        get {
            return EquipNameProperty.GetValue ();
        }
        set {
            EquipNameProperty.SetValue (value);
        }
    }

    private readonly Property<string> _privateEquipDescriptProperty = new Property<string>
        ();

    public Property<string> EquipDescriptProperty {
        get {
            return _privateEquipDescriptProperty;
        }
    }

    public string EquipDescript {
        get {
            return EquipDescriptProperty.GetValue ();
        }
        set {
            EquipDescriptProperty.SetValue (value);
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

    /// <summary>
    /// PageGuildHall sets this true only for posts 2 and 3, and enables its BoxCollider from this
    /// value.
    /// </summary>
    private readonly Property<bool> _privateIsManageProperty = new Property<bool> ();

    public Property<bool> IsManageProperty {
        get {
            return _privateIsManageProperty;
        }
    }

    public bool IsManage {
        get {
            return IsManageProperty.GetValue ();
        }
        set {
            IsManageProperty.SetValue (value);
        }
    }

    /// <summary>
    /// The member count as text, taken from the size of the list that fills StuffList.
    /// </summary>
    private readonly Property<string> _privateStuffNumberProperty = new Property<string>
        ();

    public Property<string> StuffNumberProperty {
        get {
            return _privateStuffNumberProperty;
        }
    }

    public string StuffNumber {
        get {
            return StuffNumberProperty.GetValue ();
        }
        set {
            StuffNumberProperty.SetValue (value);
        }
    }

    /// <summary>
    /// Cleared and rebuilt from scratch on every hall refresh, so rows added by any other code are
    /// dropped at the next refresh.
    /// </summary>
    private readonly Collection<GStaffListContext> _privateStuffList = new Collection<GStaffListContext> (false);

    public Collection<GStaffListContext> StuffList {
        get {
            return _privateStuffList;
        }
    }
    

    public void ShowGuildInformation ()
    {
        MainPageMgr.instance.BringPageGuildInformation (true);
    }



    /// <summary>
    /// Sends request 7206 with no parameters and changes no local state.
    /// </summary>
    public void ManageMember ()
    {
        HttpRequestControl.instance.SendRequest ("7206");
    }

    public void ShowGuildPray ()
    {
        MainPageMgr.instance.BringPageGuildPray (true);
    }

    /// <summary>
    /// Like GuildStore and GuildLog, this only sends its request code, here 7220, with no
    /// parameters.
    /// </summary>
    public void GuildBossFight ()
    {
        HttpRequestControl.instance.SendRequest ("7220");
    }

    public void GuildStore ()
    {
        HttpRequestControl.instance.SendRequest ("7216");
    }

    /// <summary>
    /// Only shows a localized alert with a single confirm button and no callback, so closing it
    /// does nothing further.
    /// </summary>
    public void GuildTask ()
    {
		CommonPageMgr.instance.BringAlertPage (DataSingleton<LocalizationMgr>.instance.GetValue ("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue ("战队悬赏任务暂未开放。")                                             , null, "确定"
                                               , true);
    }

    public void GuildLog ()
    {
        HttpRequestControl.instance.SendRequest ("7214");
    }

    /// <summary>
    /// Sends request 7205 with only the manifesto key. GuildInformationContex.CorrectOK uses the
    /// same code with the name, icon, limitType and requireLv keys instead.
    /// </summary>
    public void CorrectVows ()
    {
        Dictionary<string, object> tDic = new Dictionary<string, object> ();
        tDic.Add ("manifesto", GVows);                                
        HttpRequestControl.instance.SendRequest ("7205", tDic);
    }

    /// <summary>
    /// Paired with OnPressDown, so the reward info is visible only while the press lasts.
    /// </summary>
    public void OnPressUp ()
    {
        IsShowRewardInfo = false;
    }

    public void OnPressDown ()
    {
        IsShowRewardInfo = true;
    }
}
