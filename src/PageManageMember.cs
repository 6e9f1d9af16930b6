/*
 * Guild member management page and its bound row contexts. RefreshMemberList reads every member
 * record from Tools.GetMemberList and splits them: members whose job is CommonTryOut become
 * OuterMemberContext applicant rows with accept and refuse actions, and everyone else becomes an
 * InnerMemberContext row. Button visibility on those rows depends on both the row's job and the
 * viewing user's own job. Row actions send HTTP requests keyed by the member's uid. The page
 * listens for messenger events that show a notice and rebuild the lists once the notice is
 * confirmed.
 */
using UnityEngine ;
using System.Collections.Generic;

/// <summary>
/// Shared state owned by the main page context: the two row collections, plus IsInner, which
/// chooses the visible tab.
/// </summary>
public class ManageMemberContext : EZData.Context
{
	private readonly EZData.Collection<InnerMemberContext> _privateInnerMemberList =
        new EZData.Collection<InnerMemberContext>(false);
	public EZData.Collection<InnerMemberContext> InnerMemberList
    {
        get
        {
            return this._privateInnerMemberList;
        }
    }
	
	private readonly EZData.Collection<OuterMemberContext> _privateOuterMemberList =
        new EZData.Collection<OuterMemberContext>(false);
	public EZData.Collection<OuterMemberContext> OuterMemberList
    {
        get
        {
            return this._privateOuterMemberList;
        }
    }
	
	private readonly EZData.Property<bool> _privateIsInnerProperty =
        new EZData.Property<bool>();
	public EZData.Property<bool> IsInnerProperty
    {
        get
        {
            return this._privateIsInnerProperty;
        }
    }

    public bool IsInner
    {
        get
        {
            return this.IsInnerProperty.GetValue();
        }
        set
        {
            this.IsInnerProperty.SetValue(value);
        }
    }
	
	/// <summary>
	/// Inside this class the name GuildPost means this int property, so the job enum of the same
	/// name can't be reached by its short name here.
	/// </summary>
	private readonly EZData.Property<int> _privateGuildPostProperty =
        new EZData.Property<int>();
	public EZData.Property<int> GuildPostProperty
    {
        get
        {
            return this._privateGuildPostProperty;
        }
    }

    public int GuildPost
    {
        get
        {
            return this.GuildPostProperty.GetValue();
        }
        set
        {
            this.GuildPostProperty.SetValue(value);
        }
    }
}

/// <summary>
/// One row for an accepted member. IMGuildID holds the member's uid and is the target of every
/// request the row sends; IshowBtn and IshowBtnDow show the promote and relieve buttons, which are
/// labelled by PromoteName and RelieveName.
/// </summary>
public class InnerMemberContext : EZData.Context
{
	public string IMGuildID = string.Empty;
	
	private readonly EZData.Property<string> _privateIMNameProperty =
        new EZData.Property<string>();
	public EZData.Property<string> IMNameProperty
    {
        get
        {
            return this._privateIMNameProperty;
        }
    }

    public string IMName
    {
        get
        {
            return this.IMNameProperty.GetValue();
        }
        set
        {
            this.IMNameProperty.SetValue(value);
        }
    }
	
	private readonly EZData.Property<string> _privateIMContributionProperty =
        new EZData.Property<string>();
	public EZData.Property<string> IMContributionProperty
    {
        get
        {
            return this._privateIMContributionProperty;
        }
    }

    public string IMContribution
    {
        get
        {
            return this.IMContributionProperty.GetValue();
        }
        set
        {
            this.IMContributionProperty.SetValue(value);
        }
    }
	
	/// <summary>
	/// Text of the VIP level derived from the member's recharge total by VipMgr.
	/// </summary>
	private readonly EZData.Property<string> _privateIMVipLevelProperty =
        new EZData.Property<string>();
	public EZData.Property<string> IMVipLevelProperty
    {
        get
        {
            return this._privateIMVipLevelProperty;
        }
    }

