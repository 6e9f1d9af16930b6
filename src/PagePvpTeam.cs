/*
 * Runs the PVP defence-team screen, where heroes from the bottom hero list are put on the team and
 * dragged between three normal grid cells and two support cells. Awake registers the page with
 * MainPageMgr and subscribes to bottom-list clicks and team-item clicks. On each bring-in,
 * InitBoxes rebuilds icons and anchors from the saved pvpCorpsBox and pvpSuperiseCorpsBox values.
 * Clicks put heroes up or down through UserRolesMgr and then call Refresh. SaveTeam, reached from
 * OnClickMask, writes anchors back and persists the team. Each DragTeamItem's posIndex is 1 to 9
 * for a normal cell and 10 or more for a support cell.
 */
using EZData;
using System.Collections.Generic;
using UnityEngine;

public class PagePvpTeam : TweenPage
{
    /// <summary>
    /// Shared context taken from MainPageMgr in Awake; its TeamBoxCollection, lock flags and texts
    /// drive the bound UI.
    /// </summary>
    public PagePvpTeamContext Context;

    public string SelectHid;

    /// <summary>
    /// Team items in hierarchy order; list position i (0-based) stands for team position i+1, the
    /// first three being normal slots and the rest support slots, matching GetHidByPos in InitBoxes
    /// and the index used by OnClickBottom.
    /// </summary>
    List<DragTeamItem> teamItemList = new List<DragTeamItem>();

    /// <summary>
    /// Cells of teamPosGrid; an entry's list index plus one is the normal posIndex set on drop.
    /// </summary>
    List<GameObject> dragAreaList = new List<GameObject>();

    /// <summary>
    /// Cells of superiseTeamPosGrid; list index plus 10 is the support posIndex, so the first
    /// support cell is 10.
    /// </summary>
    List<GameObject> dragSuperiseAreas = new List<GameObject>();

    /// <summary>
    /// Copy of UserRolesMgr.IdDataDic taken on bring-in and after saving; the outer dictionary is
    /// new but the inner per-hero dictionaries are the manager's own objects.
    /// </summary>
    Dictionary<string, Dictionary<string, string>> userRoleData = new Dictionary<string, Dictionary<string, string>>();

    bool isAttack;

    bool hasTeamChanged;

    public UIGrid teamPosGrid;

    public UIGrid superiseTeamPosGrid;

    public UIGrid lockTeamPosGrid;

    /// <summary>
    /// Passed to BringPvpTeamPage when SaveTeam closes the page.
    /// </summary>
    public PosType posType;

    public Transform teamLockGrid;

