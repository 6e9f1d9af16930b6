/*
 * Runs a team search for tower levels. PageSerachTeam builds one tab per ten-level range plus an
 * "all" tab, then rebuilds the team list from SerachTeamMgr.Dic and filters it by the selected
 * tab. The context classes are binding objects, and their click handlers forward to the page
 * stored in MainPageMgr.Context.pageSerachTeam, so the page's Awake must have run before any
 * click. A tab click first updates the highlight through setBtnId and then refills the rows
 * through OnClickTab, and an "OpenTeam" message refills them for the last tab used. Entering a
 * team sends request "2171" after checks on power and bag capacity, viewing a member sends "7108",
 * and refresh sends "2177".
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Root binding context for the page. OnClickTab clears and refills Teamlist, while BindtabBtn
/// reuses the items in TabBtnFactionTagList by index.
/// </summary>
public class PageSerachTeamContext : EZData.Context
{
	private readonly EZData.Collection<SimplePageSerachTeamContext> _privateTeamlist = new EZData.Collection<SimplePageSerachTeamContext>(false);
     public EZData.Collection<SimplePageSerachTeamContext> Teamlist{
    	get{ return _privateTeamlist; }
      }
	private readonly EZData.Collection<TabBtnFactionTag> _privateTabBtnFactionTagList = new EZData.Collection<TabBtnFactionTag>(false);
     public EZData.Collection<TabBtnFactionTag> TabBtnFactionTagList{
    	get{ return _privateTabBtnFactionTagList; }
      }
	private readonly EZData.Property<bool> _privateIsShowProperty = new EZData.Property<bool>();
	public EZData.Property<bool> IsShowProperty
	{
		get { return _privateIsShowProperty; }
	}
	public bool IsShow
	{
		get { return this.IsShowProperty.GetValue(); }
		set { this.IsShowProperty.SetValue(value); }
	}
	private readonly EZData.Property<string> _privatetextProperty = new EZData.Property<string>();
	public EZData.Property<string> textProperty
	{
		get { return _privatetextProperty; }
	}
	public string text
	{
		get { return this.textProperty.GetValue(); }
		set { this.textProperty.SetValue(value); }
	}
	private readonly EZData.Property<bool> _privateisLightProperty = new EZData.Property<bool>();
	public EZData.Property<bool> isLightProperty
	{
		get { return _privateisLightProperty; }
	}
	public bool isLight
	{
		get { return this.isLightProperty.GetValue(); }
		set { this.isLightProperty.SetValue(value); }
	}
	/// <summary>
	/// Sends request "2177" with no parameters. The list itself is rebuilt only when OnClickTab
	/// runs.
	/// </summary>
	public void OnClickRefresh()
	{
        Debug.Log("++++++++++@+");
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2177", null, true);
	}

}

/// <summary>
/// Holds one team row. Slots _1 to _3 take the first three entries of the team's member list in
/// order, and showNLv, showNLv_2 and showNLv_3 become true only for the slots that were filled.
/// </summary>
public class SimplePageSerachTeamContext : EZData.Context
{
	private readonly EZData.Property<string> _privateLableProperty = new EZData.Property<string>();
	public EZData.Property<string> LableProperty
	{
		get { return _privateLableProperty; }
	}
	public string Lable
	{
		get { return this.LableProperty.GetValue(); }
		set { this.LableProperty.SetValue(value); }
	}
	private readonly EZData.Property<bool> _privatehavePlayerProperty = new EZData.Property<bool>();
	public EZData.Property<bool> havePlayerProperty
	{
		get { return _privatehavePlayerProperty; }
	}
	public bool havePlayer
	{
		get { return this.havePlayerProperty.GetValue(); }
		set { this.havePlayerProperty.SetValue(value); }
	}

	private readonly EZData.Property<bool> _privatecanEnterProperty = new EZData.Property<bool>();
	public EZData.Property<bool> canEnterProperty
	{
		get { return _privatecanEnterProperty; }
	}
	public bool canEnter
	{
		get { return this.canEnterProperty.GetValue(); }
		set { this.canEnterProperty.SetValue(value); }
	}

	
	private readonly EZData.Property<string> _privateIDProperty = new EZData.Property<string>();
	public EZData.Property<string> IDProperty
	{
		get { return _privateIDProperty; }
	}
	/// <summary>
	/// Every filled slot writes this ID, so it ends up holding the uid of the last member placed,
	/// at most the third. OnClickLookInfo sends that value.
	/// </summary>
	public string ID
	{
		get { return this.IDProperty.GetValue(); }
		set { this.IDProperty.SetValue(value); }
	}
	
	private readonly EZData.Property<string> _privateTeamIdProperty = new EZData.Property<string>();
	public EZData.Property<string> TeamIdProperty
	{
		get { return _privateTeamIdProperty; }
	}
	public string TeamId
	{
		get { return this.TeamIdProperty.GetValue(); }
		set { this.TeamIdProperty.SetValue(value); }
	}
	private readonly EZData.Property<string> _privateLevelProperty = new EZData.Property<string>();
	public EZData.Property<string> LevelProperty
	{
		get { return _privateLevelProperty; }
	}
	public string Level
	{
		get { return this.LevelProperty.GetValue(); }
		set { this.LevelProperty.SetValue(value); }
	}

    private readonly EZData.Property<bool> _privateshowNLvProperty = new EZData.Property<bool>();
    public EZData.Property<bool> showNLvProperty
    {
        get { return _privateshowNLvProperty; }
    }
    public bool showNLv
    {
        get { return this.showNLvProperty.GetValue(); }
        set { this.showNLvProperty.SetValue(value); }
    }

    private readonly EZData.Property<bool> _privateshowNLv_2Property = new EZData.Property<bool>();
    public EZData.Property<bool> showNLv_2Property
    {
        get { return _privateshowNLv_2Property; }
    }
    public bool showNLv_2
    {
        get { return this.showNLv_2Property.GetValue(); }
        set { this.showNLv_2Property.SetValue(value); }
    }

    private readonly EZData.Property<bool> _privateshowNLv_3Property = new EZData.Property<bool>();
    public EZData.Property<bool> showNLv_3Property
    {
        get { return _privateshowNLv_3Property; }
    }
    public bool showNLv_3
    {
        get { return this.showNLv_3Property.GetValue(); }
        set { this.showNLv_3Property.SetValue(value); }
    }

	private readonly EZData.Property<string> _privatePlayerIcon_1Property = new EZData.Property<string>();
	public EZData.Property<string> PlayerIcon_1Property
	{
		get { return _privatePlayerIcon_1Property; }
	}
	public string PlayerIcon_1
	{
		get { return this.PlayerIcon_1Property.GetValue(); }
		set { this.PlayerIcon_1Property.SetValue(value); }
	}
	private readonly EZData.Property<string> _privatePlayerIcon_2Property = new EZData.Property<string>();
	public EZData.Property<string> PlayerIcon_2Property
	{
		get { return _privatePlayerIcon_2Property; }
	}
	public string PlayerIcon_2
	{
		get { return this.PlayerIcon_2Property.GetValue(); }
		set { this.PlayerIcon_2Property.SetValue(value); }
	}
	private readonly EZData.Property<string> _privatePlayerIcon_3Property = new EZData.Property<string>();
	public EZData.Property<string> PlayerIcon_3Property
	{
		get { return _privatePlayerIcon_3Property; }
	}
	public string PlayerIcon_3
	{
		get { return this.PlayerIcon_3Property.GetValue(); }
		set { this.PlayerIcon_3Property.SetValue(value); }
	}
	private readonly EZData.Property<string> _privatePlayerName_1Property = new EZData.Property<string>();
	public EZData.Property<string> PlayerName_1Property
	{
		get { return _privatePlayerName_1Property; }
	}
	public string PlayerName_1
	{
		get { return this.PlayerName_1Property.GetValue(); }
		set { this.PlayerName_1Property.SetValue(value); }
	}
	private readonly EZData.Property<string> _privatePlayerName_2Property = new EZData.Property<string>();
	public EZData.Property<string> PlayerName_2Property
	{
		get { return _privatePlayerName_2Property; }
	}
	public string PlayerName_2
	{
		get { return this.PlayerName_2Property.GetValue(); }
		set { this.PlayerName_2Property.SetValue(value); }
	}
	private readonly EZData.Property<string> _privatePlayerName_3Property = new EZData.Property<string>();
	public EZData.Property<string> PlayerName_3Property
	{
		get { return _privatePlayerName_3Property; }
	}
	public string PlayerName_3
	{
		get { return this.PlayerName_3Property.GetValue(); }
		set { this.PlayerName_3Property.SetValue(value); }
	}
	private readonly EZData.Property<string> _privatePlayerLev_1Property = new EZData.Property<string>();
	public EZData.Property<string> PlayerLev_1Property
	{
		get { return _privatePlayerLev_1Property; }
	}
	public string PlayerLev_1
	{
		get { return this.PlayerLev_1Property.GetValue(); }
		set { this.PlayerLev_1Property.SetValue(value); }
	}
	private readonly EZData.Property<string> _privatePlayerLev_2Property = new EZData.Property<string>();
	public EZData.Property<string> PlayerLev_2Property
	{
		get { return _privatePlayerLev_2Property; }
	}
	public string PlayerLev_2
	{
		get { return this.PlayerLev_2Property.GetValue(); }
		set { this.PlayerLev_2Property.SetValue(value); }
	}
	private readonly EZData.Property<string> _privatePlayerLev_3Property = new EZData.Property<string>();
	public EZData.Property<string> PlayerLev_3Property
	{
		get { return _privatePlayerLev_3Property; }
	}
	public string PlayerLev_3
	{
		get { return this.PlayerLev_3Property.GetValue(); }
		set { this.PlayerLev_3Property.SetValue(value); }
	}
	private readonly EZData.Property<string> _privateHeroBox_1Property = new EZData.Property<string>();
	public EZData.Property<string> HeroBox_1Property
	{
		get { return _privateHeroBox_1Property; }
	}
	public string HeroBox_1
	{
		get { return this.HeroBox_1Property.GetValue(); }
		set { this.HeroBox_1Property.SetValue(value); }
	}
	
	private readonly EZData.Property<string> _privateHeroBox_2Property = new EZData.Property<string>();
	public EZData.Property<string> HeroBox_2Property
	{
		get { return _privateHeroBox_2Property; }
	}
	public string HeroBox_2
	{
		get { return this.HeroBox_2Property.GetValue(); }
		set { this.HeroBox_2Property.SetValue(value); }
	}
	private readonly EZData.Property<string> _privateHeroBox_3Property = new EZData.Property<string>();
	public EZData.Property<string> HeroBox_3Property
	{
		get { return _privateHeroBox_3Property; }
	}
	public string HeroBox_3
	{
		get { return this.HeroBox_3Property.GetValue(); }
		set { this.HeroBox_3Property.SetValue(value); }
	}
	private readonly EZData.Property<string> _privateHeroBg_1Property = new EZData.Property<string>();
	public EZData.Property<string> HeroBg_1Property
	{
		get { return _privateHeroBg_1Property; }
	}
	public string HeroBg_1
	{
		get { return this.HeroBg_1Property.GetValue(); }
		set { this.HeroBg_1Property.SetValue(value); }
	}
	private readonly EZData.Property<string> _privateHeroBg_2Property = new EZData.Property<string>();
	public EZData.Property<string> HeroBg_2Property
	{
		get { return _privateHeroBg_2Property; }
	}
	public string HeroBg_2
	{
		get { return this.HeroBg_2Property.GetValue(); }
		set { this.HeroBg_2Property.SetValue(value); }
	}
	private readonly EZData.Property<string> _privateHeroBg_3Property = new EZData.Property<string>();
	public EZData.Property<string> HeroBg_3Property
	{
		get { return _privateHeroBg_3Property; }
	}
	public string HeroBg_3
	{
		get { return this.HeroBg_3Property.GetValue(); }
		set { this.HeroBg_3Property.SetValue(value); }
	}
	/// <summary>
	/// Passes this row to the page, which checks power and bag space before it requests entry.
	/// </summary>
	public void OnClickEnter()
	{
        Debug.Log("*******ENter");
        MonoSingleton<MainPageMgr>.instance.Context.pageSerachTeam.OnclickEnter(this);
	}

	public void OnclickLookInfo()
	{
        Debug.Log("弹出信息");
        MonoSingleton<MainPageMgr>.instance.Context.pageSerachTeam.OnClickLookInfo(this);
	}
}
/// <summary>
/// One tab button. TabBtnId is a plain field with no binding: "1" means every level, and id n
/// covers levels (n-1)*10-9 to (n-1)*10.
/// </summary>
public class TabBtnFactionTag : EZData.Context
{
	public string TabBtnId = string.Empty;
	private readonly EZData.Property<bool> _privateIsSelsctProperty = new EZData.Property<bool>();
	public EZData.Property<bool> IsSelsctProperty
	{
		get { return _privateIsSelsctProperty; }
	}
	public bool IsSelsct
	{
		get { return this.IsSelsctProperty.GetValue(); }
		set { this.IsSelsctProperty.SetValue(value); }
	}
	private readonly EZData.Property<string> _privateLayerLableProperty = new EZData.Property<string>();
	public EZData.Property<string> LayerLableProperty
	{
		get { return _privateLayerLableProperty; }
	}
	public string LayerLable
	{
		get { return this.LayerLableProperty.GetValue(); }
		set { this.LayerLableProperty.SetValue(value); }
	}
	/// <summary>
	/// setBtnId runs first so the highlight changes, and then OnClickTab refills the team list for
	/// the same id.
	/// </summary>
	public void OnClickSelect()
	{
        Debug.Log("xuanze+++++++++++" + TabBtnId);
        MonoSingleton<MainPageMgr>.instance.Context.pageSerachTeam.setBtnId(TabBtnId);
        MonoSingleton<MainPageMgr>.instance.Context.pageSerachTeam.OnClickTab(TabBtnId);
	}
}


public class PageSerachTeam : TweenPage
{
    PageSerachTeamContext pageSerachTeamContext;
	public List<UIScrollView> ScrollViews;
	public Dictionary<string,object> dic;
	[HideInInspector]public GameObject prefabobj;
	[HideInInspector]public Transform parent;
	public string TabBtnID = string.Empty;
	public string curlevel =string.Empty;
	/// <summary>
	/// Starts at "1", so an "OpenTeam" message that arrives before any tab click shows every team.
	/// </summary>
	public string recordTabID = "1";
    protected int layer = 0;
 	public List<string> titleList = new List<string>();
	/// <summary>
	/// Total number of tower levels, which getTowerLevel turns into the tab count.
	/// </summary>
	public int TowerLevelSum = 100;
    protected override void Awake()
    {
        base.Awake();
        pageSerachTeamContext = MonoSingleton<MainPageMgr>.instance.Context.pageSerachTeamContext;
        MonoSingleton<MainPageMgr>.instance.Context.pageSerachTeam = this;
        Messenger<Dictionary<string,object>>.AddListener("OpenTeam", OpenTeam);
    }

	/// <summary>
	/// layer is levelCount/10 + 1, plus one more when there is a remainder. For 100 that is 10 + 1
	/// = 11: "全部" plus ranges 1-10 up to 91-100. For 95 it is 9 + 1 + 1 = 11, and the last title
	/// still reads 91-100. For 0 it is 1, which leaves only "全部". The titles are appended without
	/// clearing the list, and BindtabBtn reads only indices below layer.
	/// </summary>
	public void getTowerLevel(int levelCount)
	{
		layer = levelCount/10 +1;
		if(levelCount%10 >0)
		{
			layer ++;
		}
		titleList.Add("全部");
		for(int i = 1;i<layer;i++)
		{
			titleList.Add("第"+(i*10-9).ToString()+"-"+(i*10).ToString()+"层");
		}
	}

    void OnDestroy()
    {
        Messenger<Dictionary<string, object>>.RemoveListener("OpenTeam", OpenTeam);
    }
    /// <summary>
    /// Ignores the dictionary it receives and refills the rows for recordTabID, reading the data
    /// from SerachTeamMgr.
    /// </summary>
    void OpenTeam(Dictionary<string,object> dic)
    {
        OnClickTab(recordTabID);
    }

    /// <summary>
    /// Titles and layer must be worked out before the child check and before BindtabBtn, because
    /// both read layer. When the parent has fewer than layer children, a full set of layer prefab
    /// copies is added. When it already has enough, nothing is added.
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
		getTowerLevel(TowerLevelSum);
		if (parent.transform.childCount < layer)
		{
			for (int i = 0; i < layer; i++)
			{
				NGUITools.AddChild(parent.gameObject, prefabobj);
			}
		}
	BindtabBtn();
    }

	/// <summary>
	/// Tab i gets id i+1 and the localized title titleList[i]. It is marked selected only when that
	/// id equals TabBtnID, which is empty at first, so no tab starts highlighted. Items with an
	/// index of layer or more are left as they are.
	/// </summary>
	public void BindtabBtn()
	{
		for(int i = 0; i<layer; i++ )
		{
			TabBtnFactionTag tabbtn = null;
			if(pageSerachTeamContext.TabBtnFactionTagList.Count > i)
			{
				tabbtn = pageSerachTeamContext.TabBtnFactionTagList.GetItem(i);
			}else
			{
				tabbtn =  new TabBtnFactionTag();
				pageSerachTeamContext.TabBtnFactionTagList.Add(tabbtn);
			}

			tabbtn.TabBtnId = (i+1).ToString();
			tabbtn.LayerLable =  DataSingleton<LocalizationMgr>.instance.GetValue(titleList[i]);
			if ((i+1).ToString() == TabBtnID)
			{
				tabbtn.IsSelsct = true;
			}else
			{
				tabbtn.IsSelsct = false;
			}
		}
	}

	public void setBtnId( string fid)
	{
		TabBtnID = fid;
		BindtabBtn();
	}

	/// <summary>
	/// param is the tab id, and it is stored so that OpenTeam can repeat it. "curLevel" must be
	/// present in Dic or the lookup throws. When "teamInfos" is missing, Teamlist is not cleared
	/// and keeps its earlier rows.
	/// </summary>
	public void OnClickTab( string param)
	{
        Debug.Log(param);
		recordTabID = param;
        if(ScrollViews != null)
        {
            foreach(UIScrollView scr in ScrollViews)
            {
                scr.ResetPosition();
            }
        }
		dic = DataSingleton<SerachTeamMgr>.instance.Dic;
		curlevel = dic["curLevel"].ToString();
		if (dic.ContainsKey("teamInfos"))
		{
			List<object> teamInfos = dic["teamInfos"] as List<object>;
			pageSerachTeamContext.Teamlist.Clear();
			foreach (object ele in teamInfos)
			{
				// Counts the members of this team. Only positions 1 to 3 fill slots, so any member
				// after the third is skipped.
				int i = 0;
				SimplePageSerachTeamContext spt = new SimplePageSerachTeamContext();
				Dictionary<string, object> teaminfo = ele as Dictionary<string, object>;
				spt.Lable = DataSingleton<LocalizationMgr>.instance.GetValue("第{0}层",teaminfo["level"].ToString());
				// canEnter is true only when the team's level is above the current level. With
				// curLevel 12, a team on level 13 can be entered and a team on level 12 cannot,
				// since that one keeps the default false.
				if(int.Parse(curlevel)<int.Parse(teaminfo["level"].ToString()) )
				{
					spt.canEnter = true;
				}
				spt.Level = teaminfo["level"].ToString();
				spt.TeamId = teaminfo["teamId"].ToString();
                // long.Parse throws if teamId is not numeric, which stops the rest of the list
                // from being built.
                long teamid = long.Parse(teaminfo["teamId"].ToString());
				List<object> teammembers = teaminfo["memberInfos"] as List<object>;
				foreach (object member in teammembers)
				{
					i++;
					Dictionary<string, object> playerinfo = member as Dictionary<string, object>;
                    string heroId =  playerinfo["head"].ToString();
					switch (i)
					{
						case 1:
						    spt.showNLv = true;
							spt.ID = playerinfo["uid"].ToString();
							spt.PlayerLev_1 = "LV" + playerinfo["userLv"].ToString();
							spt.PlayerName_1 = playerinfo["nickname"].ToString();
							spt.PlayerIcon_1 =  DataSingleton<UserMgr>.instance.GetHeroIconInfo(heroId,HeroIconInfor.HeroIcon);
							spt.HeroBox_1 = DataSingleton<UserMgr>.instance.GetHeroIconInfo(heroId,HeroIconInfor.HeroBox);
							spt.HeroBg_1  = DataSingleton<UserMgr>.instance.GetHeroIconInfo(heroId,HeroIconInfor.HeroBg);
							break;
						case 2:
						    spt.showNLv_2 = true;
							spt.ID = playerinfo["uid"].ToString();
							spt.PlayerLev_2 = "LV" + playerinfo["userLv"].ToString();
							spt.PlayerName_2 = playerinfo["nickname"].ToString();
							spt.PlayerIcon_2 = DataSingleton<UserMgr>.instance.GetHeroIconInfo(heroId,HeroIconInfor.HeroIcon);
							spt.HeroBox_2 = DataSingleton<UserMgr>.instance.GetHeroIconInfo(heroId,HeroIconInfor.HeroBox);
							spt.HeroBg_2  = DataSingleton<UserMgr>.instance.GetHeroIconInfo(heroId,HeroIconInfor.HeroBg);
							break;
						case 3:
						    spt.showNLv_3 = true;
							spt.ID = playerinfo["uid"].ToString();
							spt.PlayerLev_3 = "LV" + playerinfo["userLv"].ToString();
							spt.PlayerName_3 = playerinfo["nickname"].ToString();
							spt.PlayerIcon_3 = DataSingleton<UserMgr>.instance.GetHeroIconInfo(heroId,HeroIconInfor.HeroIcon);
							spt.HeroBox_3 = DataSingleton<UserMgr>.instance.GetHeroIconInfo(heroId,HeroIconInfor.HeroBox);
							spt.HeroBg_3  = DataSingleton<UserMgr>.instance.GetHeroIconInfo(heroId,HeroIconInfor.HeroBg);						
							break;
					}
				}

				// Every row is built in full before this filter runs. Tab "1" keeps all rows. Tab
				// "2" keeps levels 1 to 10, and tab "11" keeps 91 to 100, which matches
				// titleList[n-1] for tab n.
				if(param == "1" )
				{
					pageSerachTeamContext.Teamlist.Add(spt);
					Debug.Log("全部");
				} else if(int.Parse(teaminfo["level"].ToString()) >=(int.Parse(param)-1)*10 - 9 && int.Parse(teaminfo["level"].ToString()) <=(int.Parse(param)-1)*10 )
				{
					pageSerachTeamContext.Teamlist.Add(spt);
					Debug.Log("其他");
				}
			}
		}
	}

	/// <summary>
	/// Sends request "7108" with the row's ID as targetUid and a localized title.
	/// </summary>
	public void OnClickLookInfo(SimplePageSerachTeamContext st)
	{
		Dictionary<string,object> dic = new Dictionary<string, object>();
		dic.Add("targetUid",st.ID);
		dic.Add("title",DataSingleton<LocalizationMgr>.instance.GetValue("好友信息") );
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7108",dic);
	}

	/// <summary>
	/// Entry needs power at or above the "climb_tower_enter_cost_power" constant, so power equal to
	/// the cost passes. It is then blocked only when the bag holds more equipment than the limit,
	/// and a bag exactly at the limit still sends "2171" with the row's level and teamId. Too
	/// little power opens the cost-limit page, showing the constant cast to int.
	/// </summary>
	public void OnclickEnter(SimplePageSerachTeamContext st)
	{

			int num =int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.power.ToString()));
			if(num >= DataSingleton<ConstantMgr>.instance.GetValue("climb_tower_enter_cost_power"))
			{
                        int equipLimit = DataSingleton<ExpMgr>.instance.GetEquipUpLimit();
                        int currentEquipCount = DataSingleton<UserEquipMgr>.instance.GetBagEquipmentNumber();
                        if (currentEquipCount > equipLimit)
                        {
                            MonoSingleton<CommonPageMgr>.instance.BringBagFullAlert();
                            return;
                        }
				Dictionary<string,object> dic = new Dictionary<string, object>();
				dic.Add("level",st.Level);
				dic.Add("teamId",st.TeamId);
				MonoSingleton<HttpRequestControl>.instance.SendRequest("2171",dic);
			}else
			{
				MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.powerLimit,(int)DataSingleton<ConstantMgr>.instance.GetValue("climb_tower_enter_cost_power"));
			}

	}



    void Start()
    {

    }
    void Update()
    {

    }


}
