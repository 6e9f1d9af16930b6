/*
 * Pans this object's local position with lobby drag gestures and lets it glide to a stop after
 * release. Gesture events, subscribed only while enabled, are ignored outside the lobby, while
 * paused, or while any page, message box or alert is showing. A drag moves the position directly
 * and remembers its last three moves. On release those moves and the final delta are averaged into
 * a speed, which LateUpdate applies and damps while no drag is active, clamping x and y to the min
 * and max fields every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class DragCamera : MonoBehaviour
{
	public Vector2 boundary = new Vector2(400, 400);

	public float minX;
	public float maxX;
	public float minY;
	public float maxY;

    private bool isDrag = false;
    private Vector3 moveDelta = Vector3.zero;
	private Vector3 moveDeltaVec = Vector3.zero;
	/// <summary>
	/// Converts gesture deltas to local units: a delta of 100 moves the camera 1 unit.
	/// </summary>
	private float moveRatio = 0.01f;

	private Transform cameraTrans;

	private List<Vector3> deltaMoveList = new List<Vector3>();


	void OnEnable()
	{
		FingerGestures.OnGestureEvent += OnGestureEvent;
	}

	void OnDisable()
	{
		FingerGestures.OnGestureEvent -= OnGestureEvent;
	}

	// Use this for initialization
	void Start()
	{
        cameraTrans = transform;
	}

	void OnGestureEvent(Gesture gesture)
	{
        if (!MonoSingleton<MainPageMgr>.instance.IsInLobby())
        {
            return;
        }
        if (Time.timeScale == 0)
        {
            return;
        }
        if (MonoSingleton<CommonPageMgr>.instance.pageList.Count > 0)
        {
            return;
        }
        if (MonoSingleton<CommonPageMgr>.instance.msgBoxPage && MonoSingleton<CommonPageMgr>.instance.msgBoxPage.IsShow)
        {
            return;
        }
        if (MonoSingleton<CommonPageMgr>.instance.alertPage && MonoSingleton<CommonPageMgr>.instance.alertPage.IsShow)
        {
            return;
        }

        if(gesture is DragGesture)
        {
            DragGesture _dragGesture = gesture as DragGesture;
            OnDrag(_dragGesture);
        }
	}

	void OnDrag(DragGesture gesture)
	{
		if (gesture.Phase == ContinuousGesturePhase.Started)
    		OnDragBegin(gesture);
		else if (gesture.Phase == ContinuousGesturePhase.Updated) 
    		OnDragUpdate(gesture);
		else if (gesture.Phase == ContinuousGesturePhase.Ended) 
    		OnDragEnd(gesture);
	}

    void OnDragBegin(DragGesture gesture)
    {
        Vector2 position = gesture.Position;

        isDrag = true;

		deltaMoveList.Clear();
    }

    void OnDragUpdate(DragGesture gesture)
    {
        
        if (!isDrag)
        {
            return;
        }
		Vector2 _deltaMove = gesture.DeltaMove;
		Vector3 _move = new Vector3(_deltaMove.x, _deltaMove.y, 0) * moveRatio;

        // Subtracting makes the view follow the finger; this move stays unclamped until
        // LateUpdate.
        cameraTrans.localPosition -= _move;

		// Keeps only the three latest moves, so the release speed reflects the end of the drag.
		if (deltaMoveList.Count >= 3)
		{
			deltaMoveList.RemoveAt(0);
		}
		deltaMoveList.Add(_move);
    }

    void OnDragEnd(DragGesture gesture)
    {
        if (!isDrag)
        {
            return;
        }

		Vector2 _deltaMove = gesture.DeltaMove;
		Vector3 _lastMove = new Vector3(_deltaMove.x, _deltaMove.y, 0) * moveRatio;
		Vector3 velocity = Vector3.zero;
		int temp = 0;
		// Example: stored moves (1,0,0), (2,0,0), (3,0,0) plus a last move (2,0,0) sum to (8,0,0)
		// and divide by 4 to (2,0,0) per frame; at a deltaTime of 0.02 the speed becomes
		// (100,0,0).
		for (int i = 0; i < deltaMoveList.Count; i++)
		{
			velocity += deltaMoveList[i];
			temp++;
		}
		velocity += _lastMove;
		velocity /= (temp + 1);
		Vector2 moveSpeed = Vector2.zero;
        // A zero deltaTime leaves the speed at zero rather than dividing by it.
        if (Time.deltaTime > 0)
        {
            moveSpeed = velocity / Time.deltaTime;
        }
		moveDelta = new Vector3(moveSpeed.x, moveSpeed.y, 0);
		// Reset the SmoothDamp velocity so each glide starts damping from rest.
		moveDeltaVec = Vector3.zero;
        isDrag = false;
    }

    void LateUpdate()
    {
        if(Time.timeScale == 0)
        {
            return;
        }

        if (!isDrag)
        {
            // Speeds with squared magnitude above 1 ease toward zero over about 0.2 seconds;
            // smaller ones stop at once, ending the glide.
            if (Vector3.SqrMagnitude(moveDelta) > 1)
            {
                moveDelta = Vector3.SmoothDamp(moveDelta, Vector3.zero, ref moveDeltaVec, 0.2f);
            }
            else
            {
                moveDelta = Vector3.zero;
            }
            cameraTrans.localPosition -= moveDelta * Time.deltaTime;
        }
        // Clamps during drags too, since drag moves are applied unclamped; a paused frame returns
        // early and skips this.
        ClampCameraPosition();
    }

    void ClampCameraPosition()
    {
		float x = Mathf.Clamp(cameraTrans.localPosition.x, minX, maxX);
		float y = Mathf.Clamp(cameraTrans.localPosition.y, minY, maxY);
		cameraTrans.localPosition = new Vector3(x, y, cameraTrans.localPosition.z);
    }
}
