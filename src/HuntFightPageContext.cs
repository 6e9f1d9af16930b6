/*
 * Binding context for a team and fight panel used by several modes: hunt, guild boss, a PVE team
 * activity and the hero-sending page. It holds a boss icon, a fight value string and a collection
 * of hero contexts. Its click handlers reach the right page through MainPageMgr or its Context and
 * call that page's method. So which handler a button binds to decides which page reacts.
 */
using UnityEngine;
using EZData;

public class HuntFightPageContext : Context
{
	private readonly Property<string> _privateBossIconProperty = new Property<string>();
	private readonly Property<string> _privateFightValProperty = new Property<string>();
	private readonly Collection<HeroBottomCtx> _privateHeroCollection = new Collection<HeroBottomCtx>(false);

	public Property<string> BossIconProperty
	{
		get { return _privateBossIconProperty; }
	}

	public string BossIcon
	{
		get { return BossIconProperty.GetValue(); }
		set { BossIconProperty.SetValue(value); }
	}

	public Property<string> FightValProperty
	{
		get { return _privateFightValProperty; }
	}

	public string FightVal
	{
		get { return FightValProperty.GetValue(); }
		set { FightValProperty.SetValue(value); }
	}

	public Collection<HeroBottomCtx> HeroCollection
	{
		get { return _privateHeroCollection; }
	}

	public void OnClickTeam(){
		// PosType.huntPos tells the hero change page which position set is being edited.
		MonoSingleton<MainPageMgr>.instance.BringHeroChangePage(true,PosType.huntPos);
	}

	public void OnClickFight()
	{
		// Fight and mask clicks both go to the hunt page: GoFight starts the fight, and
		// BringFightPage(false) closes this panel.
		MonoSingleton<MainPageMgr>.instance.Context.pageHunt.GoFight();
	}

	public void OnClickMask()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageHunt.BringFightPage(false);
	}

	public void OnGuildClikMask()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageGuildBossReWard.BringFightPage(false);
	}

	public void OnClickPveFight()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pagePveTeam.GotoActivityFb();
	}

	public void ClosePvePlane()
	{
		MonoSingleton<MainPageMgr>.instance.BringPagePveTeam(false,string.Empty,string.Empty);
	}

	public void ClosePlane()
	{
        // The hero-sending page's inner fight panel is closed first, then the page itself is
        // brought out.
        MonoSingleton<MainPageMgr>.instance.Context.pageHugemoneySendHero.BringFightPage(false);
		MonoSingleton<MainPageMgr>.instance.BringPageHugemoneySendHero(false);
	}

	public void SendHugemoneyHeroData()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageHugemoneySendHero.SendHeroData();
	}

	public void ComeInGuildBossScene()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageGuildBossReWard.GoFight();
	}
}
