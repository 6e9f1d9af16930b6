/*
 * Plays the bounty mission result screen: it reads the reward payload, builds one hero entry per
 * role with gained experience, and animates each hero's level and progress from old to new
 * experience over a fixed time. Awake registers the page and takes the shared
 * PageBountyRewardContext from MainPageMgr. Each time the page is brought in, Show rebuilds the
 * hero and reward lists and restarts the timer that Update advances. The same timer gates
 * OnClickMask, so the screen can only be closed after the animation time has passed.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageBountyReward : TweenPage
{
    /// <summary>
    /// Must be a dictionary whose "data" entry holds a "roles" map from role id to new total
    /// experience, and optionally a "rewards" map. Show casts and indexes it directly when the page
    /// is brought in.
    /// </summary>
    public object rewards; // 赏金任务的奖励
    private PageBountyRewardContext context;
    /// <summary>
    /// Seconds elapsed since Show; the animation runs while this is below lastTime.
    /// </summary>
    private float disTime = 0f;
    private float lastTime = 1.5f;

    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageBountyReward = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageBountyRewardCtx;
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        Show();
    }

    private void Show()
    {
        disTime = 0f;
        Dictionary<string, object> data_d = rewards as Dictionary<string, object>;
        Dictionary<string, object> data = data_d["data"] as Dictionary<string, object>;
        Dictionary<string, object> roles = data["roles"] as Dictionary<string, object>;
        List<BountyHeroExpContext> bhecList = new List<BountyHeroExpContext>();
        foreach (KeyValuePair<string, object> role in roles)
        {
            string id = role.Key;
            // cid must have at least five characters, because characters at positions 2 to 4
            // become the index used for the icon, quality and sprite names.
            string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(id, UserRolesKey.cid + string.Empty);
            BountyHeroExpContext bhec = new BountyHeroExpContext();
            bhec.IsShow = true;
            // An empty node value falls back to "1" for the border sprite name.
            string node = string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(id, UserRolesKey.node + string.Empty)) ? "1" : DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(id, UserRolesKey.node + string.Empty);
            string index = cid.Substring(2, 3);
            bhec.HeroIcon = DataSingleton<HeroSkinMgr>.instance.GetSkinIcon("10" + index + "1");
            bhec.HeroBg = "head_box0" + DataSingleton<UserRolesMgr>.instance.GetHeroQuByRoleId(index) + "b";
            bhec.HeroBox = "head_box0" + DataSingleton<UserRolesMgr>.instance.GetHeroQuByRoleId(index) + node + "a";
            // The old total must be read here, before the next line overwrites the stored
            // experience with the new total from the payload.
            bhec.oldExp = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(id, UserRolesKey.exp + string.Empty));
            bhec.newExp = int.Parse(role.Value.ToString());
            DataSingleton<UserRolesMgr>.instance.IdDataDic[id][UserRolesKey.exp + string.Empty] = role.Value.ToString();
            bhec.HeroStarNumber = "star0" + DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(id, UserRolesKey.starlv + string.Empty);
            // With an old total of 100 and a new total of 400, the label reads "EXP +300".
            bhec.AddHeroExp = string.Format("EXP +{0}", bhec.newExp - bhec.oldExp);
            // Called with the old total so the bar starts at the pre-reward position and sets the
            // baseline HeroCurrentExp that later steps compare against.
            UpdateHeroInfo(bhec, bhec.oldExp);
            bhecList.Add(bhec);
        }
        Tools.CopyContextList(bhecList, context.LevelUpHeros);

		if (data.ContainsKey("rewards"))
		{
			// This local shadows the rewards field and holds only the inner "rewards" map.
			Dictionary<string, object> rewards = data["rewards"] as Dictionary<string, object>;
			// 刷新关卡底部货币显示
			SetBottomRewards(rewards);
		}
    }

    /// <summary>
    /// 显示英雄本次修行的刷新信息
    /// </summary>
    private void UpdateHeroInfo(BountyHeroExpContext bhec, int curExp)
    {
        // Hidden entries are skipped; Show sets IsShow on each entry it creates.
        if (!bhec.IsShow)
        {
            return;
        }
        int heroLevel = DataSingleton<ExpMgr>.instance.GetHeroLevel(curExp);
        bhec.HeroLevel = heroLevel + string.Empty;
        int totalHeroExp = DataSingleton<ExpMgr>.instance.GetTotalExpByType(heroLevel, ExpKey.heroExp);
        int levelHeroExp = DataSingleton<ExpMgr>.instance.GetExpByLevel(heroLevel, ExpKey.heroExp);
        if (DataSingleton<ExpMgr>.instance.GetMaxLevel(ExpKey.heroExp) == heroLevel)
        {
            bhec.HeroCurrentExp = 1;
        }
        else
        {
            // Progress is (curExp - GetTotalExpByType) / GetExpByLevel, capped at 1. With 200 and
            // 100 from those calls and curExp 250, progress is 0.5.
            float heroCurExp = (curExp - totalHeroExp) / (levelHeroExp * 1f);
            heroCurExp = Mathf.Min(heroCurExp, 1);
            // A drop in progress means the interpolation crossed into a new level. Setting each
            // effect string to empty before "1" makes the value change even on a second level-up.
            if (heroCurExp < bhec.HeroCurrentExp)
            {
                bhec.LevelUpEffect = string.Empty;
                bhec.LevelUpEffect = "1";
                bhec.LevelUpShowEffect = string.Empty;
                bhec.LevelUpShowEffect = "1";
                bhec.LevelUp = true;
            }
            bhec.HeroCurrentExp = heroCurExp;
        }
    }

    void Update()
    {
        // Once the list is empty or the time is up, heroes are no longer updated. The timer still
        // advances up to lastTime, so OnClickMask unlocks even with no heroes.
        if (context.LevelUpHeros.Count == 0 || disTime >= lastTime)
        {
            if (disTime < lastTime)
            {
                disTime += Time.deltaTime;
            }
            return;
        }
        for (int i = 0; i < context.LevelUpHeros.Count; i++)
        {
            BountyHeroExpContext bhec = context.LevelUpHeros.GetItem(i);
            int moveExp = bhec.newExp - bhec.oldExp;
            // Linear interpolation over lastTime: with oldExp 100, newExp 400 and disTime 0.75 of
            // 1.5 seconds, currentExp is 0.5 * 300 + 100 = 250.
            int currentExp = (int)((disTime / lastTime) * moveExp) + bhec.oldExp;
            UpdateHeroInfo(bhec, currentExp);
        }
        disTime += Time.deltaTime;
    }

    private void SetBottomRewards(Dictionary<string, object> rewards)
    {
        // Press handlers are attached to each item before the list is copied into the bound
        // Rewards collection.
        List<BaseItemContext> bicList = DataSingleton<UserMgr>.instance.GetRewardList(rewards);
        for (int i = 0; i < bicList.Count; i++)
        {
            bicList[i].press = OnPressItem;
            bicList[i].pressUp = OnPressUpItem;
        }
        Tools.CopyContextListByClear(bicList, context.Rewards, false);
    }

    /// <summary>
    /// 点击mask隐藏赏金任务奖励界面
    /// </summary>
    public void OnClickMask()
    {
        // 如果显示时间小于lastTime 则
        if (disTime < lastTime)
        {
            return;
        }
        // Closes the page through MainPageMgr only once the animation time has passed.
        MonoSingleton<MainPageMgr>.instance.BringPageBountyReward(false, null);
    }

    public void OnPressItem(BaseItemContext bic)
    {
        // Shows the custom tip for the pressed item's CID above it; OnPressUpItem hides it again.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    public void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
}
