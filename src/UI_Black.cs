/*
 * Full-screen black overlay. Play and PlayTween start a fade at full panel opacity, and PlayShow
 * switches a 0.6 dim on or off. In Teach_Guild, Update dims the screen while all of the player's
 * heroes are dead.
 */
using UnityEngine;
using System.Collections;

public class UI_Black : MonoSingleton<UI_Black>
{
	private UIPanel panel;
	private UIPlayTween playTween;
    public TweenAlpha tweenAlpha;

	private bool IsPlay=false;
	

	void Awake ()
	{
        playTween = GetComponent<UIPlayTween>();
		panel = GetComponent<UIPanel>();
        tweenAlpha = GetComponentInChildren<TweenAlpha>();
	}
    /// <summary>
    /// 播放逐渐变黑的过程
    /// </summary>
	public void Play ()
    {
        panel.alpha = 1;
        Debuger.Log("ui Black play");
        playTween.Play(true);
	}


    public IEnumerator PlayTween(float time) 
    {
        panel.alpha = 1;
        Debuger.Log("tweenAlpha.gameObject.GetComponent<UISprite>().alpha : " + tweenAlpha.gameObject.GetComponent<UISprite>().alpha);
        tweenAlpha.gameObject.GetComponent<UISprite>().alpha = 255;
        Debuger.Log("ui Black play");
        tweenAlpha.Play(true);
        
        // The coroutine only starts the tween and yields once; it does not wait for the fade to
        // finish.
        yield return null;
    }

	public void PlayShow(bool isPlay) 
	{ 
        // IsPlay holds the last requested state, so repeated calls with the same value change
        // nothing. Update writes panel.alpha without touching it.
        if(isPlay == IsPlay)
        {
            return;
        }

        if (isPlay)
        {
            panel.alpha = 0.6f;
        }
        else
        {
            panel.alpha = 0;
        }

        IsPlay = isPlay;
    }

    public void SetInfoBinding(float needTime)
    {
        // Sets how long the TweenAlpha fade started by PlayTween lasts.
        tweenAlpha.duration = needTime;
    }

	void Update ()
	{
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild)
        {
            if (LevelManager.instance.IsAllMyPlayerDie())
            {
                panel.alpha = 0.6f;
            }
            else
            {
                panel.alpha = 0;
            }
        }
	}
}
