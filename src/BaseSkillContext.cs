/*
 * Fills the display data for one skill slot. Its CID names either a row in SkillDataMgr or, if no
 * such row exists, a halo in HaloMgr. Init picks the source with IsSkill, then takes the level and
 * description from the owning hero's skill levels when hid is set, using GetSkillIndex to find the
 * slot. Copy passes hid and skillIndex on before the base copy, so the Init run by the CID setter
 * already sees them. The press handlers show a skill tip after the item is held for needPressTime
 * and hide it on release or drag.
 */
using UnityEngine;
using EZData;

public class BaseSkillContext : BaseUnitContext {

    /// <summary>
    /// skillIndex is set by callers, and Init reads it only on the halo path, where 4 selects a
    /// different type label.
    /// </summary>
    public int skillIndex;
    /// <summary>
    /// Instance ID of the owning hero in UserRolesMgr; when it is empty the skill shows at level 0
    /// with no hero.
    /// </summary>
    public string hid = string.Empty;

    private readonly Property<string> _privateNameProperty = new Property<string> ();
    public Property<string> NameProperty { get { return _privateNameProperty; } }
    public string Name {
        get { return NameProperty.GetValue (); }
        set { NameProperty.SetValue (value);}
    }
    private readonly Property<string> _privateDescriptProperty = new Property<string> ();
    public Property<string> DescriptProperty { get { return _privateDescriptProperty; } }
    public string Descript {
        get { return DescriptProperty.GetValue (); }
        set { DescriptProperty.SetValue (value);}
    }

    private readonly Property<string> _privateIconProperty = new Property<string> ();
    public Property<string> IconProperty { get { return _privateIconProperty; } }
    public string Icon {
        get { return IconProperty.GetValue (); }
        set { IconProperty.SetValue (value);}
    }

    private readonly Property<string> _privateLevelProperty = new Property<string> ();
    public Property<string> LevelProperty { get { return _privateLevelProperty; } }
    public string Level {
        get { return LevelProperty.GetValue (); }
        set { LevelProperty.SetValue (value);}
    }

    private readonly Property<string> _privateCdProperty = new Property<string> ();
    public Property<string> CdProperty { get { return _privateCdProperty; } }
    public string Cd {
        get { return CdProperty.GetValue (); }
        set { CdProperty.SetValue (value);}
    }

    private readonly Property<string> _privateStartCoolTimeProperty = new Property<string> ();
    public Property<string> StartCoolTimeProperty { get { return _privateStartCoolTimeProperty; } }
    public string StartCoolTime {
        get { return StartCoolTimeProperty.GetValue (); }
        set { StartCoolTimeProperty.SetValue (value);}
    }

    private readonly Property<string> _privateSkillTypeProperty = new Property<string> ();
    public Property<string> SkillTypeProperty { get { return _privateSkillTypeProperty; } }
    public string SkillType {
        get { return SkillTypeProperty.GetValue (); }
        set { SkillTypeProperty.SetValue (value);}
    }

    #region 为了好处理长按长拉事件

    /// <summary>
    /// canPress is true between press-down and release, and pressTime records when the press began.
    /// </summary>
    bool canPress;
    float pressTime;
    /// <summary>
    /// Hold time in seconds before OnPressItem shows the tip.
    /// </summary>
    float needPressTime=0.2f;

    #endregion

