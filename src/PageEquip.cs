/*
 * Drives the equipment detail page: it fills the shared PageEquipContext from an equipment id and
 * sends equip and unequip requests. Awake registers the page and takes its context from the main
 * page manager, so the context's buttons and this page act on the same object. Each bring-in, and
 * each return from a page opened over it, reruns OnPreBringIn. That reloads details for the
 * selected box's eid and, outside PvP, recomputes the red dot flags. A server equip-success
 * message refreshes the hero, closes the equipment page and recomputes those flags again.
 */
using System.Collections.Generic;
using EZData;
using UnityEngine;

public class PageEquip : TweenPage
{
    private PageEquipContext Context;
    public bool isPvp;

    protected override void Awake()
    {
        base.Awake();
        // Other code reaches this page through this slot, for example the equip list row and the
        // context's Change button.
        MonoSingleton<MainPageMgr>.instance.Context.pageEquip = this;
        Context = MonoSingleton<MainPageMgr>.instance.Context.pageEquipCtx;

        // Paired with the RemoveListener call in OnDestroy, so a destroyed page receives no more
        // callbacks.
        Messenger.AddListener("OnEquipSuccess", OnEquipSuccess);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("OnEquipSuccess", OnEquipSuccess);
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();

        // The context receives the PvP flag before any refresh, so its bindings see the mode of
        // the current showing.
        Context.IsPvp = isPvp;
        // An eid of "0" counts as an empty box, so nothing is loaded and the context keeps its
        // previous values.
        if (Context.currentBoxCtx != null && Context.currentBoxCtx.eid != "0")
        {
            RefreshEquipInfo(Context.currentBoxCtx.eid, isPvp);
        }

        // Red dots are computed only outside PvP.
        if (!isPvp)
        {
            RefreshRedPoint();
        }
    }

    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
    }

    protected override void OnBringOut()
    {
        base.OnBringOut();
    }

    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        base.OnCloseHigherPage(higherPage);
        // Reloads the data because a page opened above this one may have changed the equipment
        // shown.
        OnPreBringIn();
    }

    private void RefreshRedPoint()
    {
        Debug.Log("装备eid:" + Context.eid);
        // A null, empty or "0" eid clears both red dots. Otherwise the change dot asks whether the
        // current hero has a better item for this Career text, and the up-star dot asks whether
        // this item can gain a star.
        if (!string.IsNullOrEmpty(Context.eid) && Context.eid != "0")
        {
            Context.IsShowChangeRedPoint = DataSingleton<UserEquipMgr>.instance.HasBetterEquip(Context.eid,
                Context.Career, MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId);
            Context.IsShowUpStarRedPoint = DataSingleton<UserEquipMgr>.instance.IsCanUpStarEquip(Context.eid);
            Debug.Log("装备升星:" + DataSingleton<UserEquipMgr>.instance.IsCanUpStarEquip(Context.eid));
        }
        else
        {
            Context.IsShowChangeRedPoint = false;
            Context.IsShowUpStarRedPoint = false;
        }
    }


    public void OnClickChange()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageShowEquipList(true, 0, 0, "1");
    }

    public void OnClickDown()
    {
        // Removes the item locally before the server replies, then sends the unequip request for
        // the current hero.
        DataSingleton<UserRolesMgr>.instance.UnLoadEquipment(Context.eid);
        RequestEquip(MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId, Context.eid, false);
    }

    public void RefreshEquipInfo(string eid, bool isPvp = false)
    {
        // wid is the item's cid read from the user equipment data; it selects the special cases
        // below and feeds the soul and suit checks.
        string wid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid + "", isPvp);
        var config = DataSingleton<UserEquipMgr>.instance.GetEquipConfigValueWithRise(eid, isPvp, true);

        // When no config is found, the context keeps the previous item's values and only the
        // max-advance check below runs.
        if (config != null)
        {
            this.Context.eid = eid;
            this.Context.StarLv = DataSingleton<UserEquipMgr>.instance.GetStarLv(eid, isPvp);

            DataSingleton<UserEquipMgr>.instance.SetEquipAttrs(wid, config, this.Context.EquipAttriCollection,
                this.Context.RateAttriCollection);
            this.Context.IconName = config[EquipKey.icon + string.Empty];
            this.Context.Descript = config[EquipKey.descp + string.Empty];

            this.Context.Name = DataSingleton<UserEquipMgr>.instance.GetColorEquipNameWithSoul(eid, isPvp);
            this.Context.Level = "Lv" + DataSingleton<UserEquipMgr>.instance.GetEquipLevel(eid, isPvp);

            int colorIndex = DataSingleton<UserEquipMgr>.instance.GetEquipColor(eid, isPvp);
            // Up-star is offered only for a color index of 4 or above, and only while
            // IsPageInLevel reports PageHero.
            this.Context.ShowUpStar = (colorIndex) >= 4 && MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageHero");
            string str = DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(colorIndex.ToString(),
                EquipConsumeKey.wearNeedStar);
            // Chains two lookups: the color index selects a wearNeedStar key in EquipConsumeMgr,
            // that key selects a heroquality text in RoleStarMgr, and a localized suffix is then
            // appended.
            this.Context.LimitStar = DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName(str,
                                         RoleStarKey.heroquality) +
                                     DataSingleton<LocalizationMgr>.instance.GetValue("品阶");

            // The level text is "Lv" followed by the number, so only a level of exactly 30 becomes
            // "MAX".
            if (this.Context.Level == "Lv30")
            {
                this.Context.Level = "MAX";
            }

            this.Context.Career = string.Format("{0}({1})",
                Tools.GetEquipmentTypeName(config[EquipKey.component + string.Empty]),
                Tools.GetCareerName(config[EquipKey.profNeed + string.Empty]));

            if (!isPvp)
            {
                // Priority order: the three listed cids give type 3, otherwise an advanceable item
                // gives 2, otherwise a strengthenable one gives 1. If none of these hold,
                // StrengthType keeps whatever value it had before.
                if (wid == "119997" || wid == "119998" || wid == "119999")
                {
                    this.Context.StrengthType = 3;
                }
                else if (DataSingleton<UserEquipMgr>.instance.IsEquipCanAdvance(eid))
                {
                    this.Context.StrengthType = 2;
                }
                else if (DataSingleton<UserEquipMgr>.instance.IsEquipCanStrenghten(eid))
                {
                    this.Context.StrengthType = 1;
                }

                this.Context.IsCanSoul = DataSingleton<UserEquipMgr>.instance.IsCanSoul(wid);
                this.Context.IsCanSuit = DataSingleton<UserEquipMgr>.instance.IsCanSuit(wid);
            }

            this.Context.EquipTag = DataSingleton<UserEquipMgr>.instance.GetEquipTagIcon(eid, isPvp);
            this.Context.SoulDescript = DataSingleton<UserEquipMgr>.instance.GetSoulDescript(eid, isPvp);
        }

        // Runs even when config is null and even in PvP, and replaces any type chosen above with 0
        // once the item is fully advanced.
        if (DataSingleton<UserEquipMgr>.instance.IsMaxAdvance(eid))
        {
            this.Context.StrengthType = 0;
        }
    }

    /// <summary>
    /// Linear search by reference that returns -1 when the row is not in the collection.
    /// </summary>
    private int GetItemIndex(EquipScrollItemCtx bic, Collection<EquipScrollItemCtx> collection)
    {
        for (int i = 0; i < collection.Count; i++)
        {
            if (collection.GetItem(i) == bic)
            {
                return i;
            }
        }

        return -1;
    }

    private void RequestEquip(string hid, string eid, bool isUpOrDown)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("rid", hid);
        dic.Add("eid", eid);
        // op is "1" to equip and "0" to unequip, and the request is sent under code "2025".
        dic.Add("op", isUpOrDown ? "1" : "0");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2025", dic, true);
    }

    void OnEquipSuccess()
    {
        // Returns early if no hero page is registered, because the hero refresh needs that page.
        if (MonoSingleton<MainPageMgr>.instance.Context.pageHero == null)
            return;
        string hid = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
        MonoSingleton<MainPageMgr>.instance.Context.pageHero.RefreshHeroInfo(hid);
        MonoSingleton<MainPageMgr>.instance.BringEquipPage(false, false);
        RefreshRedPoint();
    }
}
