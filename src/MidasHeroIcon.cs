/*
 * Hero icon whose click passes its hero id to the Midas page's DownHero; an empty or null id is
 * ignored.
 */
using EZData;
public class MidasHeroIcon : HeroBottomCtx {
	
	public MidasHeroIcon() : base() {
	}

	public override void OnClick() {
		if(string.IsNullOrEmpty(hid))
		{
			return;
		}
		MonoSingleton<MainPageMgr>.instance.Context.pageMidas.DownHero(hid);
	}
}
