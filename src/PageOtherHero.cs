/*
 * Shows one hero's details, chosen by CurHid, and writes them into PageOtherHeroContext for the
 * bound UI; role, equipment and fight-value lookups pass true, and the role and fight-value ones
 * also take PvpUid. Awake takes the shared context from MainPageMgr and registers this page there,
 * so the context's handlers and the box classes can call back into it. OnPreBringIn builds the
 * hero strip and calls RefreshHeroInfo, which fills stats, wash progress, equipment, quality
 * effect, fetter data and model; ChangeHero reruns that refresh for another hero.
 * FettersMgr.identifie is 1 while this page is frontmost and 0 when it leaves or a higher page
 * covers it.
 */
using System;
using UnityEngine;
using EZData;
using MiniJSON;
using System.Collections.Generic;

public class PageOtherHero : TweenPage
{
    /// <summary>
    /// Taken in Awake from the context that MainPageMgr holds, so every value written here is what
    /// the bound widgets display.
    /// </summary>
    public PageOtherHeroContext Context;

    /// <summary>
    /// Radar diagram, refreshed from the role id on each RefreshHeroInfo.
    /// </summary>
    public HeroDiagram heroD;

    /// <summary>
    /// pvp 的uid
    /// </summary>
    public string PvpUid;

    /// <summary>
    /// Hero shown on bring-in and used by the fetter toggle and OnClickBack;
    /// LobbyPlayerHeroBottomCtx updates it before calling ChangeHero.
    /// </summary>
    public string CurHid;

    /// <summary>
    /// Quality effect objects found by child name in InitHeroEffect; any of them stays null if no
    /// child has that name, so ShowQualityEffects checks each one.
    /// </summary>
    private GameObject ef2;
    private GameObject ef3;
    private GameObject ef4;
    private GameObject ef5;
    /// <summary>
    /// Box that last opened the equip page from OnClickEquipBox.
    /// </summary>
    private EquipBoxCtx currentEquipBoxCtx;

    protected override void Awake()
    {
        base.Awake();
        // Paired with RemoveListener in OnDestroy so the handler is dropped together with the
        // page.
        Messenger<BaseHeroFeterContext>.AddListener("OnClickFeterHeroIcon", OnClickFeterHeroIcon);

        Context = MonoSingleton<MainPageMgr>.instance.Context.pageOtherHeroCtx;
        // Registering this instance is what lets PageOtherHeroContext, LobbyPlayerEquipBoxCtx and
        // LobbyPlayerHeroBottomCtx reach the page through MainPageMgr.
        MonoSingleton<MainPageMgr>.instance.Context.pageOtherHero = this;

        // Effects must be looked up before any RefreshHeroInfo call reaches ShowQualityEffects.
        InitHeroEffect();
    }

    void OnDestroy()
    {
        Messenger<BaseHeroFeterContext>.RemoveListener("OnClickFeterHeroIcon", OnClickFeterHeroIcon);
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Set to 1 while this page is open; OnPreBringOut and OnOpenHigherPage set it to 0 and
        // OnCloseHigherPage sets it back to 1.
        DataSingleton<FettersMgr>.instance.identifie = 1;
        PageOtherFetterInit();
        List<string> keys = new List<string>(DataSingleton<PvpUserRolesMgr>.instance.IdDataDic.Keys);

        // The button label starts from the same key that OnClickButtonFetersAttr restores when the
        // fetter panel is hidden.
        Context.SkinButtonName = DataSingleton<LocalizationMgr>.instance.GetValue("羁绊");

        // Uses CurHid and PvpUid, so both must be assigned before the page is brought in.
        RefreshHeroInfo(CurHid, PvpUid);
        RefreshHeroCollection();
    }

