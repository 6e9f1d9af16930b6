/*
 * Temporary icon that follows a FingerGestures drag and destroys itself when the drag ends; it
 * listens only while enabled.
 */
using UnityEngine;

public class DragHeroIcon : MonoBehaviour
{
    public UISprite sprite;

    private void OnEnable()
    {
        FingerGestures.OnGestureEvent += OnGestureEvent;
    }

    private void OnDisable()
    {
        FingerGestures.OnGestureEvent -= OnGestureEvent;
    }

    void OnGestureEvent(Gesture gesture)
    {
        if (gesture is DragGesture)
        {
            DragGesture dragGesture = gesture as DragGesture;

            if (dragGesture.Phase == ContinuousGesturePhase.Updated)
            {
                OnDrag(dragGesture);
            }
            else if (dragGesture.Phase == ContinuousGesturePhase.Ended)
            {
                OnDragEnd(dragGesture);
            }
        }
    }

    private void OnDrag(DragGesture dragGesture)
    {
        Vector2 pos = dragGesture.Position;
        // The screen position is converted with UICamera's current camera, and the icon keeps its
        // own z so only x and y follow the finger.
        Vector3 worldPos = UICamera.currentCamera.ScreenToWorldPoint(pos);

        worldPos.z = transform.position.z;
        transform.position = worldPos;
    }

    private void OnDragEnd(DragGesture dragGesture)
    {
        Debuger.Log("OnDragEnd");
        // Destroying the object also disables it, which removes the gesture handler.
        Object.Destroy(this.gameObject);
    }
}
