/*
 * Shows a waiting window whose slide-in can be delayed two seconds, and restarts the page tween
 * from its start on each opening.
 */
using UnityEngine;

public class PageIAPWaiting : TweenPage
{
	public TweenPosition windowTween;

	public void SetWindowDelay(bool isDelayShow)
	{
		if (isDelayShow)
		{
			windowTween.delay = 2f;
		}
		else
		{
			windowTween.delay = 0.01f;
		}
	}

	protected override void OnPreBringIn()
	{
		base.OnPreBringIn();
		tween.resetOnPlay = true;
	}

	protected override void OnBringOut()
	{
		base.OnBringOut();
	}
}
