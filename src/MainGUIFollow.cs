/// <summary>
/// Pins this UI element over a 3D target each frame by converting the target's game-camera viewport
/// position into UI-camera space. It reports visibility to subclasses through OnUpdate.
/// </summary>
public class MainGUIFollow : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform target;
    public UnityEngine.Camera gameCamera;
    public UnityEngine.Camera uiCamera;
    private UnityEngine.Transform mTrans;
    private bool mIsVisible = true;
    private void Awake()
    {
        this.mTrans = base.transform;
    }
    private void LateUpdate()
    {
        bool flag = true;
        UnityEngine.Vector3 vector = new UnityEngine.Vector3(10000f, 0f, 0f);
        // The target counts as hidden when its direct parent is inactive, when it falls outside
        // the 0..1 viewport range on x or y, or when it is inactive in the hierarchy.
        if (this.target.parent && !this.target.parent.gameObject.activeSelf)
        {
            flag = false;
        }
        else
        {
            vector = this.gameCamera.WorldToViewportPoint(this.target.position);
            if (vector.x < 0f || vector.x > 1f || vector.y < 0f || vector.y > 1f || !this.target.gameObject.activeInHierarchy)
            {
                flag = false;
            }
        }
        if (flag)
        {
            vector.z = 0f;
            this.mTrans.position = this.uiCamera.ViewportToWorldPoint(vector);
            // Local z is zeroed after the world placement so the element stays flat in the UI
            // layer.
            vector = this.mTrans.localPosition;
            vector.z = 0f;
            this.mTrans.localPosition = vector;
        }
        else
        {
            // Hidden elements are parked far off-screen at x 10000 instead of being deactivated.
            this.mTrans.localPosition = new UnityEngine.Vector3(10000f, 0f, 0f);
        }
        this.OnUpdate(flag);
    }
    protected virtual void OnUpdate(bool isVisible)
    {
    }
}
