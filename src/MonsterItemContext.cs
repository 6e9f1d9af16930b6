/*
 * Binds one monster icon on the mission info page and shows or hides a press tooltip for it.
 * monsterId must be set before a press, since it keys the name and description lookup.
 */
using EZData;

public class MonsterItemContext : Context
{
	public string monsterId;
	
	private readonly Property<bool> _privateIsShowProperty = new Property<bool>();
	private readonly Property<string> _privateIconProperty = new Property<string>();

	public MonsterItemContext()
	{
	}

	public Property<bool> IsShowProperty
	{
		get { return _privateIsShowProperty; }
	}
	
	public bool IsShow
	{
		get { return IsShowProperty.GetValue(); }
		set { IsShowProperty.SetValue(value); }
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

	public void OnPressDownMonsterIcon()
	{
		// Both strings come from the monster table row for monsterId, and the tooltip opens above
		// the icon.
		string descript = DataSingleton<MonsterMgr>.instance._GetValueByPropertyName( monsterId , MonsterKey.descript.ToString() );
		string name = DataSingleton<MonsterMgr>.instance._GetValueByPropertyName( monsterId , MonsterKey.name.ToString() );
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips( true , name , descript , PressDirection.Top );
	}

	public void OnPressUpMonsterIcon()
	{
		// Releasing the press closes the tooltip with empty text.
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips( false , string.Empty , PressDirection.Top , PressShowType.Custom , string.Empty );
    }
}