    public string IMVipLevel
    {
        get
        {
            return this.IMVipLevelProperty.GetValue();
        }
        set
        {
            this.IMVipLevelProperty.SetValue(value);
        }
    }
	
	private readonly EZData.Property<string> _privateIMIconProperty =
        new EZData.Property<string>();
	public EZData.Property<string> IMIconProperty
    {
        get
        {
            return this._privateIMIconProperty;
        }
    }

    public string IMIcon
    {
        get
        {
            return this.IMIconProperty.GetValue();
        }
        set
        {
            this.IMIconProperty.SetValue(value);
        }
    }
	
	/// <summary>
	/// Copied unformatted from the member's logintime value.
	/// </summary>
	private readonly EZData.Property<string> _privateIMLastTimeProperty =
        new EZData.Property<string>();
	public EZData.Property<string> IMLastTimeProperty
    {
        get
        {
            return this._privateIMLastTimeProperty;
        }
    }

    public string IMLastTime
    {
        get
        {
            return this.IMLastTimeProperty.GetValue();
        }
        set
        {
            this.IMLastTimeProperty.SetValue(value);
        }
    }
	
	/// <summary>
	/// Sprite name for the job badge; PostText carries a job name only for common members, while
	/// founders and team leaders get empty text.
	/// </summary>
	private readonly EZData.Property<string> _privatePostIconProperty =
        new EZData.Property<string>();
	public EZData.Property<string> PostIconProperty
    {
        get
        {
            return this._privatePostIconProperty;
        }
    }

    public string PostIcon
    {
        get
        {
            return this.PostIconProperty.GetValue();
        }
        set
        {
            this.PostIconProperty.SetValue(value);
        }
    }
	
	private readonly EZData.Property<string> _privatePostTextProperty =
        new EZData.Property<string>();
	public EZData.Property<string> PostTextProperty
    {
        get
        {
            return this._privatePostTextProperty;
        }
    }

    public string PostText
    {
        get
        {
            return this.PostTextProperty.GetValue();
        }
        set
        {
            this.PostTextProperty.SetValue(value);
        }
    }
	
	private readonly EZData.Property<string> _privatePromoteNameProperty =
        new EZData.Property<string>();
	public EZData.Property<string> PromoteNameProperty
    {
        get
        {
            return this._privatePromoteNameProperty;
        }
    }

    public string PromoteName
    {
        get
        {
            return this.PromoteNameProperty.GetValue();
        }
        set
        {
            this.PromoteNameProperty.SetValue(value);
        }
    }
	
	private readonly EZData.Property<string> _privateRelieveNameProperty =
        new EZData.Property<string>();
	public EZData.Property<string> RelieveNameProperty
    {
        get
        {
            return this._privateRelieveNameProperty;
        }
    }

    public string RelieveName
    {
        get
        {
            return this.RelieveNameProperty.GetValue();
        }
        set
        {
            this.RelieveNameProperty.SetValue(value);
        }
    }
	