    public Transform selectSprite;

    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pagePvpTeam = this;
        Context = MonoSingleton<MainPageMgr>.instance.Context.pagePvpTeamCtx;
        Messenger<string>.AddListener("OnClickBottom", OnClickBottom);
        Messenger<DragTeamItem>.AddListener("ClickDragTeamItem", ClickDragTeamItem);
        // Passing true includes inactive children, so support items that InitBoxes hides while
        // locked are still collected; the returned order fixes which item stands for which team
        // position.
        var tempDragTeamItems = GetComponentsInChildren<DragTeamItem>(true);
        for (int i = 0; i < tempDragTeamItems.Length; i++)
        {
            teamItemList.Add(tempDragTeamItems[i]);
        }
    }

    private void OnDestroy()
    {
        // Removes the same two handlers added in Awake, so the messenger no longer calls into a
        // destroyed page.
        Messenger<string>.RemoveListener("OnClickBottom", OnClickBottom);
        Messenger<DragTeamItem>.RemoveListener("ClickDragTeamItem", ClickDragTeamItem);
    }

    void SetCanClick(bool isCan)
    {
        // Applies the flag to each box in the collection and then to the context as a whole.
        for (int i = 0; i < Context.TeamBoxCollection.Count; i++)
        {
            PvpTeamItem item = Context.TeamBoxCollection.GetItem(i);
            item.CanClick = isCan;
        }
        Context.CanClick = isCan;
    }

    void RefreshFightVal()
    {
        // Reads the power of the defpos team, the team this page edits.
        int val = DataSingleton<RoleMgr>.instance.GetUserFightVal(PosType.defpos);
        Context.FightVal = DataSingleton<LocalizationMgr>.instance.GetValue("队伍战斗力：{0}", val);
    }

    protected override void OnPreBringIn()
    {
        // Snapshot taken before base.OnPreBringIn, so it reflects the roles as stored when the
        // page opens.
        userRoleData = new Dictionary<string, Dictionary<string, string>>(DataSingleton<UserRolesMgr>.instance.IdDataDic);
        base.OnPreBringIn();
        // Shows the bottom hero list in defpos mode with this page as owner; its clicks arrive in
        // OnClickBottom.
        MonoSingleton<MainPageMgr>.instance.BringBottomPage(true, this, PosType.defpos);
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.RefreshBottom(true);
        // true moves every team item back onto its saved anchor, dropping any unsaved drag
        // positions.
        Refresh(true);
    }

    /// <summary>
    /// resetPos true repositions items from saved settings; false, used after a hero goes up or
    /// down, only refreshes icons, power and lock state, so dragged but unsaved positions stay.
    /// </summary>
    void Refresh(bool resetPos = false)
    {
        InitBoxes(resetPos);
        RefreshFightVal();
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowTeamChecks(true, PosType.defpos.ToString(), 3);
    }

    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        // Tells other listeners the PVP team may have changed before the bottom page is hidden.
        Messenger.Broadcast("RefreshPvpTeam");
        Messenger.Broadcast("RefreshProtossPvpTeam");
        MonoSingleton<MainPageMgr>.instance.BringBottomPage(false, null, PosType.pos);
    }

    void InitBlankTeam()
    {
        // Builds nine empty boxes numbered 1 to 9, each cleared by ResetPvpTeamItem before its pos
        // is set.
        for (int i = 1; i <= 9; ++i)
        {
            PvpTeamItem c = new PvpTeamItem();
            Context.TeamBoxCollection.Add(c);
            ResetPvpTeamItem(c);
            c.pos = i;
        }
        Context.CanClick = false;
    }

    void ResetPvpTeamItem(PvpTeamItem pti)
    {
        pti.hid = null;
        pti.IsShow = false;
        pti.CanClick = false;
        pti.Icon = string.Empty;
    }

    void SetRoleToPos()
    {

    }

    /// <summary>
    /// 初始化盒子
    /// </summary>
    void InitBoxes(bool resetPos)
    {
        // Collects the grid cells that OnTeamItemRelease searches to turn a drop target into a
        // posIndex.
        for (int i = 0; i < teamPosGrid.transform.childCount; i++)
        {
            dragAreaList.Add(teamPosGrid.transform.GetChild(i).gameObject);
           
        }
        for (int i = 0; i < superiseTeamPosGrid.transform.childCount; i++)
        {
            dragSuperiseAreas.Add(superiseTeamPosGrid.transform.GetChild(i).gameObject);
        }
        int level = DataSingleton<UserMgr>.instance.GetLevel();
        // Hides the selection marker so no earlier selection remains after a rebuild.
        ShowSelect(null, false);
        for (int i = 1; i <= teamItemList.Count; i++)
        {
            // Team position i equals the item's list order, so item i-1 shows the hero stored at
            // position i.
            string hid = DataSingleton<UserRolesMgr>.instance.GetHidByPos(i, PosType.defpos.ToString());
            Transform target = null;
            DragTeamItem dti = teamItemList[i - 1];
            int posIndex = 0;
            if (i < 4)
            {
                // The saved value is a 1-based cell number in the normal grid, so "3" selects
                // child index 2; int.Parse throws if the stored text is not a number.
                posIndex = int.Parse(DataSingleton<UserMgr>.instance.GetValue("pvpCorpsBox" + i));
                target = teamPosGrid.GetChild(posIndex - 1);
                if (resetPos)
                {
                    dti.posIndex = posIndex;
                }
            }
            else
            {
                // Items 4 and 5 read pvpSuperiseCorpsBox1 and pvpSuperiseCorpsBox2; a stored 1
                // gives posIndex 9 + 1 = 10, the first support cell, matching the +10 used in
                // OnTeamItemRelease.
                posIndex = int.Parse(DataSingleton<UserMgr>.instance.GetValue("pvpSuperiseCorpsBox" + (i-3)));
                target = superiseTeamPosGrid.GetChild(posIndex-1);
                if (resetPos)
                {
                    dti.posIndex = 9 + posIndex;
                }
            }
            dti.SetHeroIcon(hid);
            if (resetPos)
            {
                dti.transform.position = target.position;
                dti.SetTarget(target);
            }
            // The first support item unlocks by winning the mission whose key is the
            // strikePos1OpenLv constant as text, not by player level.
            if (i == 4)
            {
                int openLv = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos1OpenLv");
                UserMissionInfo missionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo(openLv+string.Empty);
                Context.IsLockSuperise1 = !missionInfo.hasWin;
                if (Context.IsLockSuperise1)
                {
                    Context.LockSuperise1 = DataSingleton<LocalizationMgr>.instance.GetValue("第二章解锁");
                }
                // While locked, the item is hidden and the first support cell's collider is off,
                // so nothing can be dropped there.
                dti.gameObject.SetActive(!Context.IsLockSuperise1);
                superiseTeamPosGrid.GetChild(0).GetComponent<BoxCollider>().enabled = !Context.IsLockSuperise1;
            }
            if (i == 5)
            {
                int openLv = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos2OpenLv");                
                // The second support item unlocks by player level: with an open level of 20, level
                // 19 stays locked and level 20 opens it.
                Context.IsLockSuperise2 = level < openLv;
                if (Context.IsLockSuperise2)
                {
                    Context.LockSuperise2 = DataSingleton<LocalizationMgr>.instance.GetValue("{0}级解锁", openLv);
                }
                dti.gameObject.SetActive(!Context.IsLockSuperise2);
                superiseTeamPosGrid.GetChild(1).GetComponent<BoxCollider>().enabled = !Context.IsLockSuperise2;
            }
        }
    }

    public void OnTeamItemRelease(DragTeamItem dragTeamItem, GameObject target)
    {
        // Support cells are told apart by GameObject name: the second support cell gives IndexOf 1
        // and so posIndex 11, while the fourth normal cell gives posIndex 4.
        if (target.name == "superiseDragArea")
        {
            dragTeamItem.posIndex = dragSuperiseAreas.IndexOf(target) + 10;
        }
        else
        {
            dragTeamItem.posIndex = dragAreaList.IndexOf(target) + 1;
        }
        dragTeamItem.SetTarget(target.transform);
    }

    public void OnTeamItemReleaseSuprise(DragTeamItem dragTeamItem, GameObject target)
    {
        // Moves only the anchor; posIndex keeps its earlier value.
        dragTeamItem.SetTarget(target.transform);
    }


    /// <summary>
    /// Swaps posIndex and anchors between two items. The target item takes the source's anchor from
    /// GetLastTarget, because the line before it has already given the source the target's anchor.
    /// </summary>
    public void OnTeamItemSwitch(DragTeamItem sourceItem, DragTeamItem targetItem)
    {
        int sourceIndex = sourceItem.posIndex;
        int targetIndex = targetItem.posIndex;
        sourceItem.posIndex = targetIndex;
        targetItem.posIndex = sourceIndex;
        sourceItem.SetTarget(targetItem.GetTarget());
        targetItem.SetTarget(sourceItem.GetLastTarget());
    }

    public void ShowSelect(GameObject target, bool isShow)
    {
        // The marker shows only when asked and a target exists; a null target hides it even when
        // isShow is true.
        if (isShow && target)
        {
            selectSprite.gameObject.SetActive(true);
            selectSprite.position = target.transform.position;
        }
        else
        {
            selectSprite.gameObject.SetActive(false);
        }
    }

    public void ShowLock()
    {
        // For normal cell i, HaveRole checks whether any item has posIndex i+1. Empty cells show
        // their lock sprite and lose their collider; occupied cells are opened. teamLockGrid needs
        // a child at each index that teamPosGrid has.
        for (int i = 0; i < teamPosGrid.transform.childCount; i++)
        {
            BoxCollider boxCollider = teamPosGrid.transform.GetChild(i).GetComponent<BoxCollider>();
            GameObject lockSprite = teamLockGrid.transform.GetChild(i).gameObject;
            if (!HaveRole(i))
            {
                lockSprite.SetActive(true);
                boxCollider.enabled = false;
            }
            else
            {
                lockSprite.SetActive(false);
                boxCollider.enabled = true;
            }
        }
    }

    /// <summary>
    /// index is 0-based; support posIndex values of 10 and above never match a normal cell.
    /// </summary>
    bool HaveRole(int index)
    {
        for (int i = 0; i < teamItemList.Count; i++)
        {
            if (teamItemList[i].posIndex == (index + 1))
            {
                return true;
            }
        }
        return false;
    }

    public void HideLock()
    {
        // Undoes ShowLock by hiding every lock sprite and enabling every normal cell collider.
        for (int i = 0; i < teamPosGrid.transform.childCount; i++)
        {
            BoxCollider boxCollider = teamPosGrid.transform.GetChild(i).GetComponent<BoxCollider>();
            GameObject lockSprite = teamLockGrid.transform.GetChild(i).gameObject;
            lockSprite.SetActive(false);
            boxCollider.enabled = true;
        }
    }

    public void OnClickBottom(string hid)
    {
        // Ignored unless this page is shown and in front.
        if (!IsShow)
        {
            return;
        }
        if (!IsFrontPage)
        {
            return;
        }
        string pos = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, PosType.defpos.ToString());
        // Any position other than "0" means the hero is already in the defpos team, so the click
        // takes it down instead.
        if (pos != "0")
        {
            DataSingleton<UserRolesMgr>.instance.DownHero(hid, PosType.defpos);
            MonoSingleton<MainPageMgr>.instance.Context.pageBottom.RefreshBottom(true);
            Refresh(false);
            return;
        }
        bool upHero = false;
        // index follows the 1-based order of teamItemList and becomes the team position passed to
        // UpHero.
        int index = 1;
        int openLv = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos1OpenLv");
        UserMissionInfo missionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo(openLv+string.Empty);
        int openLv2 = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos2OpenLv");
        int level = DataSingleton<UserMgr>.instance.GetLevel();
        // Walks items in order and stops at the first one with no hero. If that is the first
        // support slot while its mission is unbeaten, or the second while level is below openLv2,
        // a tip is shown and later items are not tried. Example: items 1 to 3 filled and item 4
        // empty and unlocked gives UpHero(hid, 4).
        foreach(DragTeamItem item in teamItemList)
        {
            if (string.IsNullOrEmpty(item.hid))
            {
                int posIndex = item.posIndex;
                if (posIndex == 10)
                {
                    if (!missionInfo.hasWin)
                    {
                        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("通关第一章解锁第一个援助位！"));
                        // Set so the "full" tip below is not shown as well.
                        upHero = true;
                        break;
                    }
                }
                else if (posIndex == 11 && level < openLv2)
                {
                    MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("战队{0}级解锁第二个援助位！",openLv2.ToString()));
                    upHero = true;
                    break;
                }
                DataSingleton<UserRolesMgr>.instance.UpHero(hid, index, PosType.defpos);
                MonoSingleton<MainPageMgr>.instance.Context.pageBottom.RefreshBottom(true);
                Refresh(false);
                upHero = true;
                break;
            }
            index++;
        }
        // Reached only when every item already holds a hero.
        if (!upHero)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("位置已满！无法上阵更多英雄了~"));
        }
    }


    /// <summary>
    /// 对队伍的处理
    /// </summary>
    /// <param name="dragTeamItem">队伍中单位的标识</param>
    void ClickDragTeamItem(DragTeamItem dragTeamItem)
    {
        // Empty slots do nothing; a filled slot takes its hero off the defpos team and refreshes
        // the list and boxes.
        if (string.IsNullOrEmpty(dragTeamItem.hid))
        {
            return;
        }
        DataSingleton<UserRolesMgr>.instance.DownHero(dragTeamItem.hid, PosType.defpos);
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.RefreshBottom(true);
        Refresh(false);
    }

    /// <summary>
    /// 保存布阵
    /// </summary>
    public void SaveTeam()
    {
        // First pass counts items anchored on normal cells; more than three stops the save with a
        // tip before anything is written.
        int normalPos = 0;
        int superiseCount = 0;
        for (int i = 0; i < teamItemList.Count; i++)
        {
            DragTeamItem dti = teamItemList[i];
            if (!IsSuperiseHero(dti))
            {
                normalPos++;
            }
            else {
                superiseCount++;
            }
        }
        if (normalPos > 3)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip("普通阵容最多只能上阵三个英雄");
            return;
        }
        // Second pass numbers normal items 1, 2, 3 and support items from 4 in list order.
        // Example: items 1, 2 and 4 on normal cells and 3 and 5 on support cells make item 4
        // position 3, item 3 position 4 under pvpSuperiseCorpsBox1 and item 5 position 5 under
        // pvpSuperiseCorpsBox2.
        normalPos = 1;
        superiseCount = 4;
        for (int i = 0; i < teamItemList.Count; i++)
        {
            DragTeamItem dti = teamItemList[i];
            string propName = string.Empty;
            if (!IsSuperiseHero(dti))
            {
                propName = "pvpCorpsBox" + normalPos;
                // GetIndex gives the anchor's child index in the grid; it is saved 1-based so
                // InitBoxes can read it back with posIndex - 1.
                int pos = teamPosGrid.GetIndex(dti.GetTarget()) + 1;
                Debuger.Log("pos : " + pos);
                if (pos > 9 || pos < 0)
                {
                    Debuger.LogError("pvp pose error");
                }
                DataSingleton<UserMgr>.instance.SetValue(propName, pos.ToString(), false);
                // An empty slot still has its cell saved but puts no hero up.
                if (!string.IsNullOrEmpty(dti.hid))
                {
                    DataSingleton<UserRolesMgr>.instance.UpHero(dti.hid, normalPos, PosType.defpos);
                }
                normalPos++;
            }
            else
            {
                propName = "pvpSuperiseCorpsBox" + (superiseCount - 3);
                int pos = superiseTeamPosGrid.GetIndex(dti.GetTarget()) + 1;
                if (pos > 9 || pos < 0)
                {
                    Debuger.LogError("pvp pose error");
                }
                DataSingleton<UserMgr>.instance.SetValue(propName, pos.ToString(), false);
                if (!string.IsNullOrEmpty(dti.hid))
                {
                    DataSingleton<UserRolesMgr>.instance.UpHero(dti.hid, superiseCount, PosType.defpos);
                }
                superiseCount++;
            }
        }
        // Refreshes the snapshot to match the roles just written.
        userRoleData = new Dictionary<string, Dictionary<string, string>>(DataSingleton<UserRolesMgr>.instance.IdDataDic);
        DataSingleton<UserMgr>.instance.BroadcastRefreshMsg();
        // Closes the page; the two Save calls below then persist the roles and the PVP team.
        MonoSingleton<MainPageMgr>.instance.BringPvpTeamPage(false, posType, false);
        DataSingleton<UserRolesMgr>.instance.SaveTeam(PosType.defpos);
        DataSingleton<UserMgr>.instance.SavePvpTeam(PosType.defpos);
    }

    /// <summary>
    /// 该英雄是否为援军
    /// </summary>
    public bool IsSuperiseHero(DragTeamItem item) {
        // A missing anchor is logged and counted as support, so it does not count toward the
        // three-hero normal limit.
        Transform target = item.GetTarget();
        if (target == null)
        {
            Debuger.LogError("该格子没有锚点dragArea");
            return true;
        }
        // Only anchors named "dragArea" count as normal; any other name counts as support.
        if (target.gameObject.name == "dragArea")
        {
            return false;
        }
        return true;
    }

    public void OnClickCancel()
    {
    }

    public override bool OnClickMask()
    {
        // Counts only heroes on normal cells (posIndex below 10); support heroes alone do not
        // allow leaving.
        int teamHeroCount = 0;
        for (int i = 0; i < teamItemList.Count; i++)
        {
            if (teamItemList[i].posIndex < 10 && !string.IsNullOrEmpty(teamItemList[i].hid))
            {
                teamHeroCount++;
            }
        }
        if (teamHeroCount == 0)
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("必须上阵一个英雄"), null,"确定", true, true);
            // Returns false without saving or calling base.OnClickMask.
            return false;
        }
        // SaveTeam also calls BringPvpTeamPage to close the page before the base handler runs.
        SaveTeam();
        return base.OnClickMask();
    }
}
