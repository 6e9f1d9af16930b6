/*
 * Hero slot for the profile page; a click opens that hero's details, and slots whose hid was
 * cleared are skipped.
 */
using UnityEngine;

public class PageLookInfoHeroBottomCtx : HeroBottomCtx
{

    public PageLookInfoHeroBottomCtx()
    {
        
    }
    public override void OnClick()
    {
        if (!string.IsNullOrEmpty(this.hid))
        {
            MonoSingleton<MainPageMgr>.instance.BringPageOtherHero(true, this.hid);
        }
    }
}