	/// <summary>
	/// Only asks for confirmation: the request goes out from DoPromotePost when confirm is chosen,
	/// and cancel has no callback.
	/// </summary>
	public void PromotePost()
	{
		MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue("确定提升职务吗？"), DoPromotePost, "确定", null, "取消");
	}
	
	/// <summary>
	/// Request "7212" with action "1"; DoDownPost sends the same request with action "2", so the
	/// action code alone separates the two.
	/// </summary>
	private void DoPromotePost()
	{
		Dictionary<string, object> SendValue = new Dictionary<string, object>();
		SendValue.Add("target", IMGuildID);
		SendValue.Add("action", "1");
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7212", SendValue, true);
	}
	
	/// <summary>
	/// Branches on the member's job as GuildMemberMgr stores it now, not on what the row showed. A
	/// team leader goes through DoDownPost, a common member goes through DRelivePost, and any other
	/// job, such as founder, gets no dialog. The job must parse as an int or int.Parse throws.
	/// </summary>
	public void RelievePost()
	{
		int Post = int.Parse(DataSingleton<GuildMemberMgr>.instance.GetMemberInfor(IMGuildID, GuildMemberKey.job));
		if(Post == (int)GuildPost.TeamLeader)
		{
			MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue("确定降低职务吗？"), DoDownPost, "确定", null, "取消");
		}
		else if(Post == (int)GuildPost.CommonMember)
		{
			MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue("确定降低职务吗？"), DRelivePost, "确定", null, "取消");
		}
	}
	
	/// <summary>
	/// Request "7213" carries only the target uid; for common members this is the action behind the
	/// kick label set in RefreshMemberList.
	/// </summary>
	private void DRelivePost()
	{
		Dictionary<string, object> SendValue = new Dictionary<string, object>();
		SendValue.Add("target", IMGuildID);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7213", SendValue, true);
	}
	
	private void DoDownPost()
	{
		Dictionary<string, object> SendValue = new Dictionary<string, object>();
		SendValue.Add("target", IMGuildID);
		SendValue.Add("action", "2");
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7212", SendValue, true);
	}
	
	/// <summary>
	/// Visibility of the promote button; IshowBtnDow controls the relieve button. Jobs other than
	/// the three handled in RefreshMemberList leave both unset.
	/// </summary>
	private readonly EZData.Property<bool> _privateIshowBtnProperty =
        new EZData.Property<bool>();
	public EZData.Property<bool> IshowBtnProperty
    {
        get
        {
            return this._privateIshowBtnProperty;
        }
    }

    public bool IshowBtn
    {
        get
        {
            return this.IshowBtnProperty.GetValue();
        }
        set
        {
            this.IshowBtnProperty.SetValue(value);
        }
    }
	
	private readonly EZData.Property<bool> _privateIshowBtnDowProperty =
        new EZData.Property<bool>();
	public EZData.Property<bool> IshowBtnDowProperty
    {
        get
        {
            return this._privateIshowBtnDowProperty;
        }
    }

    public bool IshowBtnDow
    {
        get
        {
            return this.IshowBtnDowProperty.GetValue();
        }
        set
        {
            this.IshowBtnDowProperty.SetValue(value);
        }
    }
}

/// <summary>
/// One row for an applicant, a member record whose job is CommonTryOut; OMGuildID holds the uid
/// sent as the request target.
/// </summary>
public class OuterMemberContext : EZData.Context
{
	public string OMGuildID = string.Empty;
	
	private readonly EZData.Property<string> _privateOMNameProperty =
        new EZData.Property<string>();
	public EZData.Property<string> OMNameProperty
    {
        get
        {
            return this._privateOMNameProperty;
        }
    }

    public string OMName
    {
        get
        {
            return this.OMNameProperty.GetValue();
        }
        set
        {
            this.OMNameProperty.SetValue(value);
        }
    }
	
	private readonly EZData.Property<string> _privateOMContributionProperty =
        new EZData.Property<string>();
	public EZData.Property<string> OMContributionProperty
    {
        get
        {
            return this._privateOMContributionProperty;
        }
    }

    public string OMContribution
    {
        get
        {
            return this.OMContributionProperty.GetValue();
        }
        set
        {
            this.OMContributionProperty.SetValue(value);
        }
    }
	
	private readonly EZData.Property<string> _privateOMIconeProperty =
        new EZData.Property<string>();
	public EZData.Property<string> OMIconeProperty
    {
        get
        {
            return this._privateOMIconeProperty;
        }
    }

    public string OMIcone
    {
        get
        {
            return this.OMIconeProperty.GetValue();
        }
        set
        {
            this.OMIconeProperty.SetValue(value);
        }
    }
	
