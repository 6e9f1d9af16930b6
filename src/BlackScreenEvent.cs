/*
 * Opens the black-screen UI after a delay. With IsOneTime set in PVE, it opens only while the
 * mission's elite counterpart is unbeaten and its chapter number is at most 101.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlackScreenEvent : EventBase
{
    public float yieldTime = 0.0f;
    public float needTime = 2.0f;

    public bool IsOneTime = true;

    public override void BeginEvent()
    {
        base.BeginEvent();
        if (!IsCanOpen())
        {
            return;
        }
        // The coroutine is started by name, so StopCoroutine with the same string can cancel it.
        StartCoroutine("YieldBegin");
    }

    IEnumerator YieldBegin()
    {
        // Real time is used so that the yieldTime delay ignores changes to Time.timeScale.
        float beginTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - beginTime < yieldTime)
        {
            yield return null;
        }
        if (MonoSingleton<UI_Black>.instance != null)
        {
            MonoSingleton<UI_Black>.instance.SetInfoBinding(needTime);
            MonoSingleton<UI_Black>.instance.Play();
        }

        yield return null;
    }

    bool IsCanOpen()
    {
        #region 判断
        // Without IsOneTime, or outside PVE, the event always opens. An empty or "0" mission id
        // also opens it.
        if (IsOneTime && Tools.IsPVE())
        {
            string missionId = MonoSingleton<GameControl>.instance.missionId;
            if (string.IsNullOrEmpty(missionId) || missionId == "0")
            {
                return true;
            }
            //精英关卡
            string missionEliteId = "1" + missionId.Substring(1);
            //chapter
            int id = int.Parse(missionId.Substring(0, 3));
            // missionId needs at least three leading digits. For "20305" the elite id becomes
            // "10305" and the chapter is 203, which exceeds 101, so the screen is skipped.
            UserMissionInfo info = DataSingleton<UserMgr>.instance.GetMissionInfo(missionEliteId);
            if (info.hasWin || id > 101)
            {
                return false;
            }
        }
        #endregion

        return true;
    }
}
