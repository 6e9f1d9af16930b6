/*
 * Builds the bindable view data for one hero, either one the player owns (identified by ID) or one
 * shown only by its role config ID (CID, with ID empty). Init resolves the CID, then fills in
 * level, star, fragment count and cost, quality effects, the seven skill slots, name, career icon,
 * description, the recommended hero group and the model name, and finishes with base.Init. The
 * skill, bond and skin sub-contexts are created in the constructor and receive the hero's ID or
 * CID during Init. SwitchHeroModel later toggles between the normal and awakened model. Copy
 * mirrors the sub-contexts from another hero context.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;

public class BaseHeroContext : BaseUnitContext
{
    /// <summary>
    /// Number of this hero's fragment items the player holds; Init sets it back to 0 and recomputes
    /// it.
    /// </summary>
    public int stoneCtn = 0;
    /// <summary>
    /// Fragment count shown as the target in StoneTex. A value of 0 means only the held count is
    /// shown, with no progress bar.
    /// </summary>
    public int needStone = 0;

    /// <summary>
    /// SetSkills fills both lists: slots 1 and 2 go to the active list, slots 3 to 7 to the passive
    /// list.
    /// </summary>
    private readonly EZData.Collection<BaseSkillContext> _privateActiveSkills = new EZData.Collection<BaseSkillContext>();
    private readonly EZData.Collection<BaseSkillContext> _privateInActiveSkills = new EZData.Collection<BaseSkillContext>();
    private readonly EZData.Property<string> _privateStarLvProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateNameProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateLevelProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateCareerIconProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateStoneTexProperty = new EZData.Property<string>();
    private readonly EZData.Property<bool> _privateIsShowProgressBarProperty = new EZData.Property<bool>();
    private readonly EZData.Property<float> _privateStoneProgressValProperty = new EZData.Property<float>();
    private readonly EZData.Property<bool> _privateIsAwakeStateProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateHeroModelNameProperty = new EZData.Property<string>();
    private readonly EZData.Property<bool> _privateIsShowSkillInfoProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateShowQualityEffect1Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateShowQualityEffect2Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateDescriptProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateFeatureProperty = new EZData.Property<string>();
    private readonly EZData.Collection<GetInfoHeroItem> _privateHeroGroup = new EZData.Collection<GetInfoHeroItem>();

    /// <summary>
    /// Init and Copy write to these three sub-contexts without null checks, so they must exist from
    /// construction onward.
    /// </summary>
    public BaseHeroContext()
    {
        SkillData = new BaseSkillContext();
        FetersData = new BaseHeroFetersContext();
        SkinData = new BaseSkinContext();
    }

    #region 数据块定义

    // 武将的主动技能
    public EZData.Collection<BaseSkillContext> ActiveSkills
    {
        get { return _privateActiveSkills; }
    }

    // 武将的被动技能
    public EZData.Collection<BaseSkillContext> InActiveSkills
    {
        get { return _privateInActiveSkills; }
    }

    #endregion

    #region 界面事件属性定义

    // 星等

    public EZData.Property<string> StarLvProperty
    {
        get { return _privateStarLvProperty; }
    }

    public string StarLv
    {
        get { return StarLvProperty.GetValue(); }
        set { StarLvProperty.SetValue(value); }
    }
    // 武将名称
    public EZData.Property<string> NameProperty
    {
        get { return _privateNameProperty; }
    }

    public string Name
    {
        get { return NameProperty.GetValue(); }
        set { NameProperty.SetValue(value); }
    }
    // 等级
    public EZData.Property<string> LevelProperty
    {
        get { return _privateLevelProperty; }
    }

    public string Level
    {
        get { return LevelProperty.GetValue(); }
        set { LevelProperty.SetValue(value); }
    }
    // 职业图标
    public EZData.Property<string> CareerIconProperty
    {
        get { return _privateCareerIconProperty; }
    }

    public string CareerIcon
    {
        get { return CareerIconProperty.GetValue(); }
        set { CareerIconProperty.SetValue(value); }
    }
    // 升级内容描述(显示碎片收集)
    public EZData.Property<string> StoneTexProperty
    {
        get { return _privateStoneTexProperty; }
    }

    public string StoneTex
    {
        get { return StoneTexProperty.GetValue(); }
        set { StoneTexProperty.SetValue(value); }
    }
    // 是否显示进度条
    public EZData.Property<bool> IsShowProgressBarProperty
    {
        get { return _privateIsShowProgressBarProperty; }
    }

    public bool IsShowProgressBar
    {
        get { return IsShowProgressBarProperty.GetValue(); }
        set { IsShowProgressBarProperty.SetValue(value); }
    }
    // 碎片进度
    public EZData.Property<float> StoneProgressValProperty
    {
        get { return _privateStoneProgressValProperty; }
    }

    public float StoneProgressVal
    {
        get { return StoneProgressValProperty.GetValue(); }
        set { StoneProgressValProperty.SetValue(value); }
    }
    // 是否处于觉醒状态
    public EZData.Property<bool> IsAwakeStateProperty
    {
        get { return _privateIsAwakeStateProperty; }
    }

    public bool IsAwakeState
    {
        get { return IsAwakeStateProperty.GetValue(); }
        set { IsAwakeStateProperty.SetValue(value); }
    }
    // 英雄模型名称
    public EZData.Property<string> HeroModelNameProperty
    {
        get { return _privateHeroModelNameProperty; }
    }

    public string HeroModelName
    {
        get { return HeroModelNameProperty.GetValue(); }
        set { HeroModelNameProperty.SetValue(value); }
    }
    public EZData.Property<bool> IsShowSkillInfoProperty
    {
        get { return _privateIsShowSkillInfoProperty; }
    }

    public bool IsShowSkillInfo
    {
        get { return IsShowSkillInfoProperty.GetValue(); }
        set { IsShowSkillInfoProperty.SetValue(value); }
    }
    // 是否显示特效
    public EZData.Property<string> ShowQualityEffect1Property
    {
        get { return _privateShowQualityEffect1Property; }
    }

    public string ShowQualityEffect1
    {
        get { return ShowQualityEffect1Property.GetValue(); }
        set { ShowQualityEffect1Property.SetValue(value); }
    }
    // 是否显示特效
    public EZData.Property<string> ShowQualityEffect2Property
    {
        get { return _privateShowQualityEffect2Property; }
    }

    public string ShowQualityEffect2
    {
        get { return ShowQualityEffect2Property.GetValue(); }
        set { ShowQualityEffect2Property.SetValue(value); }
    }
    // 描述
    public EZData.Property<string> DescriptProperty
    {
        get { return _privateDescriptProperty; }
    }

    public string Descript
    {
        get { return DescriptProperty.GetValue(); }
        set { DescriptProperty.SetValue(value); }
    }
    // 定位
    public EZData.Property<string> FeatureProperty
    {
        get { return _privateFeatureProperty; }
    }

    public string Feature
    {
        get { return FeatureProperty.GetValue(); }
        set { FeatureProperty.SetValue(value); }
    }
    // 推荐武将组
    public EZData.Collection<GetInfoHeroItem> HeroGroup
    {
        get { return _privateHeroGroup; }
    }

    #endregion

    /// <summary>
    /// Takes one of two paths. With ID set, the hero is owned, and level, star and CID come from
    /// the player's roles. With ID empty, the caller must already have set CID; the level is fixed
    /// at LV1 and the star comes from the role table.
    /// </summary>
    public override void Init()
    {
        // Reset here so values from a previously shown hero do not carry over when this context is
        // reused.
        stoneCtn = 0;
        needStone = 0;
        int starLv = 0;
        	
		if (!string.IsNullOrEmpty(ID))
        {
			// For an owned hero, CID is always re-read from the player's role data, overwriting
			// whatever CID held before.
			CID = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(ID, UserRolesKey.cid + string.Empty);

            Level = "LV" + DataSingleton<UserRolesMgr>.instance.GetHeroLevel(ID);
            // The fragment item ID is the role's heroId with a fixed prefix. Its count in the
            // player's items becomes stoneCtn.
            string heroId = "122" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName(CID, RoleKey.heroId + string.Empty);
            stoneCtn = DataSingleton<UserMgr>.instance.GetItemCtn(heroId);
            // int.Parse throws if the stored star level is not numeric.
            starLv = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(ID, UserRolesKey.starlv + string.Empty));
			
			// Below the maximum star, the target is the stone cost on the star table row for the
			// next star; for example, star 3 reads row "4".
			if (starLv < DataSingleton<UserRolesMgr>.instance.MaxHeroStar())
            {
				Dictionary<string, string> nextStarDic = DataSingleton<RoleStarMgr>.instance.GetValuesById(string.Concat(starLv + 1 ,string.Empty));
				string cost = nextStarDic[RoleStarKey.stone.ToString()];
				// A cost of "0" leaves needStone at 0, so only the plain count is shown.
				if (cost == "0")
				{
					needStone = 0;
				}
				else
				{
					needStone = int.Parse(cost);
				}
            }
            else
            {
                // At maximum star, the target equals the held count. With 30 fragments the text
                // reads "30/30" at full progress; with 0 fragments needStone is 0 and only "0" is
                // shown.
                needStone = stoneCtn;
            }
            
            FetersData.ID = ID;
            SkinData.ID = ID;
        }
        else
        {
            Level = "LV1";
            
            string heroId = "122" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName(CID, RoleKey.heroId + string.Empty);
            stoneCtn = DataSingleton<UserMgr>.instance.GetItemCtn(heroId);
            // An unowned hero has no player star level, so the role's base star is read instead.
            starLv = int.Parse(DataSingleton<RoleMgr>.instance._GetValueByPropertyName(CID, RoleKey.star + string.Empty));
            needStone = 0;
            // Sums the stone costs of star rows 1 through starLv. For example, a star of 3 with
            // costs 10, 20 and 50 gives a needStone of 80. A star of 0 skips the loop and leaves
            // needStone at 0.
            for (int i = 1; i <= starLv; i++)
            {
                needStone += int.Parse(DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName(string.Concat(i, string.Empty), RoleStarKey.stone.ToString()));
            }
            // Bond and skin contexts get the CID and an empty ID, which points them at config data
            // rather than an owned hero.
            FetersData.ID = string.Empty;
            FetersData.CID = CID;
            SkinData.CID = CID;
            SkinData.ID = string.Empty;
        }

        string cid = CID;
        // The last digit of CID is read as the quality tier. A tier of 2 or less shows no effect,
        // 5 shows the second effect, and 3, 4 or any other digit shows the first. A non-digit last
        // character makes int.Parse throw.
        int tempLv = int.Parse(cid.Substring(cid.Length - 1));
        if (tempLv <= 2)//银色  绿色
        {
            ShowQualityEffect1 = string.Empty;
            ShowQualityEffect2 = string.Empty;
        }
        else if (tempLv == 5)//红色
        {
            ShowQualityEffect1 = string.Empty;
            ShowQualityEffect2 = "1";
        }
        else//金色
        {
            ShowQualityEffect1 = "1";
            ShowQualityEffect2 = string.Empty;
        }

        StarLv = starLv + string.Empty;

        // Must come after CID is resolved above, because SetSkills builds every slot from CID.
        SetSkills();

        // For example, 12 held against a needStone of 40 gives "12/40" and a progress of 0.3. Only
        // values above 0 get here, so the division never divides by zero.
        if (needStone == 0)
        {
            StoneTex = stoneCtn + string.Empty;
            IsShowProgressBar = false;
        }
        else
        {
            StoneTex = string.Format("{0}/{1}", stoneCtn, needStone);
            StoneProgressVal = stoneCtn / (float)needStone;
            IsShowProgressBar = true;
        }

        Name = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(CID, RoleKey.name + string.Empty);
        // The career value from the role table is appended to a fixed icon-name prefix.
        CareerIcon = "profession_0" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName(CID, RoleKey.career + string.Empty);

        string hId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId);
        Feature = DataSingleton<HeroAbilityMgr>.instance._GetValueByPropertyName(hId, HeroAbilityKey.feature);
        // The stored hero description uses '|' as its line separator, which is turned into
        // newlines for display.
        Descript = DataSingleton<HeroAbilityMgr>.instance._GetValueByPropertyName(hId, HeroAbilityKey.herodesc).Replace('|', '\n');

        // The recommend field is a comma-separated list of role CIDs. Each entry becomes the icon
        // and also the key for checking whether the player owns that hero. An empty field still
        // splits into one empty entry.
        string[] tempB = DataSingleton<HeroAbilityMgr>.instance._GetValueByPropertyName(hId, HeroAbilityKey.recommend).Split(',');
        List<GetInfoHeroItem> heroGroupItemList = new List<GetInfoHeroItem>();
        for (int i = 0; i < tempB.Length; i++)
        {
            GetInfoHeroItem giHero = new GetInfoHeroItem();
            giHero.IsShow = true;
            giHero.Icon = tempB[i];
            string roleHid = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(tempB[i], RoleKey.heroId);
            giHero.IsHave = DataSingleton<UserRolesMgr>.instance.HaveHeroID(roleHid);
            heroGroupItemList.Add(giHero);
        }
        // Replaces HeroGroup's contents with the newly built list.
        Tools.CopyContextList(heroGroupItemList, HeroGroup);

        //升级面板相关
        IsAwakeState = false;
        IsShowSkillInfo = false;
        if (!string.IsNullOrEmpty(ID))
        {
            HeroModelName = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(ID, true);
        }
        else
        {
            HeroModelName = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(CID, false);
        }

        // Called last, after all of this class's fields are set.
        base.Init();
    }

    /// <summary>
    /// Flips IsAwakeState, then reloads the normal skin model (by ID if owned, else by CID). When
    /// the new state is awakened, that model is then replaced by the awakened model, which is
    /// always looked up by CID.
    /// </summary>
    public void SwitchHeroModel()
    {
        string skinId = !string.IsNullOrEmpty(ID) ? DataSingleton<HeroSkinMgr>.instance.GetSkinId(ID) : DataSingleton<HeroSkinMgr>.instance.GetSkinId(CID, false);
        string skinLimmit = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinId, HeroSkinKey.unlockLv);

        IsAwakeState = !IsAwakeState;
        if (!string.IsNullOrEmpty(ID))
        {
            HeroModelName = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(ID, true, false);
        }
        else
        {
            HeroModelName = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(CID, false, false);
        }

        if (IsAwakeState)
        {
            HeroModelName = DataSingleton<HeroSkinMgr>.instance.GetHeroAwakeSkinModel(CID, false, false);
        }
    }

    /// <summary>
    /// Builds seven skill slots numbered 1 to 7 and copies them into ActiveSkills (slots 1 and 2)
    /// and InActiveSkills (slots 3 to 7). Each slot keeps the owned hero ID in hid, which is empty
    /// for an unowned hero.
    /// </summary>
    private void SetSkills()
    {
        List<BaseSkillContext> tempActiveSkills = new List<BaseSkillContext>();
        List<BaseSkillContext> tempInActiveSkills = new List<BaseSkillContext>();

        for (int i = 0; i < 7; i++)
        {
            BaseSkillContext sc = new BaseSkillContext();
            sc.hid = ID;
            string tempCid = CID + string.Empty;
			// Skills are always read from the tier-5 row of the same role: the last character of
			// CID is replaced with "5", so a CID of "10013" reads row "10015".
			tempCid = tempCid.Substring(0, tempCid.Length - 1) + "5";
            // The seventh slot reads the "skill99" column; slots 1 to 6 read "skill1" to "skill6".
            if (i == 6)//自觉
            {
				sc.CID = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(tempCid, "skill99");
            }
            else
            {
				sc.CID = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(tempCid, "skill" + (i + 1));
            }
            sc.skillIndex = i + 1;
            if (i < 2)
            {
                tempActiveSkills.Add(sc);
            }
            else
            {
                tempInActiveSkills.Add(sc);
            }
        }
        Tools.CopyContextList(tempActiveSkills, ActiveSkills);
        Tools.CopyContextList(tempInActiveSkills, InActiveSkills);
    }

    #region 功能文件块
    public BaseSkillContext SkillData { get; private set; }
    public BaseHeroFetersContext FetersData { get; private set; }
    public BaseSkinContext SkinData { get; private set; }
    
    #endregion

    /// <summary>
    /// The cast throws InvalidCastException if source is not a BaseHeroContext. The three
    /// sub-contexts are copied first, then base.Copy handles the rest.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        BaseHeroContext bSource = (BaseHeroContext)source;

        SkillData.Copy(bSource.SkillData);
        FetersData.Copy(bSource.FetersData);
        SkinData.Copy(bSource.SkinData);


        base.Copy(source);
    }
}