	private readonly EZData.Property<string> _privateOMVipLevelProperty =
        new EZData.Property<string>();
	public EZData.Property<string> OMVipLevelProperty
    {
        get
        {
            return this._privateOMVipLevelProperty;
        }
    }

    public string OMVipLevel
    {
        get
        {
            return this.OMVipLevelProperty.GetValue();
        }
        set
        {
            this.OMVipLevelProperty.SetValue(value);
        }
    }
	
	private readonly EZData.Property<string> _privateOMLastTimeProperty =
        new EZData.Property<string>();
	public EZData.Property<string> OMLastTimeProperty
    {
        get
        {
            return this._privateOMLastTimeProperty;
        }
    }

    public string OMLastTime
    {
        get
        {
            return this.OMLastTimeProperty.GetValue();
        }
        set
        {
            this.OMLastTimeProperty.SetValue(value);
        }
    }
	
	/// <summary>
	/// Request "7207" with action "1"; RefuseJoinGuild sends action "2", the same codes
	/// AgreeOrRefuseMember checks for joined and refused.
	/// </summary>
	public void AllowJoinGuild()
	{
		Dictionary<string, object> SendValue = new Dictionary<string, object>();
		SendValue.Add("target", OMGuildID);
		SendValue.Add("action", "1");
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7207", SendValue, true);
	}
	
	public void RefuseJoinGuild()
	{
		Dictionary<string, object> SendValue = new Dictionary<string, object>();
		SendValue.Add("target", OMGuildID);
		SendValue.Add("action", "2");
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7207", SendValue, true);
	}
}

/// <summary>
/// Holds no member data of its own: it rebuilds the context's lists from GuildMemberMgr data
/// whenever a listener or a show asks for it.
/// </summary>
public class PageManageMember : TweenPage
{
	private ManageMemberContext manageMemberContext;
	
	/// <summary>
	/// Optional scroll views, one per tab, reset to the top on every show when assigned.
	/// </summary>
	public UIScrollView usv1;
	public UIScrollView usv2;
	
	protected override void Awake ()
	{
		base.Awake();
		manageMemberContext = MonoSingleton<MainPageMgr>.instance.Context.manageMemberContext;  
		// The inner tab is the default only when the page object is created; later shows of the
		// same object reuse the last tab chosen.
		manageMemberContext.IsInner = true;
		Messenger.AddListener("RefreshManageMember",RefreshManageMember);
		Messenger<string>.AddListener("AgreeOrRefuseMember" ,AgreeOrRefuseMember);
		Messenger.AddListener("ExChangeGuildPost" , ExChangeGuildPost);
		Messenger.AddListener ("ExpulsionGuild", ExpulsionGuild);
		Messenger.AddListener ("DowngradeStaff", DowngradeStaff);
	}
	
	/// <summary>
	/// Each removal mirrors one Awake registration, including the generic Messenger&lt;string&gt;
	/// listener.
	/// </summary>
	void OnDestroy()
	{
		Messenger.RemoveListener ("RefreshManageMember", RefreshManageMember);
		Messenger<string>.RemoveListener("AgreeOrRefuseMember" ,AgreeOrRefuseMember);
		Messenger.RemoveListener("ExChangeGuildPost" , ExChangeGuildPost);
		Messenger.RemoveListener ("ExpulsionGuild", ExpulsionGuild);
		Messenger.RemoveListener ("DowngradeStaff", DowngradeStaff);
	}
	
	/// <summary>
	/// Tab handler: switches IsInner and broadcasts RefreshManageMember, which this page handles by
	/// rebuilding both lists.
	/// </summary>
	public void InnerGuildMember()
	{
		manageMemberContext.IsInner = true;
		Messenger.Broadcast("RefreshManageMember");
	}

	public void OuterGuildMember()
	{
		manageMemberContext.IsInner = false;
		Messenger.Broadcast("RefreshManageMember");
	}

