/*
 * Lays out its children on a grid like UIGrid and, while playing, activates only the children
 * whose bounds overlap the parent panel's clip area. Update calls Reposition every frame: children
 * appended at the end are placed after the last cell and get bounds, then ShowOrHide rebuilds
 * bounds, re-lays the grid through InitChilds and toggles each child. Bounds of children after the
 * first are the first child's bounds moved by the difference in local position, so every cell is
 * treated as the first child's size. While playing, a UIPanel must be among the parents.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowOrHideChilds : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
	public UIGrid.Arrangement arrangement = UIGrid.Arrangement.Horizontal;
    public UIWidget.Pivot pivot;
	/// <summary>
	/// With maxPerLine 0 the line never wraps.
	/// </summary>
	public int maxPerLine = 0;
	/// <summary>
	/// When true, existing children are re-laid each frame while playing even if none were added.
	/// </summary>
	public bool playUpdate = false;
	/// <summary>
	/// When true, ShowOrHide recomputes each child's bounds from its current position before
	/// testing it.
	/// </summary>
	public bool autoRefresh = false; 
	
	/// <summary>
	/// mBounds[i] holds child i's bounds in the panel's space; indices line up with mChilds.
	/// </summary>
	List<Bounds> mBounds = new List<Bounds>();
	List<Transform> mChilds  = new List<Transform>();
	
	bool mInited = false;
    UIPanel mPanel;
	/// <summary>
	/// The first child is the reference whose position offsets place every other child's bounds.
	/// </summary>
	Transform mUnitT;
	Bounds mUnitB;
	Bounds mPanelB;

    void Start() { Init(); }
	
	void Init()
	{
		mInited = true;
		InitChilds();
        if (Application.isPlaying)
        {
            InitBounds();
        }
	}

	void InitChilds()
	{
		mChilds.Clear();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (i == 0)
				mUnitT = t;
			
			mChilds.Add(t);
		}
		InitPosition();
	}
	void AddChild()
	{
		int count  = mChilds.Count;
		for (int i = count; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (i == 0)
				mUnitT = t;
			
			mChilds.Add(t);
			Reposition(i);
		}
	}
    void InitBounds()
    {
        mBounds.Clear();
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        // The clip size is enlarged by 2000 on each axis, so children up to 1000 units past each
        // edge still count as visible.
        mPanelB = new Bounds(new Vector3(mPanel.baseClipRegion.x + mPanel.clipOffset.x, mPanel.baseClipRegion.y + mPanel.clipOffset.y), new Vector3(mPanel.baseClipRegion.z + 2000, mPanel.baseClipRegion.w + 2000));
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);

            if (i == 0)
                mUnitT = t;

            if (i == 0)
            {
                mUnitB = NGUIMath.CalculateRelativeWidgetBounds(mPanel.transform, t, true);
                mBounds.Add(mUnitB);
            }
            else
            {
                // Example: with the first child at local (0,0) and bounds centred at (0,0), a
                // child at (200,-200) gets bounds centred at (200,-200) with the same size.
                Vector3 c = mUnitB.center + new Vector3(t.localPosition.x - mUnitT.localPosition.x, t.localPosition.y - mUnitT.localPosition.y, 0);
                Bounds b = new Bounds(c, mUnitB.size);
                mBounds.Add(b);
            }
        }
    }

    void AddBound()
    {
        int count = mBounds.Count;
        for (int i = count; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);

            if (i == 0)
            {
                mUnitB = NGUIMath.CalculateRelativeWidgetBounds(mPanel.transform, t, true);
                mBounds.Add(mUnitB);
            }
            else
            {
                Vector3 c = mUnitB.center + new Vector3(t.localPosition.x - mUnitT.localPosition.x, t.localPosition.y - mUnitT.localPosition.y, 0);
                Bounds b = new Bounds(c, mUnitB.size);
                mBounds.Add(b);
            }
        }
    }

	void ShowOrHide()
	{
		mPanelB.center = new Vector3(mPanel.baseClipRegion.x + mPanel.clipOffset.x, mPanel.baseClipRegion.y + mPanel.clipOffset.y, 0);
		InitBounds();
		InitChilds();

		for (int i = 0; i < transform.childCount; ++i)
        {
            if (autoRefresh)
            {
                Transform t = transform.GetChild(i);
                if (i == 0)
                {
                    mUnitB = NGUIMath.CalculateRelativeWidgetBounds(mPanel.transform, t, true);
                    mBounds[i] = mUnitB;
                }
                else
                {
                    Vector3 c = mUnitB.center + new Vector3(t.localPosition.x - mUnitT.localPosition.x, t.localPosition.y - mUnitT.localPosition.y, 0);
                    mBounds[i] = new Bounds(c, mUnitB.size);
                }
            }
            // This relies on childCount matching mChilds and mBounds, which InitChilds and
            // InitBounds just rebuilt.
            mChilds[i].gameObject.SetActive(RectIntersectsRect(mPanelB, mBounds[i]));
        }
	}

    void Update()
    {
        Reposition();
    }

    void OnValidate()
    {
        if (!Application.isPlaying && NGUITools.GetActive(this)) Reposition();
    }

    bool RectIntersectsRect(Bounds bounds1, Bounds bounds2)
    {
        float a_xMin = bounds1.min.x;
        float a_yMin = bounds1.min.y;
        float a_xMax = bounds1.max.x;
        float a_yMax = bounds1.max.y;
        float b_xMin = bounds2.min.x;
        float b_yMin = bounds2.min.y;
        float b_xMax = bounds2.max.x;
        float b_yMax = bounds2.max.y;
        // Because of <=, bounds that only touch at an edge count as overlapping.
        return (Mathf.Max(a_xMin, b_xMin) <= Mathf.Min(a_xMax, b_xMax) && Mathf.Max(a_yMin, b_yMin) <= Mathf.Min(a_yMax, b_yMax));
    }

    [ContextMenu("Execute")]
    void Reposition()
    {
		if (transform.childCount == 0) return;

		if (mInited == false) Init();
		
		int count  = mChilds.Count;
		
		// Only a higher child count counts as an addition; a lower count takes the else branch,
		// where ShowOrHide rebuilds both lists while playing.
		bool isAdd = transform.childCount > count;
		
		if(isAdd)
		{
			AddChild();
			if (Application.isPlaying)
			{
				AddBound();
				ShowOrHide();
			}
		}
		else
		{
			if(!Application.isPlaying || playUpdate)
			{
				InitPosition();
			}
			
			if (Application.isPlaying)
			{
				ShowOrHide();
			}
		}
    }

	/// <summary>
	/// Re-lays every child from cell 0, then shifts them all by the pivot.
	/// </summary>
	void InitPosition()
	{
		ResetParams();
		for(int i = 0; i < mChilds.Count ; ++i)
		{
			Reposition(i);
		}
		
		//处理pivot
		if (pivot != UIWidget.Pivot.TopLeft)
		{
			Vector2 po = NGUIMath.GetPivotOffset(pivot);
			
			float width;
			float height;
			
			//cellWidth cellHeight子物体间隔也要加到width和height里
			if (arrangement == UIGrid.Arrangement.Horizontal)
			{
				width = Mathf.Lerp(0f, maxX * cellWidth, po.x);
				height = Mathf.Lerp(-maxY * cellHeight, 0f, po.y);
			}
			else
			{
				width = Mathf.Lerp(0f, maxY * cellWidth, po.x)  ;
				height = Mathf.Lerp(-maxX * cellHeight, 0f, po.y)  ;
			}
			
			for (int i = 0; i < mChilds.Count; ++i)
			{
				Transform t = mChilds[i];
				Vector3 v = t.localPosition;
				v.x -= width;
				v.y -= height;
				t.localPosition = v;
			}
		}
	}

	/// <summary>
	/// The column and row the next Reposition(int) call will use; they persist between calls so
	/// AddChild continues after the last placed child, and only ResetParams clears them.
	/// </summary>
	int x = 0;
	int y = 0;
	
	int maxX = 0;
	int maxY = 0;
	
	void ResetParams()
	{
		x = 0;
		y = 0;
		maxX = 0;
		maxY = 0;
	}

    void Reposition(int index)
    {
		Transform t = mChilds[index];

        Vector3 pos = t.localPosition;
		float depth = pos.z;
		
        // CellSnap keeps each child near where it is and rounds to the nearest cell: an x of 250
        // with cellWidth 200 becomes 200.
        if (arrangement == UIGrid.Arrangement.CellSnap)
        {
			if (cellWidth > 0f)
            {
                pos.x = Mathf.Round(pos.x / cellWidth) * cellWidth;
              }
                
			if (cellHeight > 0f)
            {
                pos.y = Mathf.Round(pos.y / cellHeight) * cellHeight;
            }
        }
        else
        {
		    // Vertical swaps the roles: x counts down a column and y across. Horizontally with
		    // maxPerLine 3 and 200 cells, index 4 has x 1 and y 1 and lands at (200,-200); z is
		    // kept.
		    pos = (arrangement == UIGrid.Arrangement.Horizontal) ?
                new Vector3(cellWidth * x, -cellHeight * y, depth) :
                new Vector3(cellWidth * y, -cellHeight * x, depth);
        }
		
		t.localPosition = pos;
		
		maxX = Mathf.Max(maxX, x);
		maxY = Mathf.Max(maxY, y);


        // The counter wraps after maxPerLine cells and moves on to the next line.
        if (++x >= maxPerLine && maxPerLine > 0)
        {
			x = 0;
			y++;
        }
    }
}
