/*
 * Fills and animates the result screen shown after a hero upgrade. Each time the page is brought
 * in, Init reads the current hero id from the hero page context and writes old-versus-new head,
 * star, name, skill and attribute rows into the shared PageQualityUpSuccessContext. It then starts
 * DelayShowModel, which plays the model swap. The left column comes from values the hero page kept
 * from before the upgrade, and the right column from the current role data. isPlayEffect is set by
 * the coroutine, and while it is true OnClickBack ignores presses.
 */
using System;
using UnityEngine;
using EZData;
using System.Collections.Generic;
public class PageQualityUpSuccess : TweenPage
{
    public PageQualityUpSuccessContext Context;
    /// <summary>
    /// Seconds the previous model stays on screen before the swap. With the default 2.6 plus the
    /// fixed 0.8 s tail, back presses are ignored for about 3.4 s.
    /// </summary>
    public float changeModelTime = 2.6f;
    public UIPlayTween EffectPlayTween;
    /// <summary>
    /// The current hero's instance id and its role config id. Both are set in Init, and
    /// DelayShowModel reads them again after its first wait.
    /// </summary>
    string hid;
    string hcid;

    /// <summary>
    /// Compared with "1" only. That value picks the alternate title and tip keys in Init and forces
    /// IsNewSkin off in DelayShowModel. Any other value, including null, takes the other pair of
    /// keys.
    /// </summary>
    public string typeUpPoint;
    /// <summary>
    /// Registers this page and takes the context instance held by MainPageMgr, so bindings and
    /// other pages work on the same objects.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageQualityUpSuccess = this;
        Context = MonoSingleton<MainPageMgr>.instance.Context.pageQualityUpSuccessCtx;
    }


    void Start()
    {

    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        Init();
    }

    void Init()
    {
        hid = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
        hcid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + "");

        // The last digit of the config id is read as the star level. For example, hcid "10023"
        // gives 3, and the left column's star is then built from 3 - 1 = 2 and the old node plus
        // one.
        int starLv = Int32.Parse(hcid.Substring(hcid.Length - 1, 1));
        string node = string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.node + "")) ? "1" : DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.node + "");
        // Started before the fields below are filled. The coroutine runs at once up to its first
        // wait, setting the effect flags and the old model.
        StartCoroutine(DelayShowModel());

        if (typeUpPoint == "1")
        {
            Context.UpTitle = DataSingleton<LocalizationMgr>.instance.GetValue("节点突破成功");

            Context.ProPertyTip = DataSingleton<LocalizationMgr>.instance.GetValue("英雄节点突破属性提升");
        }
        else
        {
            Context.UpTitle = DataSingleton<LocalizationMgr>.instance.GetValue("升星成功");

            Context.ProPertyTip = DataSingleton<LocalizationMgr>.instance.GetValue("英雄升级属性提升");
        }

        // The left column takes the Old* values the hero page holds, while the right column below
        // reads the role data as it is now.
        Context.LeftHeroInfor.HeroHeadIcon = MonoSingleton<MainPageMgr>.instance.Context.pageHero.OldHeroSkinIcon;
        Context.LeftHeroInfor.HeroHeadBg = "head_box01b";

        Context.LeftHeroInfor.HeroHeadBox = Tools.GetHeroBoxById(MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId, false);
        Context.LeftHeroInfor.HeroStarLv = Tools.GetHeroStarByQualityAndNode((starLv - 1), Int32.Parse(MonoSingleton<MainPageMgr>.instance.Context.pageHero.OldNode) + 1);
        Context.LeftHeroInfor.HeroName = MonoSingleton<MainPageMgr>.instance.Context.pageHero.OldHeroNames;

        string skinId = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.skinId + "", false);
        string icon = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinId, HeroSkinKey.icon);
        Context.RightHeroInfor.HeroHeadIcon = icon;
        Context.RightHeroInfor.HeroHeadBg = "head_box01b";

        Context.RightHeroInfor.HeroStarLv = Tools.GetHeroStarById(MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId, false);
        Context.RightHeroInfor.HeroHeadBox = Tools.GetHeroBoxById(MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId, false);
        Context.RightHeroInfor.HeroName = Tools.GetHeroInjectName(MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId, false);

        // The same hid feeds both heads. isOld makes InitHeroHead use the config id one lower.
        InitHeroHead(hid, Context.oldHeroHead, true);
        InitHeroHead(hid, Context.newHeroHead, false);
        InitSkill(hid);
        InitAttriChange(hid);
    }

    System.Collections.IEnumerator DelayShowModel()
    {
        isPlayEffect = true;
        EffectPlayTween.Play(true);
        // Clearing the value before setting "1" forces it to change each time the page opens.
        Context.ChangeModelEffect = "";
        Context.ChangeModelEffect = "1";
        Context.FlashEffect = "";
        Context.HeroModel = MonoSingleton<MainPageMgr>.instance.Context.pageHero.oldHeroModelId;
        // The old model stays for changeModelTime seconds. After that the flash is switched on and
        // the model replaced.
        yield return new WaitForSeconds(changeModelTime);
        Debuger.Log("ChangeModel!!!!");
        Context.FlashEffect = "1";
        // When the config id has a quality-up skin, the model comes from hcid. Otherwise it comes
        // from the hero's own current skin through hid.
        bool isChange = DataSingleton<HeroSkinMgr>.instance.IsQualityUpSkin(hcid);
        Context.IsNewSkin = isChange;
        Context.HeroModel = isChange ? DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(hcid, false, false) : DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(hid, true, false);
        if (typeUpPoint == "1")
        {
            Context.IsNewSkin = false;
        }
        yield return new WaitForSeconds(0.8f);
        // 0.8 s after the swap, the back button works again and the change effect is cleared.
        isPlayEffect = false;
        Context.ChangeModelEffect = "";
    }

    void InitHeroHead(string hid, StarUpHead starUpHead, bool isOld)
    {
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + "");

        // The old head uses the config id one below the current one, for example "10023" becomes
        // "10022". Its name is looked up in RoleMgr under that id, and the id itself is the icon
        // name.
        if (isOld)
        {
            cid = (Int32.Parse(cid) - 1) + "";
        }
        string name = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.name + "");
        string head = cid.Substring(cid.Length - 1);
        HeroBottomCtx bottomCtx = MonoSingleton<MainPageMgr>.instance.Context.pageBottomCtx.selectHeroBottonCtx;
        starUpHead.Name = name;
        starUpHead.IconName = cid;
        // Both heads show the level from the bottom bar's selected hero context, so the old and
        // new level shown are equal.
        starUpHead.Level = bottomCtx.Level;
    }

    void InitSkill(string hid)
    {
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + "");
        string skillRealId = "";
        int skillIndex = 0;
        // Reads skill1 to skill6 of the role config and stops at the first empty or "0" entry,
        // keeping the last filled one. For example, if skill1 and skill2 are set and skill3 is
        // "0", the skill2 id is used.
        for (int i = 1; i <= 6; i++)
        {
            string temp = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, "skill" + i);
            if (string.IsNullOrEmpty(temp) || temp == "0")
            {
                break;
            }
            skillRealId = temp;
            skillIndex = i;
        }

        bool isStar = true;
        // Ids whose last two digits exceed 10 are read from HaloMgr instead of SkillDataMgr. For
        // example, an id ending in "12" goes to HaloMgr and one ending in "05" to SkillDataMgr.
        if (Int32.Parse(skillRealId.Substring(skillRealId.Length - 2, 2)) > 10)
        {
            isStar = false;
        }
        if (isStar)
        {
            Context.SkillIcon = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillRealId, SkillDataKey.icon + "");
            Context.SkillName = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillRealId, SkillDataKey.name + "");
            Context.SkillDescript = DataSingleton<SkillDataMgr>.instance.GetSkillDescript(skillRealId, true, false, 1, hid);
        }
        else
        {
            Context.SkillIcon = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(skillRealId, SkillDataKey.icon + "");
            Context.SkillName = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(skillRealId, SkillDataKey.name + "");
            Context.SkillDescript = DataSingleton<SkillDataMgr>.instance.GetSkillDescript(skillRealId, false, false, 1, hid);
        }
    }

    void InitAttriChange(string hid)
    {
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + "");
        string oldCid = (Int32.Parse(cid) - 1) + "";

        // The old values are the snapshot held in UserRolesMgr.OldAttrData. The new values are
        // computed for the hero's current star level.
        int starLv = Int32.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv + ""));

        Dictionary<string, string> oldHeroData = DataSingleton<UserRolesMgr>.instance.OldAttrData;
        Dictionary<string, string> newHeroData = DataSingleton<RoleMgr>.instance.GetHeroDataWithAllStarLv(hid, starLv, false, string.Empty);

        RefreshAttriCollection(oldHeroData, newHeroData);
    }

    void RefreshAttriCollection(Dictionary<string, string> oldHeroData, Dictionary<string, string> newHeroData)
    {
        Context.AttriCollection.Clear();

        // Only these five attributes are listed. Each key name serves as the localization key and
        // as the lookup key in both dictionaries, so it must exist in both or the indexer throws.
        RoleKey[] attrSetingArray = new RoleKey[] { RoleKey.hpBase, RoleKey.attBase, RoleKey.defBase, RoleKey.wisBase, RoleKey.magicStr };

        for (int i = 0; i < attrSetingArray.Length; i++)
        {
            string RoleKeyName = attrSetingArray[i].ToString();
            StarUpAttrPair attrSetting = new StarUpAttrPair();
            attrSetting.AttrName = DataSingleton<LocalizationMgr>.instance.GetValue(RoleKeyName);
            attrSetting.OldVal = Tools.FloatStringToInt(oldHeroData[RoleKeyName]).ToString();
            attrSetting.NewVal = Tools.FloatStringToInt(newHeroData[RoleKeyName]).ToString();
            // Rows 0, 2 and 4 get the highlight, giving alternating bands.
            attrSetting.ShowLight = (i % 2 == 0);
            Context.AttriCollection.Add(attrSetting);
        }
    }

    /// <summary>
    /// True from the start of DelayShowModel until its final wait has passed.
    /// </summary>
    bool isPlayEffect = false;

    public override void OnClickBack()
    {
        // Back presses are ignored while the model swap plays.
        if (isPlayEffect)
        {
            return;
        }
        base.OnClickBack();
        MonoSingleton<MainPageMgr>.instance.BringPageQualityUpSuccess(false, "0");
        // Each effect property is set to "1" and cleared at once, so both are empty when the page
        // next opens. The effect tween is then played in reverse.
        Context.ChangeModelEffect = "1";
        Context.ChangeModelEffect = "";
        Context.FlashEffect = "1";
        //播放光效
        Context.FlashEffect = "";
        EffectPlayTween.resetOnPlay = true;
        EffectPlayTween.Play(false);
    }
}
