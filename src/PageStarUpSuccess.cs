/*
 * Shows the result of raising the selected hero's star level. On bring-in, Init fills
 * PageStarUpSuccessContext with the skill unlocked at the new level, a five-row attribute
 * comparison between the previous and new levels, and before-and-after hero heads. PlayEffect then
 * runs a timed animation; during it a click mask and the isWaitEffect flag block closing. When the
 * bond module is open, bond popups are spaced out with the same delay. Bring-out clears the effect
 * values and plays the center tween backwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class PageStarUpSuccess : TweenPage
{
    public PageStarUpSuccessContext Context;

    public UIPlayTween centerTween;
    public BoxCollider clickMask;

    /// <summary>
    /// True during the first 2.8 seconds of PlayEffect; OnClickBack ignores clicks while it is set.
    /// </summary>
    bool isWaitEffect = false;

    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageStarUpSuccess = this;
        Context = MonoSingleton<MainPageMgr>.instance.Context.pageStarUpSuccessCtx;
    }

    void Start()
    {

    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        Init();
        // The coroutine is stopped by name before starting, so bringing the page in again restarts
        // the animation instead of running two copies.
        StopCoroutine("PlayEffect");
        StartCoroutine("PlayEffect");
    }

    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        Context.ExplosionEffect = string.Empty;
        Context.FlashEffect = string.Empty;
        centerTween.Play(false);
    }
    void Init()
    {
        // The star level read here is already the new one, so the previous level is curStar - 1.
        var hid = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
        var cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + string.Empty);
        var star = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv + string.Empty);
        var curStar = int.Parse(star);
        var heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId.ToString());

        //升星属性对比
        var roleValue = DataSingleton<RoleMgr>.instance.GetValuesById(cid);
        var tmpValue = new Dictionary<string, string>();
        tmpValue = DataSingleton<RoleMgr>.instance.CombineBaseAttris(roleValue, DataSingleton<RoleMgr>.instance.GetPointValues(hid, false));

        var oldHeroData = DataSingleton<RoleMgr>.instance.GetHeroDataWithAllStarLv(hid, curStar - 1, false);
        var newHeroData = DataSingleton<RoleMgr>.instance.GetHeroDataWithAllStarLv(hid, curStar, false);
        Context.SkllName = DataSingleton<UserRolesMgr>.instance.GetOpenSkillName(hid, curStar);
        var skillId = DataSingleton<UserRolesMgr>.instance.GetOpenSkillId(cid, curStar);
        // Star levels 2, 5 and above take the icon from the halo table; all other levels take it
        // from the skill table.
        if (curStar != 2 && curStar < 5)
        {
            Context.SkillIcon = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.icon);
            // The last two digits of the skill id choose the first flag passed to
            // GetSkillDescript: an id ending in "07" passes true, one ending in "45" passes false.
            // An id shorter than two characters, or not ending in two digits, throws here.
            int num = int.Parse(skillId.Substring(skillId.Length - 2, 2));
            if (num <= 10)
            {
                Context.SkillDescript = DataSingleton<SkillDataMgr>.instance.GetSkillDescript(skillId, true, false, 1);
            }
            else
            {
                Context.SkillDescript = DataSingleton<SkillDataMgr>.instance.GetSkillDescript(skillId, false, false, 1);
            }
        }
        else
        {
            Context.SkillIcon = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.icon);
            int num = int.Parse(skillId.Substring(skillId.Length - 2, 2));
            if (num <= 10)
            {
                Context.SkillDescript = DataSingleton<SkillDataMgr>.instance.GetSkillDescript(skillId, true, false, 1);
            }
            else
            {
                Context.SkillDescript = DataSingleton<SkillDataMgr>.instance.GetSkillDescript(skillId, false, false, 1);
            }
        }

        Context.AttriCollection.Clear();
        RefreshAttriCollection(oldHeroData, newHeroData);

        InitHeroHead(hid, Context.oldHeroHead, curStar - 1);
        // Both heads share the hero's current icon and level; only the frame differs by star
        // level.
        InitHeroHead(hid, Context.newHeroHead, curStar);

        var FettersData = DataSingleton<FettersMgr>.instance.GetFetterData(cid, true);
        if (DataSingleton<ModuleMgr>.instance.IsOpenModuleByFightScene("34"))
            StartCoroutine(ShowHeroFetterInfor(FettersData));
    }

    IEnumerator ShowHeroFetterInfor(List<string> FettersData)
    {
        // Each entry has two '&'-separated parts that are passed to BringFetterInfor. The popups
        // appear 2.8 seconds apart, the first as the star-up effect ends.
        for (int i = 0; i < FettersData.Count; i++)
        {
            yield return new WaitForSeconds(2.8f);
            MonoSingleton<CommonPageMgr>.instance.BringFetterInfor(FettersData[i].Split('&')[0], FettersData[i].Split('&')[1]);
        }
    }
    void RefreshAttriCollection(Dictionary<string, string> oldHeroData, Dictionary<string, string> newHeroData)
    {
        Context.AttriCollection.Clear();
        // Each key serves both as the localization key for the row label and as the prefix of the
        // star-table column; "attRise" with star 3 reads "attRise3".
        string[] strCurAttriArr = { "attRise", "magicStrRise", "defRise", "wisRise", "hpRise" };
        var hid = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
        var texStr = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.washAtt + string.Empty);
        var star = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv + string.Empty);
        var curStar = int.Parse(star);
        // The hero's washAtt string must deserialize to a JSON object; keys missing from it add
        // zero.
        var curRoleWashAttrData = Json.Deserialize(texStr) as Dictionary<string, object>;
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid);
        var heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId);

        for (int index = 0; index < strCurAttriArr.Length; ++index)
        {
            var str = strCurAttriArr[index].ToString();
            StarUpAttrPair newPair = new StarUpAttrPair();
            newPair.AttrName = DataSingleton<LocalizationMgr>.instance.GetValue(str);
            var washVal = curRoleWashAttrData.ContainsKey(str) ? float.Parse(curRoleWashAttrData[str].ToString()) : 0;
            // Example: for a star-3 hero with a wash value of 5, attRise2 of 100 and attRise3 of
            // 120 give an old value of "105" and a new value of "125".
            newPair.OldVal = (washVal + (float.Parse(DataSingleton<HeroStarMgr>.instance._GetValueByPropertyName(heroId, str + (curStar - 1)))) + string.Empty);
            newPair.NewVal = (washVal + (float.Parse(DataSingleton<HeroStarMgr>.instance._GetValueByPropertyName(heroId, str + (curStar)))) + string.Empty);
            // Rows 0, 2 and 4 get ShowLight, which alternates the rows.
            newPair.ShowLight = (index % 2 == 0);
            Context.AttriCollection.Add(newPair);
        }
    }

    void InitHeroHead(string hid, StarUpHead starUpHead, int starLv)
    {
        // The hero's exp must parse as an integer or this throws.
        var heroExp = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.exp + string.Empty));
        var cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + string.Empty);
        var combatLv = DataSingleton<ExpMgr>.instance.GetLevelByExp(heroExp, ExpKey.heroExp);

        var name = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.name + string.Empty);

        var curHeroBottomCtx = MonoSingleton<MainPageMgr>.instance.Context.pageBottomCtx.selectHeroBottonCtx;

        starUpHead.IsShow = true;
        starUpHead.Name = name;
        // Icon, background and level are copied from the hero selected in the bottom bar; only the
        // frame uses starLv.
        starUpHead.IconName = curHeroBottomCtx.IconName;
        starUpHead.StepBg = curHeroBottomCtx.StepBg;
        starUpHead.StepBorder = Tools.GetHeroBoxByStarLv(starLv);
        starUpHead.Level = curHeroBottomCtx.Level;
        starUpHead.LevelLabel = curHeroBottomCtx.LevelLabel;
        starUpHead.StarCount = Tools.GetHeroStarById(curHeroBottomCtx.hid, false);
    }

    IEnumerator PlayEffect()
    {
        // The mask takes clicks until the explosion phase ends.
        clickMask.enabled = true;
        isWaitEffect = true;

        Context.ShowCenterIcon = true;
        Context.ExplosionEffect = "1";

        yield return new WaitForSeconds(2.8f);
        isWaitEffect = false;

        Context.ShowCenterIcon = false;
        // After the wait the center icon is hidden, the tween plays forward and the flash effect
        // replaces the explosion.
        centerTween.Play(true);

        Context.ExplosionEffect = string.Empty;
        Context.FlashEffect = "1";

        clickMask.enabled = false;
    }

    public void OnClickBack()
    {
        if (isWaitEffect)
            return;
        MonoSingleton<MainPageMgr>.instance.BringPageStarUpSuccess(false);
    }
}
