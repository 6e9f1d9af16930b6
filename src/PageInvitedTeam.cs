/*
 * Keeps a bindable list of team invitations and routes their buttons to the page component. The
 * page registers itself with MainPageMgr in Awake and takes the shared context from it, so the row
 * and context callbacks only work after that, since they reach the page and list through
 * MainPageMgr. A message named InvitedTeamInfo appends entries. Ignoring removes one entry or
 * clears the list. Entering checks power and bag space, then sends a request with the entry's
 * level and team id.
 */
using EZData;
using System.Collections.Generic;
using UnityEngine;
public class PageInvitedTeamContext:Context
{
    /// <summary>
    /// Bound list of invitations. PageInvitedTeam adds to this instance, and the ignore handlers
    /// remove from it through MainPageMgr's pageInvitedTeamContext.
    /// </summary>
    private readonly Collection<InviteTeamItem> _privateInviteList = new Collection<InviteTeamItem>();
    public Collection<InviteTeamItem> InviteList
    {
        get
        {
            return this._privateInviteList;
        }
    }
    private readonly Property<string> _privatetextProperty = new Property<string>();
    public Property<string> textProperty
    {
        get
        {
            return this._privatetextProperty;
        }
    }
    public string text
    {
        get
        {
            return this.textProperty.GetValue();
        }
        set
        {
            this.textProperty.SetValue(value);
        }
    }
    public void OnclickAll()
    {
        Debug.Log("++++++++++++1");
        // Clears the whole list through the page's OnclickAllIgnore, so PageInvitedTeam.Awake must
        // already have registered the page.
        MonoSingleton<MainPageMgr>.instance.Context.PageInvitedTeam.OnclickAllIgnore();
    }
}
/// <summary>
/// One invitation row. Its Level and TeamId are what OnclickEnter sends to the server.
/// </summary>
public class InviteTeamItem : Context
{
    private readonly Property<string> _privatePlayerNameProperty = new Property<string>();
    public Property<string> PlayerNameProperty
    {
        get
        {
            return this._privatePlayerNameProperty;
        }
    }
    public string PlayerName
    {
        get
        {
            return this.PlayerNameProperty.GetValue();
        }
        set
        {
            this.PlayerNameProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateTowerLabelProperty = new Property<string>();
    public Property<string> TowerLabelProperty
    {
        get
        {
            return this._privateTowerLabelProperty;
        }
    }
    public string TowerLabel
    {
        get
        {
            return this.TowerLabelProperty.GetValue();
        }
        set
        {
            this.TowerLabelProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateLevelProperty = new Property<string>();
    public Property<string> LevelProperty
    {
        get
        {
            return this._privateLevelProperty;
        }
    }
    public string Level
    {
        get
        {
            return this.LevelProperty.GetValue();
        }
        set
        {
            this.LevelProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateTeamIdProperty = new Property<string>();
    public Property<string> TeamIdProperty
    {
        get
        {
            return this._privateTeamIdProperty;
        }
    }
    public string TeamId
    {
        get
        {
            return this.TeamIdProperty.GetValue();
        }
        set
        {
            this.TeamIdProperty.SetValue(value);
        }
    }
    public void OnclickGo()
    {
        Debug.Log("++++++++++++2");
        // Passes the row itself, so the page reads its Level and TeamId at click time.
        MonoSingleton<MainPageMgr>.instance.Context.PageInvitedTeam.OnclickEnter(this);

    }
    public void OnclickIgnore()
    {
        Debug.Log("++++++++++++3");
        // Removes only this row, reaching the list through MainPageMgr rather than through the
        // page.
        MonoSingleton<MainPageMgr>.instance.Context.pageInvitedTeamContext.InviteList.Remove(this);
    }
}
public class PageInvitedTeam : TweenPage
{
    PageInvitedTeamContext pageInvitedTeamContext;
    protected override void Awake()
    {
        base.Awake();
        // Takes the context instance owned by MainPageMgr, so the page and the rows' ignore
        // handler edit one and the same list.
        pageInvitedTeamContext = MonoSingleton<MainPageMgr>.instance.Context.pageInvitedTeamContext;
        MonoSingleton<MainPageMgr>.instance.Context.PageInvitedTeam = this;
        Messenger<Dictionary<string, object>>.AddListener("InvitedTeamInfo", InvitedTeamInfo);
    }

    /// <summary>
    /// Appends without clearing first, so each message adds to whatever is already listed.
    /// </summary>
    public void InvitedTeamInfo(Dictionary<string, object> dic)
    {
        for (int i = 0; i < 3; i++)
        {
            InviteTeamItem invite1 = new InviteTeamItem();
            invite1.PlayerName = "浪里个浪哩个浪";
            invite1.TowerLabel = "遗迹之塔第" + i + "层";
            pageInvitedTeamContext.InviteList.Add(invite1);
        }
    }
    public void OnclickAllIgnore()
    {
        Debug.Log("aLLignore");
        pageInvitedTeamContext.InviteList.Clear();
    }
    public void OnclickEnter(InviteTeamItem st)
    {
        // Power is stored as text and parsed here, and int.Parse throws if it is not a number.
        // Example: with power 10 and a cost of 6 the check passes; with power 5 the cost-limit
        // dialog opens instead.
        int power = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.power.ToString()));
        if (power >= DataSingleton<ConstantMgr>.instance.GetValue("climb_tower_enter_cost_power"))
        {
            int maxEquipNum = DataSingleton<ExpMgr>.instance.GetEquipUpLimit();
            int curEquipNum = DataSingleton<UserEquipMgr>.instance.GetBagEquipmentNumber();
            // Only a bag strictly above its limit blocks entry. 50 pieces with a limit of 50 still
            // passes, while 51 shows the bag-full alert and returns before any request.
            if (curEquipNum > maxEquipNum)
            {
                MonoSingleton<CommonPageMgr>.instance.BringBagFullAlert();
                return;
            }
            Dictionary<string, object> dic1 = new Dictionary<string, object>();
            dic1.Add("level", st.Level);
            dic1.Add("teamId", st.TeamId);
            // Sends request 2171 with the row's level and team id. This method leaves the list
            // unchanged.
            MonoSingleton<HttpRequestControl>.instance.SendRequest("2171", dic1);
        }
        else
        {
            MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.powerLimit, (int)DataSingleton<ConstantMgr>.instance.GetValue("climb_tower_enter_cost_power"));
        }
    }
    void Start()
    {
    }

    void Update()
    {

    }
}
