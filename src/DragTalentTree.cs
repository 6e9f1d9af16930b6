/*
 * Lets the player pan and zoom the talent tree with drag and pinch gestures, and glides it to
 * chosen camps or branches. Each gesture's start is accepted only inside the gesture area, which
 * sets isDrag or isPinch for the later phases. Dragging moves the world position directly and, on
 * release, sets targetPos one averaged step further. LateUpdate eases the local position toward
 * targetPos every frame, so the Move methods only need to set that target.
 */
using System.Collections.Generic;
using UnityEngine;
public class DragTalentTree : MonoBehaviour
{
    public PageTalent pageTalent;
    public Transform lt;
    public Transform rb;
    public Transform limitLT;
    public Transform limitRB;
    private Transform myTransform;
    private TalentCampRoot[] talentCampRoots;
    private bool isDrag;
    private bool isPinch;
    /// <summary>
    /// Replaced in Awake by the starting x scale, which then becomes the smallest scale pinching
    /// can reach and the scale Reset restores.
    /// </summary>
    private float normalSize = 0.65f;
    private float startGap;
    private float startSize;
    public float maxSize = 1f;
    private Vector3 moveDelta = Vector3.zero;
    private Vector3 moveDeltaVec = Vector3.zero;
    private Vector3 LtBound = Vector3.zero;
    private Vector3 RbBound = Vector3.zero;
    private bool isCanDrag = true;
    /// <summary>
    /// Holds up to the last three drag deltas, which are averaged with the final delta when the
    /// drag ends.
    /// </summary>
    private List<Vector3> deltaMoveList = new List<Vector3>();
    /// <summary>
    /// Local position that LateUpdate eases toward; moveVec is the velocity SmoothDamp keeps
    /// between frames.
    /// </summary>
    private Vector3 targetPos = Vector3.zero;
    private Vector3 moveVec = Vector3.zero;
    /// <summary>
    /// Caches the transform, takes the starting scale as normalSize, snaps the lt and rb markers
    /// onto the limit markers, and collects the camp roots that MoveToCamp searches.
    /// </summary>
    private void Awake()
    {
        this.myTransform = base.transform;
        this.normalSize = this.myTransform.localScale.x;
        this.lt.transform.position = this.limitLT.position;
        this.rb.transform.position = this.limitRB.position;
        this.talentCampRoots = base.GetComponentsInChildren<TalentCampRoot>();
    }
    private void OnDestroy()
    {
    }
    public void Reset()
    {
        this.myTransform.localPosition = Vector3.zero;
        this.myTransform.localScale = new Vector3(this.normalSize, this.normalSize, 1f);
    }
    private void Start()
    {
    }
    private void OnGestureEvent(Gesture gesture)
    {
        if (gesture is DragGesture)
        {
            DragGesture dragGesture = gesture as DragGesture;
            this.OnDrag(dragGesture);
        }
        else if (gesture is PinchGesture)
        {
            this.OnPinch(gesture as PinchGesture);
        }
    }
    /// <summary>
    /// A gesture counts only while pageTalent exists and is shown. With exactly one ray hit, that
    /// collider must be named Texture. With any other number of hits, every hit must be under this
    /// tree or be named Texture, so one foreign collider rejects the gesture.
    /// </summary>
    private bool IsInGestureArea(Vector3 gPosition)
    {
        if (this.pageTalent == null || !this.pageTalent.IsShow)
        {
            return false;
        }
        RaycastHit[] hits = Physics.RaycastAll(MonoSingleton<MainPageMgr>.instance.guiCamera.ScreenPointToRay(gPosition));
        if (hits != null)
        {
            if (hits.Length == 1)
            {
                if (hits[0].collider.gameObject.name == "Texture")
                {
                    return true;
                }
            }
            else
            {
                for (int i = 0; i < hits.Length; i++)
                {
                    if (!this.IsChildOfTalentTree(hits[i].collider.transform) && hits[i].collider.gameObject.name != "Texture")
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Walks up the parents recursively, so a descendant at any depth counts. This transform itself
    /// does not count, because only its parents are compared.
    /// </summary>
    private bool IsChildOfTalentTree(Transform child)
    {
        if (child.parent != null)
        {
            if (child.parent == this.myTransform)
            {
                return true;
            }
            return this.IsChildOfTalentTree(child.parent);
        }
        else
        {
            return false;
        }
    }
    private void OnDrag(DragGesture gesture)
    {
        if (gesture.Phase == ContinuousGesturePhase.Started)
        {
            this.OnDragBegin(gesture);
        }
        else if (gesture.Phase == ContinuousGesturePhase.Updated)
        {
            this.OnDragUpdate(gesture);
        }
        else if (gesture.Phase == ContinuousGesturePhase.Ended)
        {
            this.OnDragEnd(gesture);
        }
    }
    private void OnDragBegin(DragGesture gesture)
    {
        if (!this.IsInGestureArea(gesture.Position))
        {
            return;
        }
        this.isDrag = true;
        this.deltaMoveList.Clear();
    }
    /// <summary>
    /// The delta is computed before the isCanDrag check, but the list only changes when the move is
    /// applied. It is capped at three by dropping the oldest entry first.
    /// </summary>
    private void OnDragUpdate(DragGesture gesture)
    {
        if (!this.isDrag)
        {
            return;
        }
        Vector3 deltaMove = this.GetDeltaMove(gesture);
        if (!this.isCanDrag)
        {
            return;
        }
        this.myTransform.position += deltaMove;
        if (this.deltaMoveList.Count >= 3)
        {
            this.deltaMoveList.RemoveAt(0);
        }
        this.deltaMoveList.Add(deltaMove);
    }
    /// <summary>
    /// The stored deltas and the final one are averaged: stored (3,0,0), (6,0,0) and (9,0,0) with a
    /// final (6,0,0) sum to 24, and 24 divided by 4 gives 6. That world step is converted into the
    /// parent's space and added to the local position, so the tree coasts one average step after
    /// release.
    /// </summary>
    private void OnDragEnd(DragGesture gesture)
    {
        if (!this.isDrag)
        {
            return;
        }
        this.isDrag = false;
        Vector3 deltaMove = this.GetDeltaMove(gesture);
        Vector3 averageMove = Vector3.zero;
        int storedCount = 0;
        for (int i = 0; i < this.deltaMoveList.Count; i++)
        {
            averageMove += this.deltaMoveList[i];
            storedCount++;
        }
        averageMove += deltaMove;
        averageMove /= storedCount + 1;
        this.targetPos = this.myTransform.localPosition + ((this.myTransform.parent != null) ? this.myTransform.parent.InverseTransformVector(averageMove) : averageMove);
    }
    private void OnPinch(PinchGesture gesture)
    {
        if (gesture.Phase == ContinuousGesturePhase.Started)
        {
            this.OnPinchStart(gesture);
        }
        else if (gesture.Phase == ContinuousGesturePhase.Updated)
        {
            this.OnPinchUpdate(gesture);
        }
        else if (gesture.Phase == ContinuousGesturePhase.Ended)
        {
            this.OnPinchEnd(gesture);
        }
    }
    private void OnPinchStart(PinchGesture gesture)
    {
        if (!this.IsInGestureArea(gesture.Position))
        {
            return;
        }
        this.isPinch = true;
        this.startGap = gesture.Gap;
        this.startSize = this.myTransform.localScale.x;
    }
    /// <summary>
    /// Scale follows the change in finger gap at 0.004 per unit, so starting at 0.65 and spreading
    /// the fingers 50 apart gives 0.85. The result is clamped between normalSize and maxSize and
    /// applied to x and y only.
    /// </summary>
    private void OnPinchUpdate(PinchGesture gesture)
    {
        if (!this.isPinch)
        {
            return;
        }
        float gapDelta = gesture.Gap - this.startGap;
        float scale = this.startSize + gapDelta * 0.004f;
        scale = Mathf.Clamp(scale, this.normalSize, this.maxSize);
        this.myTransform.localScale = new Vector3(scale, scale, 1f);
    }
    private void OnPinchEnd(PinchGesture gesture)
    {
        if (!this.isPinch)
        {
            return;
        }
        this.isPinch = false;
        this.startGap = 0f;
        this.startSize = this.normalSize;
    }
    /// <summary>
    /// Turns the gesture's 2D delta into a 3D vector and multiplies it by the tree's world x scale
    /// before it is added to the world position.
    /// </summary>
    private Vector3 GetDeltaMove(DragGesture gesture)
    {
        Vector2 deltaMove = gesture.DeltaMove;
        return this.Vector2ToVector3(deltaMove) * this.myTransform.lossyScale.x;
    }
    private Vector3 Vector2ToVector3(Vector2 source)
    {
        return new Vector3(source.x, source.y, 0f);
    }
    /// <summary>
    /// Runs every frame with a smooth time of 0.2 seconds, so any change to targetPos becomes an
    /// eased glide.
    /// </summary>
    private void LateUpdate()
    {
        this.myTransform.localPosition = Vector3.SmoothDamp(this.myTransform.localPosition, this.targetPos, ref this.moveVec, 0.2f);
    }
    /// <summary>
    /// Sets the target so the camp's "Center" child ends up at the tree origin; a camp with no
    /// matching root leaves center null.
    /// </summary>
    public void MoveToCamp(HeroCamp camp)
    {
        Transform center = null;
        for (int i = 0; i < this.talentCampRoots.Length; i++)
        {
            if (this.talentCampRoots[i].heroCamp == camp)
            {
                center = this.talentCampRoots[i].transform.Find("Center");
                break;
            }
        }
        this.targetPos = -base.transform.InverseTransformPoint(center.position);
    }
    public void MoveToCenter()
    {
        this.targetPos = Vector3.zero;
    }
    /// <summary>
    /// Finds the scene object named CampRoot plus the index, for example CampRoot2 for 2. It
    /// targets the negated local position of that object's Center child, so that point ends at the
    /// tree's origin.
    /// </summary>
    public void MoveToBranch(int index)
    {
        GameObject campRoot = GameObject.Find("CampRoot" + index);
        Transform center = campRoot.transform.Find("Center");
        this.targetPos = -base.transform.InverseTransformPoint(center.position);
    }
    private void ClampPosition()
    {
        Vector3 position = this.myTransform.localPosition;
        float minX = (this.LtBound.x >= this.RbBound.x) ? this.RbBound.x : this.LtBound.x;
        float maxX = (this.LtBound.x <= this.RbBound.x) ? this.RbBound.x : this.LtBound.x;
        float minY = (this.LtBound.y >= this.RbBound.y) ? this.RbBound.y : this.LtBound.y;
        float maxY = (this.LtBound.y <= this.RbBound.y) ? this.RbBound.y : this.LtBound.y;
        position.x = Mathf.Clamp(position.x, minX, maxX);
        position.y = Mathf.Clamp(position.y, minY, maxY);
        this.myTransform.localPosition = position;
    }
    private void GetBoundary()
    {
        Vector3 ltLimit = this.limitLT.localPosition / this.myTransform.localScale.x;
        Vector3 ltPosition = this.lt.transform.localPosition;
        this.LtBound = ltLimit - ltPosition;
        Vector3 rbLimit = this.limitRB.localPosition / this.myTransform.localScale.x;
        Vector3 negatedLtPosition = -ltPosition;
        this.RbBound = rbLimit - negatedLtPosition;
    }
}
