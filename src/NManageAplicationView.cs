/*
 * Holds the bindable data for a list of outer member rows and the network actions each row can
 * start. NManageAplicationContext owns the row collection and an IsEmpty flag. Each
 * NOuterMemberContext row stores its display fields in EZData properties, so assigning a plain
 * property also updates the bound Property<string>. OMGuildID is a plain field with no binding. It
 * is the value every row action sends to HttpRequestControl.
 */
using System.Collections.Generic;
using EZData;

/// <summary>
/// Context for the whole list; the owner fills OuterMemberList and keeps IsEmpty in step with it,
/// since nothing here links the two.
/// </summary>
public class NManageAplicationContext:Context
{
	/// <summary>
	/// Readonly, so bindings made against this collection instance stay valid; callers change its
	/// contents, never the reference.
	/// </summary>
	private readonly Collection<NOuterMemberContext> _privateOuterMemberList=new Collection<NOuterMemberContext>(false);
	private readonly Property<bool> _privateIsEmptyProperty=new Property<bool>();
	public Collection<NOuterMemberContext> OuterMemberList
	{
		get
		{
			return this._privateOuterMemberList;
		}
	}
	public Property<bool> IsEmptyProperty
	{
		get
		{
			return this._privateIsEmptyProperty;
		}
	}
	/// <summary>
	/// Reads and writes go through IsEmptyProperty, so a write here reaches anything bound to that
	/// property.
	/// </summary>
	public bool IsEmpty
	{
		get
		{
			return this.IsEmptyProperty.GetValue();
		}
		set
		{
			this.IsEmptyProperty.SetValue(value);
		}
	}
}

/// <summary>
/// One row of the member list; every display field is a string, including levels, contribution and
/// last time, so any formatting happens before assignment.
/// </summary>
public class NOuterMemberContext:BaseItemContext
{
	private readonly Property<string> _privateOMNameProperty=new Property<string>();
	private readonly Property<string> _privateOMSummonerLevelProperty=new Property<string>();
	private readonly Property<string> _privateOMContributionProperty=new Property<string>();
	private readonly Property<string> _privateOMIconeProperty=new Property<string>();
	private readonly Property<string> _privateHeroBgProperty=new Property<string>();
	private readonly Property<string> _privateHeroBoxProperty=new Property<string>();
	private readonly Property<string> _privateOMVipLevelProperty=new Property<string>();
	private readonly Property<string> _privateOMLastTimeProperty=new Property<string>();
	/// <summary>
	/// Not an EZData property, so changing it does not notify bindings; it is the identifier sent
	/// by all three request methods below.
	/// </summary>
	public string OMGuildID=string.Empty;
	public Property<string> OMNameProperty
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
	
	public Property<string> OMSummonerLevelProperty
	{
		get
		{
			return this._privateOMSummonerLevelProperty;
		}
	}
	public string OMSummonerLevel
	{
		get
		{
			return this.OMSummonerLevelProperty.GetValue();
		}
		set
		{
			this.OMSummonerLevelProperty.SetValue(value);
		}
	}
	
	public Property<string> OMContributionProperty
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
	public Property<string> OMIconeProperty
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
	
	public Property<string> HeroBgProperty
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
	
	public Property<string> HeroBoxProperty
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
	public Property<string> OMVipLevelProperty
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
	
	public Property<string> OMLastTimeProperty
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
	/// Fills this row from another row by copying every display field plus OMGuildID, then lets the
	/// base class copy its own fields.
	/// </summary>
	public override void Copy(BaseUnitContext source)
	{
		// The direct cast throws InvalidCastException if source is any other BaseUnitContext
		// subtype, so only rows of this type may be passed in.
		NOuterMemberContext noutermem = (NOuterMemberContext)source;
		OMName = noutermem.OMName;
		OMSummonerLevel = noutermem.OMSummonerLevel;
		OMContribution = noutermem.OMContribution;
		OMIcone = noutermem.OMIcone;
		HeroBg = noutermem.HeroBg;
		HeroBox = noutermem.HeroBox;
		OMVipLevel = noutermem.OMVipLevel;
		OMLastTime = noutermem.OMLastTime;
		// OMGuildID must be copied by hand because it is a plain field and has no bound property
		// behind it.
		OMGuildID = noutermem.OMGuildID;
		base.Copy(source);
	}
	
	/// <summary>
	/// Sends request "7207" with this row's OMGuildID as "target" and action "1"; RefuseJoinGuild
	/// sends the same request with action "2", so the server tells the two apart only by that
	/// value.
	/// </summary>
	public void AllowJoinGuild()
	{

		var dic = new Dictionary<string, object> {
			{"target", OMGuildID},
			{"action", "1"}
		};
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7207", dic, true);
	}
	public void RefuseJoinGuild()
	{
		var dic = new Dictionary<string, object> {
			{"target", OMGuildID},
			{"action", "2"}
		};
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7207", dic, true);
	}
	/// <summary>
	/// Sends request "7108" with OMGuildID under the key "targetUid" and a localized title looked
	/// up by key at call time.
	/// </summary>
	public void ShowUserInfor()
	{
		var dic = new Dictionary<string, object> {
			{"targetUid", OMGuildID},
			{"title", DataSingleton<LocalizationMgr>.instance.GetValue("战队成员")}
		};
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7108", dic, true);
	}
}
