/*
 * Manages ten numbered team slots for the guild battle, plus the row type that the candidate list
 * also uses. PageHugemoneySelectTeam creates its own HugemoneySelectTeamContext and binds it to
 * the view. On each showing or broadcast, it fills slots 1 to 10 from Guild_req_battleMgr by idx
 * and parses each filled slot's hero line-up from JSON. Clicking a slot opens the operation-team
 * page with that slot's TeamID. Picking a candidate there writes the choice into
 * Guild_req_battleMgr and broadcasts "BrushSelectTeamData", which rebuilds the slots. SendTeamData
 * posts the filled slots as id-to-slot orders.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

public class HugemoneySelectTeamContext : EZData.Context
{
    public HugemoneySelectTeamContext()
    {
    
    }
    /// <summary>
    /// After a completed BrushSelectTeamData it holds ten rows, one per slot, in slot order.
    /// </summary>
    private readonly EZData.Collection<HugemoneySelectTeamInfor> _privateSelectTeamList = new EZData.Collection<HugemoneySelectTeamInfor>();
    public EZData.Collection<HugemoneySelectTeamInfor> SelectTeamList
    {
        get
        {
            return this._privateSelectTeamList;
        }
    }

    /// <summary>
    /// Set from the same time check as each row's IsShowBtn, but stored once for the whole page.
    /// </summary>
    private readonly EZData.Property<bool> _privateIsShowBtnProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowBtnProperty
    {
        get
        {
            return this._privateIsShowBtnProperty;
        }
    }
    public bool IsShowBtn
    {
        get
        {
            return this.IsShowBtnProperty.GetValue();
        }
        set
        {
            this.IsShowBtnProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Sends request "7237" with {"orders": {id: slotNumber}} for each slot that has an id, which
    /// means each slot that BrushSelectTeamData found filled. For example, slots 2 and 5 holding
    /// ids "a" and "b" give {"a":"2","b":"5"}. With no filled slot, only a localized tip appears.
    /// Two slots with the same id make Dictionary.Add throw.
    /// </summary>
    public void SendTeamData()
    {
        Dictionary<string, string> orders = new Dictionary<string, string>();
        orders.Clear();
        for (int i = 0; i < SelectTeamList.Count; i++)
        {
            if (!string.IsNullOrEmpty(SelectTeamList.GetItem(i).id))
            {
                orders.Add(SelectTeamList.GetItem(i).id, SelectTeamList.GetItem(i).TeamID);
            }
        }
        if (orders.Count <= 0)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请选择战队"));
        }
        else
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("orders", orders);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7237", data, true);
        }
    }

}
/// <summary>
/// Row used both for a numbered slot on this page and for a candidate on the operation-team page.
/// TeamID is the slot number, Uid and RankingID are set on candidates, and id is set only for
/// filled slots.
/// </summary>
public class HugemoneySelectTeamInfor : EZData.Context
{
    public string TeamID;
    public string Uid;
    public string id;
    public string RankingID;

    private readonly EZData.Property<string> _privateRankingNumberProperty = new EZData.Property<string>();
    public EZData.Property<string> RankingNumberProperty
    {
        get
        {
            return this._privateRankingNumberProperty;
        }
    }
    public string RankingNumber
    {
        get
        {
            return this.RankingNumberProperty.GetValue();
        }
        set
        {
            this.RankingNumberProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateUserLevelProperty = new EZData.Property<string>();
    public EZData.Property<string> UserLevelProperty
    {
        get
        {
            return this._privateUserLevelProperty;
        }
    }
    public string UserLevel
    {
        get
        {
            return this.UserLevelProperty.GetValue();
        }
        set
        {
            this.UserLevelProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateUserIconProperty = new EZData.Property<string>();
    public EZData.Property<string> UserIconProperty
    {
        get
        {
            return this._privateUserIconProperty;
        }
    }
    public string UserIcon
    {
        get
        {
            return this.UserIconProperty.GetValue();
        }
        set
        {
            this.UserIconProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateHeroBgProperty = new EZData.Property<string>();
    public EZData.Property<string> HeroBgProperty
    {
        get
        {
            return this._privateHeroBgProperty;
        }
    }
    public string HeroBg
    {
        get
        {
            return this.HeroBgProperty.GetValue();
        }
        set
        {
            this.HeroBgProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateHeroBoxProperty = new EZData.Property<string>();
    public EZData.Property<string> HeroBoxProperty
    {
        get
        {
            return this._privateHeroBoxProperty;
        }
    }
    public string HeroBox
    {
        get
        {
            return this.HeroBoxProperty.GetValue();
        }
        set
        {
            this.HeroBoxProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateUserNameProperty = new EZData.Property<string>();
    public EZData.Property<string> UserNameProperty
    {
        get
        {
            return this._privateUserNameProperty;
        }
    }
    public string UserName
    {
        get
        {
            return this.UserNameProperty.GetValue();
        }
        set
        {
            this.UserNameProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateFightValueProperty = new EZData.Property<string>();
    public EZData.Property<string> FightValueProperty
    {
        get
        {
            return this._privateFightValueProperty;
        }
    }
    public string FightValue
    {
        get
        {
            return this.FightValueProperty.GetValue();
        }
        set
        {
            this.FightValueProperty.SetValue(value);
        }
    }

    /// <summary>
    /// False when the slot's nickname in Guild_req_battleMgr is empty.
    /// </summary>
    private readonly EZData.Property<bool> _privateIsShowUserProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowUserProperty
    {
        get
        {
            return this._privateIsShowUserProperty;
        }
    }
    public bool IsShowUser
    {
        get
        {
            return this.IsShowUserProperty.GetValue();
        }
        set
        {
            this.IsShowUserProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<bool> _privateIsShowBtnProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowBtnProperty
    {
        get
        {
            return this._privateIsShowBtnProperty;
        }
    }
    public bool IsShowBtn
    {
        get
        {
            return this.IsShowBtnProperty.GetValue();
        }
        set
        {
            this.IsShowBtnProperty.SetValue(value);
        }
    }

    /// <summary>
    /// The hero line-up, cleared and refilled from the crops JSON each time the row is built.
    /// </summary>
    private readonly EZData.Collection<NewHeroInfor> _privateHeroList = new EZData.Collection<NewHeroInfor>();
    public EZData.Collection<NewHeroInfor> HeroList
    {
        get
        {
            return this._privateHeroList;
        }
    }

    private readonly EZData.Property<string> _privateOrderNameProperty = new EZData.Property<string>();
    public EZData.Property<string> OrderNameProperty
    {
        get
        {
            return this._privateOrderNameProperty;
        }
    }
    public string OrderName
    {
        get
        {
            return this.OrderNameProperty.GetValue();
        }
        set
        {
            this.OrderNameProperty.SetValue(value);
        }
    }

    /// <summary>
    /// True only on candidate rows whose idx is 1 to 10; it is paired with OrderName.
    /// </summary>
    private readonly EZData.Property<bool> _privateIsShowTipProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowTipProperty
    {
        get
        {
            return this._privateIsShowTipProperty;
        }
    }
    public bool IsShowTip
    {
        get
        {
            return this.IsShowTipProperty.GetValue();
        }
        set
        {
            this.IsShowTipProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Left unset when the VIP level is zero.
    /// </summary>
    private readonly EZData.Property<string> _privateVipLevelProperty = new EZData.Property<string>();
    public EZData.Property<string> VipLevelProperty
    {
        get
        {
            return this._privateVipLevelProperty;
        }
    }
    public string VipLevel
    {
        get
        {
            return this.VipLevelProperty.GetValue();
        }
        set
        {
            this.VipLevelProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Opens the operation-team page for this slot, passing along its TeamID.
    /// </summary>
    public void OnClickSelectTeam()
    {
        Debuger.Log("TeamID=" + TeamID);
        MonoSingleton<MainPageMgr>.instance.BringPageHugemoneyOperationTeam(true, TeamID);
    }

    /// <summary>
    /// Closes the operation-team page, stores this candidate's Uid against RankingID in
    /// Guild_req_battleMgr, then broadcasts. The broadcast comes after SetValueByUid so that
    /// BrushSelectTeamData reads the updated assignment.
    /// </summary>
    public void OnClickOperateTeam()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageHugemoneyOperationTeam(false, string.Empty);
        DataSingleton<Guild_req_battleMgr>.instance.SetValueByUid(RankingID, Uid);
        Messenger.Broadcast("BrushSelectTeamData");
    }
}


public class PageHugemoneySelectTeam : ChildTweenPage
{
    public UIScrollView uv;
    /// <summary>
    /// Created per page instance rather than taken from MainPageMgr, and bound to the view through
    /// itemData in OnAwake.
    /// </summary>
    private HugemoneySelectTeamContext hugemoneySelectTeamContext;
    public override void OnAwake()
    {
        base.OnAwake();
        hugemoneySelectTeamContext = new HugemoneySelectTeamContext();
        itemData.SetContext(hugemoneySelectTeamContext);
        // Two of the event names lead to the same rebuild. OnDestroy removes all three
        // registrations using the same delegates.
        Messenger.AddListener("SendhugemoneyTeamInfor",SendhugemoneyTeamInfor);
        Messenger.AddListener("BrushSelectTeamData", BrushSelectTeamData);
        Messenger.AddListener("BrushHugemoneySelectTeamData", BrushSelectTeamData);
    }

    /// <summary>
    /// Removing each listener keeps Messenger from calling into a destroyed page.
    /// </summary>
    void OnDestroy()
    {
        Messenger.RemoveListener("SendhugemoneyTeamInfor", SendhugemoneyTeamInfor);
        Messenger.RemoveListener("BrushSelectTeamData", BrushSelectTeamData);
        Messenger.RemoveListener("BrushHugemoneySelectTeamData", BrushSelectTeamData);
    }

    /// <summary>
    /// Handler for "SendhugemoneyTeamInfor": shows a localized success tip, then sends request
    /// "7236" with type "2".
    /// </summary>
    void SendhugemoneyTeamInfor()
    {
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("恭喜你， 提交战队战战队成功！"));
        Dictionary<string, object> orderData = new Dictionary<string, object>();
        orderData.Add("type", "2");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7236", orderData, true);
    }

    public override void OnPreBringIn()
    {
        base.OnPreBringIn();
        BrushSelectTeamData();
    }

    void BrushSelectTeamData()
    {
        // The same Tools.GetTimeInfor check drives both the page-level button flag and each row's
        // button flag.
        if (Tools.GetTimeInfor("1", "0") == "1")
        {
            hugemoneySelectTeamContext.IsShowBtn = true;
        }
        else
        {
            hugemoneySelectTeamContext.IsShowBtn = false;
        }

        if (uv != null)
        {
            uv.ResetPosition();
        }
        if (hugemoneySelectTeamContext.SelectTeamList != null && hugemoneySelectTeamContext.SelectTeamList.Count >= 1)
        {
            hugemoneySelectTeamContext.SelectTeamList.Clear();
        }

        // Slots run from 1 to 10, matching the idx values passed to GetValueByIdx; TeamID holds
        // the same number as a string.
        for (int i = 1; i <= 10; i++)
        {
            HugemoneySelectTeamInfor selectTeamItem = new HugemoneySelectTeamInfor();
            // The slot label comes from a localized format string, with the slot number as its
            // argument.
            selectTeamItem.RankingNumber = DataSingleton<LocalizationMgr>.instance.GetValue("{0}队", i);
            selectTeamItem.TeamID = i.ToString();

            // A slot counts as empty when its nickname is empty. Its id then stays null, and
            // SendTeamData leaves it out.
            if (string.IsNullOrEmpty(DataSingleton<Guild_req_battleMgr>.instance.GetValueByIdx(i, Guild_req_battleKey.nickname)))
            {
                selectTeamItem.IsShowUser = false;

            }
            else
            {
                selectTeamItem.IsShowUser = true;
                // id is read only for filled slots, and it is what SendTeamData uses as the order
                // key.
                selectTeamItem.id = DataSingleton<Guild_req_battleMgr>.instance.GetValueByIdx(i,Guild_req_battleKey.id);

                string Crops = DataSingleton<Guild_req_battleMgr>.instance.GetValueByIdx(i, Guild_req_battleKey.crops);
                string head = DataSingleton<Guild_req_battleMgr>.instance.GetValueByIdx(i, Guild_req_battleKey.head);
                
                // The one head value is resolved three times, into the icon, background and frame
                // names.
                selectTeamItem.UserIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroIcon);
                selectTeamItem.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBg);
                selectTeamItem.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBox);
                // recharge must parse as an int; a VIP level of zero leaves VipLevel unset.
                int recharge = int.Parse(DataSingleton<Guild_req_battleMgr>.instance.GetValueByIdx(i, Guild_req_battleKey.recharge));
                if (DataSingleton<VipMgr>.instance.GetVipLevelByRecharge(recharge) > 0)
                {
                    selectTeamItem.VipLevel = "VIP " + DataSingleton<VipMgr>.instance.GetVipLevelByRecharge(recharge).ToString();
                }
                selectTeamItem.UserName = DataSingleton<Guild_req_battleMgr>.instance.GetValueByIdx(i, Guild_req_battleKey.nickname);
                selectTeamItem.FightValue = DataSingleton<Guild_req_battleMgr>.instance.GetValueByIdx(i, Guild_req_battleKey.sword);
                selectTeamItem.HeroList.Clear();
                string userName = DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname);
                // crops must be a JSON array of hero objects carrying cid, exp, node, proexp and
                // starlv.
                List<object> HeroList = Json.Deserialize(Crops) as List<object>;
                for (int j = 0; j < HeroList.Count; j++)
                {

                    Dictionary<string, object> Heroi = HeroList[j] as Dictionary<string, object>;
                    NewHeroInfor heroInfor = new NewHeroInfor();
                    if (userName == selectTeamItem.UserName)
                    {
                        heroInfor.IconName = DataSingleton<UserRolesMgr>.instance.GetSkinIconByHeroID(Heroi["cid"].ToString());
                        Debuger.Log("icon Name 1 :   " + heroInfor.IconName);
                    }
                    else
                    {
                        heroInfor.IconName = DataSingleton<UserRolesMgr>.instance.GetSkinIconByHeroID(Heroi["cid"].ToString());
                        Debuger.Log("icon Name 1 :   " + heroInfor.IconName);
                    }

                    string heroID = Heroi[UserRolesKey.cid.ToString()].ToString();
                    heroInfor.Camp = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroID, RoleKey.camp.ToString());
                    // exp is parsed as an int and turned into a level by ExpMgr, giving "Lv"
                    // followed by that level.
                    heroInfor.LevelLabel = ("Lv" + DataSingleton<ExpMgr>.instance.GetHeroLevel(int.Parse(Heroi["exp"].ToString())));

                    // node and proexp are parsed and combined with the hero id by
                    // Tools.GetRealNode. The result is parsed again below, so it must be numeric.
                    string RealNode = Tools.GetRealNode(heroID, int.Parse(Heroi[UserRolesKey.node.ToString()].ToString()), int.Parse(Heroi[UserRolesKey.proexp.ToString()].ToString()));

                    // The last digit of cid is parsed as the quality: cid "10023" passes 3 along
                    // with the parsed real node.
                    string StarLv = Tools.GetHeroStarByQualityAndNode(int.Parse(heroID.Substring(heroID.Length - 1, 1)), int.Parse(RealNode));

                    heroInfor.SetStarLv(StarLv);
                    // starlv picks the frame directly, independent of the star level computed
                    // above.
                    heroInfor.StepBorder = Tools.GetHeroBoxByStarLv(int.Parse(Heroi[UserRolesKey.starlv.ToString()].ToString()));
                    // cid "10023" gives "head_box03b".
                    heroInfor.StepBg = "head_box0" + Heroi["cid"].ToString().Substring(Heroi["cid"].ToString().Length - 1, 1) + "b";
                    heroInfor.IsShow = true;

                    selectTeamItem.HeroList.Add(heroInfor);
                }


            }

            // Set on every slot, whether empty or filled.
            if (Tools.GetTimeInfor("1", "0") == "1")
            {
                selectTeamItem.IsShowBtn = true;
            }
            else
            {
                selectTeamItem.IsShowBtn = false;
            }
            // Every slot is added, empty or not, so a completed rebuild leaves ten rows.
            hugemoneySelectTeamContext.SelectTeamList.Add(selectTeamItem);
        }
    }

    /// <summary>
    /// Builds a HeroBottomCtx for the Numb-th entry (1-based) of a hero JSON array, with the same
    /// derived fields as the slot rows. Numb 1 selects index 0, and values outside 1..Count select
    /// nothing.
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
                heroCtx.Camp = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(Heroi["cid"].ToString(), RoleKey.camp.ToString());
                heroCtx.Level = ("Lv" + DataSingleton<ExpMgr>.instance.GetHeroLevel(int.Parse(Heroi["exp"].ToString())));

                string RealNode = Tools.GetRealNode(heroID, int.Parse(Heroi[UserRolesKey.node.ToString()].ToString()), int.Parse(Heroi[UserRolesKey.proexp.ToString()].ToString()));

                string StarLv = Tools.GetHeroStarByQualityAndNode(int.Parse(heroID.Substring(heroID.Length - 1, 1)), int.Parse(RealNode));

                heroCtx.SetStarLv(StarLv);
                heroCtx.StepBorder = Tools.GetHeroBoxByStarLv(int.Parse(Heroi[UserRolesKey.starlv.ToString()].ToString()));

                hbctx = heroCtx;
            }
        }

    }

    void Start()
    {

    }

    void Update()
    {

    }
}
