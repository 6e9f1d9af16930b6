/*
 *  卷轴界面控制移动摄影机，主要功能 是拉动地图
 */

using UnityEngine;
public class ControllerCamera_Pvp : MonoBehaviour {
    public PvpShapeModel SceneShape;
    /// <summary>
    /// Size of the pan area around the camera's starting position: the radius for Round, or the
    /// full width of the x and z range for Square.
    /// </summary>
    public float Rang;
    /// <summary>
    /// 移动速度
    /// </summary>
    public float MoveSpeed =0.002f;
    private CameraManager cameraManager;
    
    /// <summary>
    /// Camera position captured in Start. It is the centre that IsReachBoundary measures against
    /// and the first value of TempPosition.
    /// </summary>
    private Vector3 TargetV;
    private Vector3 TempPosition = Vector3.zero;
    private Vector3 StartMouseV;
    private Camera MainCamera;


    private void Start () {
        cameraManager = CameraManager.instance;
        MainCamera = cameraManager.mainCamera;

        TargetV = cameraManager.gameObject.transform.position;
    }
    private void LateUpdate()
    {
        //开始拖拽
        if (Input.GetMouseButtonDown(0))
        {
            StartMouseV = Input.mousePosition;
        }
        //结束拖拽
        if (Input.GetMouseButtonUp(0))
        {
            StartMouseV = Input.mousePosition;
        }
        //拖拽中
        if (Input.GetMouseButton(0))
        {
            if (cameraManager.IsShake)
            {
                return;
            }
            // The offset is measured from the press point, not from the previous frame, so the
            // camera keeps panning every frame at a rate set by how far the pointer is from where
            // it went down. Dragging 100 px right gives x = -100, which moves -0.2 units per frame
            // at MoveSpeed 0.002. Screen y maps to world z, and both are negated so the map
            // follows the drag.
            Vector3 temp = Input.mousePosition - StartMouseV;
            temp = new Vector3(-temp.x, 0, -temp.y);
            // Zero means no position has been set yet, so the first drag starts from TargetV.
            if (TempPosition == Vector3.zero)
            {
                TempPosition = TargetV;
            }
            // A step that would cross the boundary is dropped, not clamped, so the camera stays at
            // its last position inside the area.
            if (!IsReachBoundary(TempPosition + temp * MoveSpeed))
            {
                cameraManager.gameObject.transform.position = TempPosition + temp * MoveSpeed;
                TempPosition = cameraManager.gameObject.transform.position;
            }
        }
    }

    /// <summary>
    /// 判断是否达到边界
    /// </summary>
    /// <param name="CurrentPosition"></param>
    /// <returns></returns>
    private bool IsReachBoundary(Vector3 CurrentPosition)
    {
        bool IsReachReachBoundary = false;
        if (SceneShape == PvpShapeModel.Round)
        {
            // For Round, the move is blocked once the distance from TargetV reaches Rang, compared
            // in squares. With Rang 10, a point exactly 10 units away is already out.
            if (Vector3.SqrMagnitude(CurrentPosition - TargetV) >= Rang * Rang)
            {
                IsReachReachBoundary = true;
            }
        }
        if (SceneShape == PvpShapeModel.Square)
        {
            Vector3 TempShape = CurrentPosition - TargetV;
            // Square area: x and z are limited to half of Rang on each side (Rang 10 gives -5 to 5). The
            // y check tests height, and panning never changes height.
            if (TempShape.x >= Rang / 2f || (TempShape.x <= -Rang / 2f))
            {
                IsReachReachBoundary = true;
            }

            if (TempShape.y >= Rang || (TempShape.y <= -Rang ))
            {
                IsReachReachBoundary = true;
            }

            if (TempShape.z >= Rang / 2f || (TempShape.z <= -Rang / 2f))
            {
                IsReachReachBoundary = true;
            }
        }
        return IsReachReachBoundary;
    }
}
