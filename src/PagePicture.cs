/*
 * Shows a three-tab gallery of heroes, equipment and recommended teams, with context.State (0, 1,
 * 2) recording the active tab. Each Refresh method builds fresh lists from config tables and the
 * player's data, sorts them, and copies them into bound context collections. The copy reuses
 * existing items and hides those left over instead of recreating them. Heroes are split into an
 * owned grid and an unowned grid, and equipment into five quality grids; grid positions come from
 * rows of four items at 214 units per row. Messenger events refresh the hero tab after a new hero
 * or select a tab by the public state field.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;

public class PagePicture : TweenPage
{
    /// <summary>
    /// 滚动视图
    /// </summary>
    public UIScrollView heroScrollView;

    /// <summary>
    /// 装备滚动视图
    /// </summary>
    public UIScrollView equipScrollView;

    /// <summary>
    /// 推荐阵容
    /// </summary>
    public UIScrollView recommendScrollView;

    /// <summary>
    /// 上排
    /// </summary>
    public Transform upGrid;

    /// <summary>
    /// 下排
    /// </summary>
    public Transform BottomGrid;

    /// <summary>
    /// 绘图上下文
    /// </summary>
    PagePictureContext context;

    /// <summary>
    /// 英雄职业
    /// </summary>
    int curCareer;

    /// <summary>
    /// 装备职业
    /// </summary>
    int curEquipType;

    /// <summary>
    /// 装备图标
    /// </summary>
    public Transform[] equipBottomGrids;

    /// <summary>
    /// 状态 0：英雄图鉴  1：装备图鉴  2:阵容推荐
    /// </summary>
    public int state;

    void Start()
    {

    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
    }

    protected override void OnBringOut()
    {
        base.OnBringOut();
        // Leaving resets the stored tab to heroes, so a later OnCloseHigherPage rebuilds the hero
        // tab until another tab is clicked.
        context.State = 0;
    }

    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pagePicture = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pagePictureContext;
        // Both listeners are removed in OnDestroy.
        Messenger.AddListener("GetNewHero", GetNewHero);
		Messenger.AddListener("GetEquipPictureInfo",GetEquipPictureInfo);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("GetNewHero", GetNewHero);
		Messenger.RemoveListener("GetEquipPictureInfo",GetEquipPictureInfo);
    }

	void GetEquipPictureInfo()
	{
		// The public state field indexes tabButtons directly, so it must be 0, 1 or 2 in tab
		// order. The click then runs that tab's handler, which sets context.State again.
		context.State = state;
		tabButtons[state].tabButton.OnClick();
	}

    /// <summary>
    /// 点击英雄职业
    /// </summary>
    /// <param name="career"></param>
    public void OnClickSelectPro(int career)
    {
        // Clicking the already selected career does nothing. Because curCareer starts at 0,
        // selecting 0 before any refresh does nothing either.
        if (career == curCareer)
            return;
        RefreshHeros(career);
    }

    /// <summary>
    /// 选择装备职业
    /// </summary>
    /// <param name="career"></param>
    public void OnClickSelectEquipType(int career)
    {
        // Same guard as the hero career filter, against the last equipment type used.
        if (career == curEquipType)
            return;
        RefreshEquips(career);
    }

    public void OnClickTabEquip()
    {
        // State is set before refreshing so OnCloseHigherPage later knows which tab to rebuild.
        context.State = 1;
        RefreshEquips();
    }

    public void OnClickTabHero()
    {
        context.State = 0;
        RefreshHeros();
    }

    public void OnClickTabRecommend()
    {
        context.State = 2;
        RefreshRecommends();
    }

    /// <summary>
    /// 获取新英雄后刷新图鉴
    /// </summary>
    void GetNewHero()
    {
        // Keeps the selected career filter and resets the scroll position.
        RefreshHeros(curCareer, true);
    }

    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        base.OnCloseHigherPage(higherPage);

        // Only the active tab is rebuilt, with isResetPos false so the scroll stays where the user
        // left it.
        if (context.State == 0)
        {
            RefreshHeros(curCareer, false);
        }
        else if (context.State == 1)
        {
            RefreshEquips(curEquipType, false);
        }
        else if (context.State == 2)
        {
            RefreshRecommends(false);
        }
        // Sent after the rebuild so red points reflect the new data.
        Messenger.Broadcast("RefreshRedPoints");
    }

    public override void OnClickBack()
    {
        MonoSingleton<MainPageMgr>.instance.BringPicturePage(false);
    }

    public void RefreshRecommends(bool isResetPos = true)
    {
        if (isResetPos)
            recommendScrollView.ResetPosition();
        // A fresh list is built on each call, and Tools.CopyContextList moves it into the bound
        // context.Recommends.
        List<PictureRecommendItem> recommands = new List<PictureRecommendItem>();

        foreach (Dictionary<string, string> dic in DataSingleton<TeamRecommendMgr>.instance.IdDataDic.Values)
        {
            PictureRecommendItem pri = new PictureRecommendItem();
            pri.IsShow = true;
            pri.Name = dic[TeamRecommendKey.teamname.ToString()];
            pri.Descript = dic[TeamRecommendKey.teamintroduce.ToString()];
            pri.Position = dic[TeamRecommendKey.teamposition.ToString()];
            // teamhero holds comma-separated role ids; for example "a,b,c" gives three hero
            // entries in that order.
            string[] strs = dic[TeamRecommendKey.teamhero.ToString()].Split(',');
            pri.Tag = dic[TeamRecommendKey.pictureID.ToString()];
            for (int i = 0; i < strs.Length; i++)
            {
                GetInfoHeroItem gihi = new GetInfoHeroItem();
                gihi.IsShow = true;
                gihi.Icon = strs[i];
                // The role id is mapped to its heroId, and ownership is tested with that heroId
                // rather than with the role id.
                string hid = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(strs[i], RoleKey.heroId);
                gihi.IsHave = DataSingleton<UserRolesMgr>.instance.HaveHeroID(hid);
                pri.Heros.Add(gihi);
            }
            recommands.Add(pri);
        }

        Tools.CopyContextList<PictureRecommendItem>(recommands, context.Recommends);
    }

    /// <summary>
    /// 刷新装备
    /// </summary>
    /// <param name="equipType"></param>
    public void RefreshEquips(int equipType = 0, bool isResetPos = true)
    {
        // Stored for OnCloseHigherPage and for the same-type check in OnClickSelectEquipType.
        curEquipType = equipType;
        if (isResetPos)
            equipScrollView.ResetPosition();

        //职业类型
        context.EquipTypeCollection.Clear();
        // The type filter is rebuilt on each call with entries 0 to 6, and SelectItem marks the
        // entry at equipType. Type 0 is the all-types entry, since the filter below skips nothing
        // for it.
        for (int i = 0; i < 7; i++)
        {
            HeroProCtx hpc = new HeroProCtx();
            hpc.Career = i;
            context.EquipTypeCollection.Add(hpc);
        }
        context.EquipTypeCollection.SelectItem(equipType);

        // Every existing item is hidden first; CopyList then overwrites only the first list.Count
        // items, so items past the new count stay hidden.
        InitEquipCollection(context.Equip1Collection);
        InitEquipCollection(context.Equip2Collection);
        InitEquipCollection(context.Equip3Collection);
        InitEquipCollection(context.Equip4Collection);
        InitEquipCollection(context.Equip5Collection);
        List<EquipItemContext>[] equips = new List<EquipItemContext>[5];
        //区分阶基
        for (int i = 0; i < 5; i++)
        {
            equips[i] = new List<EquipItemContext>();
        }
        // Per-bucket counts of owned and total visible equipment, used by the tip lines.
        int[] haveCount = new int[5];
        int[] allCount = new int[5];
        foreach (KeyValuePair<string, Dictionary<string, string>> kp in DataSingleton<EquipMgr>.instance.IdDataDic)
        {
            string id = kp.Value[EquipKey.id.ToString()];
            int type = int.Parse(kp.Value[EquipKey.component.ToString()]);
            // Only rows whose visible column is "1" are listed or counted.
            bool showType = kp.Value[EquipKey.visible.ToString()] == "1";
            if (!showType)
            {
                continue;
            }
            // equipType 0 keeps every component type; any other value keeps only that component.
            if (equipType != 0 && type != equipType)
                continue;
            EquipItemContext eic = new EquipItemContext();
            // The career label is built as type name followed by required profession in brackets,
            // from the component and profNeed columns.
            eic.Career = string.Format("{0}({1})",Tools.GetEquipmentTypeName(kp.Value[EquipKey.component.ToString()]),Tools.GetCareerName( kp.Value[EquipKey.profNeed.ToString()]));
            eic.Descript = kp.Value[EquipKey.descp.ToString()];
            Dictionary<string, string> attrs = DataSingleton<EquipMgr>.instance.GetValuesById(id);
            DataSingleton<UserEquipMgr>.instance.SetEquipAttrs(id, attrs, eic.AttrValues,eic.RateAttriCollection);
            eic.Icon = kp.Value[EquipKey.icon.ToString()];
            eic.IsShow = true;
            eic.IsGet = DataSingleton<UserEquipMgr>.instance.GetTheEquipIsGet(id);
            eic.Eid = id;
            // color must be 1 to 5. It picks the name color and the bucket 5 - color, so color 5
            // goes to bucket 0 (Equip1, orange tip) and color 1 to bucket 4 (Equip5, white tip). A
            // value outside that range would index past the five arrays.
            int color = int.Parse(kp.Value[EquipKey.color.ToString()]);
            string quacolor = string.Empty;
            if (color == 1)
            {
                quacolor = Constant.white2;
            }
            else if (color == 2)
            {
                quacolor = Constant.green2; ;
            }
            else if (color == 3)
            {
                quacolor = Constant.blue2; ;
            }
            else if (color == 4)
            {
                quacolor = Constant.purple2; ;
            }
            else if (color == 5)
            {
                quacolor = Constant.orange2; ;
            }

            eic.Name = Tools.TargetColorText(quacolor, kp.Value[EquipKey.name.ToString()]);

            equips[5 - color].Add(eic);
            if (eic.IsGet)
            {
                haveCount[5 - color]++;
            }
            allCount[5 - color]++;
        }
        //排序
        for (int i = 0; i < 5; i++)
        {
            // Within each bucket, items are sorted by numeric id in ascending order.
            equips[i].Sort((EquipItemContext eic1, EquipItemContext eic2) =>
            {
                return EquipCompare(eic1, eic2);
            });
        }

        // Each tip shows owned over total for its bucket; for example, 3 owned of 8 shows "3/8".
        context.EquipTip1 = Tools.TargetColorText(Constant.orange4, DataSingleton<LocalizationMgr>.instance.GetValue("橙阶装备：{0}", Tools.TargetColorText(Constant.white3, string.Format("{0}/{1}", haveCount[0], allCount[0]))));
        context.EquipTip2 = Tools.TargetColorText(Constant.orange4, DataSingleton<LocalizationMgr>.instance.GetValue("紫阶装备：{0}", Tools.TargetColorText(Constant.white3, string.Format("{0}/{1}", haveCount[1], allCount[1]))));
        context.EquipTip3 = Tools.TargetColorText(Constant.orange4, DataSingleton<LocalizationMgr>.instance.GetValue("蓝阶装备：{0}", Tools.TargetColorText(Constant.white3, string.Format("{0}/{1}", haveCount[2], allCount[2]))));
        context.EquipTip4 = Tools.TargetColorText(Constant.orange4, DataSingleton<LocalizationMgr>.instance.GetValue("绿阶装备：{0}", Tools.TargetColorText(Constant.white3, string.Format("{0}/{1}", haveCount[3], allCount[3]))));
        context.EquipTip5 = Tools.TargetColorText(Constant.orange4, DataSingleton<LocalizationMgr>.instance.GetValue("白阶装备：{0}", Tools.TargetColorText(Constant.white3, string.Format("{0}/{1}", haveCount[4], allCount[4]))));

        CopyList(context.Equip1Collection, equips[0]);
        CopyList(context.Equip2Collection, equips[1]);
        CopyList(context.Equip3Collection, equips[2]);
        CopyList(context.Equip4Collection, equips[3]);
        CopyList(context.Equip5Collection, equips[4]);
        // Grid i sits at y = 186 - 75*i, minus the height of all earlier grids at 214 per started
        // row of four. Example with bucket sizes 6 then 0: grid 0 is at 186, and 6 items take 2
        // rows, so curY becomes 428. Grid 1 is then at 186 - 75 - 428 = -317, and grid 2 at 186 -
        // 150 - 428 = -392, since an empty bucket adds no rows.
        float curY = 0;
        for (int i = 0; i < 5; i++)
        {
            equipBottomGrids[i].transform.localPosition = new Vector3(0, 186 - i * 75 - curY, 0);
            curY += equips[i].Count % 4 == 0 ? 214 * (equips[i].Count / 4) : 214 * (equips[i].Count / 4 + 1);
        }

    }

    void InitEquipCollection(Collection<EquipItemContext> collection)
    {
        for (int i = 0; i < collection.Count; i++)
        {
            EquipItemContext item = collection.GetItem(i);
            item.IsShow = false;
        }
    }

    /// <summary>
    /// 刷新英雄
    /// </summary>
    /// <param name="career">职业</param>
    public void RefreshHeros(int career = 0, bool isResetPos = true)
    {
        // Stored for GetNewHero, OnCloseHigherPage and the same-career check in OnClickSelectPro.
        curCareer = career;
        if (isResetPos)
            heroScrollView.ResetPosition();
        context.HeroProCollection.Clear();
        // Career filter entries 0 to 4; 0 means all careers in the checks below.
        for (int i = 0; i < 5; i++)
        {
            HeroProCtx hpc = new HeroProCtx();
            hpc.Career = i;
            context.HeroProCollection.Add(hpc);
        }
        context.HeroProCollection.SelectItem(career);

        List<string> ownedCids = new List<string>();
        List<string> ownedHeroIds = new List<string>();
        List<HeroItemContext> listHave = new List<HeroItemContext>();
        List<HeroItemContext> listNoHave = new List<HeroItemContext>();

        // Existing hero items are hidden first; CopyList then shows only as many as the new lists
        // hold.
        for (int i = 0; i < context.HaveHeroCollection.Count; i++)
        {
            HeroItemContext item = context.HaveHeroCollection.GetItem(i);
            item.IsShow = false;
        }
        for (int i = 0; i < context.NoHaveHeroCollection.Count; i++)
        {
            HeroItemContext item = context.NoHaveHeroCollection.GetItem(i);
            item.IsShow = false;
        }
        // Owned heroes get state 2. Characters 2..4 of cid are recorded in ownedHeroIds so the unowned
        // pass skips a hero whose id matches them; the unowned pass compares ownedHeroIds with heroId.
        foreach (KeyValuePair<string, Dictionary<string, string>> kp in DataSingleton<UserRolesMgr>.instance.IdDataDic)
        {
            string id = kp.Value[UserRolesKey.id.ToString()];
            string cid = kp.Value[UserRolesKey.cid.ToString()];
            // cid must have at least five characters for this Substring call.
            string quaStr = cid.Substring(2, 3);
            ownedHeroIds.Add(quaStr);

            ownedCids.Add(cid);
            int rolescare = int.Parse(DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.career.ToString()));
            // The hero's stone item id is "122" prefixed to the role's heroId; the unowned pass
            // and RefreshHeroInfo build it the same way.
            string uid = "122" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId.ToString());
            int stone = DataSingleton<UserMgr>.instance.GetItemCtn(uid);
            int starLv= int.Parse(kp.Value[UserRolesKey.starlv.ToString()]);
            int starNeed=0;
            // Below star 5, the requirement comes from the RoleStarMgr row for the next star; for
            // example, star 2 reads the stone column of row "3". From star 5 up, the requirement
            // equals the current stones, so the progress is stone over itself.
            if (starLv < 5)
            {
                starNeed = int.Parse(DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName((starLv + 1) + string.Empty, RoleStarKey.stone.ToString()));
            }
            else
            {
                starNeed = stone;
            }
            // Career 0 admits every hero; any other value admits only heroes of that career.
            if (career == 0 || (career != 0 && rolescare == career))
            {
                HeroItemContext heroItem = new HeroItemContext();
                heroItem.HaveStone = stone;
                heroItem.StoneTex = string.Format("{0}/{1}", stone, starNeed);
                // For example, 15 stones against 30 needed gives "15/30" and a progress of 0.5.
                heroItem.StoneProgress = (float)stone / starNeed;
                listHave.Add(heroItem);
                // Owned entries are filled with the user hero id and state 2.
                RefreshHeroInfo(id, cid, heroItem, 2);
            }
        }
        foreach (KeyValuePair<string, Dictionary<string, string>> kp in DataSingleton<RoleMgr>.instance.IdDataDic)
        {
            string cid = kp.Value[RoleKey.id.ToString()];
            string heroId = kp.Value[RoleKey.heroId.ToString()];
            // A role row is skipped if the player owns that exact role id or its heroId is already
            // recorded.
            if (!ownedCids.Contains(cid) && !ownedHeroIds.Contains(heroId))
            {
                string stoneId = "122" + kp.Value[RoleKey.heroId.ToString()];
                int stone = DataSingleton<UserMgr>.instance.GetItemCtn(stoneId);
                string star = kp.Value[RoleKey.star.ToString()];
                // Here the requirement comes from GetNeedStone with the role's base star.
                int starNeed = DataSingleton<RoleStarMgr>.instance.GetNeedStone(int.Parse(star));
                // Only roles whose id ends in 1 are listed as unowned, and adding the heroId to
                // ownedHeroIds keeps other rows for the same hero out.
                int quality = int.Parse(cid.Substring(cid.Length - 1));
                int rolescare = int.Parse(kp.Value[RoleKey.career.ToString()]);
                if (career == 0 || (career != 0 && rolescare == career))
                {

                    HeroItemContext heroItem;
                    if (quality == 1)
                    {
                        // With enough stones, the unowned hero goes into the owned grid with state
                        // 1, which HaveHeroCompare sorts ahead of owned heroes. Otherwise it goes
                        // into the unowned grid with state 0. Both pass "0" as the user hero id.
                        if (stone >= starNeed)
                        {
                            heroItem = new HeroItemContext();
                            heroItem.HaveStone = stone;

                            heroItem.StoneTex = string.Format("{0}/{1}", stone, starNeed);
                            heroItem.StoneProgress = (float)stone / starNeed;
                            listHave.Add(heroItem);
                            RefreshHeroInfo("0", cid, heroItem, 1);
                        }
                        else
                        {
                            heroItem = new HeroItemContext();
                            heroItem.HaveStone = stone;
                            heroItem.StoneTex = string.Format("{0}/{1}", stone, starNeed);
                            heroItem.StoneProgress = (float)stone / starNeed;
                            listNoHave.Add(heroItem);
                            RefreshHeroInfo("0", cid, heroItem, 0);
                        }
                        ownedHeroIds.Add(heroId);
                    }

                }
            }
        }
        listHave.Sort((HeroItemContext hic1, HeroItemContext hic2) =>
        {
            return HaveHeroCompare(hic1, hic2);
        }
        );
        listNoHave.Sort((HeroItemContext hic1, HeroItemContext hic2) =>
        {
            return NoHaveHeroCompare(hic1, hic2);
        });
        CopyList(context.HaveHeroCollection, listHave);
        CopyList(context.NoHaveHeroCollection, listNoHave);
        // The unowned grid is placed below the owned grid at y = 111 - 214 * rows, where rows is
        // the owned count divided by 4 and rounded up. For example, 5 owned gives 2 rows and y =
        // -317, while 0 owned leaves it at 111.
        BottomGrid.transform.localPosition = listHave.Count % 4 == 0 ? new Vector3(0, 111 - 214 * (listHave.Count / 4), 0) : new Vector3(0, 111 - 214 * (listHave.Count / 4 + 1), 0);
        // AddTeachGUIButton runs after a delay equal to the last frame's duration, so it reads
        // HaveHeroCollection after this refresh has finished.
        Invoke("AddTeachGUIButton", Time.deltaTime);
    }

    void AddTeachGUIButton()
    {
        // Finds the index of the first state-1 owned-grid item whose heroId is "131"; -1 means
        // none was found.
        int i = -1;
        for (int j = 0; j < context.HaveHeroCollection.Count; j++)
        {
            HeroItemContext hic = context.HaveHeroCollection.GetItem(j);
            if (hic.State == 1)
            {
                string cid = hic.Hcid;
                string hid = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId);
                if (hid == "131")
                {
                    i = j;
                    break;
                }
            }
        }
        if (i >= 0)
        {
            // Relies on the children of upGrid being in the same order as HaveHeroCollection, so
            // index i picks the matching icon.
            Transform heroIcon = upGrid.GetChild(i);
            NguiOnClickBinding i18b = heroIcon.GetComponentInChildren<NguiOnClickBinding>();
            TeachGUIButton btn = i18b.transform.GetComponent<TeachGUIButton>();
            // The component is added only once; later refreshes find it and keep its buttonID.
            if (btn == null)
            {
                btn = i18b.gameObject.AddComponent<TeachGUIButton>();
                btn.buttonID = "picture_ylgz";
            }
        }
    }
    void CopyList(Collection<EquipItemContext> collection, List<EquipItemContext> list)
    {
        // Items are overwritten by index, and new contexts are appended only when the list is
        // longer than the collection, so the collection never shrinks.
        for (int i = 0; i < list.Count; i++)
        {
            EquipItemContext item = list[i];
            EquipItemContext context = null;
            if (collection.Count > i)
            {
                context = collection.GetItem(i);

            }
            else
            {
                context = new EquipItemContext();
                collection.Add(context);
            }
            context.Eid = item.Eid;
            context.Icon = item.Icon;
            context.IsGet = item.IsGet;
            context.IsShow = item.IsShow;
            context.Name = item.Name;
            context.Descript = item.Descript;
            context.Career = item.Career;
            // Attribute values go through Copy, which also hides leftover attribute rows.
            Copy(context.AttrValues,item.AttrValues );
        }
    }

    void CopyList(Collection<HeroItemContext> collection, List<HeroItemContext> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            HeroItemContext item = list[i];
            HeroItemContext context = null;
            if (collection.Count > i)
            {
                context = collection.GetItem(i);

            }
            else
            {
                context = new HeroItemContext();
                collection.Add(context);
            }
            context.HaveStone = item.HaveStone;
            context.HeroName = item.HeroName;
            context.Hcid = item.Hcid;
            context.IconName = item.IconName;
            context.IsShow = item.IsShow;
            context.Level = item.Level;
            context.LevelLabel = item.LevelLabel;
            context.QualityLv = item.QualityLv;
            context.StarLv = item.StarLv;
            context.State = item.State;
            context.StoneTex = item.StoneTex;
            context.Weight = item.Weight;
            context.StoneName = item.StoneName;
            context.StoneIcon = item.StoneIcon;
            context.StoneProgress = item.StoneProgress;
            context.hid = item.hid;
            context.Camp = item.Camp;
            context.StepBg = item.StepBg;
            context.StepBorder = item.StepBorder;

            // Items with State 3 keep their previous skill list; every other item gets its two
            // skills rebuilt.
            if (item.State == 3)
                continue;
            context.SkillCollection.Clear();
            for (int j = 0; j < 2; j++)
            {
                SkillItem skillItem = new SkillItem();
                // Skill ids come from the skill1 and skill2 columns of the role row.
                skillItem.skillId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(context.Hcid, "skill" + (j + 1));
                skillItem.Cd = DataSingleton<LocalizationMgr>.instance.GetValue("{0}秒", DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillItem.skillId, SkillDataKey.coolTime.ToString()));
                
                skillItem.Icon = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillItem.skillId, SkillDataKey.icon.ToString());
                skillItem.Name = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillItem.skillId, SkillDataKey.name.ToString());
                // hid "0" marks a hero the player lacks, since RefreshHeroInfo is given "0" for
                // those. Such heroes get level 1 and a description without user data, while owned
                // heroes use their levels from UserRolesMgr.
                if (context.hid != "0")
                {
                    int[] level = DataSingleton<UserRolesMgr>.instance.GetSkillLevels(context.hid, false);
                    skillItem.Level = "Lv" + level[j];
                    skillItem.Descript = DataSingleton<SkillDataMgr>.instance.GetSkillDescript(skillItem.skillId, true, false, level[j], context.hid);
                }
                else
                {
                    skillItem.Level = "Lv1";
                    skillItem.Descript = DataSingleton<SkillDataMgr>.instance.GetSkillDescript(skillItem.skillId, true, false, 1, string.Empty);
                }
                context.SkillCollection.Add(skillItem);
            }
        }
    }

    void Copy(Collection<EquipAttriCtx> target, Collection<EquipAttriCtx> copy)
    {
        // Every target row is hidden first, then one row is overwritten or appended per source
        // row, so rows beyond the source count stay hidden.
        for (int i = 0; i < target.Count; i++)
        {
            target.GetItem(i).IsShow = false;
        }
        for (int i = 0; i < copy.Count; i++)
        {
            EquipAttriCtx item = null;
            if (i < target.Count)
            {
                item = target.GetItem(i);
            }
            else
            {
                item = new EquipAttriCtx();
                target.Add(item);
            }
            item.AttriVal = copy.GetItem(i).AttriVal;
            item.IsShow = copy.GetItem(i).IsShow;
        }
    }

    void RefreshHeroInfo(string hid, string id, HeroItemContext hic, int state)
    {
        // The stone item id is built the same way as in RefreshHeros, from the role's heroId.
        string uid = "122" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName(id, RoleKey.heroId.ToString());
        Dictionary<string, string> itemDic = DataSingleton<ItemMgr>.instance.GetValuesById(uid);
        hic.StoneName = DataSingleton<ItemMgr>.instance.GetColorName(uid, itemDic[ItemKey.name.ToString()]);
        hic.StoneIcon = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(uid, ItemKey.image.ToString());
        hic.Hcid = id;
        hic.IsShow = true;
        hic.IconName = id;
        hic.Weight = int.Parse(DataSingleton<RoleMgr>.instance._GetValueByPropertyName(id, RoleKey.weight.ToString()));
        hic.State = state;
        // The skin icon comes from the role id when there is no user hero, and from the user hero
        // id otherwise.
        if (string.IsNullOrEmpty(hid) || hid == "0")
        {
            hic.SetSkinIcon(id, false, false);
        }
        else
        {
            hic.SetSkinIcon(hid, true, false);
        }
        hic.hid = hid;
        // Star level defaults to 1 and is read from the user hero only in state 2; it also sets
        // the color of the hero name below.
        int starLv = 1;

        if (state == 2)
        {
            starLv = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv.ToString()));
            hic.StarLv = starLv + string.Empty;
        }

        // Quality is the last digit of the role id; for example, an id ending in 3 gives quality
        // 3.
        hic.QualityLv = id.Substring(id.Length - 1);
        int quality = int.Parse(hic.QualityLv);

        string quacolor = string.Empty;
        if (quality == 1)
        {
            quacolor = Constant.white2;
        }
        else if (quality == 2)
        {
            quacolor = Constant.green2; ;
        }
        else if (quality == 3)
        {
            quacolor = Constant.blue2; ;
        }
        else if (quality == 4)
        {
            quacolor = Constant.purple2; ;
        }
        else if (quality == 5)
        {
            quacolor = Constant.orange2; ;
        }


        // Owned heroes get their level from experience through ExpMgr; all others show level 1.
        if (state == 2)
        {
            int exp = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.exp.ToString()));
            int lv = DataSingleton<ExpMgr>.instance.GetHeroLevel(exp);
            hic.Level = lv + string.Empty;
            hic.LevelLabel = "LV" + lv;
        }
        else
        {
            hic.Level = 1 + string.Empty;
            hic.LevelLabel = "LV" + 1;
        }

        hic.HeroName = Tools.GetColorHeroName(starLv, DataSingleton<RoleMgr>.instance._GetValueByPropertyName(id, RoleKey.name.ToString()));
        hic.Camp = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(id, RoleKey.camp.ToString());

    }

    int HaveHeroCompare(HeroItemContext hic1, HeroItemContext hic2)
    {
        // Candidates in state 1 sort before owned heroes in state 2.
        if (hic1.State == 1 && hic2.State == 2)
            return -1;
        if (hic1.State == 2 && hic2.State == 1)
            return 1;

        // Among state-1 items, heroId "131" goes first, then lower Weight; this pair is settled
        // here before the star comparison below.
        if (hic1.State == 1 && hic2.State == 1)
        {
            string hid1 = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(hic1.Hcid, RoleKey.heroId);
            string hid2 = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(hic2.Hcid, RoleKey.heroId);
            if (hid1 == "131" && hid2 != "131")
                return -1;
            if (hid1 != "131" && hid2 == "131")
                return 1;
            if (hic1.Weight < hic2.Weight)
                return -1;
            else if (hic1.Weight > hic2.Weight)
                return 1;
            else
                return 0;
        }

        // Owned heroes sort by higher star, then higher quality, then higher level, then lower
        // Weight.
        if (int.Parse(hic1.StarLv) > int.Parse(hic2.StarLv))
            return -1;
        if (int.Parse(hic1.StarLv) < int.Parse(hic2.StarLv))
            return 1;

        if (int.Parse(hic1.QualityLv) > int.Parse(hic2.QualityLv))
            return -1;
        if (int.Parse(hic1.QualityLv) < int.Parse(hic2.QualityLv))
            return 1;

        if (int.Parse(hic1.Level) > int.Parse(hic2.Level))
            return -1;
        if (int.Parse(hic1.Level) < int.Parse(hic2.Level))
            return 1;

        if (hic1.Weight < hic2.Weight)
            return -1;
        else if (hic1.Weight > hic2.Weight)
            return 1;
        else
            return 0;
    }

    int NoHaveHeroCompare(HeroItemContext hic1, HeroItemContext hic2)
    {
        // Unowned heroes sort by more stones first, then by lower Weight.
        if (hic1.HaveStone > hic2.HaveStone)
            return -1;
        else if (hic1.HaveStone < hic2.HaveStone)
            return 1;


        if (hic1.Weight < hic2.Weight)
            return -1;
        else if (hic1.Weight > hic2.Weight)
            return 1;
        else
            return 0;
    }

    int EquipCompare(EquipItemContext eic1, EquipItemContext eic2)
    {
        // Ids are compared as numbers, so "9" comes before "10", unlike string order.
        if (int.Parse(eic1.Eid) < int.Parse(eic2.Eid))
            return -1;
        else if (int.Parse(eic1.Eid) > int.Parse(eic2.Eid))
            return 1;
        else
            return 0;
    }

    /// <summary>
    /// 查看英雄详情
    /// </summary>
    /// <param name="hic"></param>
    public void OnClickHero(HeroItemContext hic)
    {
        // Hcid is the role id, not the user hero id.
        MonoSingleton<MainPageMgr>.instance.GotoGetInfo(hic.Hcid, string.Empty, false);
    }

    /// <summary>
    /// 查看物品详情
    /// </summary>
    /// <param name="eic"></param>
    public void OnClickEquip(EquipItemContext eic)
    {
        MonoSingleton<MainPageMgr>.instance.GotoGetInfo(eic.Eid, string.Empty, false);
    }
}
