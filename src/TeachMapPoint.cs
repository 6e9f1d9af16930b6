/*
 * Turns a tap on this mission map point into a click for the tutorial. Every tap is raycast from
 * the map camera against the missionMap layer. When the hit is this object, it opens the mission
 * point or the chapter reward panel. At the end of the frame it sends itself OnClick and removes
 * this component, so later taps are ignored.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 教学点击地图
/// </summary>
public class TeachMapPoint : MonoBehaviour
{
    MissionMapControl missionMapControl;

    void Awake()
    {
        missionMapControl = NGUITools.FindInParents<MissionMapControl>(gameObject);
        FingerGestures.OnGestureEvent += OnGestureEvent;
    }

    void OnDestroy()
    {
        FingerGestures.OnGestureEvent -= OnGestureEvent;
    }

    void OnGestureEvent(Gesture gesture)
    {
        if (gesture is TapGesture)
        {
            OnTap(gesture as TapGesture);
        }
    }

    void OnTap(TapGesture gesture)
    {
        Ray ray = missionMapControl.mapCamera.ScreenPointToRay(gesture.Position);
        RaycastHit hit;
        // If missionMap were layer 9, the mask would be 1 << 9 = 512, so only colliders on that
        // layer within 1000 units are hit.
        int layerMask = 1 << LayerMask.NameToLayer("missionMap");
        if (Physics.Raycast(ray, out hit, 1000, layerMask))
        {

            Transform mapPointV = hit.collider.transform;

            if (mapPointV == transform)
            {
                MissionPoint3D mp3d = mapPointV.GetComponent<MissionPoint3D>();
                if (mp3d != null)
                {
                    mp3d.OnClickPoint(missionMapControl.missionType);
                }
                MissionReward3D mr3d = mapPointV.GetComponent<MissionReward3D>();
                if (mr3d != null)
                {
                    MonoSingleton<MainPageMgr>.instance.Context.pageMission.BringRewardPanel(true, mr3d.chapter);
                }
                StopCoroutine("YieldSendOnClick");
                StartCoroutine("YieldSendOnClick");
            }
        }
    }

    IEnumerator YieldSendOnClick() {
        yield return new WaitForEndOfFrame();
        gameObject.SendMessage("OnClick");
        Destroy(this);
    }

	void Start () {
	  
	}

	void Update () {
	  
	}
}
