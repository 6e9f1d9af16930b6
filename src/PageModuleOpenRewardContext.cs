/*
 * Binds the module-open reward page: progress text, description, an integer state, a list of
 * reward items and a list of ModuleOpenRewardItem rows. OnClickGet sends request "8013" to the
 * HTTP request control, carrying the id field and an isGet flag of 1.
 */
using System.Collections.Generic;
using EZData;

public class PageModuleOpenRewardContext : Context
{	
	private readonly Property<string> _privateProgressDescriptProperty = new Property<string>();
	private readonly Property<string> _privateDescriptProperty = new Property<string>();
	private readonly Property<int> _privateStateProperty = new Property<int>();
	/// <summary>
	/// Plain field, not a bound property, so changing it updates no view. It must hold the entry's
	/// id before OnClickGet runs, because that id is what the request sends.
	/// </summary>
	public string id;
    private readonly Collection<BaseItemContext> _privateRewards = new Collection<BaseItemContext>(false);
	private readonly Collection<ModuleOpenRewardItem> _privateItems = new Collection<ModuleOpenRewardItem>(false);

	public PageModuleOpenRewardContext()
	{
		
	}
	
	public Property<string> ProgressDescriptProperty
	{
		get { return _privateProgressDescriptProperty; }
	}
	
	public string ProgressDescript
	{
		get { return ProgressDescriptProperty.GetValue(); }
		set { ProgressDescriptProperty.SetValue(value); }
	}	

	public Property<string> DescriptProperty
	{
		get { return _privateDescriptProperty; }
	}
	
	public string Descript
	{
		get { return DescriptProperty.GetValue(); }
		set { DescriptProperty.SetValue(value); }
	}
	
	public Property<int> StateProperty
	{
		get { return _privateStateProperty; }
	}
	
	public int State
	{
		get { return StateProperty.GetValue(); }
		set { StateProperty.SetValue(value); }
	}

    public Collection<BaseItemContext> Rewards
    {
        get { return _privateRewards; }
    }
	public Collection<ModuleOpenRewardItem> Items
	{
		get { return _privateItems; }
	}

	public void OnClickGet()
	{
	    Dictionary<string, object> param = new Dictionary<string, object>();
	    param.Add("id", id);
		param.Add("isGet", 1);
	    MonoSingleton<HttpRequestControl>.instance.SendRequest("8013", param, true);
	}
}
