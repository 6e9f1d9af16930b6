/*
 * Fills the operation-team list with one row per entry in Guild_req_battleMgr.IdDataDic. Each row
 * carries the player's avatar, VIP label, name, fight value, a hero line-up parsed from JSON and,
 * when the entry's idx is 1 to 10, a localized team-order label. Awake fetches the shared
 * HugemoneyOperationTeamContext from MainPageMgr and registers this page there. Each time the page
 * is about to be shown, OnPreBringIn rebuilds the list from scratch. Every row gets the page's
 * RankingID so its click handler can pass it on when a candidate is picked.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;


public class PageHugemoneyOperationTeam : TweenPage
{
    /// <summary>
    /// Optional; when assigned, it is reset to its start position before each rebuild.
    /// </summary>
    public UIScrollView uv;
    private HugemoneyOperationTeamContext hugemoneyOperationTeamContext;
    /// <summary>
    /// Copied into every row built by BrushOperateData. Rows built earlier keep the value they were
    /// given, so it has to be set before the page is shown.
    /// </summary>
    public string RankingID = string.Empty;
    protected override void Awake()
    {

        base.Awake();
        // Awake must run before OnPreBringIn, because BrushOperateData writes into this shared
        // context. Registering the page lets other code reach it through MainPageMgr.Context.
        hugemoneyOperationTeamContext = MonoSingleton<MainPageMgr>.instance.Context.hugemoneyOperationTeamContext;
        MonoSingleton<MainPageMgr>.instance.Context.pageHugemoneyOperationTeam = this;
    }

    /// <summary>
    /// Builds a HeroBottomCtx for the Numb-th hero (1-based) of a JSON hero array. Numb 2 picks
    /// index 1, and a Numb outside 1..Count matches no entry.
    /// </summary>
    private void SetHeroData(HeroBottomCtx hbctx, string HeroInfor, int Numb)
    {
        List<object> HeroList = Json.Deserialize(HeroInfor) as List<object>;
        for (int i = 0; i < HeroList.Count; i++)
        {
            if (Numb - 1 == i)
            {
                Dictionary<string, object> Heroi = HeroList[i] as Dictionary<string, object>;
                HeroBottomCtx heroCtx = new HeroBottomCtx();
                heroCtx.IconName = Heroi["cid"].ToString();
                string heroID = Heroi["cid"].ToString();
                // The last character of the hero id picks the frame background: cid "10023" gives
                // "head_box03b".
                heroCtx.StepBg = "head_box0" + heroID.Substring(heroID.Length - 1, 1) + "b";
                heroCtx.Camp = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(Heroi["cid"].ToString(), RoleKey.camp.ToString());
                heroCtx.Level = "Lv" + DataSingleton<ExpMgr>.instance.GetHeroLevel(int.Parse(Heroi["exp"].ToString()));
                heroCtx.LevelLabel = ("Lv" + DataSingleton<ExpMgr>.instance.GetHeroLevel(int.Parse(Heroi["exp"].ToString())));
                string RealNode = Tools.GetRealNode(heroID, int.Parse(Heroi[UserRolesKey.node.ToString()].ToString()), int.Parse(Heroi[UserRolesKey.proexp.ToString()].ToString()));
                // The same last character is parsed as the quality passed with the real node, so a
                // non-digit there makes int.Parse throw.
                string StarLv = Tools.GetHeroStarByQualityAndNode(int.Parse(heroID.Substring(heroID.Length - 1, 1)), int.Parse(RealNode));

                heroCtx.SetStarLv(StarLv);
                heroCtx.StepBorder = Tools.GetHeroBoxByStarLv(int.Parse(Heroi[UserRolesKey.starlv.ToString()].ToString()));
                hbctx = heroCtx;

            }
        }

    }

    /// <summary>
    /// Rebuilds just before the page is shown, so the rows reflect Guild_req_battleMgr as it is at
    /// that moment.
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        BrushOperateData();
    }

    void BrushOperateData()
    {
        if (uv != null)
        {
            uv.ResetPosition();
        }

        // Clearing first means rows from an earlier showing are replaced rather than appended to.
        if (hugemoneyOperationTeamContext.GMemberList != null && hugemoneyOperationTeamContext.GMemberList.Count >= 1)
        {
            hugemoneyOperationTeamContext.GMemberList.Clear();
        }

        // Builds one row per IdDataDic entry, in the dictionary's enumeration order. Each entry
        // must hold the uid, head, recharge, nickname, sword, crops and idx keys, or the
        // dictionary indexer throws.
        foreach (KeyValuePair<string, Dictionary<string, string>> grItem in DataSingleton<Guild_req_battleMgr>.instance.IdDataDic)
        {
            HugemoneySelectTeamInfor selectTeam = new HugemoneySelectTeamInfor();
            selectTeam.Uid = grItem.Value[Guild_req_battleKey.uid.ToString()];
            string head = grItem.Value[Guild_req_battleKey.head.ToString()];
            selectTeam.UserIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroIcon);
            selectTeam.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBg);
            selectTeam.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBox);
            int recharge = int.Parse(grItem.Value[Guild_req_battleKey.recharge.ToString()]);
            // The VIP label is set only for a level above zero; otherwise it keeps the new row's
            // default.
            if (DataSingleton<VipMgr>.instance.GetVipLevelByRecharge(recharge) > 0)
            {
                selectTeam.VipLevel = "VIP " + DataSingleton<VipMgr>.instance.GetVipLevelByRecharge(recharge).ToString();
            }
            selectTeam.UserName = grItem.Value[Guild_req_battleKey.nickname.ToString()];
            selectTeam.FightValue = grItem.Value[Guild_req_battleKey.sword.ToString()];
            selectTeam.RankingID = RankingID;
            string Crops = grItem.Value[Guild_req_battleKey.crops.ToString()];
            string userName = DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname);
            selectTeam.HeroList.Clear();


            // crops must be a JSON array of hero objects with cid, exp, node, proexp and starlv;
            // each object becomes one NewHeroInfor in the row.
            List<object> HeroList = Json.Deserialize(Crops) as List<object>;
            for (int j = 0; j < HeroList.Count; j++)
            {

                Dictionary<string, object> Heroi = HeroList[j] as Dictionary<string, object>;
                NewHeroInfor heroInfor = new NewHeroInfor();
                // Heroes of the logged-in player, matched by nickname, take their skin icon from
                // UserRolesMgr; everyone else's come from PvpUserRolesMgr.
                if (userName == selectTeam.UserName)
                {

                    heroInfor.IconName = DataSingleton<UserRolesMgr>.instance.GetSkinIconByHeroID(Heroi["cid"].ToString());
                }
                else
                {
                    heroInfor.IconName = DataSingleton<PvpUserRolesMgr>.instance.GetHeroSkinIcon(Heroi["cid"].ToString());
                }
                string heroID = Heroi["cid"].ToString();

                heroInfor.StepBorder = Tools.GetHeroBoxByStarLv(int.Parse(Heroi[UserRolesKey.starlv.ToString()].ToString()));
                // Here the digit sits before "1b": cid "10023" gives "head_box31b".
                heroInfor.StepBg = "head_box" + heroID.Substring(heroID.Length - 1, 1) + "1b";
                heroInfor.Camp = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(Heroi["cid"].ToString(), RoleKey.camp.ToString());
                heroInfor.LevelLabel = "Lv" + DataSingleton<ExpMgr>.instance.GetHeroLevel(int.Parse(Heroi["exp"].ToString()));
                string RealNode = Tools.GetRealNode(heroID, int.Parse(Heroi[UserRolesKey.node.ToString()].ToString()), int.Parse(Heroi[UserRolesKey.proexp.ToString()].ToString()));
                string StarLv = Tools.GetHeroStarByQualityAndNode(int.Parse(heroID.Substring(heroID.Length - 1, 1)), int.Parse(RealNode));
                heroInfor.SetStarLv(StarLv);
                heroInfor.IsShow = true;
                selectTeam.HeroList.Add(heroInfor);
            }



            // IsNullOrEmpty is checked first, so int.Parse never sees an empty idx. Values outside
            // 1..10 hide the tip, and a non-numeric idx throws.
            if (!string.IsNullOrEmpty(grItem.Value[Guild_req_battleKey.idx.ToString()])
                && int.Parse(grItem.Value[Guild_req_battleKey.idx.ToString()]) >= 1
                && int.Parse(grItem.Value[Guild_req_battleKey.idx.ToString()]) <= 10)
            {
                selectTeam.IsShowTip = true;
                // Each idx from 1 to 10 maps to its own localization key.
                switch (int.Parse(grItem.Value[Guild_req_battleKey.idx.ToString()]))
                {
                    case 1:
                        selectTeam.OrderName = DataSingleton<LocalizationMgr>.instance.GetValue("第一队");
                        break;
                    case 2:
                        selectTeam.OrderName = DataSingleton<LocalizationMgr>.instance.GetValue("第二队");
                        break;
                    case 3:
                        selectTeam.OrderName = DataSingleton<LocalizationMgr>.instance.GetValue("第三队");
                        break;
                    case 4:
                        selectTeam.OrderName = DataSingleton<LocalizationMgr>.instance.GetValue("第四队");
                        break;
                    case 5:
                        selectTeam.OrderName = DataSingleton<LocalizationMgr>.instance.GetValue("第五队");
                        break;
                    case 6:
                        selectTeam.OrderName = DataSingleton<LocalizationMgr>.instance.GetValue("第六队");
                        break;
                    case 7:
                        selectTeam.OrderName = DataSingleton<LocalizationMgr>.instance.GetValue("第七队");
                        break;
                    case 8:
                        selectTeam.OrderName = DataSingleton<LocalizationMgr>.instance.GetValue("第八队");
                        break;
                    case 9:
                        selectTeam.OrderName = DataSingleton<LocalizationMgr>.instance.GetValue("第九队");
                        break;
                    case 10:
                        selectTeam.OrderName = DataSingleton<LocalizationMgr>.instance.GetValue("第十队");
                        break;

                }


            }
            else
            {
                selectTeam.IsShowTip = false;
            }
            hugemoneyOperationTeamContext.GMemberList.Add(selectTeam);

        }
    }


    void Start()
    {

    }



    void Update()
    {

    }
}
