/*
 * Shows a strip of hero icons on a page and keeps each icon's state in step with the player's hero
 * data. Awake registers this component in the MainPageMgr context and takes the shared
 * PageBottomContext, whose HeroCollection holds one HeroBottomCtx per icon and is read by every
 * other method. RefreshBottom builds the hero id list, sorts it with a comparer chosen by posType,
 * and fills the collection. It then sets red points and tutorial buttons. The other public methods
 * change only per-icon flags, such as masks, check icons, hunt HP and selection, so callers
 * normally run RefreshBottom first. OnClickHero marks one icon selected and broadcasts its hid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Derives from TweenPage; its Panel and IsShow are used by SetDepth and Update.
/// </summary>
public class PageBottom : TweenPage
{
    /// <summary>
    /// Second panel whose depth SetDepth keeps equal to this page's own Panel depth.
    /// </summary>
    public UIPanel viewPanel;
    /// <summary>
    /// When set, Update keeps this strip 5 depth units above this page's panel. When it is
    /// MainPageMgr's pageHero, RefreshBottom turns red points on instead of clearing them.
    /// </summary>
    public TweenPage targetPage;
    /// <summary>
    /// AddTeachGUIButton reads grid child i as the icon for HeroCollection item i, so the grid
    /// needs at least as many children as the collection has items.
    /// </summary>
    public UIGrid heroGrid;
    public UIScrollView banSv;
    /// <summary>
    /// Scroll view that OnPreBringIn resets and nudges each time the page is brought in.
    /// </summary>
    public UIScrollView sv;
    
    /// <summary>
    /// Picks how RefreshBottom filters and sorts heroes and whether RefreshHeroInfo fills hunt HP.
    /// Any value without its own branch falls back to HeroCompare.
    /// </summary>
    public PosType posType;

    /// <summary>
    /// Set in Awake and shared through MainPageMgr's context, so every method that walks
    /// HeroCollection depends on Awake having run.
    /// </summary>
    private PageBottomContext pageBottomContext; 
    
    protected override void Awake()
	{
		base.Awake();
		// Publishes this instance in the shared context so other pages can reach the strip.
		MonoSingleton<MainPageMgr>.instance.Context.pageBottom = this;
		pageBottomContext = MonoSingleton<MainPageMgr>.instance.Context.pageBottomCtx;
		// Paired with the RemoveListener call in OnDestroy. Without that call the messenger would
		// keep calling this handler after the object is gone.
		Messenger.AddListener("RefreshBottomRedPoint", RefreshBottomRedPoint);
    }

	private void OnDestroy()
	{
		Messenger.RemoveListener("RefreshBottomRedPoint", RefreshBottomRedPoint);
	}

	private IEnumerator Start()
	{
		// Defers the first refresh by one frame, so it runs after the Awake and Start calls of
		// objects created in the same frame.
		yield return null;
		RefreshBottom(true);
	}

    /// <summary>
    /// Adds or removes TeachGUIButton components on the grid children, based on the current or last
    /// tutorial step. RefreshBottom calls it with false and then with true. In the first two
    /// branches false strips the buttons. In the final branch false does nothing.
    /// </summary>
    public void AddTeachGUIButton(bool isAdd)
    {
        // Branch for steps whose current id contains "9_". Every icon's button is removed, and it
        // is re-added only for the two literal cids below.
        if (MonoSingleton<TeachManager>.instance.currentStepID.Contains("9_"))
        {
            for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
            {
                HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
                string hid = hbc.hid;
                string cid = DataSingleton<UserRolesMgr>.instance.GetHcid(hid);
                // Also refreshes CanUpdateAttack for heroes that RedPointHandle reports as PvE or
                // PvP heroes. ShowRedPoints does the same update.
                if (MonoSingleton<RedPointHandle>.instance.IsPveOrPvpHero(hid))
                {
                    pageBottomContext.HeroCollection.GetItem(i).CanUpdateAttack = DataSingleton<UserEquipMgr>.instance.IsCanUpAttack(hid);
                }
                Transform tran = heroGrid.GetChild(i);
                TeachGUIButton teachButton = tran.gameObject.GetComponent<TeachGUIButton>();
                if (teachButton != null)
                {
                    // Unity's Destroy removes a component at the end of the frame, so an old
                    // button and a newly added one briefly exist together.
                    GameObject.Destroy(teachButton);
                }
                if (isAdd)
                {
                    // Only heroes whose cid equals one of these two literals get a button, each
                    // with its own buttonID.
                    if (cid == "101231")
                    {
                        teachButton = tran.gameObject.AddComponent<TeachGUIButton>();
                        teachButton.buttonID = "hero_db";
                    }
                    if (cid == "101201")
                    {
                        teachButton = tran.gameObject.AddComponent<TeachGUIButton>();
                        teachButton.buttonID = "hero_dgr";
                    }
                }
            }
        }
        else if (MonoSingleton<TeachManager>.instance.lastStepId.Contains("wearGiftEquipment_"))
        {
            for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
            {
                HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
                string hid = hbc.hid;
                string cid = DataSingleton<UserRolesMgr>.instance.GetHcid(hid);
                Transform tran = heroGrid.GetChild(i);
                TeachGUIButton teachButton = tran.gameObject.GetComponent<TeachGUIButton>();
                if (teachButton != null)
                {
                    GameObject.Destroy(teachButton);
                }
                if (isAdd && cid == "101031")
                {
                    Debuger.Log("----------------------AddTeachGUIButton2----------------------------");
                    teachButton = tran.gameObject.AddComponent<TeachGUIButton>();
                    teachButton.buttonID = "hero_nd";
                }
            }
        }
        else
        {
            // With isAdd false nothing in this branch runs, so buttons added here stay until a
            // later call replaces them.
            if (isAdd)
            {
                if (MonoSingleton<TeachManager>.instance.lastStepId.Contains("outOfEquipment_"))
                {
                    // Indices 1 and 2 are used below, so at least three items are needed.
                    if (pageBottomContext.HeroCollection.Count > 2)
                    {
                        // Labels the second and third icons. For example, i = 1 gives
                        // "bottomHero_2" and i = 2 gives "bottomHero_3".
                        for (int i = 1; i < 3; i++)
                        {
                            HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
                            string hid = hbc.hid;
                            string cid = DataSingleton<UserRolesMgr>.instance.GetHcid(hid);
                            
                            Transform tran = heroGrid.GetChild(i);
                            TeachGUIButton teachButton = tran.gameObject.GetComponent<TeachGUIButton>();
                            // Only an existing button whose id holds "bottomHero_" is removed. A
                            // button with any other id stays, and a second component is added next
                            // to it.
                            if (teachButton != null && teachButton.buttonID.Contains("bottomHero_"))
                            {
                                GameObject.Destroy(teachButton);
                            }
                            
                            teachButton = tran.gameObject.AddComponent<TeachGUIButton>();
                            teachButton.buttonID = "bottomHero_" + (i + 1);
                        }
                    }
                }
                if (MonoSingleton<TeachManager>.instance.currentStepID == "heroHelp_1")
                {
                    // leftHeroCount counts the filled slots among the first three team positions. Labels
                    // continue from there. For example, with leftHeroCount = 2 the next free heroes become
                    // hero_po3 and hero_po4, and then labelling stops.
                    int leftHeroCount = HeroNumInLeft();
                    int addcount = leftHeroCount;
                    for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
                    {
                        HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
                        // Hidden items, empty hids and "0" hids are skipped, so only real visible
                        // heroes are labelled.
                        if (!hbc.IsShow)
                        {
                            continue;
                        }
                        string hid = hbc.hid;
                        if (string.IsNullOrEmpty(hid) || hid == "0")
                        {
                            continue;
                        }
                        // Once four or more of the five team positions are filled, no icon is
                        // labelled.
                        if (HeroNumInPos() >= 4)
                        {
                            continue;
                        }
                        // addcount only grows, so labelling ends once "hero_po4" has been given
                        // out. Starting from leftHeroCount = 0, at most four icons are labelled.
                        if (addcount == 4)
                        {
                            continue;
                        }
                        // Heroes already in any of the five team positions are skipped.
                        if (HeroIsInPos(hid))
                        {
                            continue;
                        }

                        Transform tran = heroGrid.GetChild(i);
                        TeachGUIButton teachButton = tran.gameObject.GetComponent<TeachGUIButton>();
                        if (teachButton != null && teachButton.buttonID.Contains("hero_po"))
                        {
                            GameObject.Destroy(teachButton);
                        }
                        
                        teachButton = tran.gameObject.AddComponent<TeachGUIButton>();
                        // Pre-increment makes the first label leftHeroCount + 1. For example, with
                        // 1 it is "hero_po2".
                        teachButton.buttonID = "hero_po" + (++addcount);
                    }
                    // Always fires heroHelp_(leftHeroCount+1), whether or not any button was added. With leftHeroCount
                    // = 0 the event is heroHelp_1.
                    MonoSingleton<TeachManager>.instance.ReceiveEvent("heroHelp_" + (leftHeroCount + 1));
                }
                
                // In step pvp_3, every visible hero who is not in a defense slot gets the same
                // "pvphero" button id.
                if (MonoSingleton<TeachManager>.instance.currentStepID == "pvp_3")
                {
                    for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
                    {
                        HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
                        if (!hbc.IsShow)
                        {
                            continue;
                        }
                        string hid = hbc.hid;
                        if (string.IsNullOrEmpty(hid) || hid == "0")
                        {
                            continue;
                        }
                        if (HeroIsInPos(hid, PosType.defpos))
                        {
                            continue;
                        }
                        Transform tran = heroGrid.GetChild(i);
                        TeachGUIButton teachButton = tran.gameObject.GetComponent<TeachGUIButton>();
                        if (teachButton != null && teachButton.buttonID.Contains("pvphero"))
                        {
                            GameObject.Destroy(teachButton);
                        }
                       
                        teachButton = tran.gameObject.AddComponent<TeachGUIButton>();
                        teachButton.buttonID = "pvphero";
                    }
                }
            }
            
        }
    }
    
    /// <summary>
    /// Counts the filled team positions 1 to 5 of PosType.pos. A slot whose id is empty or "0"
    /// counts as empty.
    /// </summary>
    private int HeroNumInPos()
    {
        int heroCount = 0;
        for (int i = 0; i < 5; i++)
        {
            string hid = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i + 1, UserRolesKey.id.ToString(), PosType.pos);
            if (!string.IsNullOrEmpty(hid) && hid != "0")
            {
                heroCount += 1;
            }
        }
        return heroCount;
    }

    /// <summary>
    /// Same count as HeroNumInPos, but only over positions 1 to 3. For example, heroes in positions
    /// 1 and 3 give 2.
    /// </summary>
    private int HeroNumInLeft()
    {
        int heroCount = 0;
        for (int i = 0; i < 3; i++)
        {
            string hid = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i + 1, UserRolesKey.id.ToString(), PosType.pos);
            if (!string.IsNullOrEmpty(hid) && hid != "0")
            {
                heroCount += 1;
            }
        }
        return heroCount;
    }

    /// <summary>
    /// Linear check of positions 1 to 5 for the given slot type, comparing hid strings exactly.
    /// Callers skip empty and "0" hids first, so an empty slot cannot produce a match for them.
    /// </summary>
    private bool HeroIsInPos(string hid, PosType posType = PosType.pos)
    {
        for (int i = 0; i < 5; i++)
        {
            string posHid = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i + 1, UserRolesKey.id.ToString(),posType);
            if (hid == posHid)
            {
                return true;
            }
        }
        return false;
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // The 10-unit x offset is added on top of wherever ResetPosition leaves the scroll view.
        sv.ResetPosition();  
        sv.transform.localPosition += new Vector3(10, 0, 0);
    }

    public void SetDepth(int depth)
    {
        // Both panels get the same depth, so the strip and its view panel draw as one layer.
        this.Panel.depth = viewPanel.depth = depth;
    }

    /// <summary>
    /// Rebuilds the whole strip. It gathers hids, sorts them or reuses the cached order, resets
    /// every item's flags, and fills one item per hid in order. Afterwards it refreshes red points
    /// and tutorial buttons.
    /// </summary>
    public void RefreshBottom(bool needResort = true)
    {
        List<string> currentHeroIds = new List<string>();
        // One hid per IdDataDic entry. For worldFightGoHomePos only heroes the world fight page
        // reports as recoverable are kept.
        foreach (KeyValuePair<string, Dictionary<string, string>> kv in DataSingleton<UserRolesMgr>.instance.IdDataDic)
        {
            var data = kv.Value;
            var hid = data[UserRolesKey.id.ToString() + string.Empty];
            if (posType == PosType.worldFightGoHomePos)
            {
                if (MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightField.CanRecovery(hid))
                {
                    currentHeroIds.Add(hid);
                }
            }
            else
            {
                currentHeroIds.Add(hid);
            }
        }

        // The cached order is reused only when no resort is asked for and the hero count is
        // unchanged. The check looks at count alone, so the cached list is used whenever the count
        // matches, even if the ids differ.
        if (needResort || this.lastCurrentHeroIds.Count != currentHeroIds.Count)
        {
            // The comparer is chosen inside the delegate on each comparison. A negative result
            // places hid1 first.
            currentHeroIds.Sort(delegate (string hid1, string hid2)
            {
                if (posType == PosType.robPos)
                {
                    return OtherHeroCompare(hid1, hid2, 1);
                }
                else if (posType == PosType.robPos1)
                {
                    return OtherHeroCompare(hid1, hid2, 2);
                }
                else if (posType == PosType.worldFightPointPos)
                {
                    return OtherHeroCompare(hid1, hid2, 3);
                }
                else if (posType == PosType.godPvpPos)
                {
                    return GodPvpHeroCompare(hid1, hid2);
                }
                else if (posType == PosType.bountyPos)
                {
                    return BountyHeroCompare(hid1, hid2);
                }
                else if (posType == PosType.huntPos)
                {
                    return HeroCompareHunt(hid1, hid2);
                }
                return HeroCompare(hid1, hid2);
            });

            // Caches this same list instance for the next refresh.
            this.lastCurrentHeroIds = currentHeroIds;
        }
        else
        {
            currentHeroIds = this.lastCurrentHeroIds;
        }

        // Every existing item is hidden and cleared first. Items past the new hero count stay
        // hidden, because the collection is never shrunk.
        for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
        {
            HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
            hbc.IsShow = false;
            hbc.ShowMask = false;
            hbc.ShowOtherCheck = false;
            hbc.ShowPvpCheck = false;
            hbc.ShowCheck = false;
            hbc.IsShowRedPoint = false;
        }

        for (int i = 0; i < currentHeroIds.Count; i++)
        {
            string hid = currentHeroIds[i];
            string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid.ToString());
            HeroBottomCtx hbc = null;
            // Grows the collection only when there are more heroes than items. For example, 5
            // items and 7 heroes append two new items at indices 5 and 6.
            if (i > pageBottomContext.HeroCollection.Count - 1)
            {
                hbc = new HeroBottomCtx();
                pageBottomContext.HeroCollection.Add(hbc);
            }
            else
            {
                hbc = pageBottomContext.HeroCollection.GetItem(i);
            }
            // Passing the item directly skips RefreshHeroInfo's search by hid.
            RefreshHeroInfo(hid, hbc);
        }
        if (targetPage != null && targetPage == MonoSingleton<MainPageMgr>.instance.pageHero)
        {
            ShowRedPoints(true);
        }
        else
        {
            ShowRedPoints(false);
        }
        AddTeachGUIButton(false);
        AddTeachGUIButton(true);
    }

    /// <summary>
    /// Starts empty, so the first refresh with needResort false still sorts whenever any hero
    /// exists, because the counts differ.
    /// </summary>
    List<string> lastCurrentHeroIds = new List<string>();

    /// <summary>
    /// Orders heroes by level (higher first), then by whether they meet the bounty star limit
    /// (those that do first), then by star level, quality and numeric cid, each higher first. It
    /// returns 0 only when all of these are equal.
    /// </summary>
    int GodPvpHeroCompare(string hid1, string hid2)
    {
        var roleData1 = new Dictionary<string, string>();
        var roleData2 = new Dictionary<string, string>();
        roleData1 = DataSingleton<UserRolesMgr>.instance.GetUserRoleData(hid1);
        roleData2 = DataSingleton<UserRolesMgr>.instance.GetUserRoleData(hid2);

        var pagegodpvp = MonoSingleton<MainPageMgr>.instance.Context.pageGodPvp;
        var heroId1 = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(roleData1[UserRolesKey.cid.ToString() + string.Empty], RoleKey.heroId.ToString() + string.Empty);
        var heroId2 = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(roleData2[UserRolesKey.cid.ToString() + string.Empty], RoleKey.heroId.ToString() + string.Empty);

        var level1 =  DataSingleton<UserRolesMgr>.instance.GetHeroLevel(hid1);
        var level2 =  DataSingleton<UserRolesMgr>.instance.GetHeroLevel(hid2);
        if (level1 != level2)
        {
            if (level1 > level2)
            {
                return -1;
            }
            else if (level1 < level2)
            {
                return 1;
            }
        }
        
        // The dictionary indexer throws if starlv is missing, and int.Parse throws if the value is
        // not numeric.
        int starlv1 = int.Parse(roleData1[UserRolesKey.starlv.ToString()]);
        int starlv2 = int.Parse(roleData2[UserRolesKey.starlv.ToString()]);
        
        // Example with limit 3: stars 4 and 2 give the 4-star hero first. Stars 5 and 4 both meet
        // the limit, so the later star comparison puts 5 first.
        int starLimit = DataSingleton<UserDailyTaskMgr>.instance.bountyStarLimit;
        if (starlv1 >= starLimit && starlv2 < starLimit)
        {
            return -1;
        }
        else if (starlv2 >= starLimit && starlv1 < starLimit)
        {
            return 1;
        }
        if (starlv1 > starlv2)
        {
            return -1;
        }
        else if (starlv1 < starlv2)
        {
            return 1;
        }
        
        int quality1 =  DataSingleton<UserRolesMgr>.instance.GetQuality(hid1, false);
        int quality2 =  DataSingleton<UserRolesMgr>.instance.GetQuality(hid2, false);
        if (quality1 > quality2)
        {
            return -1;
        }
        else if (quality1 < quality2)
        {
            return 1;
        }
        
        string cid1 = roleData1[UserRolesKey.cid.ToString()];
        string cid2 = roleData2[UserRolesKey.cid.ToString()];
        // The final tie-break parses cid as an integer, so a non-numeric cid throws here.
        if (int.Parse(cid1) > int.Parse(cid2))
        {
            return -1;
        }
        else if (int.Parse(cid1) < int.Parse(cid2))
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// state picks a flag: 1 is rob up hero, 2 is rob hero, 3 is banned on the world fight point
    /// page. Unflagged heroes come first, then level, quality and numeric cid, each higher first.
    /// Star level is not compared, and any other state skips the flag step.
    /// </summary>
    int OtherHeroCompare(string hid1, string hid2, int state)
    {
        var roleData1 = new Dictionary<string, string>();
        var roleData2 = new Dictionary<string, string>();
        roleData1 = DataSingleton<UserRolesMgr>.instance.GetUserRoleData(hid1);
        roleData2 = DataSingleton<UserRolesMgr>.instance.GetUserRoleData(hid2);

        if (state == 1)
        {
            bool flagged1 = DataSingleton<UserRobMgr>.instance.IsUpHero(hid1);
            bool flagged2 = DataSingleton<UserRobMgr>.instance.IsUpHero(hid2);
            // Example: hid1 unflagged and hid2 flagged returns -1, so hid1 sorts ahead.
            if (!flagged1 && flagged2)
            {
                return -1;
            }
            else if (flagged1 && !flagged2)
            {
                return 1;
            }
        }
        else if (state == 2)
        {
            bool flagged1 = DataSingleton<UserRobMgr>.instance.IsRobHero(hid1);
            bool flagged2 = DataSingleton<UserRobMgr>.instance.IsRobHero(hid2);

            if (!flagged1 && flagged2)
            {
                return -1;
            }
            else if (flagged1 && !flagged2)
            {
                return 1;
            }
        }
        else if (state == 3)
        {
            bool flagged1 = MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightPoint.IsBanHero(hid1);
            bool flagged2 = MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightPoint.IsBanHero(hid2);

            if (!flagged1 && flagged2)
            {
                return -1;
            }
            else if (flagged1 && !flagged2)
            {
                return 1;
            }
        }
        
        int level1 =  DataSingleton<UserRolesMgr>.instance.GetHeroLevel(hid1);
        int level2 =  DataSingleton<UserRolesMgr>.instance.GetHeroLevel(hid2);
        if (level1 != level2)
        {
            if (level1 > level2)
            {
                return -1;
            }
            else if (level1 < level2)
            {
                return 1;
            }
        }
        
        int quality1 =  DataSingleton<UserRolesMgr>.instance.GetQuality(hid1, false);
        int quality2 =  DataSingleton<UserRolesMgr>.instance.GetQuality(hid2, false);
        if (quality1 > quality2)
        {
            return -1;
        }
        else if (quality1 < quality2)
        {
            return 1;
        }
        
        string cid1 = roleData1[UserRolesKey.cid.ToString()];
        string cid2 = roleData2[UserRolesKey.cid.ToString()];
        if (int.Parse(cid1) > int.Parse(cid2))
        {
            return -1;
        }
        else if (int.Parse(cid1) < int.Parse(cid2))
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Order: heroes meeting the bounty star limit first, then heroes not already on a bounty, then
    /// star level, level, quality and numeric cid, each higher first.
    /// </summary>
    int BountyHeroCompare(string hid1, string hid2)
    {
        var roleData1 = new Dictionary<string, string>(); 
        var roleData2 = new Dictionary<string, string>();
        roleData1 = DataSingleton<UserRolesMgr>.instance.GetUserRoleData(hid1);
        roleData2 = DataSingleton<UserRolesMgr>.instance.GetUserRoleData(hid2);

        int starlv1 = int.Parse(roleData1[UserRolesKey.starlv.ToString()]);
        int starlv2 = int.Parse(roleData2[UserRolesKey.starlv.ToString()]);
        
        int starLimit = DataSingleton<UserDailyTaskMgr>.instance.bountyStarLimit;
        if (starlv1 >= starLimit && starlv2 < starLimit)
        {
            return -1;
        }
        else if (starlv2 >= starLimit && starlv1 < starLimit)
        {
            return 1;
        }

        bool onBounty1 = DataSingleton<UserDailyTaskMgr>.instance.IsBountyUpHero(hid1);
        bool onBounty2 = DataSingleton<UserDailyTaskMgr>.instance.IsBountyUpHero(hid2);
        
        // A hero already on a bounty sorts after one who is free, once both are on the same side
        // of the star limit.
        if (!onBounty1 && onBounty2)
        {
            return -1;
        }
        else if (onBounty1 && !onBounty2)
        {
            return 1;
        }
        
        if (starlv1 > starlv2)
        {
            return -1;
        }
        else if (starlv1 < starlv2)
        {
            return 1;
        }
        
        int level1 =  DataSingleton<UserRolesMgr>.instance.GetHeroLevel(hid1);
        int level2 =  DataSingleton<UserRolesMgr>.instance.GetHeroLevel(hid2);
        if (level1 != level2)
        {
            if (level1 > level2)
            {
                return -1;
            }
            else if (level1 < level2)
            {
                return 1;
            }
        }
        
        int quality1 =  DataSingleton<UserRolesMgr>.instance.GetQuality(hid1, false);
        int quality2 =  DataSingleton<UserRolesMgr>.instance.GetQuality(hid2, false);
        if (quality1 > quality2)
        {
            return -1;
        }
        else if (quality1 < quality2)

        {
            return 1;
        }
        
        string cid1 = roleData1[UserRolesKey.cid.ToString()];
        string cid2 = roleData2[UserRolesKey.cid.ToString()];
        if (int.Parse(cid1) > int.Parse(cid2))
        {
            return -1;
        }
        else if (int.Parse(cid1) < int.Parse(cid2))
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Team members come first by position (1 before 2). Empty position 0 goes last. Then the same
    /// rule applies to defense positions, followed by level, star level, quality and numeric cid,
    /// each higher first.
    /// </summary>
    int HeroCompare(string hid1, string hid2)
    {
        Dictionary<string, string> roleData1 = new Dictionary<string, string>(); 
        Dictionary<string, string> roleData2 = new Dictionary<string, string>();
        roleData1 = DataSingleton<UserRolesMgr>.instance.GetUserRoleData(hid1);
        roleData2 = DataSingleton<UserRolesMgr>.instance.GetUserRoleData(hid2);

        // This local hides the posType field and only supplies the key name: the enum's name is
        // used as the role-data key.
        PosType posType = PosType.pos;
        int slot1 = int.Parse(roleData1[posType.ToString()]);
        int slot2 = int.Parse(roleData2[posType.ToString()]);
        // Example: slots 2 and 0 return -1, so the placed hero leads. Slots 1 and 3 also return
        // -1. Two zeros fall through to the next key.
        if (slot1 == 0 && slot2 != 0)
        {
            return 1;
        }
        else if (slot2 == 0 && slot1 != 0)
        {
            return -1;
        }
        else if (slot1 < slot2)
        {
            return -1;
        }
        else if (slot1 > slot2)
        {
            return 1;
        }
        posType = PosType.defpos;
        slot1 = int.Parse(roleData1[posType.ToString()]);
        slot2 = int.Parse(roleData2[posType.ToString()]);
        if (slot1 == 0 && slot2 != 0)
        {
            return 1;
        }
        else if (slot2 == 0 && slot1 != 0)
        {
            return -1;
        }
        else if (slot1 < slot2)
        {
            return -1;
        }
        else if (slot1 > slot2)
        {
            return 1;
        }

        int level1 =  DataSingleton<UserRolesMgr>.instance.GetHeroLevel(hid1);
        int level2 =  DataSingleton<UserRolesMgr>.instance.GetHeroLevel(hid2);
        if (level1 != level2)
        {
            if (level1 > level2)
            {
                return -1;
            }
            else if (level1 < level2)
            {
                return 1;
            }
        }

        int starlv1 = int.Parse(roleData1[UserRolesKey.starlv.ToString()]);
        int starlv2 = int.Parse(roleData2[UserRolesKey.starlv.ToString()]);
        if (starlv1 > starlv2)
        {
            return -1;
        }
        else if (starlv1 < starlv2)
        {
            return 1;
        }

        int quality1 =  DataSingleton<UserRolesMgr>.instance.GetQuality(hid1, false);
        int quality2 =  DataSingleton<UserRolesMgr>.instance.GetQuality(hid2, false);
        if (quality1 > quality2)
        {
            return -1;
        }
        else if (quality1 < quality2)
        {
            return 1;
        }

        string cid1 = roleData1[UserRolesKey.cid.ToString()];
        string cid2 = roleData2[UserRolesKey.cid.ToString()];

        if (int.Parse(cid1) > int.Parse(cid2))
        {
            return -1;
        }
        else if (int.Parse(cid1) < int.Parse(cid2))
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Hunt order: heroes with non-zero huntHpRate first, then huntPos slot (0 last, otherwise
    /// ascending), then level, star level, quality and numeric cid, each higher first.
    /// </summary>
    int HeroCompareHunt(string hid1, string hid2)
    {
        Dictionary<string, string> roleData1 = new Dictionary<string, string>();
        Dictionary<string, string> roleData2 = new Dictionary<string, string>();
        roleData1 = DataSingleton<UserRolesMgr>.instance.GetUserRoleData(hid1);
        roleData2 = DataSingleton<UserRolesMgr>.instance.GetUserRoleData(hid2);
        PosType posType = PosType.huntPos;
        float hpRate1 = float.Parse(roleData1[UserRolesKey.huntHpRate.ToString()]);
        float hpRate2 = float.Parse(roleData2[UserRolesKey.huntHpRate.ToString()]);
        // Exact float comparison with 0. A stored value of "0" parses to exactly 0, so a hero with
        // no HP left sorts after living ones.
        if(hpRate1 == 0 && hpRate2!=0)
        {
            return 1;
        }
        else if(hpRate1!=0 && hpRate2 == 0)
        {
            return -1;
        }
        int slot1 = int.Parse(roleData1[posType.ToString()]);
        int slot2 = int.Parse(roleData2[posType.ToString()]);
        if (slot1 == 0 && slot2 != 0)
        {
            return 1;
        }
        else if (slot2 == 0 && slot1 != 0)
        {
            return -1;
        }
        if (slot1 < slot2)
        {
            return -1;
        }
        else if (slot1 > slot2)
        {
            return 1;
        }
        int level1 = DataSingleton<UserRolesMgr>.instance.GetHeroLevel(hid1);
        int level2 = DataSingleton<UserRolesMgr>.instance.GetHeroLevel(hid2);
        if (level1 != level2)
        {
            if (level1 > level2)
            {
                return -1;
            }
            else if (level1 < level2)
            {
                return 1;
            }
        }
        int starlv1 = int.Parse(roleData1[UserRolesKey.starlv.ToString()]);
        int starlv2 = int.Parse(roleData2[UserRolesKey.starlv.ToString()]);
        if (starlv1 > starlv2)
        {
            return -1;
        }
        else if (starlv1 < starlv2)
        {
            return 1;
        }
        int quality1 = DataSingleton<UserRolesMgr>.instance.GetQuality(hid1, false);
        int quality2 = DataSingleton<UserRolesMgr>.instance.GetQuality(hid2, false);
        if (quality1 > quality2)
        {
            return -1;
        }
        else if (quality1 < quality2)
        {
            return 1;
        }

        string cid1 = roleData1[UserRolesKey.cid.ToString()];
        string cid2 = roleData2[UserRolesKey.cid.ToString()];

        if (int.Parse(cid1) > int.Parse(cid2))
        {
            return -1;
        }
        else if (int.Parse(cid1) < int.Parse(cid2))
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Fills one item from a hero's data. When hbc is null it searches the collection by hid, and
    /// with no break the last match wins. If nothing is found it logs and returns without change.
    /// </summary>
    public void RefreshHeroInfo(string hid, HeroBottomCtx hbc = null)
    {
        if (hbc == null)
        {
            for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
            {
                HeroBottomCtx tempHbc = pageBottomContext.HeroCollection.GetItem(i);
                if (tempHbc.hid == hid)
                    hbc = tempHbc;
            }
        }
        if (hbc == null)
        {
            Debuger.Log("HeroBottomCtx null");
            return;
        }
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid.ToString());
        // hid is set before SetHeroInfo, and the item is made visible again after RefreshBottom
        // hid it.
        hbc.hid = hid;
        hbc.IsShow = true;
        hbc.SetHeroInfo(hid, false);
        // Hunt HP is shown only for huntPos. Every other mode hides it explicitly, so a reused
        // item does not keep stale hunt data.
        if (posType == PosType.huntPos)
        {
            SetHeroHuntInfo(hbc);
        }
        else
        {
            hbc.ShowHuntInfo = false;
        }
    }

    /// <summary>
    /// Message handler. It always turns red points on, whatever targetPage is.
    /// </summary>
    private void RefreshBottomRedPoint()
    {
        ShowRedPoints(true);
    }

    /// <summary>
    /// Walks every item, hidden ones included. When on, IsShowRedPoint comes from RedPointHandle,
    /// and CanUpdateAttack is updated only for PvE or PvP heroes, so others keep their previous
    /// value. When off, both flags are cleared.
    /// </summary>
    public void ShowRedPoints(bool isOpen)
    {
        for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
        {
            HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
            if (isOpen)
            {
                string hid = hbc.hid;
                hbc.IsShowRedPoint =  MonoSingleton<RedPointHandle>.instance.IsHeroShowRedPoint(hid);
                if (MonoSingleton<RedPointHandle>.instance.IsPveOrPvpHero(hid))
                {
                    hbc.CanUpdateAttack = DataSingleton<UserEquipMgr>.instance.IsCanUpAttack(hid);
                }
            }
            else
            {
                hbc.IsShowRedPoint = false;
                hbc.CanUpdateAttack = false;
            }
        }
    }

    public void SetHeroHuntInfo(HeroBottomCtx hbc)
    {
        hbc.ShowHuntInfo = true;
        // float.Parse throws if huntHpRate is empty or missing. A value of 0 or below marks the
        // hero dead.
        hbc.HpProgress = float.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hbc.hid, UserRolesKey.huntHpRate.ToString()+string.Empty));
        if (hbc.HpProgress <= 0)
        {
            hbc.IsDie = true;
        }
        else
        {
            hbc.IsDie = false;
        }
    }

    /// <summary>
    /// Turns hunt info on for every item, but sets HpProgress only for the first list.Count items,
    /// looking each up by hid. Example: 6 items and 4 entries update items 0 to 3 and leave items 4
    /// and 5 unchanged. A hid not in the dictionary throws.
    /// </summary>
    public void ShowHeroHps(Dictionary<string, float> list)
    {
        for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
        {
            HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
            hbc.ShowHuntInfo = true;
            if (i < list.Count)
                hbc.HpProgress = list[hbc.hid];
        }
    }
    
    public void UpgradeHeroQuality()
    {
        // The current hero id is read before the refresh, which may reorder items, and is then
        // used to reselect that hero.
        string curHeroid = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
        RefreshBottom(true);
        SelectBottomItemByHid(curHeroid);
    }

	/// <summary>
	/// Refreshes with a resort, shows team checks for the team position with selection visible, and
	/// can click the previously current hero again.
	/// </summary>
	public void ResortHeros(bool isSelectLastHero = true)
	{
		string curHeroid = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
		RefreshBottom(true);
		ShowTeamChecks(false, UserRolesKey.pos, 2);
		if (isSelectLastHero)
		{
			SelectBottomItemByHid(curHeroid);
		}
	}

    /// <summary>
    /// Calls FirstOnClick on every item whose hid matches, because the loop does not stop at the
    /// first match.
    /// </summary>
    private void SelectBottomItemByHid(string hid)
    {
        for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
        {
            HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
            if (hbc.hid == hid)
                hbc.FirstOnClick();
        }

    }

    /// <summary>
    /// Enum overload that forwards the key's name to the string overload.
    /// </summary>
    public void ShowTeamChecks(bool isNotShowSelect, UserRolesKey posType = UserRolesKey.pos, int showType = 2)
    {
        ShowTeamChecks(isNotShowSelect, posType.ToString(), showType);
    }

    public void ShowTeamChecks(bool isNotShowSelect, string posType, int showType = 2)
    {
        // Only these eight slot keys are accepted. Any other key logs an error and leaves every
        // item unchanged.
        if (posType != UserRolesKey.guildPos.ToString() &&
            posType != UserRolesKey.pos.ToString() &&
            posType != UserRolesKey.defpos.ToString() &&
            posType != UserRolesKey.relicPos.ToString() &&
            posType != UserRolesKey.huntPos.ToString()&&
            posType != UserRolesKey.protossPos.ToString()&&
            posType != UserRolesKey.activityPos.ToString()&&
            posType != UserRolesKey.hugemoneyPos.ToString()
            )
        {
            Debuger.LogError("posType error");
            return;
        }
        for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
        {
            HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
            // ShowSelect is the inverse of isNotShowSelect, and both checks are cleared before the
            // slot type is applied.
            hbc.ShowSelect = !isNotShowSelect;
            hbc.ShowCheck = false;
            hbc.ShowPvpCheck = false;
            string teamSlot = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hbc.hid, posType);
            // showType 1 sets the defense check first and the team check second, so a hero in both
            // gets the team icon. ShowCheck was cleared just above, so the pvp condition depends
            // only on pvpSlot.
            if (showType == 1)
            {
                string pvpSlot = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hbc.hid, PosType.defpos.ToString());
                if (!string.IsNullOrEmpty(pvpSlot) && pvpSlot != "0" && !hbc.ShowCheck)
                {
                    hbc.ShowPvpCheck = true;
                    // Parses the pvp slot. Slots 1 through 3 get one icon and slot 4 and above
                    // another.
                    if (int.Parse(pvpSlot) < 4)
                        hbc.CheckIcon = "icon_into02";
                    else
                        hbc.CheckIcon = "icon_into07";
                }

                if (!string.IsNullOrEmpty(teamSlot) && teamSlot != "0")
                {
                    hbc.ShowCheck = true;
                    // Team slots 1 to 3 get "icon_into" and slot 4 or above gets "icon_into06".
                    // int.Parse throws on a non-numeric slot.
                    if (int.Parse(teamSlot) < 4)
                        hbc.CheckIcon = "icon_into";
                    else
                        hbc.CheckIcon = "icon_into06";
                }

            }
            else if (showType == 2)
            {
                if (!string.IsNullOrEmpty(teamSlot) && teamSlot != "0")
                {
                    hbc.ShowCheck = true;
                    if (int.Parse(teamSlot) < 4)
                        hbc.CheckIcon = "icon_into";
                    else
                        hbc.CheckIcon = "icon_into06";
                }
            }
            else if (showType == 3)
            {
                string pvpSlot = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hbc.hid, PosType.defpos.ToString());
                if (!string.IsNullOrEmpty(pvpSlot) && pvpSlot != "0" && !hbc.ShowCheck)
                {
                    hbc.ShowPvpCheck = true;
                    if (int.Parse(pvpSlot) < 4)
                        hbc.CheckIcon = "icon_into02";
                    else
                        hbc.CheckIcon = "icon_into07";
                }
            }
        }
    }

    /// <summary>
    /// Recomputes every item's mask for one bounty task. A hero's mask is cleared again when
    /// neither condition holds.
    /// </summary>
    public void ShowBountyMasks(BountyTaskItem bti)
    {
        for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
        {
            HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
            // Masks heroes below the task's star limit, and heroes already on a bounty.
            hbc.ShowMask = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hbc.hid, UserRolesKey.starlv + string.Empty)) < bti.starLimit || DataSingleton<UserDailyTaskMgr>.instance.IsBountyUpHero(hbc.hid);
        }
    }

    /// <summary>
    /// Masks banned heroes and picks a check icon from the hero's state: 1 or 3 gives into04, 2
    /// gives into05, 4 gives into03, and any other state hides the check. dic must hold every
    /// item's hid, hidden items included, or the lookup throws.
    /// </summary>
    public void ShowWorldFightPointMasks(Dictionary<string,WorldFightBanHero> dic)
    {
        for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
        {
            HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
            hbc.ShowMask =MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightPoint.IsBanHero(hbc.hid);
            hbc.ShowOtherCheck = true;
            if (dic[hbc.hid].state == 1 || dic[hbc.hid].state == 3)
            {
                hbc.CheckIcon = "icon_into04";
            }
            else if(dic[hbc.hid].state == 2)
            {
                hbc.CheckIcon = "icon_into05";
            }
            else if(dic[hbc.hid].state == 4)
            {
                hbc.CheckIcon = "icon_into03";
            }
            else
            {
                hbc.ShowOtherCheck = false;
            }
        }
    }

    /// <summary>
    /// The mask marks heroes UserRobMgr reports as up. ShowRob1Masks does the same with IsRobHero.
    /// </summary>
    public void ShowRobMasks()
    {
        for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
        {
            HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
            hbc.ShowMask = DataSingleton<UserRobMgr>.instance.IsUpHero(hbc.hid);
        }
    }

    public void ShowRob1Masks()
    {
        for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
        {
            HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
            hbc.ShowMask = DataSingleton<UserRobMgr>.instance.IsRobHero(hbc.hid);
        }
    }

    /// <summary>
    /// Clears only ShowPvpCheck. ShowMask is left unchanged.
    /// </summary>
    public void HidePvpMasks()
    {
        for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
        {
            HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
            hbc.ShowPvpCheck = false;
        }
    }

    public void HideAllMasks()
    {
        for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
        {
            HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
            hbc.ShowMask = false;
        }
    }

    /// <summary>
    /// Listed heroes get the "icon_into05" check. Only checks currently showing that icon are
    /// removed for unlisted heroes, so checks set with other icons stay.
    /// </summary>
    public void ShowRecoveryChecks(List<string> hids)
    {
        for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
        {
            HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
            string hid = hbc.hid;
            if (hids.Contains(hid))
            {
                hbc.ShowOtherCheck = true;
                hbc.CheckIcon = "icon_into05";
            }
            else if (hbc.ShowOtherCheck && hbc.CheckIcon == "icon_into05")
            {
                hbc.ShowOtherCheck = false;
            }
        }
    }

    /// <summary>
    /// With isShow true, exactly the listed heroes get a team check. With false, every check is
    /// cleared.
    /// </summary>
    public void ShowBottomChecks(bool isShow, List<string> hids)
    {
        for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
        {
            HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
            string hid = hbc.hid;
            if (isShow)
            {
                if (hids.Contains(hid))
                {
                    hbc.ShowCheck = true;
                    hbc.CheckIcon = "icon_into";
                }
                else
                {
                    hbc.ShowCheck = false;
                }
            }
            else
            {
                hbc.ShowCheck = false;
            }
        }
    }

    /// <summary>
    /// The check follows IsUpHero alone. The list overload below also checks heroes in hids.
    /// </summary>
    public void ShowRobUpChecks()
    {
        for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
        {
            HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
            string hid = hbc.hid;
            hbc.ShowCheck = DataSingleton<UserRobMgr>.instance.IsUpHero(hid);
            hbc.CheckIcon = "icon_into";
        }
    }

    public void ShowRobUpChecks(List<string> hids)
    {
        for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
        {
            HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
            string hid = hbc.hid;
            hbc.ShowCheck = DataSingleton<UserRobMgr>.instance.IsUpHero(hid) || hids.Contains(hid);
            hbc.CheckIcon = "icon_into";
        }
    }

    /// <summary>
    /// Same as ShowRobUpChecks, but uses IsRobHero. The list overload adds the heroes in hids.
    /// </summary>
    public void ShowRob1UpChecks()
    {
        for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
        {
            HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
            string hid = hbc.hid;
            hbc.ShowCheck = DataSingleton<UserRobMgr>.instance.IsRobHero(hid);
            hbc.CheckIcon = "icon_into";
        }
    }

    public void ShowRob1UpChecks(List<string> hids)
    {
        for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
        {
            HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
            string hid = hbc.hid;
            hbc.ShowCheck = DataSingleton<UserRobMgr>.instance.IsRobHero(hid) || hids.Contains(hid);
            hbc.CheckIcon = "icon_into";
        }
    }

    public void ClearSelect()
    {
        // Passing null to SelectIcon clears the stored selection and every IsSelect flag.
        SelectIcon(null);
    }

    public void ClickFirst()
    {
        RefreshBottom(true);
        // Refreshes first, then clicks item 0, so it relies on at least one item existing.
        pageBottomContext.HeroCollection.GetItem(0).FirstOnClick();
    }

    public void ClickHero(string hid)
    {
        // Refreshes first, then clicks only the first item whose hid matches. If none matches it
        // logs and nothing is clicked.
        RefreshBottom(true);
        for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
        {
            HeroBottomCtx hbc = pageBottomContext.HeroCollection.GetItem(i);
            if (hbc.hid == hid)
            {
                hbc.OnClick();
                return;
            }
        }
        Debuger.Log("pageBottom ClickHero error:hid:" + hid);
    }

    /// <summary>
    /// Frame number of the last handled click. It lets OnClickHero ignore a second click in the
    /// same frame.
    /// </summary>
    int lastClickFrame = 0;
    public void OnClickHero(HeroBottomCtx hbc)
    {
        // Example: two calls in the same frame run the selection and broadcast once. The second
        // call returns here.
        if (lastClickFrame == Time.frameCount)
        {
            return;
        }
        lastClickFrame = Time.frameCount;
        SelectIcon(hbc);
        // Broadcast after SelectIcon, so listeners can read the new selection from the context or
        // GetSelectedHid.
        Messenger<string>.Broadcast("OnClickBottom", hbc.hid);
    }

    /// <summary>
    /// Stores the selection in the shared context and marks only the item that is the same object
    /// as hbc. Two items with equal hids are still told apart.
    /// </summary>
    public void SelectIcon(HeroBottomCtx hbc)
    {
        pageBottomContext.selectHeroBottonCtx = hbc;
        for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
        {
            HeroBottomCtx heroCtx = pageBottomContext.HeroCollection.GetItem(i);
            if (hbc == null)
            {
                heroCtx.IsSelect = false;
                continue;
            }
            if (System.Object.ReferenceEquals(heroCtx, hbc))
            {
                heroCtx.IsSelect = true;
            }
            else
            {
                heroCtx.IsSelect = false;
            }
        }
    }

    /// <summary>
    /// Returns the hid of the first selected item, or null when nothing is selected.
    /// </summary>
    public string GetSelectedHid()
    {
        for (int i = 0; i < pageBottomContext.HeroCollection.Count; i++)
        {
            var heroBottomCtx = pageBottomContext.HeroCollection.GetItem(i);
            if (heroBottomCtx.IsSelect)
            {
                return heroBottomCtx.hid;
            }
        }
        return null;
    }

    void Update()
    {
        // Each frame while shown, sets both panels 5 above the target page. For example, a target
        // depth of 20 gives 25.
        if (targetPage && this.IsShow)
        {
            SetDepth(targetPage.Panel.depth + 5);
        }
    }
}
