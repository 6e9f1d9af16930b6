/*
 * Holds the bindable data for one row of the guild member list and runs that row's management
 * actions. Each displayed value is an EZData Property exposed twice: the ...Property accessor for
 * UI binding, and a plain wrapper that reads or writes through GetValue and SetValue.
 * PageNManageMember fills these values and IMGuildID from member data, and Copy moves all of them
 * from another instance. The action methods first show a two-button confirmation and, on confirm,
 * send an HTTP request keyed by IMGuildID, so a row whose IMGuildID is empty sends nothing.
 */
using EZData;
using System.Collections.Generic;

public class NInnerMemberContext: BaseItemContext
{
	public Property<string> IMNameProperty
	{
		get
		{
			return _privateIMNameProperty;
		}
	}
	public string IMName
	{
		get
		{
			return IMNameProperty.GetValue();
		}
		set
		{
			IMNameProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// readonly fixes the Property instance, so anything that got it through IMNameProperty keeps
	/// seeing later SetValue calls; the same holds for every backing field below.
	/// </summary>
	readonly Property<string> _privateIMNameProperty = new Property<string>();
	
	public Property<string> IMContributionProperty
	{
		get
		{
			return _privateIMContributionProperty;
		}
	}
	public string IMContribution
	{
		get
		{
			return IMContributionProperty.GetValue();
		}
		set
		{
			IMContributionProperty.SetValue(value);
		}
	}
	
	readonly Property<string> _privateIMContributionProperty = new Property<string>();
	
	public Property<string> IMVipLevelProperty
	{
		get
		{
			return _privateIMVipLevelProperty;
		}
	}
	public string IMVipLevel
	{
		get
		{
			return IMVipLevelProperty.GetValue();
		}
		set
		{
			IMVipLevelProperty.SetValue(value);
		}
	}
	
	readonly Property<string> _privateIMVipLevelProperty = new Property<string>();
	
	public Property<string> IMIconProperty
	{
		get
		{
			return _privateIMIconProperty;
		}
	}
	public string IMIcon
	{
		get
		{
			return IMIconProperty.GetValue();
		}
		set
		{
			IMIconProperty.SetValue(value);
		}
	}
	
	readonly Property<string> _privateIMIconProperty = new Property<string>();
    public Property<string> HeroBgProperty
    {
        get
        {
            return _privateHeroBgProperty;
        }
    }
    public string HeroBg
    {
        get
        {
            return HeroBgProperty.GetValue();
        }
        set
        {
            HeroBgProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateHeroBgProperty = new Property<string>();


    public Property<string> HeroBoxProperty
    {
        get
        {
            return _privateHeroBoxProperty;
        }
    }
    public string HeroBox
    {
        get
        {
            return HeroBoxProperty.GetValue();
        }
        set
        {
            HeroBoxProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateHeroBoxProperty = new Property<string>();
	public Property<string> IMSummonerLevelProperty
	{
		get
		{
			return _privateIMSummonerLevelProperty;
		}
	}
	public string IMSummonerLevel
	{
		get
		{
			return IMSummonerLevelProperty.GetValue();
		}
		set
		{
			IMSummonerLevelProperty.SetValue(value);
		}
	}
	
	readonly Property<string> _privateIMSummonerLevelProperty = new Property<string>();
	
	public Property<string> IMLastTimeProperty
	{
		get
		{
			return _privateIMLastTimeProperty;
		}
	}
	public string IMLastTime
	{
		get
		{
			return IMLastTimeProperty.GetValue();
		}
		set
		{
			IMLastTimeProperty.SetValue(value);
		}
	}
	
	readonly Property<string> _privateIMLastTimeProperty = new Property<string>();
	
	public Property<string> PostIconProperty
	{
		get
		{
			return _privatePostIconProperty;
		}
	}
	public string PostIcon
	{
		get
		{
			return PostIconProperty.GetValue();
		}
		set
		{
			PostIconProperty.SetValue(value);
		}
	}
	
	readonly Property<string> _privatePostIconProperty = new Property<string>();
	
	public Property<string> PostTextProperty
	{
		get
		{
			return _privatePostTextProperty;
		}
	}
	public string PostText
	{
		get
		{
			return PostTextProperty.GetValue();
		}
		set
		{
			PostTextProperty.SetValue(value);
		}
	}
	
	readonly Property<string> _privatePostTextProperty = new Property<string>();
	
	public Property<string> PromoteNameProperty
	{
		get
		{
			return _privatePromoteNameProperty;
		}
	}
	public string PromoteName
	{
		get
		{
			return PromoteNameProperty.GetValue();
		}
		set
		{
			PromoteNameProperty.SetValue(value);
		}
	}
	
	readonly Property<string> _privatePromoteNameProperty = new Property<string>();
	
	
	
	public Property<string> RelieveNameProperty
	{
		get
		{
			return _privateRelieveNameProperty;
		}
	}
	public string RelieveName
	{
		get
		{
			return RelieveNameProperty.GetValue();
		}
		set
		{
			RelieveNameProperty.SetValue(value);
		}
	}
	
	readonly Property<string> _privateRelieveNameProperty = new Property<string>();
  public Property<string> titleProperty
  {
      get
      {
          return _privatetitleProperty;
      }
  }
  public string title
  {
      get
      {
          return titleProperty.GetValue();
      }
      set
      {
          titleProperty.SetValue(value);
      }
  }
  readonly Property<string> _privatetitleProperty = new Property<string>();

  /// <summary>
  /// ColorList for the title text. PageNManageMember sets it only when the member has a title, so a
  /// row without one keeps its previous value.
  /// </summary>
  public Property<ColorList> TitleColorProperty
  {
      get
      {
          return _privateTitleColorProperty;
      }
  }
  public ColorList TitleColor
  {
      get
      {
          return TitleColorProperty.GetValue();
      }
      set
      {
          TitleColorProperty.SetValue(value);
      }
  }
  readonly Property<ColorList> _privateTitleColorProperty = new Property<ColorList>();
	/// <summary>
	/// The cast throws InvalidCastException unless source is an NInnerMemberContext. Every bound
	/// value is copied, and so is the plain IMGuildID field, which is not a Property and would
	/// otherwise be lost. The base class copies its own state last.
	/// </summary>
	public override void Copy(BaseUnitContext source)
	{
		NInnerMemberContext newSource = (NInnerMemberContext)source;
	     TitleColor = newSource.TitleColor;
		 IMName= newSource.IMName;
		 IMContribution= newSource.IMContribution;
		 IMVipLevel= newSource.IMVipLevel;
		 IMIcon= newSource.IMIcon;
         HeroBg = newSource.HeroBg;
         HeroBox = newSource.HeroBox;
		 IMSummonerLevel= newSource.IMSummonerLevel;
		 IMLastTime= newSource.IMLastTime;
		 PostIcon= newSource.PostIcon;
		 PostText= newSource.PostText;
		 PromoteName= newSource.PromoteName;
		 RelieveName= newSource.RelieveName;
         IMGuildID = newSource.IMGuildID;
         IshowBtn = newSource.IshowBtn;
         IshowBtnDow = newSource.IshowBtnDow;
         title = newSource.title;
		base.Copy(source);
	}

  public void PromotePost()
  {
      // Only the confirm choice has a callback, DoPromotePost; cancel passes null, so nothing
      // happens on cancel.
      MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"),
          (DataSingleton<LocalizationMgr>.instance.GetValue("确定提升职务吗？")), DoPromotePost, "确定", null, "取消");
  }
  void DoPromotePost()
  {
      // Skipped when IMGuildID is empty, which is the case for the viewer's own row. Sends request
      // 7212 with the target uid plus an action value.
      if (!string.IsNullOrEmpty(IMGuildID))
      {
          Dictionary<string, object> paramDic = new Dictionary<string, object>();
          paramDic.Add("target", IMGuildID);
          paramDic.Add("action", "1");//修改职位为副队长

          MonoSingleton<HttpRequestControl>.instance.SendRequest("7212", paramDic);
      }
  }
  public void RelievePost()
  {

      // Reads the target's job from GuildMemberMgr at click time, and int.Parse throws if the
      // stored value is not an integer. A vice captain is offered a demotion (DoDownPost) and a
      // plain member a kick (DRelivePost). Any other job, such as captain, gets no dialog.
      int curMemberJob = int.Parse(DataSingleton<GuildMemberMgr>.instance.GetMemberInfor(IMGuildID, GuildMemberKey.job));
      if (curMemberJob == (int)GuildMemberJobType.vice)
      {
          MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"),
              (DataSingleton<LocalizationMgr>.instance.GetValue("确定降低职务吗？")), DoDownPost, "确定", null, "取消");

      }
      else if (curMemberJob == (int)GuildMemberJobType.member)
      {
          MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"),
              (DataSingleton<LocalizationMgr>.instance.GetValue("确定踢出战队吗？")), DRelivePost, "确定", null, "取消");

      }
  }

  void DRelivePost()
  {
      // Sends request 7213 with only the target uid; unlike 7212 it carries no action value.
      if (!string.IsNullOrEmpty(IMGuildID))
      {
          Dictionary<string, object> paramDic = new Dictionary<string, object>();
          paramDic.Add("target", IMGuildID);

          MonoSingleton<HttpRequestControl>.instance.SendRequest("7213", paramDic);
      }
  }
  void DoDownPost()
  {
      // Same guard and request as DoPromotePost, but with action "2" instead of "1".
      if (!string.IsNullOrEmpty(IMGuildID))
      {
          Dictionary<string, object> paramDic = new Dictionary<string, object>();
          paramDic.Add("target", IMGuildID);
          paramDic.Add("action", "2");//修改职位为队员

          MonoSingleton<HttpRequestControl>.instance.SendRequest("7212", paramDic);
      }
  }

  public void ShowUserInfor()
  {
      // Sends request 7108 for the row's uid together with a localized title; a row with an empty
      // IMGuildID sends nothing.
      if (!string.IsNullOrEmpty(IMGuildID))
      {
          Dictionary<string, object> paramDic = new Dictionary<string, object>();
          paramDic.Add("targetUid", IMGuildID);
          paramDic.Add("title", DataSingleton<LocalizationMgr>.instance.GetValue("战队成员"));

          MonoSingleton<HttpRequestControl>.instance.SendRequest("7108", paramDic);
      }
  }

  /// <summary>
  /// As PageNManageMember sets them, IshowBtn travels with PromoteName and IshowBtnDow with
  /// RelieveName. Each is true only when the viewer's job allows that action on this row.
  /// </summary>
  public Property<bool> IshowBtnProperty
  {
      get
      {
          return _privateIshowBtnProperty;
      }
  }
  public bool IshowBtn
  {
      get
      {
          return IshowBtnProperty.GetValue();
      }
      set
      {
          IshowBtnProperty.SetValue(value);
      }
  }

  readonly Property<bool> _privateIshowBtnProperty = new Property<bool>();


  public Property<bool> IshowBtnDowProperty
  {
      get
      {
          return _privateIshowBtnDowProperty;
      }
  }
  public bool IshowBtnDow
  {
      get
      {
          return IshowBtnDowProperty.GetValue();
      }
      set
      {
          IshowBtnDowProperty.SetValue(value);
      }
  }

  readonly Property<bool> _privateIshowBtnDowProperty = new Property<bool>();

  /// <summary>
  /// Plain field, so changes to it are not bound to the UI. It stays empty for the viewer's own
  /// row, and that makes DoPromotePost, DoDownPost, DRelivePost and ShowUserInfor send nothing for
  /// that row.
  /// </summary>
  public string IMGuildID = string.Empty;//公会成员id，用于meberlist中的post
}
