/*
 * Plays a cutscene when triggered, and restores the scene when the "OnFinishedCg" message arrives;
 * the listener is registered from Awake to OnDestroy. BeginEvent stops if isActiveCG is false or
 * IsCanOpen refuses. Otherwise a coroutine waits, sets Cutscene.isPlayingCg, optionally sets
 * LevelManager.isPlayMovie, hides CameraHide and the fight UI panels, shows needActiveGo and asks
 * CutsceneTrigger to play. OnFinishedCg undoes each of these steps and resets the time scale to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CinemaDirector;

public class CustomPlayCgEvent : EventBase
{
    public string stepID = string.Empty;
    public float delayTime = 0;
    public bool isActiveCG = true;
    public bool IsOneTime = false;
    public GameObject needActiveGo;
    public GameObject CameraHide;
    public string SendTriggerEventName = string.Empty;
    public GameObject Boss;
    public bool isFrozenTime;

    void Awake()
    {
        Messenger.AddListener("OnFinishedCg", OnFinishedCg);
    }
    void OnDestroy()
    {
        Messenger.RemoveListener("OnFinishedCg", OnFinishedCg);
    }
    public override void BeginEvent()
    {
        base.BeginEvent();
        Debuger.Log("BeginEvent");
        if (!isActiveCG)
            return;
        if (!IsCanOpen())
            return;
        StartCoroutine("YieldBegin");
    }

    IEnumerator YieldBegin()
    {
        Debuger.Log("YieldBegin");
        // The scaled wait is followed by a real-time wait of the same length, so delayTime 2 at
        // time scale 1 gives about 4 seconds in total.
        if (delayTime > 0)
        {
            yield return new WaitForSeconds(delayTime);
        }
        float beginTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - beginTime < delayTime)
        {
            yield return null;
        }
        Cutscene.isPlayingCg = true;
        if (isFrozenTime)
        {
            MonoSingleton<LevelManager>.instance.isPlayMovie = true;
        }
        if (CameraHide != null)
        {
            NGUITools.SetActive(CameraHide, false);
        }
            HideUIPanel(true);
        if (needActiveGo != null)
        {
            NGUITools.SetActive(needActiveGo, true);
        }

        if (MonoSingleton<CutsceneTrigger>.instance != null)
        {
            MonoSingleton<CutsceneTrigger>.instance.PlayCg();
        }
    }

    public void OnFinishedCg()
    {
        Debuger.Log("onfinshed -----------------------");
        // IsExist only reads the cached instance, so this block is skipped rather than creating a
        // temporary CutsceneTrigger object.
        if (MonoSingleton<CutsceneTrigger>.IsExist())
        {
            MonoSingleton<CutsceneTrigger>.instance.goST.SetActive(false);
            if (MonoSingleton<LevelManager>.IsExist())
            {
                MonoSingleton<TimeManager>.instance.SetTimeScale(MonoSingleton<LevelManager>.instance, 1);
            }
        }
        if (CameraHide != null)
        {
            NGUITools.SetActive(CameraHide, true);
        }
        HideUIPanel(false);
        if (needActiveGo != null)
        {
            NGUITools.SetActive(needActiveGo, false);
        }

        if (isFrozenTime)
        {
            MonoSingleton<LevelManager>.instance.isPlayMovie = false;
        }
        Cutscene.isPlayingCg = false;
    }

    bool IsCanOpen()
    {
        // The check applies only to one-time cutscenes in PVE. A missionId such as "201005"
        // becomes lookup id "101005" and prefix 201, and playback is refused when that mission is
        // already won or the prefix exceeds 101. An empty or "0" missionId allows playback.
        if (IsOneTime && Tools.IsPVE())
        {
            string tmpStr = MonoSingleton<GameControl>.instance.missionId;
            if (string.IsNullOrEmpty(tmpStr) || tmpStr == "0")
            {
                return true;
            }
            else
            {
                string id = "1" + tmpStr.Substring(1);
                int value = int.Parse(tmpStr.Substring(0, 3));
                UserMissionInfo _missInfo = DataSingleton<UserMgr>.instance.GetMissionInfo(id);
                if (_missInfo.hasWin || value > 101)
                {
                    return false;
                }
            }

        }
        return true;
    }

    void HideUIPanel(bool isHide)
    {
        if (MonoSingleton<UI_Fight>.instance != null)
        {
            MonoSingleton<UI_Fight>.instance.Hide(isHide);
        }
        if (MonoSingleton<UI_BossHp>.instance != null)
        {
            MonoSingleton<UI_BossHp>.instance.Hide(isHide);
        }
        if (MonoSingleton<UI_Mission>.instance != null)
        {
            MonoSingleton<UI_Mission>.instance.Hide(isHide);
        }
    }
    void AdaptCgLayer(int layer)
    {
        // Finds the object named "scene" and moves it and each active descendant to the given
        // layer.
        GameObject go = GameObject.Find("scene");
        Transform[] trans = go.GetComponentsInChildren<Transform>();
        foreach(Transform t in trans)
        {
            t.gameObject.layer = layer;
        }
    }
}
