/*
 * Binding model for the pre-fight window that PvE and PvP share. One flag chooses the mode, and
 * two hero collections hold the player's icons and the opponent's icons. String properties hold
 * the fight value, the level and the medicine count shown for each side. Button handlers forward
 * to the Midas page, and the flag decides which fight call is made and which window is closed.
 */
using EZData;
public class MidasPveContext : Context {
	/// <summary>
	/// true means PvE and false means PvP, as OnClickFight shows.
	/// </summary>
	private readonly Property<bool> _privateIsShowPveOrPvpProperty = new Property<bool>();
	public Property<bool> IsShowPveOrPvpProperty { get { return _privateIsShowPveOrPvpProperty; } }
	public bool IsShowPveOrPvp {
		get { return IsShowPveOrPvpProperty.GetValue(); }
		set { IsShowPveOrPvpProperty.SetValue(value); }
	}
	
	/// <summary>
	/// The entries are MidasHeroIcon, so clicking one calls DownHero on the page with that hero's
	/// id.
	/// </summary>
	private readonly Collection<MidasHeroIcon> _privateHeroCollection = new Collection<MidasHeroIcon>(false);
	public Collection<MidasHeroIcon> HeroCollection { get { return _privateHeroCollection; } }
	
	private readonly Collection<MidasHeroIcon> _privateEnemyHeroCollection = new Collection<MidasHeroIcon>(false);
	public Collection<MidasHeroIcon> EnemyHeroCollection { get { return _privateEnemyHeroCollection; } }
	
	private readonly Property<string> _privateFightValProperty = new Property<string>();
	public Property<string> FightValProperty { get { return _privateFightValProperty; } }
	public string FightVal {
		get { return FightValProperty.GetValue(); }
		set { FightValProperty.SetValue(value); }
	}
	
	private readonly Property<string> _privateEnemyFightValProperty = new Property<string>();
	public Property<string> EnemyFightValProperty { get { return _privateEnemyFightValProperty; } }
	public string EnemyFightVal {
		get { return EnemyFightValProperty.GetValue(); }
		set { EnemyFightValProperty.SetValue(value); }
	}
	
	private readonly Property<string> _privateMyLevelProperty = new Property<string>();
	public Property<string> MyLevelProperty { get { return _privateMyLevelProperty; } }
	public string MyLevel {
		get { return MyLevelProperty.GetValue(); }
		set { MyLevelProperty.SetValue(value); }
	}
	
	private readonly Property<string> _privateEnemyLevelProperty = new Property<string>();
	public Property<string> EnemyLevelProperty { get { return _privateEnemyLevelProperty; } }
	public string EnemyLevel {
		get { return EnemyLevelProperty.GetValue(); }
		set { EnemyLevelProperty.SetValue(value); }
	}
	
	private readonly Property<string> _privateMedicCountProperty = new Property<string>();
	public Property<string> MedicCountProperty { get { return _privateMedicCountProperty; } }
	public string MedicCount {
		get { return MedicCountProperty.GetValue(); }
		set { MedicCountProperty.SetValue(value); }
	}

	/// <summary>
	/// The current mode flag is passed along so the page closes the window for the matching mode.
	/// The method is virtual, so a subclass can change how closing works.
	/// </summary>
	public virtual void OnClickMask() {
		MonoSingleton<MainPageMgr>.instance.Context.pageMidas.BringPveWindow(IsShowPveOrPvp, false);
	}
	/// <summary>
	/// The flag is read at click time, so it must already be set for the intended mode: true calls
	/// PveFight, false calls PvpFight.
	/// </summary>
	public void OnClickFight() {
		if(IsShowPveOrPvp)
		{
			MonoSingleton<MainPageMgr>.instance.Context.pageMidas.PveFight();
		}else{
			MonoSingleton<MainPageMgr>.instance.Context.pageMidas.PvpFight();
		}
	}
	public void OnClickTeam() {
	
	}
	/// <summary>
	/// This version does not check stock or offer a purchase, unlike MidasTeamContext. It goes
	/// straight to UseFightMedic.
	/// </summary>
	public virtual void OnClickUseMedic() {
		MonoSingleton<MainPageMgr>.instance.Context.pageMidas.UseFightMedic();
	}
}
