/*
 * Bindable title and content strings for the rule popup, which PageBaccaratRule fills from its own
 * fields each time it is brought in.
 */
using UnityEngine;
using EZData;

public class BaccaratRuleContext : Context
{
	private readonly Property<string> _privateTitleProperty = new Property<string>();	
    	
	public Property<string> TitleProperty
	{
		get
		{
			return _privateTitleProperty;
		}
	}
	
	public string Title
	{
		get
		{
			return TitleProperty.GetValue();
		}
		set
		{
			TitleProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateContentProperty = new Property<string>();	
    	
	public Property<string> ContentProperty
	{
		get
		{
			return _privateContentProperty;
		}
	}
	
	public string Content
	{
		get
		{
			return ContentProperty.GetValue();
		}
		set
		{
			ContentProperty.SetValue(value);
		}
	}
}
