// Stand-in for NGUI's UIPanel: the clip region, depth and draw-call batching of its widgets.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
    protected float mAlpha = 1f;
    protected int mDepth;
    // Centre (x, y) and size (z, w) of the clip region; a zero size means no clipping.
    protected Vector4 mClipRange = Vector4.zero;
    protected Vector2 mClipOffset = Vector2.zero;
    public int startingRenderQueue = 3000;

    readonly List<UIWidget> mWidgets = new List<UIWidget>();
    readonly List<UIDrawCall> mDrawCalls = new List<UIDrawCall>();
    bool mDirty = true;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    public bool hasClipping { get { return mClipRange.z > 0f && mClipRange.w > 0f; } }

    // The clip region in the panel's own space, offset as the panel scrolls.
    public Vector4 finalClipRegion
    {
        get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); }
    }

    public override Vector3[] worldCorners
    {
        get
        {
            Vector4 cr = finalClipRegion;
            float x0 = cr.x - cr.z * 0.5f, y0 = cr.y - cr.w * 0.5f, x1 = x0 + cr.z, y1 = y0 + cr.w;
            return new Vector3[] {
                transform.TransformPoint(new Vector3(x0, y0)), transform.TransformPoint(new Vector3(x0, y1)),
                transform.TransformPoint(new Vector3(x1, y1)), transform.TransformPoint(new Vector3(x1, y0)) };
        }
    }

    // Widgets drawn by this panel (those whose nearest panel it is), in depth order.
    public List<UIWidget> widgets
    {
        get { Rebuild(); return mWidgets; }
    }

    public List<UIDrawCall> drawCalls
    {
        get { Rebuild(); return mDrawCalls; }
    }

    public void SetDirty()
    {
        mDirty = true;
    }

    void LateUpdate()
    {
        if (mDirty) Rebuild();
    }

    // One draw call per depth, queued after startingRenderQueue in depth order.
    void Rebuild()
    {
        mDirty = false;
        mWidgets.Clear();
        mDrawCalls.Clear();
        foreach (UIWidget w in GetComponentsInChildren<UIWidget>(false))
            if (w.enabled && NGUITools.FindInParents<UIPanel>(w.gameObject) == this) mWidgets.Add(w);
        mWidgets.Sort((a, b) => a.depth.CompareTo(b.depth));
        UIDrawCall dc = null;
        for (int i = 0; i < mWidgets.Count; ++i)
        {
            if (dc == null || mWidgets[i].depth != mWidgets[i - 1].depth)
            {
                dc = new UIDrawCall { renderQueue = startingRenderQueue + mDrawCalls.Count };
                mDrawCalls.Add(dc);
            }
            mWidgets[i].drawCall = dc;
        }
    }

    // How far content spanning min..max (panel space) must move to sit within the clip region;
    // content larger than the region is moved to cover it.
    public virtual Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        if (!hasClipping) return Vector3.zero;
        Vector4 cr = finalClipRegion;
        Vector2 areaMin = new Vector2(cr.x - cr.z * 0.5f, cr.y - cr.w * 0.5f);
        Vector2 areaMax = new Vector2(cr.x + cr.z * 0.5f, cr.y + cr.w * 0.5f);
        return new Vector3(Constrain(min.x, max.x, areaMin.x, areaMax.x), Constrain(min.y, max.y, areaMin.y, areaMax.y), 0f);
    }

    static float Constrain(float min, float max, float areaMin, float areaMax)
    {
        if (max - min > areaMax - areaMin)
        {
            if (min > areaMin) return areaMin - min;
            if (max < areaMax) return areaMax - max;
        }
        else
        {
            if (min < areaMin) return areaMin - min;
            if (max > areaMax) return areaMax - max;
        }
        return 0f;
    }
}
