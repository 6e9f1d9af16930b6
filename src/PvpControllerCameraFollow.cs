/*
 * Points the main camera's OrbitGameObject at the midpoint of the two living fighters farthest
 * apart and sets its CameraLength from their distance. Update counts time, and every
 * FollowReachTargetTime seconds DealWithCenterPoint recomputes TargetPoint and CurrentLength from
 * LevelManager's PlayerAIs and MonsterAIs. On every frame ChangePositions and ChangeCameraLength
 * step the camera toward those targets. DealWithCameraFollow holds a separate rule that looks only
 * at players in position codes 1 to 3.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 摄像机跟随
/// </summary>
public class PvpControllerCameraFollow : MonoBehaviour {

    Vector3 OldPosition = Vector3.zero;
    Vector3 TargetPoint = Vector3.zero;
    /// <summary>
    /// Start saves this in TempFollowReachTargetTime and swaps in 0.001, so the first recompute
    /// happens on the first frame; Update restores the saved value afterwards.
    /// </summary>
    public float FollowReachTargetTime = 0.5f;
    OrbitGameObject OGO;
    bool StartOpen;
    bool StartChange;
    float TempTime;
    float TempRateTime;
	float TempReachTime;
	/// <summary>
	/// Start point for ChangePositions. ChangeCameraLength overwrites it every frame with the
	/// camera's current position, so each frame interpolates from where the camera is now.
	/// </summary>
	Vector3 LatTargetPoint;
	int  CHangeNumber;
    LevelManager lm;
    /// <summary>
    /// minLength and maxLength bound CameraLength: a spread below minLength leaves the length
    /// unchanged, and a spread at or above maxLength clamps it to maxLength.
    /// </summary>
    public float minLength;
    public float maxLength;
    private float MaxDistance;
    float CameraLength;
    float TempFollowReachTargetTime;
    int ChangeNumber;
    float OldLength;
    float CurrentLength;
    List<Vector3> LiveGoPositions;


    // Use this for initialization
    void Start ()
    {
        lm = LevelManager.instance;
        // Needs a GameObject named "MainCamera" with an OrbitGameObject; otherwise the next line
        // throws.
        OGO =GameObject.Find("MainCamera").GetComponent<OrbitGameObject>();
        CameraLength = OGO.CameraLength;
        // Until the first recompute, the target length is the camera's own starting length.
        CurrentLength = CameraLength;
        TempFollowReachTargetTime = FollowReachTargetTime;
        FollowReachTargetTime = 0.001f;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Example with a period of 0.5: once 0.5 s has built up, the center is recomputed and the
        // timer restarts at 0.
        TempReachTime += Time.deltaTime;
        if (TempReachTime >= FollowReachTargetTime)
        {
            ChangeNumber++;
            StartChange = true;
        }
        // Once any recompute has happened, the inspector period replaces the 0.001 start value.
        if (ChangeNumber != 0)
        {
            FollowReachTargetTime = TempFollowReachTargetTime;
        }
        if (StartChange)
        {
            TempReachTime = 0f;
            DealWithCenterPoint();
            StartChange = false;
        }
        // On a recompute frame TempReachTime is 0, so both steps move the camera by zero that
        // frame.
        ChangePositions(LatTargetPoint, TargetPoint);
        ChangeCameraLength(OldLength,CurrentLength);
    }


    /// <summary>
    /// 处理中心点逻辑
    /// </summary>
    void DealWithCameraFollow()
    {

		// Counts only players alive at position codes 1 to 3 and stores each in the slot for its
		// code.
		float Dis_12 = 0;
		float Dis_13 = 0;
		float Dis_23 = 0;
		
		int AliveCharCount = 0;
        GameObject[] AliveChars = new GameObject[3];

		for(int i = 0; i < lm.PlayerAIs.Length;i++)
        {
			//死亡玩家跳过计算
			if(lm.PlayerAIs[i].status.hp <= 0)
            {
				continue;
			}

            //前排1 的位置编码是1
            if (lm.PlayerAIs[i]._aniCtrl.PositionCode == 1 || lm.PlayerAIs[i]._aniCtrl.PositionCode == 2 || lm.PlayerAIs[i]._aniCtrl.PositionCode == 3)
            {
                AliveCharCount++;
                switch (lm.PlayerAIs[i]._aniCtrl.PositionCode)
                {
                    case 1:
                        AliveChars[0] = lm.PlayerAIs[i].GetRootGameObject().gameObject;
                        break;
                    case 2:
                        AliveChars[1] = lm.PlayerAIs[i].GetRootGameObject().gameObject;
                        break;
                    case 3:
                        AliveChars[2] = lm.PlayerAIs[i].GetRootGameObject().gameObject;
                        break;
                }
            }
		}

		//只剩下1个人了
		if(AliveCharCount == 1)
        {

            GameObject AliveObj = null;
            // With one player alive, the last filled slot is used; the camera snaps to it and the
            // length returns to the starting CameraLength.
            if (AliveChars[0])
            {
                AliveObj = AliveChars[0];
            }
            if (AliveChars[1])
            {
                AliveObj = AliveChars[1];
            }
            if (AliveChars[2])
            {
                AliveObj = AliveChars[2];
            }

			OGO.CurrentPosition = AliveObj.transform.position;
			LatTargetPoint = AliveObj.transform.position;

			OGO.CameraLength = CameraLength;
		}


		//有2个人了，应该是只有前排了，不会有后排
		if(AliveCharCount == 2)
        {
            if (AliveChars[1] && AliveChars[0])
            {
                MaxDistance = Vector3.Distance(AliveChars[0].transform.position, AliveChars[1].transform.position);
                // Eases from the previous midpoint toward the new one by deltaTime * 10 per call,
                // then stores the new midpoint as the next start.
                OGO.CurrentPosition = Vector3.Lerp(LatTargetPoint,(AliveChars[0].transform.position + AliveChars[1].transform.position) / 2,Time.deltaTime * 10);
                LatTargetPoint = (AliveChars[0].transform.position + AliveChars[1].transform.position) / 2;
            }
            if (AliveChars[2] && AliveChars[0])
            {
                MaxDistance = Vector3.Distance(AliveChars[0].transform.position, AliveChars[2].transform.position);
                OGO.CurrentPosition = Vector3.Lerp(LatTargetPoint, (AliveChars[0].transform.position + AliveChars[2].transform.position) / 2, Time.deltaTime * 10);
                LatTargetPoint = (AliveChars[0].transform.position + AliveChars[2].transform.position) / 2;
            }
            if (AliveChars[1] && AliveChars[2])
            {
                MaxDistance = Vector3.Distance(AliveChars[1].transform.position, AliveChars[2].transform.position);
                OGO.CurrentPosition = Vector3.Lerp(LatTargetPoint, (AliveChars[1].transform.position + AliveChars[2].transform.position) / 2, Time.deltaTime * 10);
                LatTargetPoint = (AliveChars[1].transform.position + AliveChars[2].transform.position) / 2;
            }
			
			//取相对较远的位置
			
			if(MaxDistance >= minLength && MaxDistance < maxLength)
            {
				OGO.CameraLength = MaxDistance;
            }

            if (MaxDistance >= maxLength)
            {
				OGO.CameraLength = maxLength;
			}
		}

		//3个人存活

		if(AliveCharCount == 3)
        {
			Vector3 CenterPosition = Vector3.zero;
			Dis_12 = Vector3.Distance(AliveChars[0].transform.position, AliveChars[1].transform.position);
			Dis_13 = Vector3.Distance(AliveChars[0].transform.position, AliveChars[2].transform.position);
			Dis_23 = Vector3.Distance(AliveChars[1].transform.position, AliveChars[2].transform.position);

            // Picks the largest of the three distances, and ties go to the earlier pair: Dis_12 =
            // Dis_13 = 5 with Dis_23 = 3 selects players 1 and 2.
            if (Dis_12 >= Dis_13)
            {

                if (Dis_12 >= Dis_23)
                {
                    CenterPosition = (AliveChars[0].transform.position + AliveChars[1].transform.position) / 2;
                    MaxDistance = Dis_12;
                }
                else
                {
                    CenterPosition = (AliveChars[1].transform.position + AliveChars[2].transform.position) / 2;
                    MaxDistance = Dis_23;
                }
            }
            else if (Dis_13 >= Dis_23)
            {
                CenterPosition = (AliveChars[0].transform.position + AliveChars[2].transform.position) / 2;
                MaxDistance = Dis_13;
            }else
            {
                CenterPosition = (AliveChars[1].transform.position + AliveChars[2].transform.position) / 2;
                MaxDistance = Dis_23;
            }

            //取相对较远的位置
            if (MaxDistance >= minLength && MaxDistance < maxLength)
            {
                OGO.CameraLength = MaxDistance;
            }

            if (MaxDistance >= maxLength)
            {
                OGO.CameraLength = maxLength;
            }


			OGO.CurrentPosition = Vector3.Lerp(LatTargetPoint,CenterPosition,Time.deltaTime * 10);
			LatTargetPoint = CenterPosition;

        }
    }

	//中心点切换 100%变化到指定位置
	void ChangePositions(Vector3 OldPositions,Vector3 CurrentPosition)
    {
		// Linear step: with t/T = 0.25, the camera moves a quarter of the gap from OldPositions
		// that frame. Nothing moves once TempReachTime reaches the period.
		float xOff = CurrentPosition.x - OldPositions.x;
		float yOff = CurrentPosition.y - OldPositions.y;
		float zOff = CurrentPosition.z - OldPositions.z;
		if(TempReachTime < FollowReachTargetTime)
        {
			OGO.CurrentPosition = new Vector3(OldPositions.x + xOff * TempReachTime /FollowReachTargetTime, OldPositions.y + yOff * TempReachTime /FollowReachTargetTime,OldPositions.z + zOff * TempReachTime /FollowReachTargetTime);
		}
	}
    /// <summary>
    /// 镜头长度切换
    /// </summary>
	void ChangeCameraLength(float OldLength,float CurrentLength)
    {
        // The passed OldLength is ignored in favour of the live length, and each frame closes t/T
        // of the remaining gap. The LatTargetPoint reset makes the next ChangePositions start from
        // the camera's current spot.
        OldLength = OGO.CameraLength;
        LatTargetPoint = OGO.CurrentPosition;
		float xOff = CurrentLength - OldLength;
	
		if(TempReachTime < FollowReachTargetTime)
		{
			OGO.CameraLength = OldLength + xOff * TempReachTime / FollowReachTargetTime;
		}
	}

    //处理中心点
    void DealWithCenterPoint()
    {
        // The list is rebuilt on each recompute from players, then monsters, with hp above 0; a
        // null array is skipped.
        LiveGoPositions = new List<Vector3>();
        if (lm.PlayerAIs != null)
        {
            for (int i = 0; i < lm.PlayerAIs.Length; i++)
            {
                if (lm.PlayerAIs[i].status.hp > 0)
                {
                    LiveGoPositions.Add(lm.PlayerAIs[i].GetRootGameObject().gameObject.transform.position);
                }
            }
        }
        if (lm.MonsterAIs != null)
        {
            for (int i = 0; i < lm.MonsterAIs.Length; i++)
            {
                if (lm.MonsterAIs[i].status.hp > 0)
                {
                    LiveGoPositions.Add(lm.MonsterAIs[i].GetRootGameObject().gameObject.transform.position);
                }
            }
        }


        // With fewer than two alive, no pair is checked: DistCenter stays 0, TargetPoint keeps its
        // old value, and CurrentLength changes only if 0 lies in [minLength, maxLength).
        float DistCenter = 0;
        if (LiveGoPositions.Count > 0)
        {

            for (int i = 0; i < LiveGoPositions.Count; i++)
            {
                for (int j = i + 1; j < LiveGoPositions.Count; j++)
                {
                    // Using >= means a later pair replaces an earlier one of equal distance.
                    if (Vector3.Distance(LiveGoPositions[i], LiveGoPositions[j]) >= DistCenter)
                    {
                        DistCenter = Vector3.Distance(LiveGoPositions[i], LiveGoPositions[j]);
                        TargetPoint = (LiveGoPositions[i] + LiveGoPositions[j]) / 2;
                    }
                }
            }
        }

        //取相对较远的位置
        if (DistCenter >= minLength && DistCenter < maxLength)
        {
            CurrentLength = DistCenter;
        }

        // At maxLength spread or more, the length is clamped to maxLength.
        if (DistCenter >= maxLength)
        {
            CurrentLength = maxLength;
        }
    }

}
