// Stand-in for NGUI's UIRoot and UIAnchor: the UI scale and objects pinned to a side of a container.
using UnityEngine;

// Scales the UI so that manualHeight pixels span two world units.
public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    public int activeHeight { get { return Mathf.Max(2, manualHeight); } }

    void Start() { UpdateScale(); }

    void Update() { UpdateScale(); }

    void UpdateScale()
    {
        float s = 2f / activeHeight;
        Vector3 ls = transform.localScale;
        if (ls.x != s || ls.y != s || ls.z != s) transform.localScale = new Vector3(s, s, s);
    }
}

// Keeps the object on a side or corner of the container (a widget or clipped panel), or of the
// camera's view when there is no container.
public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

    public Camera uiCamera;
    public GameObject container;
    public Side side = Side.Center;
    public bool runOnlyOnce = true;
    public Vector2 relativeOffset = Vector2.zero;
    public Vector2 pixelOffset = Vector2.zero;

    public void Update()
    {
        float sx = side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft ? 0f
            : side == Side.TopRight || side == Side.Right || side == Side.BottomRight ? 1f : 0.5f;
        float sy = side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight ? 0f
            : side == Side.TopLeft || side == Side.Top || side == Side.TopRight ? 1f : 0.5f;
        sx += relativeOffset.x;
        sy += relativeOffset.y;

        UIRect rect = container != null ? (UIRect)container.GetComponent<UIWidget>() ?? container.GetComponent<UIPanel>() : null;
        Vector3 pos;
        if (rect != null)
        {
            Vector3[] c = rect.worldCorners;
            pos = new Vector3(Mathf.Lerp(c[0].x, c[2].x, sx), Mathf.Lerp(c[0].y, c[2].y, sy), transform.position.z);
        }
        else if (container != null)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(container.transform);
            Transform ct = container.transform;
            pos = ct.TransformPoint(new Vector3(Mathf.Lerp(b.min.x, b.max.x, sx), Mathf.Lerp(b.min.y, b.max.y, sy), 0f));
            pos.z = transform.position.z;
        }
        else
        {
            Camera cam = uiCamera != null ? uiCamera : NGUITools.FindCameraForLayer(gameObject.layer);
            if (cam == null) return;
            pos = cam.ViewportToWorldPoint(new Vector3(sx, sy, 0f));
            pos.z = transform.position.z;
        }
        transform.position = pos;
        Vector3 lp = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(lp.x + pixelOffset.x), Mathf.Round(lp.y + pixelOffset.y), lp.z);
        if (runOnlyOnce && Application.isPlaying) enabled = false;
    }
}
