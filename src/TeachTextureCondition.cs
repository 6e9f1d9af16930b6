/*
 * Shows a teaching picture after the event begins, waiting waitTime seconds first. It plays the
 * picture's position and scale tweens, shows the mask, and sets the level's time scale to 0.
 * BackButtonClick reverses the position tween, hides the picture and mask, and sets the time scale
 * back to 1. When IsOneTime is set in PVE, the picture is skipped once the matching mission has
 * been won.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 教学图
/// </summary>
public class TeachTextureCondition : EventBase
{
    public GameObject teachTexture;
    TweenPosition tweenPosition;
    TweenScale tweenScale;

    public float waitTime;

    public bool IsOneTime;
    public GameObject Mask;

    void Start()
    {
        // PlayTween and BackButtonClick rely on teachTexture having TweenPosition and TweenScale
        // components.
        initDataBanding();
    }

    public override void BeginEvent()
    {
        base.BeginEvent();
        // 延迟开始
        StartCoroutine(DelayBegin());
    }

    IEnumerator DelayBegin()
    {
        yield return new WaitForSeconds(waitTime);

        if (IsCanOpen())
        {
            PlayTween();
        }
    }

    private void initDataBanding()
    {
        tweenPosition = teachTexture.GetComponent<TweenPosition>();
        tweenScale = teachTexture.GetComponent<TweenScale>();
    }

    void PlayTween()
    {
        tweenPosition.PlayForward();
        tweenScale.PlayForward();

        NGUITools.SetActive(Mask, true);
        MonoSingleton<TimeManager>.instance.SetTimeScale(MonoSingleton<LevelManager>.instance, 0);
    }

    public void BackButtonClick()
    {
        tweenPosition.PlayReverse();
        NGUITools.SetActive(teachTexture, false);
        NGUITools.SetActive(Mask, false);

        MonoSingleton<TimeManager>.instance.SetTimeScale(MonoSingleton<LevelManager>.instance, 1);
    }

    bool IsCanOpen() // 是否可以打开
    {
        if (IsOneTime)
        {
            if (Tools.IsPVE())
            {
                string misstionId = MonoSingleton<GameControl>.instance.missionId;

                // An empty mission id or "0" has no record to check, so the picture opens.
                if (string.IsNullOrEmpty(misstionId) || misstionId == "0")
                {
                    return true;
                }

                // The first character of the mission id is replaced with "1", so "305" becomes
                // "105". The win check uses that mission's record.
                string id = "1" + misstionId.Substring(1);
                UserMissionInfo userInfo = DataSingleton<UserMgr>.instance.GetMissionInfo(id);

                if (userInfo.hasWin)
                {
                    return false;
                }
            }
        }
        return true;
    }
}
