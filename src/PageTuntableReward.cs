/*
 * Builds the preview list of rewards for one raffle bag and shows it in a scroll view. When the
 * page is about to appear, BringRewardData turns the bag's entries into a de-duplicated list of
 * item ids and expands ids that begin with "13" through PackageMgr. It then creates one
 * HeroAndItemContext per id and copies the list into the shared tuntableRewardContext.RewardList
 * through a coroutine. bagIndex decides both how entries are resolved and which localized title
 * GetPageName returns, so it must be set before the page is brought in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class PageTuntableReward : TweenPage
{
    /// <summary>
    /// Taken from MainPageMgr in Awake, so it is null until Awake has run.
    /// </summary>
    private TuntableRewardContext tuntableRewardContext;
    public string bagIndex;
    public UIScrollView usv;
    public PageTuntableReward()
    {
    }
    protected override void Awake()
    {
        base.Awake();
        this.tuntableRewardContext = MonoSingleton<MainPageMgr>.instance.Context.tuntableRewardContext;
    }
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        this.BringRewardData();
    }
    public override void OnClickBack()
    {
        base.OnClickBack();
        MonoSingleton<MainPageMgr>.instance.BringPageTuntableReward(false, "14");
    }
    private void BringRewardData()
    {
        // For each entry, the text before the first '&' is the id used below. For example, an
        // entry "A&3" yields "A".
        List<string> itemsByBags = DataSingleton<RaffleItemMgr>.instance.GetItemsByBags(this.bagIndex);
        Debuger.Log("bagIndex=" + this.bagIndex);
        List<string> itemIds = new List<string>();
        // For any bag other than "15", an entry id is a store id: its store items are looked up
        // and each item id is the text before that item's '&'. For bag "15", the entry ids are
        // used as item ids directly.
        if (this.bagIndex != "15")
        {
            for (int i = 0; i < itemsByBags.Count; i++)
            {
                string storeId = itemsByBags[i].Split(new char[]
                {
                    '&'
                })[0];
                List<string> itemsByIdString = DataSingleton<StoreMgr>.instance.GetItemsByIdString(storeId, StoreKey.item);
                for (int j = 0; j < itemsByIdString.Count; j++)
                {
                    string storeItem = itemsByIdString[j];
                    string itemId = storeItem.Split(new char[]
                    {
                        '&'
                    })[0];
                    string plainId = string.Empty;
                    // IndexOf returning 0 means the id starts with "13". Such an id is replaced by
                    // the ids PackageMgr.ItemIdsList returns for it, and each of those is added
                    // only if it is not already present.
                    if (itemId.IndexOf("13") == 0)
                    {
                        List<string> packageItemIds = DataSingleton<PackageMgr>.instance.ItemIdsList(itemId);
                        for (int k = 0; k < packageItemIds.Count; k++)
                        {
                            // Contains is a linear scan, so de-duplication cost grows with the
                            // square of the list length. It keeps ids in first-seen order.
                            if (!itemIds.Contains(packageItemIds[k]))
                            {
                                itemIds.Add(packageItemIds[k]);
                            }
                        }
                    }
                    else
                    {
                        plainId = itemId;
                    }
                    // plainId stays empty for expanded ids, so only plain ids get added here.
                    if (!string.IsNullOrEmpty(plainId) && !itemIds.Contains(plainId))
                    {
                        itemIds.Add(plainId);
                    }
                }
            }
        }
        else
        {
            // Same expansion and de-duplication as the branch above, without the store lookup.
            for (int l = 0; l < itemsByBags.Count; l++)
            {
                string bagEntryId = itemsByBags[l].Split(new char[]
                {
                    '&'
                })[0];
                string itemId = bagEntryId;
                string plainId = string.Empty;
                if (itemId.IndexOf("13") == 0)
                {
                    List<string> packageItemIds = DataSingleton<PackageMgr>.instance.ItemIdsList(itemId);
                    for (int m = 0; m < packageItemIds.Count; m++)
                    {
                        if (!itemIds.Contains(packageItemIds[m]))
                        {
                            itemIds.Add(packageItemIds[m]);
                        }
                    }
                }
                else
                {
                    plainId = itemId;
                }
                if (!string.IsNullOrEmpty(plainId) && !itemIds.Contains(plainId))
                {
                    itemIds.Add(plainId);
                }
            }
        }
        List<HeroAndItemContext> rewardContexts = new List<HeroAndItemContext>();
        Debuger.Log("ItemIds=" + MiniJSON.Json.Serialize(itemIds));
        for (int n = 0; n < itemIds.Count; n++)
        {
            HeroAndItemContext heroAndItemContext = new HeroAndItemContext();
            // Ids that came from PackageMgr.ItemIdsList were not split earlier, so this removes
            // any '&' suffix they carry.
            string itemId = itemIds[n].Split(new char[]
            {
                '&'
            })[0];
            heroAndItemContext.Icon = Tools.GetIconByDataId(itemId);
            heroAndItemContext.Name = Tools.GetNameByDataId(itemId);
            heroAndItemContext.Id = itemId;
            // An id longer than five characters that starts with "10" is treated as a hero. HeroBg
            // and HeroBox are built from the id's last character: "100123" gives "head_box03b" and
            // "head_box031a". Stars is read from RoleMgr.
            if (itemId.Length > 5 && itemId.IndexOf("10") == 0)
            {
                heroAndItemContext.IsHero = true;
                heroAndItemContext.HeroBg = "head_box0" + itemId.Split(new char[]
                {
                    '&'
                })[0].Substring(itemId.Split(new char[]
                {
                    '&'
                })[0].Length - 1, 1) + "b";
                heroAndItemContext.HeroBox = "head_box0" + itemId.Split(new char[]
                {
                    '&'
                })[0].Substring(itemId.Split(new char[]
                {
                    '&'
                })[0].Length - 1, 1) + "1a";
                heroAndItemContext.Stars = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(itemId, RoleKey.star);
            }
            else
            {
                heroAndItemContext.IsHero = false;
            }
            rewardContexts.Add(heroAndItemContext);
        }
        // The contexts are handed to Tools.DelayCopyContextList as a coroutine, with 0 as its last
        // argument, rather than being written into RewardList directly.
        base.StartCoroutine(Tools.DelayCopyContextList<HeroAndItemContext>(rewardContexts, this.tuntableRewardContext.RewardList, 0));
        // Unity's bool conversion of the component skips the reset when no scroll view is assigned
        // or it has been destroyed.
        if (this.usv)
        {
            this.usv.ResetPosition();
        }
    }
    private void Start()
    {
    }
    private void Update()
    {
    }
    public override string GetPageName()
    {
        // Any bag index other than "14", "17" or "15" gets an empty title.
        if (this.bagIndex == "14")
        {
            return DataSingleton<LocalizationMgr>.instance.GetValue("转盘预览");
        }
        if (this.bagIndex == "17")
        {
            return DataSingleton<LocalizationMgr>.instance.GetValue("抽奖预览");
        }
        if (this.bagIndex == "15")
        {
            return DataSingleton<LocalizationMgr>.instance.GetValue("抽奖奖励");
        }
        return string.Empty;
    }
}
