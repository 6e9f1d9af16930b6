/*
 * Blends the orbit camera toward a CameraParamModel preset when the player enters a circular area,
 * moving linearly over cameraParamModel.Times seconds. Start, and each fresh entry into the area,
 * capture the OrbitGameObject's current length, offsets and field of view along with the span to
 * the preset. Update advances the blend while CPosition is set. When the blend finishes, it writes
 * this area's GUID to LevelManager.CurrentCameraParamName, which stops the same area from blending
 * again until another one takes over. OnDrawGizmos shows the radius in the editor.
 */
using UnityEngine;

public class SwitchLensInArea : MonoBehaviour {

    public CameraParamModel cameraParamModel;
    public float AreaRadius = 5f;
    /// <summary>
    /// Set to a new GUID per instance in Start, so each area compares as distinct in
    /// CurrentCameraParamName.
    /// </summary>
    private string Identify = string.Empty;
    [HideInInspector]
    public Vector3 TargetOffset = Vector3.zero;
    [HideInInspector]
    public Vector3 CenterOffset = Vector3.zero;
    [HideInInspector]
    public float CameraLength;
    [HideInInspector]
    public float FieldOfView;
    private OrbitGameObject OGO;
    private Camera ca;
    private int States;
    private Vector3 TargetOffsetSpan;
    private Vector3 CenterOffsetSpan;
    private float CameraLengthSpan;
    private float FieldOfViewSpan;
    private float TempTime;
    private bool CPosition;

    private Transform m_Transform;//Transform component instance
    private float m_Theta = 0.1f;//points displacement angle
    public Color m_Color = Color.red;
    /// <summary>
    /// Start values are re-captured only once per entry, so a blend running over several frames
    /// keeps a fixed origin; leaving the area or finding itself already active arms it again.
    /// </summary>
    private bool RestTest = true;

    void Start()
    {
        Identify = System.Guid.NewGuid().ToString();
        OGO = FindObjectOfType<OrbitGameObject>();
        TargetOffset = OGO.TargetOffset;
        CameraLength = OGO.CameraLength;
        CenterOffset = OGO.CenterOffset;
        ca = OGO.GetComponentInChildren<Camera>();
        FieldOfView = ca.fieldOfView;
        TargetOffsetSpan = cameraParamModel.CTargetOffset - TargetOffset;
        CameraLengthSpan = cameraParamModel.CCameraLength - CameraLength;
        CenterOffsetSpan = cameraParamModel.CCenterOffset - CenterOffset;
        FieldOfViewSpan = cameraParamModel.CFieldOfView - FieldOfView;
        m_Transform = transform;

    }
    void OnDrawGizmos()
    {
        Gizmos.color = m_Color;
        Vector3 beginPos = Vector3.zero, firstPos = Vector3.zero;
        // Steps 0.1 radians around the circle, about 63 points, then closes the gap from the last
        // point back to the first.
        for (float theta = 0f; theta < 2 * Mathf.PI; theta += m_Theta)
        {
            float x = AreaRadius * Mathf.Cos(theta);
            float z = AreaRadius * Mathf.Sin(theta);
            Vector3 endPos = new Vector3(x + transform.position.x, transform.position.y, z + transform.position.z);
            if (theta == 0)
                firstPos = endPos;
            else
                Gizmos.DrawLine(beginPos, endPos); // reason why GIZMOS because of we wanted to see circle in editor window
            beginPos = endPos;
        }
        Gizmos.DrawLine(firstPos, beginPos);
    }
    void Update()
    {
        if (LevelManager.instance.IsGameOvers) {
            return;
        }
        if (LevelManager.instance.IsPlayAwakeEffect()) {
            return;
        }
        // Squared distances avoid a square root; with AreaRadius 5 the player is inside when the
        // squared distance is at most 25.
        if (Vector3.SqrMagnitude(LevelManager.instance.PosOnePlayer.transform.position - transform.position) <= AreaRadius * AreaRadius)
        {
            if (LevelManager.instance.CurrentCameraParamName != Identify)
            {
                CPosition = true;
                if (RestTest)
                {
                    TargetOffset = OGO.TargetOffset;
                    CameraLength = OGO.CameraLength;
                    CenterOffset = OGO.CenterOffset;
                    ca = OGO.GetComponentInChildren<Camera>();
                    FieldOfView = ca.fieldOfView;
                    TargetOffsetSpan = cameraParamModel.CTargetOffset - TargetOffset;
                    CameraLengthSpan = cameraParamModel.CCameraLength - CameraLength;
                    CenterOffsetSpan = cameraParamModel.CCenterOffset - CenterOffset;
                    FieldOfViewSpan = cameraParamModel.CFieldOfView - FieldOfView;
                    TempTime = 0f;
                    RestTest = false;
                }
            }
            else
            {
                CPosition = false;
                RestTest = true;
            }

        }
        else
        {
            RestTest = true;
        }
        if (CPosition)
        {
            TempTime += Time.deltaTime;
            if (TempTime <= cameraParamModel.Times)
            {
                // Linear blend: with Times 2 and TempTime 0.5, each value has moved a quarter of
                // its span.
                OGO.CameraLength = CameraLength + CameraLengthSpan * TempTime / cameraParamModel.Times;
                OGO.TargetOffset = TargetOffset + TargetOffsetSpan * TempTime / cameraParamModel.Times;
                OGO.CenterOffset = CenterOffset + CenterOffsetSpan * TempTime / cameraParamModel.Times;
                ca.fieldOfView = FieldOfView + FieldOfViewSpan * TempTime / cameraParamModel.Times;
            }
            else
            {
                CPosition = false;
                // Recording this area as active sends the inside check to its else branch on the
                // next frame, so the blend does not restart while the player stays.
                LevelManager.instance.CurrentCameraParamName = Identify;
            }
			// Published on every blending frame, including the finishing one.
			LevelManager.instance.areaFieldView = ca.fieldOfView;
        }
    }
}