    public override void Init ()
    {
        if(IsSkill()){//技能
            // The cool time is formatted into a localized seconds template, and if the result
            // equals the localized "0秒" text, the "无" label replaces it.
            Cd = DataSingleton<LocalizationMgr>.instance.GetValue ("{0}秒", DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName (CID, SkillDataKey.coolTime + ""));
            Cd = Cd == DataSingleton<LocalizationMgr>.instance.GetValue ("0秒") ? DataSingleton<LocalizationMgr>.instance.GetValue ("无"):Cd;
            Icon = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName (CID, SkillDataKey.icon + "");
            Name = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName (CID, SkillDataKey.name + "");
            SkillType = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName (CID, SkillDataKey.type + "");
            StartCoolTime = DataSingleton<LocalizationMgr>.instance.GetValue ("初始CD：{0}秒", DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName (CID, SkillDataKey.startCoolTime + ""));
        }else{//光环
            // Halos always show the "无" cooldown label.
            Cd = DataSingleton<LocalizationMgr>.instance.GetValue ("无");
            Icon = DataSingleton<HaloMgr>.instance._GetValueByPropertyName (CID, HaloKey.icon + "");
            Name = DataSingleton<HaloMgr>.instance._GetValueByPropertyName (CID, HaloKey.name + "");
            // skillIndex 4 takes the "自身增益" key, and any other index takes the "光环" key.
            if(skillIndex == 4){
                SkillType = DataSingleton<LocalizationMgr>.instance.GetValue ("自身增益");
            }else{
                SkillType = DataSingleton<LocalizationMgr>.instance.GetValue ("光环");
            }

        }


        if(!string.IsNullOrEmpty(hid)){
            // The hero's config CID comes from the user's role record and is used to find which of
            // that hero's slots holds this CID; that slot then indexes skillLevels.
            string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName (hid, UserRolesKey.cid);
            int[] skillLevels = DataSingleton<UserRolesMgr>.instance.GetSkillLevels (hid, false);
            int index = GetSkillIndex (int.Parse (cid));
            // A level of 3 gives "LV3", and a level of 0 gives "LV0".
            Level = skillLevels[index] == 0? "LV0" : "LV" + skillLevels [index];
            Descript = DataSingleton<SkillDataMgr>.instance.GetSkillDescript (CID, IsSkill (), false, skillLevels [index], hid);
        }else{
            Level = "LV0";
            // Without a hero, the description is requested for level 0 with an empty hero ID.
            Descript = DataSingleton<SkillDataMgr>.instance.GetSkillDescript (CID, IsSkill (), false, 0, string.Empty);
        }
        base.Init ();
    }

    /// <summary>
    /// Replaces the last digit of the hero CID with 5 to get the RoleMgr row, so 10012 becomes
    /// "10015". It then looks for this context's CID in columns skill1 to skill6 and skill99,
    /// returning the matching slot 0 to 6, or -1 if none matches.
    /// </summary>
    public int GetSkillIndex(int heroCID){
        string cidstr = heroCID + "";
        cidstr = cidstr.Substring (0, cidstr.Length - 1) + "5";
        for (int i = 0; i < 7; i++) {
            string skillID = DataSingleton<RoleMgr>.instance._GetValueByPropertyName (cidstr, "skill" + (i+1));
            // The seventh slot reads column skill99 instead of skill7.
            if(i == 6){
                skillID = DataSingleton<RoleMgr>.instance._GetValueByPropertyName (cidstr, "skill99");
            }
            if(skillID == CID)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// A CID counts as a skill only if SkillDataMgr has a row for it, and every other CID is
    /// treated as a halo.
    /// </summary>
    public bool IsSkill(){
        string cidstr = CID + string.Empty;
        return DataSingleton<SkillDataMgr>.instance.IdDataDic.ContainsKey (cidstr);
    }

    /// <summary>
    /// source must be a BaseSkillContext or the cast throws. hid and skillIndex are copied first
    /// because base.Copy sets CID, which can run Init, and Init reads both.
    /// </summary>
    public override void Copy (BaseUnitContext source)
    {
        BaseSkillContext skillContext = (BaseSkillContext)source;
        hid = skillContext.hid;
        skillIndex = skillContext.skillIndex;
        base.Copy (source);
    }

    public void OnPressItem(){
        // Press events are ignored before needPressTime has passed since press-down or after
        // release. With a press-down at 5.00 s, an event at 5.10 s is ignored and one at 5.25 s
        // shows the tip.
        if (Time.time - pressTime <= needPressTime||!canPress){
            return;
        }

        // The tip is requested with hid when one is set, otherwise with an empty string.
        if(!string.IsNullOrEmpty(hid))
            MonoSingleton<CommonPageMgr>.instance.BringPressShowTips (true, CID, PressDirection.Left, PressShowType.Skill, hid);
        else
            MonoSingleton<CommonPageMgr>.instance.BringPressShowTips (true, CID, PressDirection.Left, PressShowType.Skill,string.Empty);
    }

    public void OnPressItemDown(){
        canPress = true;
        pressTime = Time.time;
    }

    /// <summary>
    /// Release clears canPress and asks CommonPageMgr to hide the tip.
    /// </summary>
    public void OnPressItemUp(){
        canPress = false;
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips (false, string.Empty, PressDirection.Top, PressShowType.Custom,string.Empty);
    }

    /// <summary>
    /// A drag is handled as a release, so dragging hides any open tip.
    /// </summary>
    public void OnDragItem(){
        OnPressItemUp ();
    }

}
