/*
 * Combines per-behaviour time scales into Time.timeScale and polls for unfinished iOS orders after
 * the app regains focus. SetTimeScale records or updates a behaviour's scale and applies the
 * product immediately. Update recomputes that product every frame, skipping destroyed behaviours.
 * OnApplicationFocus uses isPause and isFocus as a two-step flag to restart
 * RequestUnFinishedOrder, which sends up to twenty order requests three seconds apart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TimeBean
{
    /// <summary>
    /// Owner of the scale. A destroyed owner is dropped on the next SetTimeScale and ignored by
    /// Update.
    /// </summary>
    public MonoBehaviour behaviour;
    public float timeScale;
}

public class TimeManager : MonoSingleton<TimeManager>
{

    bool isPause = false;
    bool isFocus = false;

#region 慢动作处理
    //时间管理
    List<TimeBean> timeBeanList = new List<TimeBean>();

    //需要暂停时间的列表
    List<MonoBehaviour> timeStopList = new List<MonoBehaviour>();

    //当前timeScale
    float currentTimeScale = 1;
#endregion

    void Awake()
    {
    }

    void OnEnable()
    {
        isPause = false;
        isFocus = false;
    }

    void OnApplicationPause()
    {
    }

    void OnApplicationFocus()
    {
        // The resume branch runs only on the call after one that found isPause true, and it then
        // clears both flags.
        if (isFocus)
        {
            //恢复游戏
            Debug.Log("-------聚焦游戏55555------");
            if (DataSingleton<UserMgr>.IsExist() && DataSingleton<UserMgr>.instance.CanSend8998)
            {
                Debug.Log("-------聚焦游戏77777------");
                Debug.Log("-------聚焦游戏11111------");
                // Stopping by name first keeps a single polling loop running.
                StopCoroutine("RequestUnFinishedOrder");
                StartCoroutine("RequestUnFinishedOrder");
                MonoSingleton<IOSInAppPurchase>.instance.OnBringWaitingPage("0");
            }
            isPause = false;
            isFocus = false;
        }

        if (isPause)
        {
            //暂停游戏
            isFocus = true;
        }
    }

    IEnumerator RequestUnFinishedOrder()
    {
        // Waits until UserMgr exists and reports CanSend8998.
        while ((DataSingleton<UserMgr>.IsExist() && !DataSingleton<UserMgr>.instance.CanSend8998) ||
               !DataSingleton<UserMgr>.IsExist())
        {
            yield return null;
        }
        int count = 20;
        while (count > 0)
        {
            
            // WaitForSeconds follows Time.timeScale, so slow motion set by this class stretches
            // the interval.
            yield return new WaitForSeconds(3);
            string platfrom = "ios";

            Dictionary<string, object> requestDic = new Dictionary<string, object>();
            requestDic.Add("platform", platfrom);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("8998", requestDic, true);
            count--;
            // Polling ends early once IAPFactory reports EndLunxun. Otherwise it stops after 20
            // requests, about 60 seconds at normal scale.
            if (MonoSingleton<IAPFactory>.instance.EndLunxun)
            {
                count = 0;
            }
        }
    }

    public void StopRequest()
    {
        StopCoroutine("RequestUnFinishedOrder");
    }

    /// <summary>
    /// 设置时间缩放
    /// </summary>
    public void SetTimeScale(MonoBehaviour behaviour, float timeScale)
    {
        if (behaviour == null)
        {
            return;
        }

        bool has = false;
        if (timeBeanList.Count > 0)
        {
            // Walks the list backwards so that removing destroyed entries does not skip any.
            for (int i = timeBeanList.Count - 1; i >= 0; i--)
            {
                TimeBean tempData = timeBeanList[i];
                if (tempData.behaviour == null)
                {
                    timeBeanList.Remove(tempData);
                    continue;
                }

                if (tempData.behaviour == behaviour)
                {
                    has = true;
                    tempData.timeScale = timeScale;
                }
            }
        }

        // A new owner is added only once. The product is then applied right away rather than on
        // the next frame.
        if (!has)
        {
            //记录
            TimeBean tempData = new TimeBean();
            tempData.behaviour = behaviour;
            tempData.timeScale = timeScale;
            timeBeanList.Add(tempData);
        }

        //实时更新
        Update();
    }

    void Update()
    {
        // Multiplies all live scales together: 0.5 and 0.2 give 0.1, and an empty list restores 1.
        currentTimeScale = 1;

        for (int i = 0; i < timeBeanList.Count; i++)
        {
            if (timeBeanList[i].behaviour != null)
            {
                currentTimeScale *= timeBeanList[i].timeScale;
            }
        }

        Time.timeScale = currentTimeScale;
    }

    public void AddTimeStop(MonoBehaviour behaviour)
    {
        // Duplicates are ignored, so one RemoveTimeStop undoes any number of AddTimeStop calls.
        if (!timeStopList.Contains(behaviour))
        {
            timeStopList.Add(behaviour);
        }
    }

    public void RemoveTimeStop(MonoBehaviour behaviour)
    {
        if (timeStopList.Contains(behaviour))
        {
            timeStopList.Remove(behaviour);
        }
    }

    /// <summary>
    /// Returns true while LevelManager exists and is playing its awake effect or a movie. Returns
    /// false when no LevelManager exists.
    /// </summary>
    public bool IsStopTime()
    {
        //需要暂停时间
        if (MonoSingleton<LevelManager>.IsExist() && MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect())
        {
            return true;
        }
        if (MonoSingleton<LevelManager>.IsExist() && MonoSingleton<LevelManager>.instance.isPlayMovie)
        {
            return true;
        }
        return false;
    }

    protected override void OnRelease()
    {
        base.OnRelease();
    }
}
