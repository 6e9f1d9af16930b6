// Stand-in for NGUI's UIScrollView, UIDragScrollView, SpringPanel, SpringPosition, UICenterOnChild and UICenterOnClick.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted }
    public enum DragEffect { None, Momentum, MomentumAndSpring }
    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public bool restrictWithinPanel = true;
    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;

    UIPanel mPanel;
    bool mDragging;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    bool canMoveHorizontally { get { return movement != Movement.Vertical; } }

    bool canMoveVertically { get { return movement != Movement.Horizontal; } }

    // Bounds of the scrolled content in the panel's space.
    public Bounds bounds
    {
        get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); }
    }

    // Moves the content by the offset while the clip region stays put.
    public virtual void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p != null)
        {
            Vector2 co = p.clipOffset;
            co.x -= relative.x;
            co.y -= relative.y;
            p.clipOffset = co;
        }
    }

    // Scrolls back so that the content's top-left edge meets the clip region's top-left edge.
    public void ResetPosition()
    {
        UIPanel p = panel;
        if (p == null || !p.hasClipping) return;
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
        Bounds b = bounds;
        Vector4 cr = p.finalClipRegion;
        Vector3 offset = Vector3.zero;
        // This always aligns the top-left corner. NGUI's ResetPosition aligns the content by the
        // scroll view's contentPivot setting, which is top-left only by default.
        if (canMoveHorizontally) offset.x = (cr.x - cr.z * 0.5f) - b.min.x;
        if (canMoveVertically) offset.y = (cr.y + cr.w * 0.5f) - b.max.y;
        MoveRelative(offset);
    }

    // Brings the content back within the clip region (springing unless instant).
    public bool RestrictWithinBounds(bool instant)
    {
        UIPanel p = panel;
        if (p == null) return false;
        Bounds b = bounds;
        Vector3 c = p.CalculateConstrainOffset(b.min, b.max);
        if (!canMoveHorizontally) c.x = 0f;
        if (!canMoveVertically) c.y = 0f;
        if (c.sqrMagnitude < 0.01f) return false;
        if (instant || dragEffect != DragEffect.MomentumAndSpring) MoveRelative(c);
        else SpringPanel.Begin(gameObject, transform.localPosition + c, 13f);
        return true;
    }

    // A touch on the content starts or ends a drag.
    public void Press(bool pressed)
    {
        if (pressed)
        {
            SpringPanel sp = GetComponent<SpringPanel>();
            if (sp != null) sp.enabled = false;
            return;
        }
        if (restrictWithinPanel && dragEffect != DragEffect.None) RestrictWithinBounds(dragEffect != DragEffect.MomentumAndSpring);
        if (mDragging)
        {
            mDragging = false;
            if (onDragFinished != null) onDragFinished();
        }
    }

    // Moves the content with the finger along the allowed axes.
    public void Drag(Vector2 delta)
    {
        // The content follows the raw delta in local units and builds no momentum. NGUI's Drag
        // takes no argument: it reads the current touch, projects it onto the panel's plane, and
        // keeps momentum that carries on after release.
        if (!mDragging)
        {
            mDragging = true;
            if (onDragStarted != null) onDragStarted();
        }
        MoveRelative(new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f, 0f));
    }
}

// Forwards touches on an item to the scroll view that holds it.
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void Start()
    {
        if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
    }

    void OnPress(bool pressed)
    {
        if (scrollView != null && enabled) scrollView.Press(pressed);
    }

    void OnDrag(Vector2 delta)
    {
        if (scrollView != null && enabled) scrollView.Drag(delta);
    }
}

// Eases a panel towards a target position, shifting its clip offset so the view scrolls.
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    void Update()
    {
        UIPanel panel = GetComponent<UIPanel>();
        Vector3 before = transform.localPosition;
        float t = 1f - Mathf.Exp(-strength * RealTime.deltaTime);
        Vector3 after = before + (target - before) * t;
        bool done = (after - target).sqrMagnitude < 0.01f;
        if (done) after = target;
        transform.localPosition = after;
        if (panel != null)
        {
            Vector2 co = panel.clipOffset;
            co.x -= after.x - before.x;
            co.y -= after.y - before.y;
            panel.clipOffset = co;
        }
        if (done)
        {
            enabled = false;
            OnFinished callback = onFinished;
            if (callback != null) callback();
        }
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}

// Eases an object's local position towards a target.
public class SpringPosition : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    void Update()
    {
        Vector3 p = transform.localPosition;
        p += (target - p) * (1f - Mathf.Exp(-strength * RealTime.deltaTime));
        if ((p - target).sqrMagnitude < 0.01f)
        {
            p = target;
            enabled = false;
        }
        transform.localPosition = p;
    }
}

// Springs the scroll view so that the child nearest the panel's centre ends up in the middle.
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public float springStrength = 8f;
    public OnCenterCallback onCenter;
    public SpringPanel.OnFinished onFinished;

    UIScrollView mScrollView;
    GameObject mCenteredObject;

    void Start()
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (sv != null) sv.onDragFinished += Recenter;
        Recenter();
    }

    public void Recenter()
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel == null) return;
        Vector3[] corners = panel.worldCorners;
        Vector3 center = (corners[0] + corners[2]) * 0.5f;
        // The nearest active child always wins. NGUI's UICenterOnChild also shifts the picking
        // point by the scroll view's momentum and can step to the next item past its
        // nextPageThreshold.
        Transform closest = null;
        float best = float.MaxValue;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeInHierarchy) continue;
            float d = (t.position - center).sqrMagnitude;
            if (d < best) { best = d; closest = t; }
        }
        CenterOn(closest);
    }

    public void CenterOn(Transform target)
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (target == null || panel == null) return;
        mScrollView = panel.GetComponent<UIScrollView>();
        Transform pt = panel.transform;
        Vector4 cr = panel.finalClipRegion;
        Vector3 offset = pt.InverseTransformPoint(target.position) - new Vector3(cr.x, cr.y, 0f);
        if (mScrollView != null)
        {
            if (mScrollView.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
            if (mScrollView.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
        }
        offset.z = 0f;
        mCenteredObject = target.gameObject;
        // The panel moves by the offset expressed in its parent's space.
        Vector3 localOffset = pt.parent != null
            ? pt.parent.InverseTransformPoint(pt.TransformPoint(offset)) - pt.parent.InverseTransformPoint(pt.position)
            : pt.TransformPoint(offset) - pt.position;
        SpringPanel sp = SpringPanel.Begin(panel.gameObject, pt.localPosition - localOffset, springStrength);
        sp.onFinished = onFinished;
        if (onCenter != null) onCenter(mCenteredObject);
    }
}

// Clicking an item centres the scroll view on it.
public class UICenterOnClick : MonoBehaviour
{
    void OnClick()
    {
        UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
        // With no UICenterOnChild above it, a click does nothing here, and a disabled
        // UICenterOnChild is still used. NGUI's UICenterOnClick skips a disabled one, and when
        // there is none it springs the clipped panel to the item itself.
        if (center != null) center.CenterOn(transform);
    }
}
