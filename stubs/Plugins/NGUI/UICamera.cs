// Stand-in for NGUI's UICamera and its touch receivers: UIEventListener, UIButtonColor, UIButton, UIButtonScale, UIDragDropItem, UIDragCamera, UIDraggableCamera, SpinWithMouse.
using System.Collections.Generic;
using UnityEngine;

// Delivers touches as NGUI does: the touched object gets OnPress/OnClick/OnDrag... by SendMessage.
// The player touches through the static Click and Drag below.
public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 totalDelta;
    }

    public static Camera currentCamera;
    public static GameObject hoveredObject;
    public static MouseOrTouch currentTouch;
    public static int currentTouchID = -100;

    public bool useTouch = true;

    public Camera cachedCamera { get { return GetComponent<Camera>(); } }

    void Awake()
    {
        if (currentCamera == null) currentCamera = cachedCamera;
    }

    // Whether a touch can reach the object: active, its collider (if any) on, its button enabled.
    public static bool IsTouchable(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        Collider col = go.GetComponent<Collider>();
        if (col != null && !col.enabled) return false;
        UIButton button = go.GetComponent<UIButton>();
        return button == null || button.isEnabled;
    }

    // A tap: OnPress(true), OnPress(false), then OnClick on the object. False when it is not touchable.
    public static bool Click(GameObject go)
    {
        if (!IsTouchable(go)) return false;
        Begin(go);
        try
        {
            Notify(go, "OnPress", true);
            Notify(go, "OnPress", false);
            Notify(go, "OnClick", null);
        }
        finally
        {
            End();
        }
        return true;
    }

    // A drag of the object by delta (screen pixels), released over dropTarget (may be null):
    // OnPress(true), OnDragStart, OnDrag(delta), OnDragEnd, OnPress(false), then OnDrop on the target.
    public static bool Drag(GameObject go, Vector2 delta, GameObject dropTarget)
    {
        if (!IsTouchable(go)) return false;
        MouseOrTouch touch = Begin(go);
        try
        {
            Notify(go, "OnPress", true);
            Notify(go, "OnDragStart", null);
            touch.totalDelta = delta;
            touch.pos += delta;
            hoveredObject = dropTarget;
            Notify(go, "OnDrag", delta);
            Notify(go, "OnDragEnd", null);
            Notify(go, "OnPress", false);
            if (dropTarget != null) Notify(dropTarget, "OnDrop", go);
        }
        finally
        {
            End();
        }
        return true;
    }

    static MouseOrTouch Begin(GameObject go)
    {
        Camera cam = NGUITools.FindCameraForLayer(go.layer);
        if (cam != null) currentCamera = cam;
        else if (currentCamera == null) currentCamera = Camera.main;
        currentTouchID = -1;
        currentTouch = new MouseOrTouch();
        if (currentCamera != null) currentTouch.pos = currentCamera.WorldToScreenPoint(go.transform.position);
        hoveredObject = go;
        return currentTouch;
    }

    static void End()
    {
        currentTouch = null;
        currentTouchID = -100;
    }

    static void Notify(GameObject go, string message, object arg)
    {
        if (go == null || !go.activeInHierarchy) return;
        if (arg == null) go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        else go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
    }
}

// Lets code listen to an object's touches through delegates.
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    void OnClick() { if (onClick != null) onClick(gameObject); }

    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

// Tints the target widget while pressed and when disabled.
public class UIButtonColor : UIWidgetContainer
{
    public GameObject tweenTarget;
    public Color pressed = new Color(0.72f, 0.72f, 0.72f, 1f);
    public Color disabledColor = Color.grey;

    protected UIWidget mWidget;
    protected Color mDefaultColor = Color.white;
    bool mInit;

    protected void Init()
    {
        if (mInit) return;
        mInit = true;
        if (tweenTarget == null) tweenTarget = gameObject;
        mWidget = tweenTarget.GetComponent<UIWidget>();
        if (mWidget != null) mDefaultColor = mWidget.color;
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (!enabled) return;
        Init();
        if (mWidget != null) mWidget.color = isPressed ? pressed : mDefaultColor;
    }
}

// A button: runs its onClick delegates when clicked while enabled.
public class UIButton : UIButtonColor
{
    public static UIButton current;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    // Disabling turns off the collider (so touches pass by) and shows the disabled colour.
    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = GetComponent<Collider>();
            return col == null || col.enabled;
        }
        set
        {
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            else enabled = value;
            Init();
            if (mWidget != null) mWidget.color = value ? mDefaultColor : disabledColor;
        }
    }

    protected virtual void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try
        {
            EventDelegate.Execute(onClick);
        }
        finally
        {
            current = null;
        }
    }
}

// Scales the target up while pressed.
public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);

    Vector3 mScale;
    bool mInit;

    void OnPress(bool isPressed)
    {
        if (!enabled) return;
        if (!mInit)
        {
            mInit = true;
            if (tweenTarget == null) tweenTarget = transform;
            mScale = tweenTarget.localScale;
        }
        tweenTarget.localScale = isPressed ? Vector3.Scale(mScale, pressed) : mScale;
    }
}

// An item that follows the finger while dragged and is told where it was dropped.
public class UIDragDropItem : MonoBehaviour
{
    protected bool mDragging;

    protected virtual void OnDragStart()
    {
        if (!enabled || mDragging) return;
        mDragging = true;
        OnDragDropStart();
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        if (mDragging) OnDragDropMove(delta);
    }

    protected virtual void OnDragEnd()
    {
        if (!mDragging) return;
        mDragging = false;
        OnDragDropRelease(UICamera.hoveredObject);
    }

    protected virtual void OnDragDropStart()
    {
    }

    protected virtual void OnDragDropMove(Vector2 delta)
    {
        transform.localPosition += new Vector3(delta.x, delta.y, 0f);
    }

    protected virtual void OnDragDropRelease(GameObject surface)
    {
    }
}

// Dragging this object moves the draggable camera.
public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;

    void OnDrag(Vector2 delta)
    {
        if (enabled && draggableCamera != null) draggableCamera.Drag(delta);
    }
}

// A camera that moves against the finger, so the view follows it.
public class UIDraggableCamera : MonoBehaviour
{
    public Vector2 scale = Vector2.one;

    public void Drag(Vector2 delta)
    {
        transform.localPosition -= new Vector3(delta.x * scale.x, delta.y * scale.y, 0f);
    }
}

// Dragging sideways spins the target about its up axis.
public class SpinWithMouse : MonoBehaviour
{
    public Transform target;
    public float speed = 1f;

    void OnDrag(Vector2 delta)
    {
        Transform t = target != null ? target : transform;
        t.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * t.localRotation;
    }
}
