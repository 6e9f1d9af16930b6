/*
 * Shows a hero head on a team slot. An empty id hides the icon; otherwise the skin data for the id
 * supplies the icon, background and border sprites. The id is stored in hid in both cases.
 */
using UnityEngine;

public class GodPvpSelectTeamItem : MonoBehaviour {

	public UISprite heroIcon;

    public UISprite bg;
    public UISprite border;

    public string hid;

	/// <summary>
	/// 设置英雄头像
	/// </summary>
	public void SetHeroIcon (string hid, bool isPvp = false) {
		// When the id is empty, bg and border keep whatever sprites they had before.
		if (string.IsNullOrEmpty(hid)) {
			heroIcon.gameObject.SetActive (false);
        } else {
            heroIcon.gameObject.SetActive(true);
            SkinHeroData tempHeroData = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinData(hid, true, isPvp);
            
            heroIcon.spriteName = tempHeroData.icon;
            bg.spriteName = tempHeroData.stepBg;
            border.spriteName = tempHeroData.stepBorder;
        }

        this.hid = hid;
    }
}
