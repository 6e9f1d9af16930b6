/*
 * Shows, read-only, the hero team and fight value that come back in Guild_req_battleMgr's user
 * data. On each show, BrushHeroData clears the shared hero collection and sets the fight value
 * from the sword field. It then parses the crops JSON array into display entries. Each entry's
 * frame, camp, level and stars come from the hero's cid, exp, node, proexp and starlv fields. The
 * entries are NewHeroInfor objects, whose click handler does nothing.
 */
using EZData;
using MiniJSON;
using System.Collections.Generic;
using UnityEngine;

public class HugemoneyShowHeroContext : EZData.Context
{
    /// <summary>
    /// Holds the hero collection and fight value that this page's bindings display.
    /// </summary>
    public HuntFightPageContext huntFightPageCtx { get; private set; }   // 英雄容器的上下文
    public HugemoneyShowHeroContext()
    {
        huntFightPageCtx = new HuntFightPageContext();
    }
}

public class NewHeroInfor : HeroBottomCtx { 
    /// <summary>
    /// Left empty so that clicking a shown hero does nothing.
    /// </summary>
    public override void OnClick()
    {
 
    }
}

public class PageHugemoneyShowHero : TweenPage
{
    HugemoneyShowHeroContext hugemoneyShowHeroContext;

    //   初始化
    protected override void Awake()
    {
        base.Awake();
        hugemoneyShowHeroContext = MonoSingleton<MainPageMgr>.instance.Context.hugemoneyShowHeroContext;
        MonoSingleton<MainPageMgr>.instance.Context.pageHugemoneyShowHero = this;
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Rebuilds the shown team every time the page comes in, so the display reflects the
        // current Guild_req_battleMgr data.
        BrushHeroData();
    }

    void BrushHeroData()
    {
        if (hugemoneyShowHeroContext.huntFightPageCtx.HeroCollection != null && hugemoneyShowHeroContext.huntFightPageCtx.HeroCollection.Count >= 1)
        {
            // Clearing first stops entries from an earlier showing from piling up.
            hugemoneyShowHeroContext.huntFightPageCtx.HeroCollection.Clear();
        }

        hugemoneyShowHeroContext.huntFightPageCtx.FightVal = DataSingleton<Guild_req_battleMgr>.instance.GetUserData(Guild_req_battleKey.sword);
        string crops = DataSingleton<Guild_req_battleMgr>.instance.GetUserData(Guild_req_battleKey.crops);
        // If crops does not deserialize to a list, an empty list is used and no heroes are added.
        List<object> heroData = Json.Deserialize(crops) as List<object> ?? new List<object>();
        for (int i = 0; i < heroData.Count; i++)
        {
            Dictionary<string, object> heroDic = heroData[i] as Dictionary<string, object>;
            NewHeroInfor newHeroInfor = new NewHeroInfor();
            newHeroInfor.IconName = DataSingleton<UserRolesMgr>.instance.GetSkinIconByHeroID(heroDic["cid"].ToString());
            var cid = heroDic["cid"].ToString();
            // The frame name uses the last character of cid. Example: cid "1054" gives
            // "head_box04b", and the same digit 4 is passed below as the quality for the star
            // count.
            newHeroInfor.StepBg = "head_box0" + cid.Substring(cid.Length - 1, 1) + "b";
            newHeroInfor.Camp = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroDic["cid"].ToString(), RoleKey.camp.ToString());
            // exp, node, proexp and starlv are parsed with int.Parse, so a missing key or a
            // non-numeric value throws and stops the loop.
            newHeroInfor.LevelLabel = "Lv" + DataSingleton<ExpMgr>.instance.GetHeroLevel(int.Parse(heroDic["exp"].ToString()));
            var realNode = Tools.GetRealNode(cid, int.Parse(heroDic[UserRolesKey.node.ToString()].ToString()), int.Parse(heroDic[UserRolesKey.proexp.ToString()].ToString()));
            var star = Tools.GetHeroStarByQualityAndNode(int.Parse(cid.Substring(cid.Length - 1, 1)), int.Parse(realNode));
            newHeroInfor.SetStarLv(star);
            newHeroInfor.StepBorder = Tools.GetHeroBoxByStarLv(int.Parse(heroDic[UserRolesKey.starlv.ToString()].ToString()));
            // Entries are marked shown because each one stands for a hero that was actually sent.
            newHeroInfor.IsShow = true;
            hugemoneyShowHeroContext.huntFightPageCtx.HeroCollection.Add(newHeroInfor);
        }
    }

    #region Unity事件


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    #endregion
}
