/*
 * Moves the scene's OrbitGameObject camera back and forth between two settings. One is its own
 * starting values, captured in Start; the other is the target set in
 * LevelManager.CameraChangeParam. Each OnClick flips States and restarts a timer. Update then
 * interpolates camera length, target offset, center offset and field of view linearly over
 * CameraChangeParam.Times seconds. States 1 moves from the start values toward the target, and
 * States 0 moves from the target back.
 */
using UnityEngine;

/// <summary>
/// 镜头位置调整
/// </summary>
public class ChangeCameraPosition : MonoBehaviour {

    /// <summary>
    /// 控制镜头是否改变的参数
    /// </summary>
    private bool CPosition;
    /// <summary>
    /// 调整后的镜头位置
    /// </summary>
    [HideInInspector]
    public Vector3 TargetOffset=Vector3.zero;
    /// <summary>
    /// 镜头的透视大小
    /// </summary>
    [HideInInspector]
    public float CameraLength;
    /// <summary>
    /// 镜头中心偏移
    /// </summary>
    [HideInInspector]
    public Vector3 CenterOffset=Vector3.zero;
    /// <summary>
    /// 镜头视野大小
    /// </summary>
    [HideInInspector]
    public float FieldOfView;

    /// <summary>
    /// FindObjectOfType returns the first active OrbitGameObject, so this assumes a single orbit
    /// camera in the scene.
    /// </summary>
    private OrbitGameObject OGO;

    /// <summary>
    /// This is the Camera under the orbit object, whose fieldOfView is animated alongside the orbit
    /// values.
    /// </summary>
    private Camera ca;
    /// <summary>
    /// 不同状态描述整型类
    /// </summary>
    private int States;
    /// <summary>
    /// 镜头偏移距离
    /// </summary>
    private Vector3 TargetOffsetSpan;
    /// <summary>
    /// 镜头中心偏移距离
    /// </summary>
    private Vector3 CenterOffsetSpan;
    /// <summary>
    /// 镜头长度的偏移值
    /// </summary>
    private float CameraLengthSpan;
    /// <summary>
    /// 镜头视野大小偏移值
    /// </summary>
    private float FieldOfViewSpan;

    /// <summary>
    /// This counts seconds since the last click; interpolation runs while it is within
    /// CameraChangeParam.Times.
    /// </summary>
    private float TempTime;

    private LevelManager lm;

	// Use this for initialization
	void Start () {
        // Start records the baseline once, so later clicks always animate between these values and
        // the target values.
        lm = MonoSingleton<LevelManager>.instance;
        OGO =FindObjectOfType<OrbitGameObject>();

        TargetOffset = OGO.TargetOffset;
        CameraLength = OGO.CameraLength;
        CenterOffset = OGO.CenterOffset;
        ca=OGO.GetComponentInChildren<Camera>();
        FieldOfView = ca.fieldOfView;

        // Each span is target minus start. Example: CameraLength 10 and CCameraLength 14 give a
        // span of 4.
        TargetOffsetSpan =lm.CameraChangeParam.CTargetOffset-TargetOffset;
        CameraLengthSpan =lm.CameraChangeParam.CCameraLength-CameraLength;
        CenterOffsetSpan = lm.CameraChangeParam.CCenterOffset - CenterOffset;
        FieldOfViewSpan = lm.CameraChangeParam.CFieldOfView - FieldOfView;

	}
	
	// Update is called once per frame
	void Update () {
        if (CPosition)
        {
            TempTime += Time.deltaTime;
            if (States == 1)
            {
                if (TempTime <= lm.CameraChangeParam.Times)
                {
                    // This is start + span × t / Times. With Times 2 and t 1, length is 10 + 4 ×
                    // 0.5 = 12.
                    OGO.CameraLength = CameraLength + CameraLengthSpan * TempTime / lm.CameraChangeParam.Times;
                    OGO.TargetOffset = TargetOffset + TargetOffsetSpan * TempTime / lm.CameraChangeParam.Times;
                    OGO.CenterOffset = CenterOffset + CenterOffsetSpan * TempTime / lm.CameraChangeParam.Times;
                    ca.fieldOfView = FieldOfView + FieldOfViewSpan * TempTime / lm.CameraChangeParam.Times;
                }
                else
                {
                    CPosition = false;
                }
            }
            if (States == 0)
            {
                if (TempTime <= lm.CameraChangeParam.Times)
                {
                    // This mirrors the forward path from the target values back. With t 1 the
                    // length is 14 − 4 × 0.5 = 12.
                    OGO.CameraLength = lm.CameraChangeParam.CCameraLength - CameraLengthSpan * TempTime / lm.CameraChangeParam.Times;
                    OGO.TargetOffset = lm.CameraChangeParam.CTargetOffset - TargetOffsetSpan * TempTime / lm.CameraChangeParam.Times;
                    OGO.CenterOffset = lm.CameraChangeParam.CCenterOffset - CenterOffsetSpan * TempTime / lm.CameraChangeParam.Times;
                    ca.fieldOfView = lm.CameraChangeParam.CFieldOfView - FieldOfViewSpan * TempTime / lm.CameraChangeParam.Times;
                }
                else
                {
                    CPosition = false;
                }
            }
        }
	}

    /// <summary>
    /// A click during an animation restarts from the far endpoint of the new direction rather than
    /// from the camera's current values.
    /// </summary>
    void OnClick()
    {
        TempTime = 0;

        UISprite sp = gameObject.GetComponent<UISprite>();
        CPosition = true;
        if (States == 0)
        {
            States = 1;
        }
        else
        {
            States = 0;
        }
    }
}
