/*
 * Shows a text label through a UIPlayTween, then after time seconds plays the tween back and
 * broadcasts MovieGUIPlayOver.
 */
using UnityEngine;
using System.Collections;

public class MovieGUIAnimation : MonoBehaviour
{
    private UIPlayTween playTween;
    public float time;
    public UILabel hintLabel;
    private void Awake()
    {
        playTween = GetComponent<UIPlayTween>();
    }

    public void Play(string text)
    {
        hintLabel.text = text;
        playTween.Play(true);
        StopCoroutine("YieldEnd");
        StartCoroutine("YieldEnd");
    }

    private IEnumerator YieldEnd()
    {
        // Real time is used so cutscene time scales do not stretch the display.
        float beginTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - beginTime < time)
        {
            yield return null;
        }
        playTween.Play(false);
        Messenger.Broadcast("MovieGUIPlayOver");
    }
}
