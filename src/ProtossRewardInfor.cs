/*
 * Holds one reward entry's icon and amount as bindable values and shows that entry's tooltip on
 * the shared guild protoss context while it is held down. IconID must be set before a press,
 * because both name and description are looked up from it.
 */
using EZData;

public class ProtossRewardInfor : Context
{
	public string IconID;

	private readonly Property<string> _privatePIconProperty = new Property<string>();

	private readonly Property<string> _privatePNumberProperty = new Property<string>();

	public  Property<  string  >  PIconProperty
	{
		get
		{
			return _privatePIconProperty;
		}
	}

	public  string  PIcon
	{
		get
		{
			return PIconProperty.GetValue();
		}
		set
		{
			PIconProperty.SetValue(value);
		}
	}

	public  Property<  string  >  PNumberProperty
	{
		get
		{
			return _privatePNumberProperty;
		}
	}

	public  string  PNumber
	{
		get
		{
			return PNumberProperty.GetValue();
		}
		set
		{
			PNumberProperty.SetValue(value);
		}
	}

	public  void  OnPressUp  ()
	{
		MonoSingleton<MainPageMgr>.instance.Context.guildProtossContext.ShowTip = false;
	}

	/// <summary>
	/// Writes into the context MainPageMgr holds as guildProtossContext, filling the text before
	/// setting ShowTip so the tip opens with this entry's details.
	/// </summary>
	public  void  OnPressDown  ()
	{
		MonoSingleton<MainPageMgr>.instance.Context.guildProtossContext.EquipName = Tools.GetNameByDataId(IconID);
		MonoSingleton<MainPageMgr>.instance.Context.guildProtossContext.EquipDescript = Tools.GetDesByDataId(IconID);
		MonoSingleton<MainPageMgr>.instance.Context.guildProtossContext.ShowTip = true;
	}
}
