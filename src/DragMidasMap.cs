/*
 * Lets the player drag a map sideways with FingerGestures and keeps it inside limits every frame.
 * A drag counts only if it begins over the NGUI object named dragMask. Each update moves the root
 * by the gesture delta scaled by lossyScale.x, with the vertical part removed. LateUpdate lets the
 * map coast on a fading velocity when it is not dragged, or centres the hero when dragging is off,
 * and then clamps it so the lt and rb markers stay within limitLT and limitRB. Pressing c toggles
 * dragging.
 */
using UnityEngine;
using System.Collections.Generic;

public class DragMidasMap : MonoBehaviour 
{
    public Transform lt;
    public Transform rb;

    public Transform limitLT;
    public Transform limitRB;

    private Transform myTransform;
    public PageMidas pageMidas;

    private bool isDrag;
    public bool isCanDrag = true;

    private Vector3 LtBound = Vector3.zero;
    private Vector3 RbBound = Vector3.zero;

    private Vector3 moveDelta = Vector3.zero;
    private Vector3 moveDeltaVec = Vector3.zero;

    /// <summary>
    /// Holds the three most recent applied drag deltas; it is cleared at each drag start.
    /// </summary>
    private List<Vector3> deltaMoveList = new List<Vector3>();

    void Awake()
    {
        myTransform = transform;

        FingerGestures.OnGestureEvent += OnGestureEvent;
    }

    void OnDestroy() 
    {
        FingerGestures.OnGestureEvent -= OnGestureEvent;
    }

	void Start () 
    {
		
	}

    void OnGestureEvent(Gesture gesture)
    {
        if (gesture is DragGesture)
        {
            DragGesture dragGesture = gesture as DragGesture;

            OnDrag(dragGesture);
        }
    }

    void OnDrag(DragGesture gesture)
    {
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

    void OnDragBegin(DragGesture gesture)
    {
        if (!IsInGestureArea(gesture.Position))
        {
            return;
        }

        isDrag = true;

        deltaMoveList.Clear();
    }

    void OnDragUpdate(DragGesture gesture)
    {
        if (!isDrag)
        {
            return;
        }

        Vector3 deltaMove = GetDeltaMove(gesture);

        if (!isCanDrag)
        {
            return;
        }

        // Subtracting the y part leaves a purely horizontal move.
        deltaMove -= new Vector3(0, deltaMove.y, 0);

        myTransform.position += deltaMove;
        if (deltaMoveList.Count >= 3)
        {
            deltaMoveList.RemoveAt(0);
        }
        deltaMoveList.Add(deltaMove);
    }

    void OnDragEnd(DragGesture gesture)
    {
        if (!isDrag)
        {
            return;
        }
        isDrag = false;
    }

    bool IsInGestureArea(Vector3 gPosition)
    {
        if (UICamera.hoveredObject != null && UICamera.hoveredObject.name == "dragMask")
        {
            return true;
        }

        return false;
    }

    Vector3 GetDeltaMove(DragGesture gesture)
    {
        Vector2 delta = gesture.DeltaMove;

        Vector3 deltaMove = Vector2ToVector3(delta) * myTransform.lossyScale.x;

        return deltaMove;
    }

    Vector3 Vector2ToVector3(Vector2 source)
    {
        return new Vector3(source.x, source.y, 0);
    }

    void LateUpdate()
    {
        if (!isDrag && isCanDrag)
        {
            // SmoothDamp eases moveDelta toward zero over about 0.2 seconds; once its squared
            // length is 1 or less it is set to zero so the drift stops.
            if (Vector3.SqrMagnitude(moveDelta) > 1)
            {
                moveDelta = Vector3.SmoothDamp(moveDelta, Vector3.zero, ref moveDeltaVec, 0.2f);
            }
            else
            {
                moveDelta = Vector3.zero;
            }
            myTransform.localPosition += moveDelta * Time.deltaTime;
        }

        if (!isCanDrag)
        {
            FocusOnHero();
        }

        // Bounds are recomputed every frame because they depend on where the markers sit relative
        // to the root.
        GetBoundary();
        ClampPosition();

        if (Input.GetKeyDown("c"))
        {
            isCanDrag = !isCanDrag;
        }
    }

    private void ClampPosition()
    {
        Vector3 currentPos = myTransform.position;

        // Min and max are picked by comparison, so the clamp works whichever way the two corners
        // lie.
        float minX = LtBound.x < RbBound.x ? LtBound.x : RbBound.x;
		float maxX = LtBound.x > RbBound.x ? LtBound.x : RbBound.x;
		float minY = LtBound.y < RbBound.y ? LtBound.y : RbBound.y;
		float maxY = LtBound.y > RbBound.y ? LtBound.y : RbBound.y;

		currentPos.x = Mathf.Clamp(currentPos.x, minX, maxX);
		currentPos.y = Mathf.Clamp(currentPos.y, minY, maxY);
        myTransform.localPosition = currentPos;
        myTransform.position = currentPos;
    }

    private void GetBoundary()
    {
        // Each bound is the root position at which a marker would sit exactly on its limit.
        // Example: lt 5 units left of the root and limitLT at x = -10 give LtBound.x = -5, so the
        // root cannot go past -5 on that side.
        Vector3 ltOffset = lt.position - myTransform.position;
        LtBound = limitLT.position - ltOffset;

        Vector3 rbOffset = rb.position - myTransform.position;
        RbBound = limitRB.position - rbOffset;
    }

    public void FocusOnHero()
    {
        Transform targetParent = pageMidas.modelParent.transform;
        // The page's origin in world space is where the hero model is moved to; the model's offset
        // from the root is kept, and z is left unchanged.
        Vector3 pageCenter = pageMidas.transform.TransformPoint(new Vector3(0, 0, 0));
        Vector3 delta = (targetParent.position - myTransform.position);
        delta.z = 0; 
        Vector3 targetPos = pageCenter - delta;
        myTransform.position = new Vector3(targetPos.x, targetPos.y, myTransform.position.z);
    }
}
