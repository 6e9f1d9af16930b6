/*
 * Routes drag and tap gestures to abstract hooks that subclasses implement, letting them through
 * only while IsInArea holds and, for a drag start, only when IsCanDragBegin agrees. During a drag
 * it keeps the last three per-update screen deltas. On release it averages them with the final
 * delta and turns the result into remainPos, a leftover offset in camera units. A tap calls Stop,
 * which zeroes that offset. ClampCamera and ClampCameraSoft keep cameraTran's local position
 * inside the configured ranges, the first by snapping and the second by easing.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class CameraDragBase : MonoBehaviour
{
    public Camera mapCamera;
    protected bool isDrag = false;
    public Transform cameraTran;
    /// <summary>
    /// In each range vector x is the minimum and y the maximum, which is how both clamp methods
    /// read them.
    /// </summary>
    public Vector2 cameraRangeHorizontal;
    public Vector2 cameraRangeVerticle;

    abstract protected void OnDragBeginInner(DragGesture gesture);
    abstract protected void OnDragUpdateInner(DragGesture gesture);
    abstract protected void OnDragEndInner(DragGesture gesture);
    abstract protected void OnTapInner(TapGesture gesture);
    abstract protected bool IsCanDragBegin();
    abstract protected bool IsInArea();

    /// <summary>
    /// Zeroed when a drag begins and by Reset and Stop, set by OnDragEnd from the averaged release
    /// delta, and decayed toward zero by ClampCameraSoft near an edge.
    /// </summary>
    protected Vector3 remainPos = Vector3.zero;
    protected Vector3 remainVec = Vector3.zero;
    /// <summary>
    /// Sliding window of at most three recent DeltaMove values, used only to average the release
    /// speed.
    /// </summary>
    protected List<Vector2> deltaScreenMoveList = new List<Vector2>();

    protected void OnGestureEvent(Gesture gesture)
    {
        // These are separate checks, so a gesture that is neither a drag nor a tap is ignored.
        if (gesture is DragGesture)
        {
            DragGesture dg = gesture as DragGesture;
            OnDrag(dg);
        }
        if (gesture is TapGesture)
        {
            OnTap((TapGesture)gesture);
        }
    }

    private void OnDrag(DragGesture gesture)
    {
        // The area check applies to every phase, so if it fails on Ended then OnDragEnd is skipped
        // and isDrag stays true until the next accepted begin or Reset.
        if (!IsInArea())
        {
            return;
        }
        if (gesture.Phase == ContinuousGesturePhase.Started)
        {
            OnDragBegin(gesture);
        }
        else if (gesture.Phase == ContinuousGesturePhase.Updated)
        {
            OnDragUpdate(gesture);
        }
        else if (gesture.Phase == ContinuousGesturePhase.Ended)
        {
            OnDragEnd(gesture);
        }
    }

    private void OnDragBegin(DragGesture gesture)
    {
        if (IsCanDragBegin())
        {
            // Clears the previous drag's delta history so the release average uses only this drag.
            Reset();
            isDrag = true;
            remainPos = Vector3.zero;
            OnDragBeginInner(gesture);
        }
    }

    private void OnDragUpdate(DragGesture gesture)
    {
        if (!isDrag)
        {
            return;
        }
        OnDragUpdateInner(gesture);
        // The oldest entry is dropped before the add, so the count never exceeds three; each delta
        // is recorded after the subclass hook has run.
        if (deltaScreenMoveList.Count >= 3)
        {
            deltaScreenMoveList.RemoveAt(0);
        }
        deltaScreenMoveList.Add(gesture.DeltaMove);
    }

    private void OnDragEnd(DragGesture gesture)
    {
        if (!isDrag)
        {
            return;
        }
        // Cleared before the hook runs, so a repeated Ended phase returns early.
        isDrag = false;
        OnDragEndInner(gesture);
        // Example: a window of (10,0), (20,0), (30,0) and a final delta of (40,0) sum to (100,0)
        // and divide by 4 to give (25,0); with an empty window the divisor is 1 and only the final
        // delta counts.
        Vector2 deltaScreenMove = Vector2.zero;
        for (int i = 0; i < deltaScreenMoveList.Count; i++)
        {
            deltaScreenMove += deltaScreenMoveList[i];
        }
        deltaScreenMove += gesture.DeltaMove;
        deltaScreenMove /= (1 + deltaScreenMoveList.Count);
        remainPos = GetDelta(deltaScreenMove);
    }

    private void OnTap(TapGesture gesture)
    {
        if (!IsInArea())
        {
            return;
        }
        // Drops any leftover release offset before the subclass handles the tap.
        Stop();
        OnTapInner(gesture);
    }

    protected Vector3 GetDelta(Vector2 screenDelta)
    {
        // Normalises by screen size, so the same fraction of a swipe gives the same offset; on a
        // 1920x1080 screen a delta of (192,108) becomes (0.1,0.1,0)*25 = (2.5,2.5,0).
        return new Vector3(screenDelta.x / Screen.width, screenDelta.y / Screen.height, 0) * 25;
    }

    protected void ClampCamera()
    {
        Vector3 lPos = cameraTran.localPosition;
        // The test fires once the position enters the band softRangeValue inside any edge, but the
        // clamp uses the full range, so a point inside the band is written back unchanged and only
        // a point past an edge is moved onto it.
        if (lPos.x < cameraRangeHorizontal.x + softRangeValue || lPos.x > cameraRangeHorizontal.y - softRangeValue || lPos.y < cameraRangeVerticle.x + softRangeValue || lPos.y > cameraRangeVerticle.y - softRangeValue)
        {
            float x = Mathf.Clamp(lPos.x, cameraRangeHorizontal.x, cameraRangeHorizontal.y);
            float y = Mathf.Clamp(lPos.y, cameraRangeVerticle.x, cameraRangeVerticle.y);
            lPos = new Vector3(x, y, lPos.z);
        }
        cameraTran.localPosition = lPos;
    }

    protected void Reset()
    {
        isDrag = false;
        deltaScreenMoveList.Clear();
        remainPos = Vector3.zero;
    }

    /// <summary>
    /// Width of the band inside each edge of the ranges.
    /// </summary>
    private float softRangeValue = 3f;
    /// <summary>
    /// Holds the SmoothDamp velocity across calls, with x used for the horizontal axis and y for
    /// the vertical.
    /// </summary>
    Vector3 targetPosXVec = Vector3.zero;
    protected void ClampCameraSoft()
    {
        Vector3 lPos = cameraTran.localPosition;
        if (lPos.x < cameraRangeHorizontal.x + softRangeValue || lPos.x > cameraRangeHorizontal.y - softRangeValue)
        {
            // The target is the inner edge of the band, reached over a smoothing time of about 0.2
            // seconds; both SmoothDamp and the Lerp factor use Time.deltaTime, so each call
            // advances by one frame's time, and at 60 fps remainPos.x loses about a sixth of its
            // value per call.
            float x = Mathf.Clamp(lPos.x, cameraRangeHorizontal.x + softRangeValue, cameraRangeHorizontal.y - softRangeValue);
            lPos.x = Mathf.SmoothDamp(lPos.x, x, ref targetPosXVec.x, 0.2f);
            remainPos.x = Mathf.Lerp(remainPos.x, 0, Time.deltaTime * 10f);
        }
        if (lPos.y < cameraRangeVerticle.x + softRangeValue || lPos.y > cameraRangeVerticle.y - softRangeValue)
        {
            float y = Mathf.Clamp(lPos.y, cameraRangeVerticle.x + softRangeValue, cameraRangeVerticle.y - softRangeValue);
            lPos.y = Mathf.SmoothDamp(lPos.y, y, ref targetPosXVec.y, 0.2f);
            remainPos.y = Mathf.Lerp(remainPos.y, 0, Time.deltaTime * 10f);
        }
        cameraTran.localPosition = lPos;
    }

    protected void Stop()
    {
        // Unlike Reset, this leaves isDrag and the delta history untouched.
        remainPos = Vector3.zero;
        remainVec = Vector3.zero;
    }
}
