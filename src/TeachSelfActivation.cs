/*
 * Starts the reward box tutorial on its own. It sends the missionReward_box1 event when the
 * mission page is on top, this object's reward box has an unclaimed reward and no other tutorial
 * is running. It does so only while mission 10108 is not yet won.
 */
using UnityEngine;
using System.Collections;

public class TeachSelfActivation : MonoBehaviour 
{
    private MissionReward3D mr;
    private bool isOnceTeach = true;

	void Start () 
    {
        mr = GetComponent<MissionReward3D>();
        StartCoroutine(ISCanTrigger());
	}

    /// <summary>
    /// Polls every 0.5 s. Start starts this coroutine; the loop never ends by itself and
    /// leaves all the work to TeachStepTrigger.
    /// </summary>
    IEnumerator ISCanTrigger()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            if ((MonoSingleton<MainPageMgr>.instance.GetCurLayerPage().name == "PageMission") && mr != null && mr.BoxHasReward && mr.UserGetNumber == 0 && isOnceTeach && !MonoSingleton<TeachManager>.instance.IsInTeach())
            {
                TeachStepTrigger();
            }
        }
    }

    void TeachStepTrigger()
    {
        UserMissionInfo umi = DataSingleton<UserMgr>.instance.GetMissionInfo("10108");
        if (!umi.hasWin)
        {
            MonoSingleton<TeachManager>.instance.ReceiveEvent("missionReward_box1");
            // isOnceTeach stops the polling check from sending the event again.
            isOnceTeach = false;
            GetComponent<TeachSelfActivation>().enabled = false;
        }
    }
}
