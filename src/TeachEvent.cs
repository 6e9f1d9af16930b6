/*
 * Fires a tutorial step from inside a fight. Once the fight has started and its opening animation
 * has ended, it waits yieldTime more seconds. It then opens, reports or closes stepID through
 * TeachManager, unless the current mission is already won or not normal.
 */
using UnityEngine;
using System.Collections;


public class TeachEvent : EventBase
{

    public string stepID;
    public float yieldTime;
    public bool isOpenOrClose = true;
    
    public override void BeginEvent()
    {
        base.BeginEvent();

       	 base.StartCoroutine("YieldBegin");
    }
    
    IEnumerator YieldBegin()
    {
        
        while (!MonoSingleton<LevelManager>.instance.FightStart)
        {
            yield return null;
        }
        
        while (MonoSingleton<LevelManager>.instance.isPlayingBeginAnimation)
        {
            yield return null;
        }
        // Real time since startup is used, so the wait is not affected by Time.timeScale.
        float beginTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - beginTime < yieldTime)
        {
            yield return null;
        }
        UserMissionInfo umi = DataSingleton<UserMgr>.instance.GetMissionInfo(MonoSingleton<GameControl>.instance.missionId);
        if(umi.hasWin || !umi.IsNormal())
        {
            yield break;
        }
        if (isOpenOrClose)
        {
            string type = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepID, TeachKey.type);
            // Steps whose type in TeachMgr is "3" are sent as events rather than opened.
            if (type == "3")
            {
                MonoSingleton<TeachManager>.instance.ReceiveEvent(stepID);
            }
            else
            {
                MonoSingleton<TeachManager>.instance.OpenStep(stepID);
            }

		}
		else
		{
			MonoSingleton<TeachManager>.instance.CloseStep(stepID);
		}
	}
}
