/*
 * Hides its GameObject on wake, then each frame sets a slider to the weekly rank timer divided by
 * 604800.
 */
using UnityEngine;

public class BossWeeklyTimeBar : MonoBehaviour {

	public UISlider _slider;

	void Awake() {
        NGUITools.SetActive(gameObject, false);
	}
	
	void Update () {
		int currentValue = TimerManager.instance.UpdateWeeklyRankTimer();
		_slider.sliderValue = currentValue / 604800f;
	}
}
