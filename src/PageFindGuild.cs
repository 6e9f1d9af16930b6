/*
 * Clears the shared find-guild name each time the page is brought in, so earlier input does not
 * reappear.
 */
using UnityEngine;

public class PageFindGuild : TweenPage {
		private FindGuildContext findGuildContext; 
		protected override void Awake(){
		base.Awake ();
		findGuildContext = MonoSingleton<MainPageMgr>.instance.Context.findGuildContext;
		}
		protected override void OnPreBringIn(){
			base.OnPreBringIn ();
			findGuildContext.GuildName = string.Empty;
		}
	void Start () {

	}

	void Update () {
	
	}
}
