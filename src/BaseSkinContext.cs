/*
 * Builds the skin list for one hero. Init resolves the hero's CID and picks either the owned hero
 * ID or the CID as the lookup key, then calls RefreshSkins. RefreshSkins walks every skin
 * configured for the hero and keeps only completed ones. For each, it derives a display state,
 * unlock progress or lock tip, border frames, icon, order and attribute bonuses. It then sorts the
 * skins by order, replaces Skins, sets HaveSkin, and broadcasts "PageGetInfoRefresh" so the page
 * can redraw.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseSkinContext : BaseItemContext
{
    /// <summary>
    /// True when the skins were looked up by CID because no owned hero ID was set.
    /// </summary>
    public bool isUseCid = false;

    private readonly EZData.Collection<HeroSkinItem> _privateSkins = new EZData.Collection<HeroSkinItem>();
    private readonly EZData.Property<bool> _privateHaveSkinProperty = new EZData.Property<bool>();
    /// <summary>
    /// The key last passed to RefreshSkins from Init: the hero ID when owned, otherwise the CID.
    /// </summary>
    public string hid = string.Empty;
    /// <summary>
    /// Localization keys for tiers 1 to 5, indexed by unlock tier minus 1 when building a lock tip.
    /// </summary>
    private string[] heroSteps = new string[] { "白阶", "绿阶", "蓝阶", "紫阶", "橙阶" };

    #region 数据块定义

    /// <summary>
    /// 皮肤数据列表
    /// </summary>
    public EZData.Collection<HeroSkinItem> Skins
    {
        get { return _privateSkins; }
    }

    #endregion

    #region 界面事件属性定义
    // 是否拥有皮肤
    public EZData.Property<bool> HaveSkinProperty
    {
        get { return _privateHaveSkinProperty; }
    }

    public bool HaveSkin
    {
        get { return HaveSkinProperty.GetValue(); }
        set { HaveSkinProperty.SetValue(value); }
    }

    #endregion

    /// <summary>
    /// Skins is cleared first so a stale list never remains, even if RefreshSkins returns early on
    /// an empty key.
    /// </summary>
    public override void Init()
    {
        Skins.Clear();

        // With an ID set, CID is re-read from the player's role data; otherwise the existing CID
        // is kept.
        CID = !string.IsNullOrEmpty(ID) ? DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(ID, UserRolesKey.cid) : CID;

        if (string.IsNullOrEmpty(ID))
        {
            Debug.Log("使用cid");
            hid = CID;
            isUseCid = true;
            RefreshSkins(hid, true, true);
        }
        else
        {
            hid = ID;
            isUseCid = false;
            RefreshSkins(hid, true);
        }
        base.Init();
    }
    
    /// <summary>
    /// 设置Skins数据
    /// </summary>
    /// <param name="hid">英雄ID</param>
    public void RefreshSkins(string hid, bool resetPosition = true, bool isCid = false)
    {
        // Returns without touching Skins, HaveSkin or the broadcast when the key is empty.
        if (string.IsNullOrEmpty(hid))
        {
            Debug.Log("英雄ID为空");
            return;
        }
        // 获得CID
        string cid;
        // When isCid is true, hid is already a CID. Otherwise it is an owned hero ID, and its CID
        // is looked up.
        if (isCid)
        {
            cid = hid;
        }
        else
        {
            cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + string.Empty);
        }
        // 获得当前英雄穿戴皮肤ID
        string curSkinID = DataSingleton<HeroSkinMgr>.instance.GetSkinId(hid);

        // 遍历装收集表皮肤数据
        List<string> allskins = DataSingleton<HeroSkinMgr>.instance.GetAllSkins(hid, isCid ? false : true);
        List<HeroSkinItem> heroSkinItemList = new List<HeroSkinItem>();
        for (int i = 0; i < allskins.Count; i++)
        {
            string skinID = allskins[i];

            bool res = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinID, HeroSkinKey.isComplete + string.Empty) == "1";
            // Skins whose isComplete value is not exactly "1" are skipped entirely.
            if (!res) continue;

            HeroSkinItem heroSkin = new HeroSkinItem();
            heroSkin.IsInHandBook = true;
            heroSkin.CID = skinID;
            // 皮肤名
            heroSkin.Name = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinID, HeroSkinKey.name + string.Empty);
            
            // 皮肤解锁等阶
            int stepNum = int.Parse(DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinID, HeroSkinKey.unlockLv + string.Empty));
            // 当前英雄的等阶
            int lv = int.Parse(cid.Substring(cid.Length - 1));

            // 边框等阶
            string borderLv = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinID, HeroSkinKey.borderLv + string.Empty);
            // 解锁所需道具
            string chipCost = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinID, HeroSkinKey.chipCost + string.Empty);

            //设置状态，是否解锁
            if (curSkinID == skinID)
            {
                // State is chosen in priority order: worn, then owned, then unlockable by item
                // cost, then locked by tier, else inactive.
                heroSkin.State = (int)StateEnum.ConductState;
            }
            else if (DataSingleton<UserHeroSkinMgr>.instance.HaveSkin(skinID))
            {
                heroSkin.State = (int)StateEnum.HaveState;
            }
            else if (!string.IsNullOrEmpty(chipCost) && chipCost != "0")
            {
                // The cost is "itemID&count". With 15 held against a cost of 10, the state is
                // unlock, the progress of 1.5 is clamped to 1, and the text reads "15/10".
                string[] costInfo = chipCost.Split('&');
                int itemNum = DataSingleton<UserMgr>.instance.GetItemCtn(costInfo[0]);
                if (itemNum < int.Parse(costInfo[1]))
                {
                    //设置状态
                    heroSkin.State = (int)StateEnum.UnactiveState;
                    heroSkin.ShowProgress = true;
                    heroSkin.Progress = itemNum / float.Parse(costInfo[1]);
                    heroSkin.ProgressDis = string.Format("{0}/{1}", itemNum, costInfo[1]);
                }
                else
                {
                    //设置状态
                    heroSkin.State = (int)StateEnum.UnlockState;
                    heroSkin.ShowProgress = true;

                    float scales = itemNum / float.Parse(costInfo[1]);
                    if (scales > 1f)
                    {
                        scales = 1f;
                    }
                    heroSkin.Progress = scales;
                    heroSkin.ProgressDis = string.Format("{0}/{1}", itemNum, costInfo[1]);
                }
            }
            else if (stepNum != 0 && lv < stepNum)
            {
                // Reached only with no item cost and an unlock tier above the hero's tier. The tip
                // shows the colored tier name, for example for tier 3 with heroSteps[2], followed
                // by the localized unlock text in black.
                heroSkin.State = (int)StateEnum.VisitState;

                heroSkin.LockTip = string.Format("{0}{1}",
                DataSingleton<RoleMgr>.instance.GetColorName(stepNum, DataSingleton<LocalizationMgr>.instance.GetValue(heroSteps[stepNum - 1])),
                Tools.TargetColorText(Color.black, DataSingleton<LocalizationMgr>.instance.GetValue("解锁")));
            }
            else
            {
                heroSkin.State = (int)StateEnum.UnactiveState;
            }

            // With a border level of "3", the background is "head_box3b". The frame is
            // "head_box3a" when there is no unlock tier, otherwise "head_box31a".
            heroSkin.StepBg = string.Format("head_box{0}b", borderLv);
            if (stepNum == 0)
            {
                heroSkin.StepBorder = string.Format("head_box{0}a", borderLv);
            }
            else
            {
                heroSkin.StepBorder = string.Format("head_box{0}1a", borderLv);
            }

            heroSkin.Icon = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinID, HeroSkinKey.icon + string.Empty);

            heroSkin.order = int.Parse(DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinID, HeroSkinKey.order + string.Empty));
            SetSkinAttrs(skinID, heroSkin.Attrs);
            heroSkinItemList.Add(heroSkin);
        }

        // HaveSkin is true when at least one completed skin was found, whatever its state.
        HaveSkin = heroSkinItemList.Count == 0 ? false : true;

        // Sorts ascending by the configured order. List.Sort is not stable, so skins with equal
        // order may appear in any relative order.
        heroSkinItemList.Sort(SkinCompare);
        Skins.Clear();
        Tools.CopyContextList(heroSkinItemList, Skins);
        
        UpdateScrollView();
    }
    void UpdateScrollView()
    {
        Messenger.Broadcast("PageGetInfoRefresh");
    }
    private int SkinCompare(HeroSkinItem hsi1, HeroSkinItem hsi2)
    {
        if (hsi1.order < hsi2.order)
        {
            return -1;
        }
        else if (hsi1.order > hsi2.order)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// A value of "0" yields an empty list, which still clears the collection. Otherwise the value
    /// is comma-separated "name&amp;value" pairs, and each becomes the localized name, then "+",
    /// then the value; for example "name&amp;50" becomes the localized name followed by "+50".
    /// </summary>
    private void SetSkinAttrs(string skinId, EZData.Collection<EquipAttriCtx> attrsCollection)
    {
        string attrAdd = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinId, HeroSkinKey.attrAdd + string.Empty);

        List<EquipAttriCtx> skinAttris = new List<EquipAttriCtx>();
        if (attrAdd != "0")
        {
            string[] tempSaveCost = attrAdd.Split(',');
            for (int i = 0; i < tempSaveCost.Length; i++)
            {
                string[] temp = tempSaveCost[i].Split('&');
                EquipAttriCtx eac = new EquipAttriCtx();
                eac.IsShow = true;
                eac.AttriVal = DataSingleton<LocalizationMgr>.instance.GetValue(temp[0]) + "+" + temp[1];
                skinAttris.Add(eac);
            }
        }
        Tools.CopyContextList(skinAttris, attrsCollection);
    }
}
