/*
 * Holds bindable state for the first-pay page and turns its button clicks into page calls or HTTP
 * requests. Attr2, Attr3 and State1 to State3 are EZData properties, Tags holds the
 * FirstPayTagItem tabs, and Rewards1 to Rewards3 hold reward item contexts. Back clicks go to
 * MainPageMgr's pageNewFirstPay, pay opens the IAP page, and the get methods send request 8889.
 */
using EZData;
using System.Collections.Generic;
using UnityEngine;

public class PageNewFirstPayContext : Context
{
	/// <summary>
	/// Reward id sent by OnClickGet; OnClickGet01 to 03 ignore it and send fixed ids.
	/// </summary>
	public int id;
    public Property<string> Attr2Property
    {
        get
        {
            return _privateAttr2Property;
        }
    }
    public string Attr2
    {
        get
        {
            return Attr2Property.GetValue();
        }
        set
        {
            Attr2Property.SetValue(value);
        }
    }

    readonly Property<string> _privateAttr2Property = new Property<string>();

    public Property<string> Attr3Property
    {
        get
        {
            return _privateAttr3Property;
        }
    }
    public string Attr3
    {
        get
        {
            return Attr3Property.GetValue();
        }
        set
        {
            Attr3Property.SetValue(value);
        }
    }

    readonly Property<string> _privateAttr3Property = new Property<string>();



    /// <summary>
    /// Clicks on these tab items do not pass through this context; each item calls the page
    /// directly.
    /// </summary>
    public Collection<FirstPayTagItem> Tags
	{
		get
		{
			return _privateTags;
		}
	}
	
	readonly Collection<FirstPayTagItem> _privateTags = new Collection<FirstPayTagItem>(false);
	
	
	public Property<int> State1Property
	{
		get
		{
			return _privateState1Property;
		}
	}
	public int State1
	{
		get
		{
			return State1Property.GetValue();
		}
		set
		{
			State1Property.SetValue(value);
		}
	}
	
	readonly Property<int> _privateState1Property = new Property<int>();
	
	public Property<int> State2Property
	{
		get
		{
			return _privateState2Property;
		}
	}
	public int State2
	{
		get
		{
			return State2Property.GetValue();
		}
		set
		{
			State2Property.SetValue(value);
		}
	}
	
	readonly Property<int> _privateState2Property = new Property<int>();
	
	public Property<int> State3Property
	{
		get
		{
			return _privateState3Property;
		}
	}
	public int State3
	{
		get
		{
			return State3Property.GetValue();
		}
		set
		{
			State3Property.SetValue(value);
		}
	}

	readonly Property<int> _privateState3Property = new Property<int>();

    public void OnClickBack()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageNewFirstPay.OnClickBack();
    }
    public void OnClickPay()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageIAP(true,0);
    }
    public void OnClickGet()
    {
        // isGet and id are both sent as ints here, not as strings.
        Dictionary<string, object> paramDic = new Dictionary<string, object>();
        paramDic.Add("isGet", 1);
        paramDic.Add("id", id);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8889", paramDic);
    }
    public void OnClickGet01()
    {
        // Same request as OnClickGet with id fixed at 1; OnClickGet02 and 03 differ only in
        // sending 2 and 3. A button can therefore claim its reward without setting the id field
        // first.
        Dictionary<string, object> paramDic = new Dictionary<string, object>();
        paramDic.Add("isGet", 1);
        paramDic.Add("id", 1);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8889", paramDic);
    }
    public void OnClickGet02()
    {
        Dictionary<string, object> paramDic = new Dictionary<string, object>();
        paramDic.Add("isGet", 1);
        paramDic.Add("id", 2);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8889", paramDic);
    }
    public void OnClickGet03()
    {
        Dictionary<string, object> paramDic = new Dictionary<string, object>();
        paramDic.Add("isGet", 1);
        paramDic.Add("id", 3);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8889", paramDic);
    }

    /// <summary>
    /// Rewards1 to Rewards3 are separate collections, so each one can be bound and filled
    /// independently.
    /// </summary>
    public Collection<BaseItemContext> Rewards1
    {
        get
        {
            return _privateRewards1;
        }
    }

    readonly Collection<BaseItemContext> _privateRewards1 = new Collection<BaseItemContext>(false);
    public Collection<BaseItemContext> Rewards2
    {
        get
        {
            return _privateRewards2;
        }
    }

    readonly Collection<BaseItemContext> _privateRewards2 = new Collection<BaseItemContext>(false);
    public Collection<BaseItemContext> Rewards3
    {
        get
        {
            return _privateRewards3;
        }
    }

    readonly Collection<BaseItemContext> _privateRewards3 = new Collection<BaseItemContext>(false);
}
