using System;
using System.Collections.Generic;
using UnityEngine;
public class PageTuntableReward : TweenPage
{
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
    /// <summary>
    /// Builds the preview list for bagIndex. Bag 15 lists its entries directly; other bags are
    /// first expanded through the store table into item strings. Ids starting with "13" are
    /// expanded into their contained item ids. The list keeps first-seen order and drops
    /// duplicates.
    /// </summary>
    private void BringRewardData()
    {
        List<string> itemsByBags = DataSingleton<RaffleItemMgr>.instance.GetItemsByBags(this.bagIndex);
        Debuger.Log("bagIndex=" + this.bagIndex);
        List<string> list = new List<string>();
        if (this.bagIndex != "15")
        {
            for (int i = 0; i < itemsByBags.Count; i++)
            {
                // Only the part before the first '&' is used as an id; the rest of the entry is
                // ignored.
                string text = itemsByBags[i].Split(new char[]
                {
                    '&'
                })[0];
                List<string> itemsByIdString = DataSingleton<StoreMgr>.instance.GetItemsByIdString(text, StoreKey.item);
                for (int j = 0; j < itemsByIdString.Count; j++)
                {
                    string text2 = itemsByIdString[j];
                    string text3 = text2.Split(new char[]
                    {
                        '&'
                    })[0];
                    string item = string.Empty;
                    // IndexOf(...) == 0 means the id starts with "13". Such an id is never added
                    // itself, only the ids it expands to.
                    if (text3.IndexOf("13") == 0)
                    {
                        List<string> list2 = DataSingleton<PackageMgr>.instance.ItemIdsList(text3);
                        for (int k = 0; k < list2.Count; k++)
                        {
                            if (!list.Contains(list2[k]))
                            {
                                list.Add(list2[k]);
                            }
                        }
                    }
                    else
                    {
                        item = text3;
                    }
                    // item stays empty for expanded ids, so only plain ids get added here.
                    if (!string.IsNullOrEmpty(item) && !list.Contains(item))
                    {
                        list.Add(item);
                    }
                }
            }
        }
        else
        {
            for (int l = 0; l < itemsByBags.Count; l++)
            {
                string text4 = itemsByBags[l].Split(new char[]
                {
                    '&'
                })[0];
                string text5 = text4;
                string item2 = string.Empty;
                if (text5.IndexOf("13") == 0)
                {
                    List<string> list3 = DataSingleton<PackageMgr>.instance.ItemIdsList(text5);
                    for (int m = 0; m < list3.Count; m++)
                    {
                        if (!list.Contains(list3[m]))
                        {
                            list.Add(list3[m]);
                        }
                    }
                }
                else
                {
                    item2 = text5;
                }
                if (!string.IsNullOrEmpty(item2) && !list.Contains(item2))
                {
                    list.Add(item2);
                }
            }
        }
        List<HeroAndItemContext> list4 = new List<HeroAndItemContext>();
        Debuger.Log("ItemIds=" + MiniJSON.Json.Serialize(list));
        for (int n = 0; n < list.Count; n++)
        {
            HeroAndItemContext heroAndItemContext = new HeroAndItemContext();
            string text6 = list[n].Split(new char[]
            {
                '&'
            })[0];
            heroAndItemContext.Icon = Tools.GetIconByDataId(text6);
            heroAndItemContext.Name = Tools.GetNameByDataId(text6);
            heroAndItemContext.Id = text6;
            // A hero is an id longer than five characters that starts with "10". Its frame names
            // use the id's last character, e.g. an id ending in 3 gives "head_box03b" and
            // "head_box031a".
            if (text6.Length > 5 && text6.IndexOf("10") == 0)
            {
                heroAndItemContext.IsHero = true;
                heroAndItemContext.HeroBg = "head_box0" + text6.Split(new char[]
                {
                    '&'
                })[0].Substring(text6.Split(new char[]
                {
                    '&'
                })[0].Length - 1, 1) + "b";
                heroAndItemContext.HeroBox = "head_box0" + text6.Split(new char[]
                {
                    '&'
                })[0].Substring(text6.Split(new char[]
                {
                    '&'
                })[0].Length - 1, 1) + "1a";
                heroAndItemContext.Stars = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(text6, RoleKey.star);
            }
            else
            {
                heroAndItemContext.IsHero = false;
            }
            list4.Add(heroAndItemContext);
        }
        // Copies the new list into the bound RewardList through a coroutine. ResetPosition runs
        // straight after the start call, so it may run before the copy finishes.
        base.StartCoroutine(Tools.DelayCopyContextList<HeroAndItemContext>(list4, this.tuntableRewardContext.RewardList, 0));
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
    /// <summary>
    /// Title by bag index; any bag other than 14, 17 or 15 gets an empty title.
    /// </summary>
    public override string GetPageName()
    {
        if (this.bagIndex == "14")
        {
            return DataSingleton<LocalizationMgr>.instance.GetValue("转盘预览", new object[0]);
        }
        if (this.bagIndex == "17")
        {
            return DataSingleton<LocalizationMgr>.instance.GetValue("抽奖预览", new object[0]);
        }
        if (this.bagIndex == "15")
        {
            return DataSingleton<LocalizationMgr>.instance.GetValue("抽奖奖励", new object[0]);
        }
        return string.Empty;
    }
}