	/// <summary>
	/// Notice for the viewing user after their own demotion; confirming it closes this page and
	/// broadcasts RefreshGuildHall.
	/// </summary>
	void DowngradeStaff ()
	{
		MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue("你已经降级为普通成员"),CloseMemberPlane, "确定", true , string.Empty);
	}
	
	void CloseMemberPlane ()
	{
		MonoSingleton<MainPageMgr>.instance.BringPageManageMember(false);
		Messenger.Broadcast("RefreshGuildHall");
	}
	
	/// <summary>
	/// Re is "1" for joined and "2" for refused, and other values do nothing. On join the guild
	/// hall refreshes at once, while the member lists rebuild only when the notice is confirmed,
	/// because RefreshMemberList is the alert callback.
	/// </summary>
	private void AgreeOrRefuseMember(string Re)
	{
		if(Re == "1")
		{
			Messenger.Broadcast("RefreshGuildHall");
			MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue("此玩家已经加入战队"),RefreshMemberList, "确定", true , string.Empty);
		}
		if(Re == "2")
		{
			MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue("此玩家已经被拒绝"),RefreshMemberList, "确定", true , string.Empty);
		}
	}
	

	/// <summary>
	/// Shown after a job change; the lists are rebuilt only on confirmation.
	/// </summary>
	void ExChangeGuildPost ()
	{
		MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue("此玩家的职务已经修改"),RefreshMemberList, "确定", true , string.Empty);
	}
	
	/// <summary>
	/// Refreshes the guild hall immediately and rebuilds the member lists only when the notice is
	/// confirmed.
	/// </summary>
	public void ExpulsionGuild ()
	{
		
		Messenger.Broadcast("RefreshGuildHall");
		MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue("此玩家已经被踢出战队"),RefreshMemberList, "确定", true , string.Empty);
	}

	void RefreshManageMember ()
	{
		RefreshMemberList();
	}

	/// <summary>
	/// Rebuilds first, then clicks the tab that matches IsInner so the tab buttons and the shown
	/// list agree; tabButtons, inherited from the base page, must hold at least two entries.
	/// </summary>
	protected override void OnBringIn ()
	{
		base.OnBringIn ();
        RefreshMemberList();
        if(manageMemberContext.IsInner)
        {
            tabButtons[0].tabButton.OnClick();
        }
        else
        {
            tabButtons[1].tabButton.OnClick();
        }
		if(usv1 != null)
		{
			usv1.ResetPosition();
		}
		if(usv2 != null)
		{
			usv2.ResetPosition();
		}
	}
	
	/// <summary>
	/// Closing goes through MainPageMgr after the base back handling.
	/// </summary>
	public override void OnClickBack ()
	{
		base.OnClickBack ();
		MonoSingleton<MainPageMgr>.instance.BringPageManageMember(false);
	}

	/// <summary>
	/// The viewer's own job is read once as IsPost and decides which buttons each inner row gets.
	/// Each record must be a Dictionary&lt;string,string&gt; holding every GuildMemberKey name used
	/// below, with job and recharge parsing as ints; otherwise the rebuild stops with an exception
	/// after both lists were cleared.
	/// </summary>
	private void RefreshMemberList()
	{
		string GuildId = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.id);
		int  IsPost = int.Parse(DataSingleton<GuildMemberMgr>.instance.GetUInfor(GuildMemberKey.job));
		Dictionary<string, Dictionary<string, string>> memberData = DataSingleton<GuildMemberMgr>.instance.IdDataDic;
		manageMemberContext.OuterMemberList.Clear();
		manageMemberContext.InnerMemberList.Clear();
		List<object> MemberInfor = Tools.GetMemberList ();
		for(int i = 0 ; i < MemberInfor.Count ; i ++)
		{
			Dictionary<string,string> data = MemberInfor[i] as Dictionary<string,string> ;

			// CommonTryOut marks an applicant; any other job is an accepted member.
			if(int.Parse(data [GuildMemberKey.job.ToString ()]) != (int)GuildPost.CommonTryOut)
			{
				InnerMemberContext imc = new InnerMemberContext();
				imc.IMIcon = data[GuildMemberKey.head.ToString()];
				imc.IMName = data[GuildMemberKey.nickname.ToString()];
				imc.IMContribution = data[GuildMemberKey.contribution.ToString()];
				// VIP level is computed from recharge by VipMgr, the same way as for applicant
				// rows.
				imc.IMVipLevel = DataSingleton<VipMgr>.instance.GetVipLevelByRecharge(int.Parse(data[GuildMemberKey.recharge.ToString()])).ToString();
				int Post = int.Parse(data [GuildMemberKey.job.ToString ()]);
				imc.IMLastTime = data [GuildMemberKey.logintime.ToString ()];
				imc.IMGuildID = data[GuildMemberKey.uid.ToString()];
				// Founder rows never get buttons, whoever is viewing.
				if(Post == (int)GuildPost.Founder)
				{
					imc.IshowBtn = false;
					imc.IshowBtnDow =false;
					imc.PostIcon = "icon_gh01";
					imc.PostText = string.Empty;
				}
                else if(Post == (int)GuildPost.TeamLeader)
                {
                    imc.PostIcon = "icon_gh02";
                    imc.PostText = string.Empty;
                    // A team-leader viewer can't act on another team leader; any other viewer,
                    // such as the founder, sees both buttons.
                    if(IsPost == (int)GuildPost.TeamLeader)
                    {
                        imc.IshowBtn = false;
                        imc.IshowBtnDow =false;
                    }
                    else 
                    {
                        imc.IshowBtn = true;
                        imc.IshowBtnDow =true;
                        imc.PromoteName = DataSingleton<LocalizationMgr>.instance.GetValue("转为队长");         
                        imc.RelieveName = DataSingleton<LocalizationMgr>.instance.GetValue("解除职务");
                    }
                }
				else if(Post == (int)GuildPost.CommonMember)
				{
					imc.PostText = DataSingleton<LocalizationMgr>.instance.GetValue("会员");
					// Example: a team-leader viewer looking at a common member gets IshowBtn false
					// and IshowBtnDow true, so only the kick button shows; any other viewer also
					// gets the promote button.
					if(IsPost != (int)GuildPost.TeamLeader)
					{
						imc.IshowBtn =true;
						imc.IshowBtnDow =true;
                        imc.PromoteName = DataSingleton<LocalizationMgr>.instance.GetValue("提高职位");           
						imc.RelieveName = DataSingleton<LocalizationMgr>.instance.GetValue("踢出战队");
						imc.PostIcon = "AAAAA";
					}
					else 
					{
						imc.IshowBtn =false;
						imc.IshowBtnDow =true;
						imc.RelieveName = DataSingleton<LocalizationMgr>.instance.GetValue("踢出战队");
						imc.PostIcon = "AAAAA";
					}
				}
				manageMemberContext.InnerMemberList.Add(imc);
			}
			else
			{
				// Applicant rows carry no job or buttons; accept and refuse come from
				// OuterMemberContext itself.
				OuterMemberContext omc = new OuterMemberContext();
				omc.OMName = data[GuildMemberKey.nickname.ToString()];
				omc.OMIcone = data[GuildMemberKey.head.ToString()];
				omc.OMContribution = data[GuildMemberKey.contribution.ToString()];
				omc.OMLastTime = data [GuildMemberKey.logintime.ToString ()];
				omc.OMGuildID = data[GuildMemberKey.uid.ToString()];
				omc.OMVipLevel = DataSingleton<VipMgr>.instance.GetVipLevelByRecharge(int.Parse(data[GuildMemberKey.recharge.ToString()])).ToString();
				manageMemberContext.OuterMemberList.Add(omc);
			}
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
