/*
 * Drives a 3D chapter map seen through mapCamera. Drag gestures pan cameraTran, a released drag
 * leaves an offset that decays each frame, and taps raycast onto the "missionMap" layer to reach a
 * MissionPoint3D, MissionReward3D or MissionStars3D. InitAwakes must run before anything that
 * walks missionPoints, because it fills that array, tween and amplifyColorEffect and gives each
 * point a back reference. OnLateUpdate is not a Unity callback, so it only runs when called from
 * outside; each call applies the leftover motion, clamps the camera, updates every point, toggles
 * the camera by the current page and eases the field of view. SetMissionType switches difficulty,
 * which controls point visibility, post effects, per-point data and chapter fog.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MissionMapControl : MonoBehaviour
{
    //摄像机边界
    public Vector2 cameraRange;
    public Vector2 cameraRangeVerticle;
    public Camera mapCamera;
    public Transform cameraTran;
    public GameObject starsPrefab;
    public GameObject effectSmallPrefab;
    public GameObject effectBigPrefab;
    public GameObject InitSelectedEffect;

    //模型带特效，需要更改特效开关
    private AmplifyColorEffect amplifyColorEffect;

    //困难
    public GameObject hardEffect;

    /// <summary>
    /// Camera local x for each chapter, indexed by the argument of StopChapter.
    /// </summary>
    public float[] chapterXs;

    private TweenPosition tween;

    //卡片难度类型
    private MissionType _missionType;
    /// <summary>
    /// Read-only outside; only SetMissionType changes it, and taps forward it to
    /// MissionPoint3D.OnClickPoint.
    /// </summary>
    public MissionType missionType { get { return _missionType; } }

    //当前关卡event
    public MissionPoint3D[] missionPoints;

    public Texture2D texture1;
    public Texture2D texture2;

    public GameObject[] mapFogs;

    void Awake()
    {
    }

    /// <summary>
    /// GetComponentsInChildren without the includeInactive flag collects only points that are
    /// active at call time, so points inactive then never enter missionPoints and are never
    /// refreshed or updated.
    /// </summary>
    public void InitAwakes()
    {
        amplifyColorEffect = mapCamera.GetComponent<AmplifyColorEffect>();
        //misson point
        missionPoints = this.GetComponentsInChildren<MissionPoint3D>();
        Debug.Log("111111------------------------GetComponentsInChildren<MissionPoint3D>().lenght=" + missionPoints.Length);
        tween = cameraTran.GetComponent<TweenPosition>();

        foreach (var point in missionPoints)
        {
            point.missionMapControl = this;
        }
    }

    void OnEnable()
    {
        // Clears drag and leftover motion so a gesture cut off by disabling the object does not
        // leave isDrag set when the map is shown again.
        Reset();

        // Paired with the removal in OnDisable, so the handler is subscribed once per enabled
        // period.
        FingerGestures.OnGestureEvent += OnGestureEvent;
        TeachStepTrigger();
    }

	/// <summary>
	/// 用于设置打开章节后镜头所停留位置和方向.
	/// </summary>
	/// <param name="index">Index.</param>
	public void StopChapter(int index){
		// Tweens over 0.2 s to the chapter's x while keeping the current y and z. An index outside
		// chapterXs throws.
		MovePositon(tween, 0.2f,cameraTran.transform.localPosition, new Vector3(chapterXs [index], cameraTran.transform.localPosition.y, cameraTran.transform.localPosition.z));
	}

    void OnDisable()
    {
        FingerGestures.OnGestureEvent -= OnGestureEvent;
    }

    /// <summary>
    /// 根据开始位置和结束位置以及动画时间使局部坐标发生变化.
    /// </summary>
    /// <param name="pos">Position.</param>
    /// <param name="duration">Duration time.</param>
    /// <param name="begin">Begin.</param>
    /// <param name="end">End.</param>
    private void MovePositon(TweenPosition pos, float duration, Vector3 begin, Vector3 end)
    {
        // The tween is rewound before its endpoints are replaced, so every call plays a fresh
        // forward run from begin to end.
        pos.ResetToBeginning();
        pos.from = begin;
        pos.to = end;
        pos.duration = duration;
        pos.Play(true);
    }

    /// <summary>
    /// 区域内代码指引
    /// </summary>
    private void TeachStepTrigger()
    {
        // Fires the tutorial event only when the last tutorial step is "ModuleOpen_3", each time
        // the map is enabled.
        if (MonoSingleton<TeachManager>.instance.lastStepId == "ModuleOpen_3")
        {
            MonoSingleton<TeachManager>.instance.ReceiveEvent("firstPassReward_1");
        }
    }

    private void OnGestureEvent(Gesture gesture)
    {
        // Each gesture type checked here is sent to its own handler: drags to OnDrag and taps to
        // OnTap.
        if (gesture is DragGesture)
        {
            DragGesture drag = gesture as DragGesture;
            OnDrag(drag);
        }

        if (gesture is TapGesture)
        {
            OnTap(gesture as TapGesture);
        }
    }

    //屏幕空间速度
    //保存多帧记录用于处理拖拽结束后的惯性效果

    #region drag
    List<Vector2> deltaScreenMoveList = new List<Vector2>();
    /// <summary>
    /// 剩余量
    /// </summary>
    Vector3 remainPos = Vector3.zero;

    /// <summary>
    /// Velocity that SmoothDamp keeps for remainPos between frames. Stop zeroes it.
    /// </summary>
    Vector3 remainVec = Vector3.zero;

    /// <summary>
    /// 是否在拖动
    /// </summary>
    private bool isDrag = false;

    private int test = 0;
    /// <summary>
    /// Every phase except Ended is gated by IsInArea at the current pointer position.
    /// </summary>
    void OnDrag(DragGesture gesture)
    {
        // The Ended phase skips the area check so a drag that began inside can always clear
        // isDrag, even if the finger is released over UI.
        if (gesture.Phase != ContinuousGesturePhase.Ended && !IsInArea())
        {
            return;
        }

        if (gesture.Phase == ContinuousGesturePhase.Started)//开始
        {
            OnDragBegin(gesture);
        }
        else if (gesture.Phase == ContinuousGesturePhase.Updated)//更新
        {
            OnDragUpdate(gesture);
        }
        else if (gesture.Phase == ContinuousGesturePhase.Ended)//结束
        {
            OnDragEnd(gesture);
        }
    }

    /// <summary>
    /// 开始拖拽且有响应就会阻止地图界面的触摸反馈
    /// </summary>
    /// <param name="gesture"></param>
    void OnDragBegin(DragGesture gesture)
    {
        // A drag only starts while the mission page is in front and idle. Otherwise isDrag stays
        // false, and the Update and Ended phases of that drag do nothing.
        if (!IsInPageMission())
        {
            return;
        }
        isDrag = true;
        // Drops any leftover motion from the previous drag so the finger takes full control.
        remainPos = Vector3.zero;
    }
   
    void OnDragUpdate(DragGesture gesture)
    {
        if (!isDrag)
        {
            return;
        }

        Vector3 cameraPos = cameraTran.localPosition;
        // Subtracting moves the camera against the finger so the map follows it. With a 1920 px
        // wide screen, a 96 px drag gives 96/1920*25 = 1.25 units.
        cameraPos -= GetDelta(gesture.DeltaMove);
        cameraTran.localPosition = cameraPos;

        //惯性
        if (deltaScreenMoveList.Count >= 3)
        {
            // Keeps only the three most recent deltas, which OnDragEnd averages for the leftover
            // motion.
            deltaScreenMoveList.RemoveAt(0);
        }

        deltaScreenMoveList.Add(gesture.DeltaMove);
        isDrag = true;
    }

    void OnDragEnd(DragGesture gesture)
    {
        if (!isDrag)
        {
            return;
        }
        isDrag = false;

        // Averages the stored deltas together with the final one. For stored (30,0), (20,0),
        // (10,0) and an end delta of (0,0), the sum is 60 over 4, giving 15 px, which GetDelta
        // turns into remainPos.
        Vector2 value = Vector2.zero;
        for (int i = 0; i < deltaScreenMoveList.Count; i++)
        {
            value += deltaScreenMoveList[i];
        }
        value += gesture.DeltaMove;
        value /= (1 + deltaScreenMoveList.Count);

        // OnLateUpdate then subtracts this from the camera each frame while easing it to zero,
        // which makes the map glide after release.
        remainPos = GetDelta(value);
    }

    /// <summary>
    /// 点击地图上的关卡、宝箱或星级
    /// </summary>
    /// <param name="gesture"></param>
    void OnTap(TapGesture gesture)
    {
        // A tap counts only when the mission page is in front and no UI covers the pointer.
        if (!IsInPageMission())
        {
            return;
        }
        if (!IsInArea())
        {
            return;
        }

        // Stops leftover motion so the map does not keep sliding under the tapped target.
        Stop();

        //操作的物体
        Ray ray = mapCamera.ScreenPointToRay(gesture.Position);
        RaycastHit hit;
        int mask = 1 << LayerMask.NameToLayer("missionMap");
        // Rays are limited to 1000 units. One collider may carry more than one of the three
        // components, and each component found gets handled.
        if (Physics.Raycast(ray, out hit, 1000, mask))
        {
            Transform transform = hit.collider.transform;
            MissionPoint3D point = transform.GetComponent<MissionPoint3D>();
            if (point != null)
            {
                point.OnClickPoint(missionType);
            }
            MissionReward3D reward = transform.GetComponent<MissionReward3D>();
            if (reward != null)
            {
                MonoSingleton<MainPageMgr>.instance.Context.pageMission.BringRewardPanel(true,reward.chapter);
            }
            MissionStars3D stars = transform.GetComponent<MissionStars3D>();
            if (stars != null)
            {
                stars.OnClick();
            }
        }
    }

    bool IsInArea()
    {
        // A visible tutorial overlay blocks all map input.
        if (MonoSingleton<TeachLobbyControl>.instance.IsShow)
        {
            return false;
        }

        //如果大厅也有UI拦截输入区域
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            Ray inputRay = MonoSingleton<MainPageMgr>.instance.guiCamera.ScreenPointToRay(Input.mousePosition);
            // Keeps the x and y of the GUI camera ray but starts it at z = -1000, so it begins far
            // back along z before any UI collider in front of the pointer.
            inputRay.origin = new Vector3(inputRay.origin.x, inputRay.origin.y, -1000);
            if (inputRay.direction != Vector3.zero)
            {
                // Any hit on the layers in this mask means UI is under the pointer, so map input
                // is refused.
                int inputLayerMask = 1024;
                RaycastHit[] hits = Physics.RaycastAll(inputRay, int.MaxValue, inputLayerMask);
                if (hits != null && hits.Length > 0)
                {
                    return false;
                }
            }
        }

        return true;
    }
    //屏幕空间关卡地图坐标系移动量
    Vector3 GetDelta(Vector2 screenDelta)
    {
        // Scales a pixel delta by screen size so the same fraction of the screen moves the map
        // equally: a drag across half the width moves 12.5 units.
        return new Vector3(screenDelta.x / Screen.width, screenDelta.y / Screen.height, 0) * 25;
    }

    float GetDeltaX(float screenDeltaX)
    {
        const float BIT = 20 / 1080f;
        return (screenDeltaX * (1 / (Screen.width * 1f))) * BIT * 1080f;
    }

    #endregion

    /// <summary>
    /// Holds the SmoothDamp velocities for both x and y of the soft clamp.
    /// </summary>
    Vector3 targetPosXVec = Vector3.zero;//速度
    /// <summary>
    /// 在用lateupdate位移 点击事件改变行为 拖拽会自动调用isinarea方法判断 ， p1_04_mission 用于判断是否在复选框上按钮上
    /// </summary>
    public void OnLateUpdate()
    {
        // Leftover motion and soft clamping run only while not dragging, so the finger keeps
        // direct control. The hard clamp below runs every frame.
        if (!isDrag)
        {
            // While either axis is above 0.01, remainPos eases to zero over about 0.5 s and its
            // current value is subtracted from the camera. Below the threshold it snaps to zero,
            // which ends the glide.
            if (Mathf.Abs(remainPos.x) > 0.01f || Mathf.Abs(remainPos.y) > 0.01f)
            {
                remainPos = Vector3.SmoothDamp(remainPos, Vector3.zero, ref remainVec, 0.5f);
                Vector3 cameraPos = cameraTran.localPosition;
                cameraPos -= remainPos;
                cameraTran.localPosition = cameraPos;
            }
            else
            {
                remainPos = Vector3.zero;
            }

            //检测是否超出边界
            if (ClampCameraSoft())
            {

            }
        }

        // Runs after the soft clamp, so the camera never ends a frame outside cameraRange and
        // cameraRangeVerticle.
        ClampCamera();

        foreach (var point in missionPoints)
        {
            point.OnUpdate();
        }

        //控制地图显示隐藏
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            //显示页签
            if (MonoSingleton<MainPageMgr>.instance.GetCurLayerPage() == MonoSingleton<MainPageMgr>.instance.pageMission ||
                MonoSingleton<MainPageMgr>.instance.GetCurLayerPage() == MonoSingleton<MainPageMgr>.instance.pageGetReward)
            {
                // The map camera renders only while the mission page or the get-reward page is the
                // current layer page. Without a MainPageMgr its state is left as it was.
                mapCamera.enabled = true;
            }
            else
            {
                mapCamera.enabled = false;
            }
        }

        UpdateCameraFieldView();
    }

    /// <summary>
    /// Width of the margin inside each bound. With cameraRange (0, 100), a released camera at x = 1
    /// eases toward 3 over about 0.2 s, and any leftover x motion is damped by a Lerp factor of
    /// deltaTime*10.
    /// </summary>
    float softRangeValue = 3;
    bool ClampCameraSoft()
    {
        Vector3 pos = cameraTran.localPosition;
        if (pos.x < cameraRange.x + softRangeValue || pos.x > cameraRange.y - softRangeValue)
        {
            float posX = Mathf.Clamp(pos.x, cameraRange.x + softRangeValue, cameraRange.y - softRangeValue);
            pos.x = Mathf.SmoothDamp(pos.x, posX, ref targetPosXVec.x, 0.2f);
            remainPos.x = Mathf.Lerp(remainPos.x, 0, Time.deltaTime * 10);
        }
        if (pos.y < cameraRangeVerticle.x + softRangeValue || pos.y > cameraRangeVerticle.y - softRangeValue)
        {
            float posY = Mathf.Clamp(pos.y, cameraRangeVerticle.x + softRangeValue, cameraRangeVerticle.y - softRangeValue);
            pos.y = Mathf.SmoothDamp(pos.y, posY, ref targetPosXVec.y, 0.2f);
            remainPos.y = Mathf.Lerp(remainPos.y, 0, Time.deltaTime * 10);
        }

        cameraTran.localPosition = pos;
        return false;
    }

    /// <summary>
    /// Hard clamp to the exact bounds on x and y. z is never changed.
    /// </summary>
    void ClampCamera()
    {
        Vector3 pos = cameraTran.localPosition;
        if (pos.x < cameraRange.x || pos.x > cameraRange.y ||
            pos.y < cameraRangeVerticle.x || pos.y > cameraRangeVerticle.y)
        {
            float posX = Mathf.Clamp(pos.x, cameraRange.x, cameraRange.y);
            float posY = Mathf.Clamp(pos.y, cameraRangeVerticle.x, cameraRangeVerticle.y);
            pos = new Vector3(posX, posY, pos.z);
        }

        cameraTran.localPosition = pos;
    }

    bool IsValueInRange(float val , float leftVal , float rightVal)
    {
        if (val >= Mathf.Min(leftVal , rightVal) && val <= Mathf.Max(leftVal , rightVal))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Jumps straight to the given x with no tween and no reset of leftover motion. The next
    /// OnLateUpdate clamps the result.
    /// </summary>
    public void StopToLocalPos(float posX)
    {
        Vector3 localPos = cameraTran.localPosition;
        localPos.x = posX;
        cameraTran.localPosition = localPos;
    }

    /// <summary>
    /// 返回正确位置
    /// </summary>
    void Stop()
    {
        // Zeroing the velocity too keeps the next SmoothDamp from starting with stale speed.
        remainPos = Vector3.zero;
        remainVec = Vector3.zero;
    }

    public void StopToMission(string missionId)
    {
        MissionPoint3D point = GetPoint(missionId);
        if (point != null)
        {
            // Converts the point's world position into the camera parent's space so it matches
            // localPosition. Only x is copied, so the vertical position is kept.
            Vector3 p = cameraTran.parent.InverseTransformPoint(point.transform.position);
            Vector3 localPos = cameraTran.localPosition;
            localPos.x = p.x;
            cameraTran.localPosition = localPos;
        }
    }

    public MissionPoint3D GetPoint(string missionId)
    {
        // Looks up the chapter and checkpoint fields of the mission and matches a point named
        // "chapter_checkpoint". For example, chapter "2" and checkpoint "3" match "2_3". The first
        // match is returned, and null when none matches.
        string chapter = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId, SceneTypeKey.chapter1);
        string checkpoint = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId, SceneTypeKey.checkpoint);

        for (int i = 0; i < missionPoints.Length; i++)
        {
            if (missionPoints[i].gameObject.name == string.Format("{0}_{1}", chapter, checkpoint))
            {
                return missionPoints[i];
            }
        }

        return null;
    }


    void Test()
    {
        Renderer[] renderers = this.GetComponentsInChildren<Renderer>(true);
        foreach (var renderer in renderers)
        {
            if (renderer.lightmapIndex == 1)
            {
                renderer.lightmapIndex = 0;
            }
            else if (renderer.lightmapIndex == 0)
            {
                renderer.lightmapIndex = 1;
            }
        }
    }

	/// <summary>
	/// 当前模式为难度模式切换方法
	/// 差异为：可进入模式下精英可以不进入，喧嚣与普通关卡模型只对应于小模型（精英关卡：只显最大模型）
	/// </summary>
	/// <param name="missionType">难度模式</param>
    public void SetMissionType(MissionType missionType)
    {
        // Order matters: the type is stored first, then effects, point visibility and data, and
        // last the fog, which depends on the user's progress in this type.
        _missionType = missionType;

        // The color effect is on for every type except Normal. hardEffect shows only for
        // Nightmare.
        amplifyColorEffect.enabled = (missionType == MissionType.Normal) ? false : true;

        if (missionType == MissionType.Nightmare)
        {
            hardEffect.SetActive(true);
        }
        else
        {
            hardEffect.SetActive(false);
        }

        foreach (var point in missionPoints)
        {
            //精英普通的区别
            if (missionType != MissionType.Normal)
            {
                if (!point.CanElite)
                {
                    point.gameObject.SetActive(false);
                }
            }
            else
            {
                if (!point.CanElite)
                {
                    point.gameObject.SetActive(true);
                }
            }

            //刷新任务数据
            if (point.gameObject.activeSelf)
            {
                point.RefreshData(missionType);
            }
        }

        //获取当前难度下的未通关关卡
        string curMissionId = DataSingleton<UserMgr>.instance.GetCurrentNotWinMission(missionType);
        int chapter = int.Parse(DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(curMissionId,SceneTypeKey.chapter1.ToString()));//获取curid对应key
        //控制迷雾
        for (int i = 0; i < mapFogs.Length; i++)
        {
            mapFogs[i].SetActive(true);
            if (i < chapter - 1)
            {
                mapFogs[i].SetActive(false);
            }
        }

    }

    /// <summary>
    /// False while a CommonPageMgr box is open. True only when the mission page exists, is shown,
    /// is not tweening, is the front page, and has no reward panel, fog switch or chapter list
    /// active.
    /// </summary>
    bool IsInPageMission()
    {
        if (MonoSingleton<CommonPageMgr>.IsExist())
        {
            if (MonoSingleton<CommonPageMgr>.instance.IsShowBox())
            {
                return false;
            }
        }

        if (MonoSingleton<MainPageMgr>.IsExist() &&
            MonoSingleton<MainPageMgr>.instance.pageMission != null &&
            MonoSingleton<MainPageMgr>.instance.pageMission.IsShow &&
            MonoSingleton<MainPageMgr>.instance.pageMission.tweenPageBringState == TweenPageBringState.None &&
            MonoSingleton<MainPageMgr>.instance.pageMission.IsFrontPage &&
            !MonoSingleton<MainPageMgr>.instance.Context.pageMission.isBringRewardPanel &&
            !MonoSingleton<MainPageMgr>.instance.Context.pageMission.IsPlaySwitchFog &&
            !MonoSingleton<MainPageMgr>.instance.Context.pageMission.isShowChapters)
        {
            return true;
        }

        return false;
    }

    float fieldViewVec = 0f;
    /// <summary>
    /// Eases the field of view toward 45 over about 0.5 s whenever it is more than 0.1 away.
    /// PlayCameraFieldView sets it to 60 and zeroes the velocity so this zoom-in plays from the
    /// start.
    /// </summary>
    void UpdateCameraFieldView()
    {
        if (Mathf.Abs(mapCamera.fieldOfView - 45f) > 0.1)
        {
            mapCamera.fieldOfView = Mathf.SmoothDamp(mapCamera.fieldOfView, 45f, ref fieldViewVec, 0.5f);
        }
    }

    public void PlayCameraFieldView()
    {
        fieldViewVec = 0f;
        mapCamera.fieldOfView = 60f;
    }

    void Reset()
    {
        isDrag = false;
        deltaScreenMoveList.Clear();
        remainPos = Vector3.zero;
    }

    /// <summary>
    /// At most one current-mission effect exists. A match destroys the previous one before creating
    /// the new one, and if no point matches, the old effect stays.
    /// </summary>
    private GameObject currentMissionEffect;
    public void SetCurrentMissionEffect(string currentMissionId)
    {
        foreach (var point in missionPoints)
        {
            
            if (point.RealMissionId == currentMissionId)
            {
                if (currentMissionEffect)//防止连续调用时特效没有destory
                {
                    Destroy(currentMissionEffect);
                }
                // Elite-capable points get the big effect and others the small one.
                currentMissionEffect = Instantiate(point.CanElite ? effectBigPrefab : effectSmallPrefab) as GameObject;
                currentMissionEffect.transform.parent = point.transform;
                // Parenting to the point and zeroing the local position centers the effect on it.
                currentMissionEffect.transform.localPosition = Vector3.zero;
            }
            else
            {
            }
        }
    }

    #region gui
    private GameObject SelectEffect;
    #endregion
}
