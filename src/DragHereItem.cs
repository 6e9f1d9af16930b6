using UnityEngine;
using System.Collections;

/// <summary>
/// This script, when attached to an icon in the list, will allow you to drag it onto the scene.
/// </summary>
public class DragHereItem : MonoBehaviour
{
    public enum Restriction
    {
        None,
        Horizontal,
        Vertical,
        PressAndHold,
    }

    public Restriction restriction;
    public GameObject iconPrefab;
    public UISprite sprite;

    protected UIDragScrollView mDragScrollView;
    /// <summary>
    /// int.MinValue means no touch owns a drag, so only one touch can drive a drag at a time.
    /// </summary>
    protected int mTouchID = int.MinValue;

    void Start()
    {
        mDragScrollView = GetComponent<UIDragScrollView>();
    }

    protected void OnDragStart()
    {
        if (!enabled || mTouchID != int.MinValue) return;

        if (restriction != Restriction.None)
        {
            if (restriction == Restriction.Horizontal)
            {
                Vector2 totalDelta = UICamera.currentTouch.totalDelta;
                // Mostly vertical drags are left alone so the scroll view can still scroll.
                if (Mathf.Abs(totalDelta.x) < Mathf.Abs(totalDelta.y)) return;
            }
            else if (restriction == Restriction.Vertical)
            {
                Vector2 totalDelta = UICamera.currentTouch.totalDelta;
                if (Mathf.Abs(totalDelta.x) > Mathf.Abs(totalDelta.y)) return;
            }
            else if (restriction == Restriction.PressAndHold)
            {
                // PressAndHold never starts a drag from here.
                return;
            }
        }

        // Save the touch ID
        mTouchID = UICamera.currentTouchID;

        // Disable the drag scroll view
        if (mDragScrollView != null) mDragScrollView.enabled = false;

        // Notify the widget that a drag has started
        OnDragDropStart();
    }

    protected void OnDragEnd()
    {
        // Only the touch that began the drag may end it.
        if (!enabled || mTouchID != UICamera.currentTouchID) return;

        mTouchID = int.MinValue;

        // Enable the drag scroll view
        if (mDragScrollView != null) StartCoroutine(EnableDragScrollView());

        // Notify the widget that the drag has finished
        OnDragDropRelease();
    }

    private void OnDragDropStart()
    {
        // Spawns a separate icon to follow the finger while the list item stays in place. The
        // prefab needs a DragHeroIcon.
        GameObject obj = GameObject.Instantiate(iconPrefab) as GameObject;
        DragHeroIcon heroIcon = obj.GetComponent<DragHeroIcon>();

        heroIcon.sprite.spriteName = sprite.spriteName;

        if (mDragScrollView != null)
        {
            // The icon goes under the scroll view's parent so it does not move with the scrolled
            // content.
            obj.transform.parent = mDragScrollView.scrollView.transform.parent;
        }
        else
        {
            obj.transform.parent = transform.parent;
        }

        obj.transform.position = transform.position;
        obj.transform.localScale = Vector3.one;
    }

    private void OnDragDropRelease()
    {
    }

    protected IEnumerator EnableDragScrollView()
    {
        // Scrolling comes back only after this frame, so the ending touch is not also handled by
        // the scroll view.
        yield return new WaitForEndOfFrame();
        if (mDragScrollView != null)
        {
            mDragScrollView.enabled = true;
        }
    }
}
