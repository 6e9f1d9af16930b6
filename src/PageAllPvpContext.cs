/*
 * Bindable state and click handlers for the five PVP entries. CanEnterN and LimitTipN, for N from
 * 1 to 5, are filled by PageAllPvp before the page shows, and PvpDoubleReward carries the
 * double-reward state. Handlers 1, 2 and 5 each send one fixed request code, handler 3 chooses its
 * path by tutorial state, and handler 4 has an empty body, matching the entry that PageAllPvp
 * always locks.
 */
using EZData;

public class PageAllPvpContext : Context
{
	/// <summary>
	/// Every field here is a readonly Property&lt;T&gt;; the bool and string accessors go through
	/// GetValue/SetValue, and the ...Property getters expose the wrapper itself.
	/// </summary>
	private readonly Property<bool> _privateCanEnter1Property = new Property<bool>();

	private readonly Property<bool> _privatePvpDoubleRewardProperty = new Property<bool>();

	private readonly Property<bool> _privateCanEnter2Property = new Property<bool>();

	private readonly Property<bool> _privateCanEnter3Property = new Property<bool>();

	private readonly Property<bool> _privateCanEnter4Property = new Property<bool>();

	private readonly Property<bool> _privateCanEnter5Property = new Property<bool>();

	private readonly Property<string> _privateLimitTip1Property = new Property<string>();

	private readonly Property<string> _privateLimitTip2Property = new Property<string>();

	private readonly Property<string> _privateLimitTip3Property = new Property<string>();

	private readonly Property<string> _privateLimitTip4Property = new Property<string>();

	private readonly Property<string> _privateLimitTip5Property = new Property<string>();

	public Property<bool> CanEnter1Property => _privateCanEnter1Property;

	public bool CanEnter1
	{
		get
		{
			return CanEnter1Property.GetValue();
		}
		set
		{
			CanEnter1Property.SetValue(value);
		}
	}

	public Property<bool> PvpDoubleRewardProperty => _privatePvpDoubleRewardProperty;

	public bool PvpDoubleReward
	{
		get
		{
			return PvpDoubleRewardProperty.GetValue();
		}
		set
		{
			PvpDoubleRewardProperty.SetValue(value);
		}
	}

	public Property<bool> CanEnter2Property => _privateCanEnter2Property;

	public bool CanEnter2
	{
		get
		{
			return CanEnter2Property.GetValue();
		}
		set
		{
			CanEnter2Property.SetValue(value);
		}
	}

	public Property<bool> CanEnter3Property => _privateCanEnter3Property;

	public bool CanEnter3
	{
		get
		{
			return CanEnter3Property.GetValue();
		}
		set
		{
			CanEnter3Property.SetValue(value);
		}
	}

	public Property<bool> CanEnter4Property => _privateCanEnter4Property;

	public bool CanEnter4
	{
		get
		{
			return CanEnter4Property.GetValue();
		}
		set
		{
			CanEnter4Property.SetValue(value);
		}
	}

	public Property<bool> CanEnter5Property => _privateCanEnter5Property;

	public bool CanEnter5
	{
		get
		{
			return CanEnter5Property.GetValue();
		}
		set
		{
			CanEnter5Property.SetValue(value);
		}
	}

	public Property<string> LimitTip1Property => _privateLimitTip1Property;

	public string LimitTip1
	{
		get
		{
			return LimitTip1Property.GetValue();
		}
		set
		{
			LimitTip1Property.SetValue(value);
		}
	}

	public Property<string> LimitTip2Property => _privateLimitTip2Property;

	public string LimitTip2
	{
		get
		{
			return LimitTip2Property.GetValue();
		}
		set
		{
			LimitTip2Property.SetValue(value);
		}
	}

	public Property<string> LimitTip3Property => _privateLimitTip3Property;

	public string LimitTip3
	{
		get
		{
			return LimitTip3Property.GetValue();
		}
		set
		{
			LimitTip3Property.SetValue(value);
		}
	}

	public Property<string> LimitTip4Property => _privateLimitTip4Property;

	public string LimitTip4
	{
		get
		{
			return LimitTip4Property.GetValue();
		}
		set
		{
			LimitTip4Property.SetValue(value);
		}
	}

	public Property<string> LimitTip5Property => _privateLimitTip5Property;

	public string LimitTip5
	{
		get
		{
			return LimitTip5Property.GetValue();
		}
		set
		{
			LimitTip5Property.SetValue(value);
		}
	}

	public void OnClickPvp1()
	{
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2014");
	}

	public void OnClickPvp2()
	{
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2154");
	}

	public void OnClickPvp3()
	{
		// During a teach step the world fight field page opens directly, skipping request "7305",
		// and only when MainPageMgr.IsExist() reports the manager present; otherwise the click
		// does nothing.
		if (MonoSingleton<TeachManager>.instance.isTeachStep)
		{
			if (MonoSingleton<MainPageMgr>.IsExist())
			{
				MonoSingleton<MainPageMgr>.instance.BringPageWorldFightField(true);
			}
		}
		else
		{
			MonoSingleton<HttpRequestControl>.instance.SendRequest("7305");
		}
	}

	/// <summary>
	/// Empty: PageAllPvp sets CanEnter4 to false on every showing.
	/// </summary>
	public void OnClickPvp4()
	{
	}

	public void OnClickPvp5()
	{
		MonoSingleton<HttpRequestControl>.instance.SendRequest("12301");
	}
}
