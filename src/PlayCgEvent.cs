/*
 * Starts a cutscene when its event begins. A coroutine first waits for the level's opening
 * animation to finish, then waits delayTime real seconds. It then switches the level into movie
 * mode, hides the fight UI and the boss HP bar, toggles the configured objects, broadcasts
 * SendTriggerEventName and posts a "killBoss" step request to the server. When the player
 * continues, PlayCgOpenStep switches auto fight off, clears movie mode and opens the tutorial step
 * named by stepID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// pve，播放cg
/// </summary>
public class PlayCgEvent : EventBase {
    
    /// <summary>
    /// 延迟播放cg的时间
    /// </summary>
    public float delayTime = 0f;

    /// <summary>
    /// 进入cg模式后显示的物体
    /// </summary>
    public GameObject needActiveGo;

    /// <summary>
    /// 进入cg模式后隐藏的物体
    /// </summary>
    public GameObject CameraHide;

    public GameObject Boss;

    /// <summary>
    /// 当前关卡的新手引导步骤id
    /// </summary>
    public string stepID = "1_6";

    public bool isOpenOrClose = true;

    /// <summary>
    /// 发送的触发向播放控制器通讯的事件名称
    /// </summary>
    public string SendTriggerEventName = "teach0.0Cg";
    
    /// <summary>
    /// 开始事件
    /// </summary>
    public override void BeginEvent()
    {
        base.BeginEvent();
        // The coroutine is started by its name as a string, so this string must match the method
        // name.
        StartCoroutine("YieldBegin");
    }

    IEnumerator YieldBegin()
    {
        while(MonoSingleton<LevelManager>.instance.isPlayingBeginAnimation)
        {
            yield return null;
        }
        // The delay is timed against realtimeSinceStartup, checked once per frame, so it counts
        // real seconds whatever Time.timeScale is. A delayTime of 0 or less passes straight
        // through.
        float beginTime = Time.realtimeSinceStartup;
        while((Time.realtimeSinceStartup - beginTime) < delayTime)
        {
            yield return null;
        }
        // Movie mode is set before the UI is hidden and before the broadcast, so anything reacting
        // to the broadcast already sees isPlayMovie as true.
        MonoSingleton<LevelManager>.instance.isPlayMovie = true;
        if (CameraHide != null)
        {
            NGUITools.SetActive(CameraHide, false);
        }
        MonoSingleton<UI_Fight>.instance.Hide(true);
        MonoSingleton<UI_BossHp>.instance.Hide(true);
        if (needActiveGo != null)
        {
            NGUITools.SetActive(needActiveGo, true);
        }
        Messenger.Broadcast(SendTriggerEventName);

        Dictionary<string, object> requestDic = new Dictionary<string, object>();
        requestDic.Add("step", "killBoss");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("1010", requestDic, true);

        yield break;
    }

    /// <summary>
    /// 进入cg模式后，点击屏幕继续播放剧情后调用
    /// </summary>
    public void PlayCgOpenStep()
    {
        string stepType = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepID, TeachKey.type);
        string nextStepId = DataSingleton<TeachMgr>.instance.GetNextStepId(stepID);
        Debuger.Log(" nextStepId : " + nextStepId);
        // Leaves movie mode. The step opened is the one set in stepID.
        MonoSingleton<UI_Fight>.instance.SwitchAutoFightState("0");

        MonoSingleton<LevelManager>.instance.isPlayMovie = false;
        MonoSingleton<TeachManager>.instance.OpenStep(stepID);
    }
    
}
