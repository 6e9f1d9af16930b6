/*
 * One row of the go-home list: bindable display values (state, hero images, remaining time,
 * resource icon and count, VIP limit, whether a hero fills the slot) plus the plain fields hid,
 * index and beginTime. Copy moves every one of these from another instance before deferring to the
 * base class. The click handlers either pass this row or its hid to the page logic on MainPageMgr,
 * or send a recover request built from hid and index.
 */
using System.Collections.Generic;
using EZData;
using UnityEngine;

public class WorldFightFieldGoHomeItem : BaseUnitContext
{
	/// <summary>
	/// Sent as "rid" in OnClickBeginRecover and passed to OnClickBottom by OnClickSelect.
	/// </summary>
	public string hid;

	/// <summary>
	/// Sent as "position" in OnClickBeginRecover.
	/// </summary>
	public int index;

	/// <summary>
	/// Carried over in Copy along with the other fields.
	/// </summary>
	public long beginTime;

	private readonly Property<int> _privateStateProperty = new Property<int>();

	private readonly Property<string> _privateHeroIconProperty = new Property<string>();

	private readonly Property<string> _privateHeroBgProperty = new Property<string>();

	private readonly Property<string> _privateHeroBoxProperty = new Property<string>();

	private readonly Property<string> _privateRemainTimeProperty = new Property<string>();

	private readonly Property<string> _privateResIconProperty = new Property<string>();

	private readonly Property<string> _privateResNumProperty = new Property<string>();

	private readonly Property<string> _privateVipLimitProperty = new Property<string>();

	private readonly Property<bool> _privateHaveHeroProperty = new Property<bool>();

	public Property<int> StateProperty
	{
		get
		{
			return this._privateStateProperty;
		}
	}

	public int State
	{
		get
		{
			return this.StateProperty.GetValue();
		}
		set
		{
			this.StateProperty.SetValue(value);
		}
	}

	public Property<string> HeroIconProperty
	{
		get
		{
			return this._privateHeroIconProperty;
		}
	}

	public string HeroIcon
	{
		get
		{
			return this.HeroIconProperty.GetValue();
		}
		set
		{
			this.HeroIconProperty.SetValue(value);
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

	public Property<string> RemainTimeProperty
	{
		get
		{
			return this._privateRemainTimeProperty;
		}
	}

	public string RemainTime
	{
		get
		{
			return this.RemainTimeProperty.GetValue();
		}
		set
		{
			this.RemainTimeProperty.SetValue(value);
		}
	}

	public Property<string> ResIconProperty
	{
		get
		{
			return this._privateResIconProperty;
		}
	}

	public string ResIcon
	{
		get
		{
			return this.ResIconProperty.GetValue();
		}
		set
		{
			this.ResIconProperty.SetValue(value);
		}
	}

	public Property<string> ResNumProperty
	{
		get
		{
			return this._privateResNumProperty;
		}
	}

	public string ResNum
	{
		get
		{
			return this.ResNumProperty.GetValue();
		}
		set
		{
			this.ResNumProperty.SetValue(value);
		}
	}

	public Property<string> VipLimitProperty
	{
		get
		{
			return this._privateVipLimitProperty;
		}
	}

	public string VipLimit
	{
		get
		{
			return this.VipLimitProperty.GetValue();
		}
		set
		{
			this.VipLimitProperty.SetValue(value);
		}
	}

	public Property<bool> HaveHeroProperty
	{
		get
		{
			return this._privateHaveHeroProperty;
		}
	}

	public bool HaveHero
	{
		get
		{
			return this.HaveHeroProperty.GetValue();
		}
		set
		{
			this.HaveHeroProperty.SetValue(value);
		}
	}

	/// <summary>
	/// The cast throws InvalidCastException if source is a different BaseUnitContext subtype, and a
	/// null source fails on the first field read. Every field and Property declared in this class
	/// is copied before base.Copy handles inherited state, so a new member added here must also be
	/// added to this list or copies will keep their old value.
	/// </summary>
	public override void Copy(BaseUnitContext source)
	{
		WorldFightFieldGoHomeItem worldFightFieldGoHomeItem = (WorldFightFieldGoHomeItem)source;
		this.hid = worldFightFieldGoHomeItem.hid;
		this.VipLimit = worldFightFieldGoHomeItem.VipLimit;
		this.ResNum = worldFightFieldGoHomeItem.ResNum;
		this.ResIcon = worldFightFieldGoHomeItem.ResIcon;
		this.RemainTime = worldFightFieldGoHomeItem.RemainTime;
		this.HeroIcon = worldFightFieldGoHomeItem.HeroIcon;
		this.HeroBg = worldFightFieldGoHomeItem.HeroBg;
		this.HeroBox = worldFightFieldGoHomeItem.HeroBox;
		this.State = worldFightFieldGoHomeItem.State;
		this.index = worldFightFieldGoHomeItem.index;
		this.HaveHero = worldFightFieldGoHomeItem.HaveHero;
		this.beginTime = worldFightFieldGoHomeItem.beginTime;
		base.Copy(source);
	}

	/// <summary>
	/// Passes this row instance itself, so the page logic can read any of its fields.
	/// </summary>
	public void OnClickRecover()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightField.OnClickRecover(this);
	}

	/// <summary>
	/// Builds the request parameters from this row: for example hid "12" and index 3 give rid "12"
	/// and position 3, sent under request code "7318" with true as the third argument.
	/// </summary>
	public void OnClickBeginRecover()
	{
		Dictionary<string, object> filter = new Dictionary<string, object>
		{
			{ "rid", hid },
			{ "position", index }
		};
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7318", filter, true);
	}

	/// <summary>
	/// Acts only when State is 2 and HaveHero is true; any other state, or state 2 with no hero,
	/// leaves the click without effect. Only hid is forwarded.
	/// </summary>
	public void OnClickSelect()
	{
		if (State == 2 && HaveHero)
		{
			MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightField.OnClickBottom(hid);
		}
	}
}