    /// <summary>
    /// FetterModuleIsOpen is set to the negation of ModuleIsOpenById for module "34": a true result
    /// from that call stores false, and a false result stores true.
    /// </summary>
    private void PageOtherFetterInit()
    {
        string value = string.Empty;
        bool modelIsOpen = MonoSingleton<MainPageMgr>.instance.ModuleIsOpenById("34", ref value);
        if (modelIsOpen)
        {
            Context.FetterModuleIsOpen = false;
        }
        else
        {
            Context.FetterModuleIsOpen = true;
        }
    }

    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        DataSingleton<FettersMgr>.instance.identifie = 0;
    }

    /// <summary>
    /// Keeps the current PvpUid and leaves CurHid unchanged; a caller that wants CurHid to follow
    /// must set it first, as LobbyPlayerHeroBottomCtx does.
    /// </summary>
    public void ChangeHero(string hid)
    {
        RefreshHeroInfo(hid, PvpUid);
    }

    /// <summary>
    /// Both lists are cleared first so repeated bring-ins do not duplicate entries. Each hero key
    /// in PvpUserRolesMgr is placed by its defpos value: below 4 into HeroCollection, above 3 into
    /// AddHeroCollection; for example defpos "2" lands in the first list and "5" in the second.
    /// int.Parse throws if a defpos is not an integer, and keys follow the dictionary's enumeration
    /// order.
    /// </summary>
    private void RefreshHeroCollection()
    {
        Context.HeroCollection.Clear();
        Context.AddHeroCollection.Clear();
        List<string> keys = new List<string>(DataSingleton<PvpUserRolesMgr>.instance.IdDataDic.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            HeroBottomCtx root = new LobbyPlayerHeroBottomCtx();
            string posStr = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(keys[i], PosType.defpos.ToString());
            if (int.Parse(posStr) < 4)
            {
                Context.HeroCollection.Add(root);
                root.SetHeroInfo(keys[i], true);
                root.IsShow = true;
            }
        }
        // Second pass over the same keys for positions above 3.
        for (int i = 0; i < keys.Count; i++)
        {
            HeroBottomCtx root = new LobbyPlayerHeroBottomCtx();
            string posStr = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(keys[i], PosType.defpos.ToString());
            if (int.Parse(posStr) > 3)
            {
                Context.AddHeroCollection.Add(root);
                root.SetHeroInfo(keys[i], true);
                root.IsShow = true;
            }
        }
    }

    /// <summary>
    /// Toggles the fetter panel; on show it refreshes the fetter data for CurHid and switches the
    /// label to the hide key, and on hide it restores the fetter key.
    /// </summary>
    public void OnClickButtonFetersAttr()
    {
        Context.IsFetersAttriShow = !Context.IsFetersAttriShow;
        if (Context.IsFetersAttriShow)
        {
            Debuger.Log("当前的CurHid  ： " + CurHid);
            RefreshFetterAttri(CurHid);
            Context.SkinButtonName = DataSingleton<LocalizationMgr>.instance.GetValue("隐藏");

        }
        else
        {
            Context.SkinButtonName = DataSingleton<LocalizationMgr>.instance.GetValue("羁绊");
        }
    }

    protected override void OnOpenHigherPage(TweenPage higherPage)
    {
        base.OnOpenHigherPage(higherPage);

        Debuger.Log("pageOtherHero 打开了更高级别的界面");
        // A higher page covering this one sets the flag back to 0 until OnCloseHigherPage.
        DataSingleton<FettersMgr>.instance.identifie = 0;
    }

    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        base.OnCloseHigherPage(higherPage);
        Debuger.Log("pageOtherHero 关闭了更高级别的界面");
        DataSingleton<FettersMgr>.instance.identifie = 1;
    }

    public void OnPressFeters()
    {
        // Opens press tips below the pressed point, using the fetter context's CID and ID;
        // RefreshFetterAttri sets that ID to the current hero.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, Context.heroFetersContext.CID, PressDirection.Bottom, PressShowType.Feters, Context.heroFetersContext.ID);
    }

    #region 点击不同英雄羁绊头像切换
    /// <summary>
    /// Copies the clicked fetter into CurFeterItem, then selects its position in FeterHeroList.
    /// </summary>
    private void OnClickFeterHeroIcon(BaseHeroFeterContext feter)
    {
        Context.heroFetersContext.CurFeterItem.Copy(feter);
        Context.heroFetersContext.FeterHeroList.SelectItem(GetFeterIndex(feter));

    }

    /// <summary>
    /// Matches by reference, not by content, so a context object that is not itself in the list
    /// gives -1.
    /// </summary>
    private int GetFeterIndex(BaseHeroFeterContext feter)
    {
        for (int i = 0; i < Context.heroFetersContext.FeterHeroList.Count; i++)
        {
            BaseHeroFeterContext suitItem = Context.heroFetersContext.FeterHeroList.GetItem(i);
            if (suitItem == feter)
            {
                return i;
            }
        }
        return -1;
    }
    #endregion

    /// <summary>
    /// Does nothing while the page is hidden. Otherwise it clears the awake flag and fills, in
    /// order, short stats, rate stats, wash progress, fight value, name, icon, level, career,
    /// diagram, stars, full stats, equipment, quality effect, fetters and model. RefreshHeroModel
    /// runs last, so it sees IsAwakeState already false and loads the normal skin model.
    /// </summary>
    public void RefreshHeroInfo(string hId, string pvpUid)
    {
        bool isStarLv = true;
        if (!IsShow) return;
        //衡量返回时是否重置
        if (isStarLv) Context.IsAwakeState = false;

        // Stored experience is parsed as an integer and later turned into a level by ExpMgr;
        // int.Parse throws if the stored value is not an integer.
        int iexp = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hId, UserRolesKey.exp + string.Empty, true));
        Dictionary<string, string> roleData = DataSingleton<RoleMgr>.instance.GetHeroDataWithAll(hId, true, pvpUid);
        string sstarLv = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hId, UserRolesKey.starlv + string.Empty, true);
        //更新英雄介绍
        string abilityId = roleData[RoleKey.heroId + string.Empty];
        string desc = DataSingleton<HeroAbilityMgr>.instance._GetValueByPropertyName(abilityId, HeroAbilityKey.herodesc + string.Empty);
        //英雄属性列表
        string[] attrNames = {
                "attBase",
                "magicStr",
                "defBase",
                "wisBase",
                "hpBase",
        };
        // Five base stats go to the short list; a name missing from roleData leaves its row
        // hidden.
        SetHeroInfo(roleData, attrNames, Context.HeroShorAttrCollection);

        //切换精英和觉醒后，属性永久增加的情况不变，永久百分比属性变化
        string[] rateAttrNames = DataSingleton<LocalizationMgr>.instance.GetValue("showEquipRateAttr").Split('&');
        // Rate stat names come from one localized value split on '&'.
        Tools.SetHeroRateAttInfo(roleData, rateAttrNames, Context.HeroRateAttsList);

        //突破属性上限信息
        string rid = roleData[RoleKey.id + string.Empty];
        string butcherCid = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(rid, RoleKey.career);
        string heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(rid, RoleKey.heroId);
        string washTempAttProperty = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hId, UserRolesKey.washTempAtt + string.Empty, true);
        string washAttProperty = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hId, UserRolesKey.washAtt + string.Empty, true);
        string washLimitsPropery = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hId, UserRolesKey.washLimits + string.Empty, true);
        // Cleared first so each refresh rebuilds exactly five wash rows.
        Context.RiseAttrs.Clear();
        // riseAttrs holds the current wash value per attribute and limitsJsonDic the tier per
        // attribute; both are indexed below without null checks, so their JSON must deserialize to
        // objects.
        var upAttrs = Json.Deserialize(washTempAttProperty) as Dictionary<string, object>;
        var riseAttrs = Json.Deserialize(washAttProperty) as Dictionary<string, object>;
        var limitsJsonDic = Json.Deserialize(washLimitsPropery) as Dictionary<string, object>;
        Dictionary<string, string> nowAttrs = new Dictionary<string, string>();
        // One row for each of the career's attribute slots att1Type to att5Type in ChangeBornMgr.
        for (int i = 0; i < 5; i++)
        {
            WashItem washItem = new WashItem();
            var changeBornKey = string.Format("att{0}Type", i + 1);
            var attrName = DataSingleton<ChangeBornMgr>.instance._GetValueByPropertyName(butcherCid, changeBornKey);
            // A missing rise value is recorded as "0"; Add throws if two slots name the same
            // attribute.
            nowAttrs.Add(attrName, riseAttrs.ContainsKey(attrName) ? riseAttrs[attrName].ToString() : "0");

            // Looked up under the attribute name joined with the star-level string, e.g. name X at
            // star level "3" gives the key "X3".
            var star = DataSingleton<HeroStarMgr>.instance._GetValueByPropertyName(heroId, attrName + sstarLv);

            var Down = 1;
            var attrLimitStr = DataSingleton<ChangeBornMgr>.instance._GetValueByPropertyName(butcherCid, string.Format("att{0}limit", i + 1));
            var attrLimitArr = attrLimitStr.Split('&');
            // 获取colorName
            Down = int.Parse(limitsJsonDic[attrName].ToString()) - 1;
            // The label text is colored by the tier (Down + 1).
            washItem.Name = DataSingleton<RoleMgr>.instance.GetColorName(Down + 1, string.Format("{0}：{1}", DataSingleton<LocalizationMgr>.instance.GetValue(attrName), star));

            decimal up = riseAttrs.ContainsKey(attrName) ? decimal.Parse(riseAttrs[attrName].ToString()) : 0;
            decimal down = decimal.Parse(attrLimitArr[Down]);
            washItem.Progress = up / down;
            washItem.ProgressDis = string.Format("{0}/{1}", up,down);
            washItem.WashBg = "progress_A02";

            Context.RiseAttrs.Add(washItem);
        }

        //战力
        Context.FightVal = DataSingleton<RoleMgr>.instance.GetFightVal(hId, true, pvpUid).ToString();
        //名称
        Context.HeroName = Tools.GetHeroInjectName(hId, true);
        //图片
        Context.IconName = roleData[RoleKey.id + string.Empty];
        int lv = DataSingleton<ExpMgr>.instance.GetHeroLevel(iexp);
        Context.Lv = lv;
        //职业
        Context.CareerIcon = "profession_0" + roleData[RoleKey.career + string.Empty];
        // The text uses the career that RoleMgr reads for the role id, not the value from roleData
        // used for the icon.
        Context.CareerTxt = "职业：" + DataSingleton<LocalizationMgr>.instance.GetValue("career" + butcherCid);
        //更新Diagram  图  雷达图 
        heroD.RefreshDiagramByHcid(roleData[RoleKey.id.ToString()]);



        //星级
        int iStarLv = int.Parse(sstarLv);
        // A star level below 1 is shown as 1.
        if (iStarLv < 1) iStarLv = 1;
        Context.StarCount = iStarLv.ToString();
        //属性列表
        SetHeroInfo(roleData, Enum.GetNames(typeof(HeroShowAttrs)), Context.HeroAttrCollection);
        // Slot contents, quality effect, fetters and model follow the full stat list, which is
        // filled from every name in HeroShowAttrs.
        RefreshHeroEquipInfo(hId);
        int quality = DataSingleton<UserRolesMgr>.instance.GetQuality(hId, true);
        ShowQualityEffects(quality);

        RefreshFetterAttri(hId);
        RefreshHeroModel(hId);
    }

    /// <summary>
    /// Stores hid in Context.id, which SwitchHeroModel reads later, then loads the normal skin
    /// model and replaces it with the awake model when IsAwakeState is set.
    /// </summary>
    public void RefreshHeroModel(string hid)
    {
        Context.id = hid;
        Context.HeroModel = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(hid, true, true);
        if (Context.IsAwakeState)
            Context.HeroModel = DataSingleton<HeroSkinMgr>.instance.GetHeroAwakeSkinModel(hid, true, true);
    }


    /// <summary>
    /// 刷新羁绊属性
    /// </summary>
    /// <param name="hid"></param>
    public void RefreshFetterAttri(string hid)
    {
        // The fetter sub-context is given this hero's id before Init is called on it.
        Context.heroFetersContext.ID = hid;

        Context.heroFetersContext.Init();
    }

    /// <summary>
    /// 设置英雄属性
    /// </summary>
    /// <param name="roleDatas"></param>
    /// <param name="attrNames"></param>
    /// <param name="HeroAttrCollection"></param>
    private void SetHeroInfo(Dictionary<string, string> roleDatas, string[] attrNames, Collection<HeroAttrCtx> HeroAttrCollection)
    {
        //先把自己图标下的元素显示设置为关闭
        for (int i = 0; i < HeroAttrCollection.Count; i++)
        {
            // Every existing row is hidden first, so rows left from a longer earlier list, or for
            // names missing from roleDatas, stay hidden.
            HeroAttrCtx item = HeroAttrCollection.GetItem(i);
            item.IsShow = false;
        }

        for (int i = 0; i < attrNames.Length; i++)
        {
            string attrName = attrNames[i];
            if (roleDatas.ContainsKey(attrName))
            {
                HeroAttrCtx attrRoot = null;
                // Rows are reused by position in attrNames; once i reaches Count a new row is
                // appended. If an earlier name was skipped, the appended row sits at a lower index
                // than i: with Count 2, names[2] missing and names[3] present, names[3] goes to
                // index 2.
                if (i < HeroAttrCollection.Count)
                {
                    attrRoot = HeroAttrCollection.GetItem(i);
                }
                else
                {
                    attrRoot = new HeroAttrCtx();
                    HeroAttrCollection.Add(attrRoot);
                }
                attrRoot.IsShow = true;
                attrRoot.Icon = "icon_" + attrName;
                attrRoot.attr = attrName;
                //设置描述
                attrRoot.AttrName = DataSingleton<LocalizationMgr>.instance.GetValue(attrName) + "：";
                // The value string is passed through FloatStringToInt before display.
                attrRoot.AttrVal = Tools.FloatStringToInt(roleDatas[attrName]).ToString();
            }
        }
    }

    #region Quality Effect
    private void InitHeroEffect()
    {
        ef2 = NguiUtils.GetGameObjectByName(this.gameObject, "ef_role_02");
        ef3 = NguiUtils.GetGameObjectByName(this.gameObject, "ef_role_03");
        ef4 = NguiUtils.GetGameObjectByName(this.gameObject, "ef_role_04");
        ef5 = NguiUtils.GetGameObjectByName(this.gameObject, "ef_role_05");
    }

    /// <summary>
    /// Turns all four effects off, then turns on only the one for quality 2 to 5; any other quality
    /// leaves all of them off.
    /// </summary>
    private void ShowQualityEffects(int quality)
    {
        if (ef2 != null) NGUITools.SetActive(ef2, false);
        if (ef3 != null) NGUITools.SetActive(ef3, false);
        if (ef4 != null) NGUITools.SetActive(ef4, false);
        if (ef5 != null) NGUITools.SetActive(ef5, false);

        if (quality == 2)
        {
            if (ef2 != null) NGUITools.SetActive(ef2, true);
        }
        else if (quality == 3)
        {
            if (ef3 != null) NGUITools.SetActive(ef3, true);
        }
        else if (quality == 4)
        {
            if (ef4 != null) NGUITools.SetActive(ef4, true);
        }
        else if (quality == 5)
        {
            if (ef5 != null) NGUITools.SetActive(ef5, true);
        }
    }
    #endregion

    /// <summary>
    /// 装备
    /// </summary>
    /// <param name="hId"></param>
    public void RefreshHeroEquipInfo(string hId)
    {
        // Fills six slots in order. EquipBoxCollection must already hold at least six items (the
        // context constructor adds exactly six), and GetHeroEquips must return at least six ids,
        // or GetItem or the list index fails.
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hId, UserRolesKey.cid + string.Empty, true);
        string roleCareer = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.career + string.Empty);
        List<string> equips = DataSingleton<RoleMgr>.instance.GetHeroEquips(hId, true);
        for (int i = 0; i < 6; i++)
        {
            EquipBoxCtx equipBoxCtx = Context.EquipBoxCollection.GetItem(i);
            equipBoxCtx.hid = hId;
            // Markers are reset on each refresh so nothing from the previously shown hero carries
            // over.
            equipBoxCtx.HasBetterEquip = false;
            equipBoxCtx.HasAvaliableEquip = false;
            equipBoxCtx.HasSoul = string.Empty;
            equipBoxCtx.HasSuit = string.Empty;
            //装备类型
            equipBoxCtx.type = (i + 1) + string.Empty;
            object eidObj = equips[i];
            equipBoxCtx.eid = eidObj.ToString();
            // An empty id or "0" means the slot is empty, which shows the "plane_equip"
            // placeholder with the icon hidden.
            if (!string.IsNullOrEmpty(eidObj.ToString()) && eidObj.ToString() != "0")
            {
                string equipCid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eidObj.ToString(), UserEquipKey.cid + string.Empty, true);
                Dictionary<string, string> equipRow = DataSingleton<EquipMgr>.instance.GetValuesById(equipCid);
                equipBoxCtx.IconName = equipRow[EquipKey.icon + string.Empty];
                equipBoxCtx.ShowIcon = true;
                equipBoxCtx.LevelTxt = "Lv" + DataSingleton<UserEquipMgr>.instance.GetEquipLevel(eidObj.ToString(), true);
                // Soul and suit markers become "1" when active and stay empty otherwise.
                if (DataSingleton<UserEquipMgr>.instance.IsActiveSoul(eidObj.ToString(), true))
                    equipBoxCtx.HasSoul = "1";
                if (DataSingleton<UserEquipMgr>.instance.IsActiveSuit(eidObj.ToString(), true))
                    equipBoxCtx.HasSuit = "1";

                equipBoxCtx.EquipTag = DataSingleton<UserEquipMgr>.instance.GetEquipTagIcon(eidObj.ToString(), true);
                equipBoxCtx.StarLv = DataSingleton<UserEquipMgr>.instance.GetStarLv(eidObj.ToString(), true);
            }
            else
            {
                equipBoxCtx.LevelTxt = string.Empty;
                equipBoxCtx.IconName = "plane_equip";
                equipBoxCtx.ShowIcon = false;
            }
        }
    }

    public override void OnClickBack()
    {
        base.OnClickBack();
        // Asks MainPageMgr to take this page out, passing the hero that is showing.
        MonoSingleton<MainPageMgr>.instance.BringPageOtherHero(false, CurHid);
    }

    public void OnClickEquipBox(EquipBoxCtx equipBoxCtx)
    {
        // currentBoxCtx is assigned even when the box is null or empty; the equip page opens only
        // for a non-null box whose eid differs from "0".
        MonoSingleton<MainPageMgr>.instance.Context.pageEquipCtx.currentBoxCtx = equipBoxCtx;
        if (equipBoxCtx != null)
        {
            if (equipBoxCtx.eid != "0")
            {
                MonoSingleton<MainPageMgr>.instance.BringEquipPage(true, true);
                currentEquipBoxCtx = equipBoxCtx;
            }
        }
    }
}
