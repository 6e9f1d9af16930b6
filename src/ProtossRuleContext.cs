/*
 * Binding models for the protoss rule page. ProtossRuleContext holds the rule text plus
 * rank-reward and reach-reward collections. ProtossRuleReInfor is one reward row with a title and
 * three icon/amount slots. Each value lives in an EZData Property, exposed both as the Property
 * for UI binding and through a plain get/set wrapper, so assigning the wrapper updates the bound
 * view.
 */
using EZData;
public class ProtossRuleContext : Context
{
	public Collection<ProtossRuleReInfor> RankRewardList
	{
		get
		{
			return _privateRankRewardList;
		}
	}
	/// <summary>
	/// Readonly and created once, so bindings keep the same instance and PageProtossRule empties
	/// and refills it rather than replacing it.
	/// </summary>
	private readonly Collection<ProtossRuleReInfor> _privateRankRewardList = new Collection<ProtossRuleReInfor>(false);
	public Collection<ProtossRuleReInfor> ReachRewardList
	{
		get
		{
			return _privateReachRewardList;
		}
	}
	private readonly Collection<ProtossRuleReInfor> _privateReachRewardList = new Collection<ProtossRuleReInfor>(false);
	public Property<string> RuleContextProperty
	{
		get
		{
			return _privateRuleContextProperty;
		}
	}
	/// <summary>
	/// Holds the rule text loaded from the GuildProtossRule.txt config entry.
	/// </summary>
	public string RuleContext
	{
		get
		{
			return RuleContextProperty.GetValue();
		}
		set
		{
			RuleContextProperty.SetValue(value);
		}
	}	
	private readonly Property<string> _privateRuleContextProperty = new Property<string>();
}
/// <summary>
/// One displayed reward row. SetReward writes every field of a new instance before adding it to a
/// list.
/// </summary>
public class ProtossRuleReInfor : Context
{
	public Property<string> ReTitleProperty
	{
		get
		{
			return _privateReTitleProperty;
		}
	}
	public string ReTitle
	{
		get
		{
			return ReTitleProperty.GetValue();
		}
		set
		{
			ReTitleProperty.SetValue(value);
		}
	}	
	private readonly Property<string> _privateReTitleProperty = new Property<string>();
	
	/// <summary>
	/// Slot 1 of 3. It holds an icon name from Tools.GetIconByDataId or the placeholder, paired
	/// with ReNumber1, which holds the amount or an empty string.
	/// </summary>
	public Property<string> ReIcon1Property
	{
		get
		{
			return _privateReIcon1Property;
		}
	}
	public string ReIcon1
	{
		get
		{
			return ReIcon1Property.GetValue();
		}
		set
		{
			ReIcon1Property.SetValue(value);
		}
	}	
	private readonly Property<string> _privateReIcon1Property = new Property<string>();
	
	public Property<string> ReNumber1Property
	{
		get
		{
			return _privateReNumber1Property;
		}
	}
	public string ReNumber1
	{
		get
		{
			return ReNumber1Property.GetValue();
		}
		set
		{
			ReNumber1Property.SetValue(value);
		}
	}	
	private readonly Property<string> _privateReNumber1Property = new Property<string>();
	
	public Property<string> ReIcon2Property
	{
		get
		{
			return _privateReIcon2Property;
		}
	}
	public string ReIcon2
	{
		get
		{
			return ReIcon2Property.GetValue();
		}
		set
		{
			ReIcon2Property.SetValue(value);
		}
	}	
	private readonly Property<string> _privateReIcon2Property = new Property<string>();
	
	public Property<string> ReNumber2Property
	{
		get
		{
			return _privateReNumber2Property;
		}
	}
	public string ReNumber2
	{
		get
		{
			return ReNumber2Property.GetValue();
		}
		set
		{
			ReNumber2Property.SetValue(value);
		}
	}	
	private readonly Property<string> _privateReNumber2Property = new Property<string>();
	
	public Property<string> ReIcon3Property
	{
		get
		{
			return _privateReIcon3Property;
		}
	}
	public string ReIcon3
	{
		get
		{
			return ReIcon3Property.GetValue();
		}
		set
		{
			ReIcon3Property.SetValue(value);
		}
	}	
	private readonly Property<string> _privateReIcon3Property = new Property<string>();
	
	public Property<string> ReNumber3Property
	{
		get
		{
			return _privateReNumber3Property;
		}
	}
	public string ReNumber3
	{
		get
		{
			return ReNumber3Property.GetValue();
		}
		set
		{
			ReNumber3Property.SetValue(value);
		}
	}	
	private readonly Property<string> _privateReNumber3Property = new Property<string>();
}
