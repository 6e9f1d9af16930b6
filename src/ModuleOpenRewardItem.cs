/*
 * Holds one bindable entry of a module-open reward list. Four EZData properties (icon,
 * description, integer state, name) sit behind plain accessors that read and write them. Copy
 * takes all four from another entry and then lets the base class copy its own part. A click on the
 * entry is passed, with the entry itself, to the reward page held by the main page manager's
 * context.
 */
using EZData;

public class ModuleOpenRewardItem : BaseUnitContext
{
	private readonly Property<string> _privateIconProperty = new Property<string>();
	private readonly Property<string> _privateDescriptProperty = new Property<string>();
	private readonly Property<int> _privateStateProperty = new Property<int>();
	private readonly Property<string> _privateNameProperty = new Property<string>();
		
	public ModuleOpenRewardItem()
	{

	}
	
	public Property<string> IconProperty
	{
		get { return _privateIconProperty; }
	}
	
	public string Icon
	{
		get { return IconProperty.GetValue(); }
		set { IconProperty.SetValue(value); }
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

	public Property<string> NameProperty
	{
		get { return _privateNameProperty; }
	}
	
	public string Name
	{
		get { return NameProperty.GetValue(); }
		set { NameProperty.SetValue(value); }
	}
	
	public override void Copy(BaseUnitContext source)
	{
		// A source of any other type throws InvalidCastException here, before anything is copied.
		ModuleOpenRewardItem src = (ModuleOpenRewardItem)source;
		Icon = src.Icon;
		Descript = src.Descript;
		this.State = src.State;
		Name = src.Name;
		base.Copy(source);
	}

	public void OnClickItem()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageModuleOpenReward.OnClickItem( this );
	}
}
