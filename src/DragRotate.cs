/*
 * Turns a turntable by horizontal drag and snaps it to one of three directions 120 degrees apart.
 * Gesture messages arrive at OnDrag and OnTap. A drag that starts over any collider sets the
 * turntable's yaw. On release, GetDragCurrentFoward picks the nearest slot, or the next slot for a
 * fast swipe, and the AutoRotate coroutine eases toward it and then poses the hero in front. Taps
 * on a side hero turn the target one slot, and a tap on the centre hero plays its pose. Every
 * frame, Update puts any hero with no pose playing back into looping pose_1.
 */
using UnityEngine;
using System.Collections;

public class DragRotate : MonoBehaviour
{
    /// <summary>
    /// True only while a drag that began over a collider is active; OnTap ignores taps while it is
    /// set.
    /// </summary>
    protected bool isTouched = false;
    protected Camera mainCam;
    protected Transform targetTra;
    /// <summary>
    /// Three slot directions built in Start: forward2 and forward3 are forward1 turned by +120 and
    /// -120 degrees of yaw.
    /// </summary>
    private Vector3 forward1;
    private Vector3 forward2;
    private Vector3 forward3;
    /// <summary>
    /// Direction AutoRotate turns the turntable toward; drag release and side taps change it.
    /// </summary>
    private Vector3 currentForward;
    private Vector2 startPos;
    /// <summary>
    /// Turntable angles captured at drag start; each drag update offsets from these, not from the
    /// previous frame.
    /// </summary>
    private Vector3 targetOrgEuler;
    /// <summary>
    /// Horizontal release speed in pixels per second; it decides whether a swipe skips ahead one
    /// slot.
    /// </summary>
    private float lastSpeed;
    private float targetYVec;
    protected float moveRatio = 1.0f;
    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        moveRatio = 0.2f;
        // GameObject.Find returns null when no object named turntable exists, and reading
        // transform then throws.
        targetTra = GameObject.Find("turntable").transform;
        mainCam = Camera.main.camera;

        forward1 = Vector3.forward;
        forward2 = Quaternion.Euler(new Vector3(0, 120, 0)) * forward1;
        forward3 = Quaternion.Euler(new Vector3(0, -120, 0)) * forward1;
        currentForward = forward1;
    }

    void OnDestroy()
    {

    }

    void OnDrag(DragGesture gesture)
    {
        if (gesture.Phase == ContinuousGesturePhase.Started)
        {
            onDragBegin(gesture);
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

    void onDragBegin(DragGesture gesture)
    {
        // The drag counts only if the ray from its start point hits a collider, and any collider
        // qualifies.
        var ray = mainCam.ScreenPointToRay(gesture.StartPosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            isTouched = true;
            targetOrgEuler = targetTra.eulerAngles;
        }
    }

    void OnDragUpdate(DragGesture gesture)
    {
        if (isTouched)
        {
            // Yaw follows total horizontal travel since the start at 0.2 degrees per pixel, and
            // rightward motion lowers yaw: a 100-pixel drag to the right leaves the yaw 20 degrees
            // below its start value.
            float posDis = gesture.Position.x - gesture.StartPosition.x;
            var eulerAngle = targetOrgEuler;
            eulerAngle.y = targetOrgEuler.y - posDis * 0.2f;
            targetTra.eulerAngles = eulerAngle;
        }
    }

    protected virtual void OnDragEnd(DragGesture gesture)
    {
        if (isTouched)
        {
            isTouched = false;
            // DeltaMove is the last frame's movement, so its x divided by the frame time gives the
            // release speed: 15 pixels over 0.02 seconds is 750, which is enough to skip a slot.
            Vector3 lastMove = (Vector3)(gesture.DeltaMove);

            if (Time.deltaTime > 0)
            {
                lastSpeed = lastMove.x / Time.deltaTime;
            }

            GetDragCurrentFoward();
            // Stopping first keeps a single AutoRotate running; stopping by name only affects
            // coroutines started by name.
            StopCoroutine("AutoRotate");
            StartCoroutine("AutoRotate");
        }
    }

    /// <summary>
    /// Picks the slot whose direction has the largest dot product with the turntable's forward,
    /// which is the nearest slot. A tie between the first two goes to forward2, and forward3 wins
    /// only when it is strictly larger. When the speed exceeds 500 in either sign, the pick moves
    /// one slot. Positive speed turns it by -120 degrees, matching how a rightward drag lowers yaw.
    /// For example, nearest slot forward1 with speed 800 gives forward3.
    /// </summary>
    void GetDragCurrentFoward()
    {
        Vector3 forward = Vector3.zero;
        float forward1Dot = Vector3.Dot(targetTra.transform.forward, forward1);
        float forward2Dot = Vector3.Dot(targetTra.transform.forward, forward2);
        float temMax = Mathf.Max(forward1Dot, forward2Dot);
        if (forward1Dot > forward2Dot)
        {
            forward = forward1;
        }
        else
        {
            forward = forward2;
        }
        float forward3Dot = Vector3.Dot(targetTra.transform.forward, forward3);
        if (temMax < forward3Dot)
        {
            forward = forward3;
        }
        if (Mathf.Abs(lastSpeed) > 500f)
        {
            if (lastSpeed > 0)
            {
                forward = Quaternion.Euler(0, -120, 0) * forward;
            }
            else
            {
                forward = Quaternion.Euler(0, 120, 0) * forward;
            }
        }

        currentForward = forward;
    }

    /// <summary>
    /// Eases the yaw toward the target with one SmoothDampAngle step per frame and a 0.08-second
    /// smoothing time. It stops when the dot product reaches 0.9995, about 1.8 degrees. Pitch and
    /// roll are forced to zero on every step. It then snaps exactly to the target and poses the
    /// front hero.
    /// </summary>
    IEnumerator AutoRotate()
    {
        Vector3 forward = currentForward;
        while (Vector3.Dot(targetTra.forward, forward) < 0.9995f)
        {
            var targetRotation = Quaternion.LookRotation(forward);
            var targetEuler = targetRotation.eulerAngles;
            var targetY = targetEuler.y;
            float angleY = Mathf.SmoothDampAngle(targetTra.eulerAngles.y, targetY, ref targetYVec, 0.08f);

            targetTra.eulerAngles = new Vector3(0, angleY, 0);
            yield return null;
        }
        targetTra.rotation = Quaternion.LookRotation(forward);

        PlayAnimation();
    }

    void OnTap(TapGesture gesture)
    {
        if (isTouched)
        {
            return;
        }

        // The turntable's collider is off during the raycast so the ray can reach the heroes
        // behind it, and it is restored afterward. This needs a BoxCollider on the turntable.
        targetTra.GetComponent<BoxCollider>().enabled = false;
        var ray = mainCam.ScreenPointToRay(gesture.Position);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.collider.gameObject.CompareTag("Player"))
            {
                GameObject go = hit.collider.gameObject;
                // Camera-space x below -1 counts as a left hero, above 1 as a right hero, and
                // anything between as the centre hero.
                Vector3 point = mainCam.transform.InverseTransformPoint(go.transform.position);
                if (point.x < -1)
                {
                    currentForward = Quaternion.Euler(0, -120, 0) * currentForward;
                }
                else if (point.x > 1)
                {
                    currentForward = Quaternion.Euler(0, 120, 0) * currentForward;
                }
                else
                {
                    PlayAnimation(go);
                }

                // AutoRotate restarts in all three cases, so a centre tap also re-runs the ease
                // and the front-hero pose.
                StopCoroutine("AutoRotate");
                StartCoroutine("AutoRotate");
            }
        }
        targetTra.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Finds the first Player-tagged hero whose flattened direction from the turntable's centre has
    /// a dot product above 0.9 with world -Z. That hero gets pose_2 once, with looping pose_1
    /// queued after it. Every other hero not already in pose_1 gets pose_1 queued. Heroes without a
    /// child Animation are skipped.
    /// </summary>
    void PlayAnimation()
    {
        GameObject[] heros = GameObject.FindGameObjectsWithTag("Player");
        float minDis = float.MaxValue;
        GameObject pose2 = null;
        foreach (GameObject hero in heros)
        {
            Vector3 v = (hero.transform.position - targetTra.position).normalized;
            v.y = 0.0f;
            float vdot = Vector3.Dot(v, -Vector3.forward);
            if (vdot > 0.9)
            {
                pose2 = hero;
                break;
            }
        }
        foreach (GameObject hero in heros)
        {
            Animation heroAnimation = hero.GetComponentInChildren<Animation>();
            if (heroAnimation != null)
            {
                if (hero == pose2)
                {
                    // 播放 pose2
                    AnimationState state = heroAnimation["pose_2"];
                    heroAnimation.wrapMode = WrapMode.Once;
                    heroAnimation.CrossFade("pose_2", 0.3f);

                    // 队列 pose1
                    state = heroAnimation["pose_1"];
                    state.wrapMode = WrapMode.Loop;
                    heroAnimation.PlayQueued("pose_1");
                }
                else
                {
                    if (!heroAnimation.IsPlaying("pose_1"))
                    {
                        // 播放 pose1
                        AnimationState state = heroAnimation["pose_1"];
                        state.wrapMode = WrapMode.Loop;
                        heroAnimation.PlayQueued("pose_1");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Cross-fades the hero into pose_2 over 0.3 seconds and plays it once; Update restores pose_1
    /// after it stops.
    /// </summary>
    protected void PlayAnimation(GameObject go)
    {
        Animation heroAnimation = go.GetComponentInChildren<Animation>();
        AnimationState state = heroAnimation["pose_2"];
        state.wrapMode = WrapMode.Once;
        heroAnimation.CrossFade("pose_2", 0.3f);
    }

    protected void PlayIdle(GameObject go)
    {
        Animation heroAnimation = go.GetComponentInChildren<Animation>();
        AnimationState state = heroAnimation["pose_1"];
        state.wrapMode = WrapMode.Loop;
        heroAnimation.CrossFade("pose_1", 0.3f);
    }

    /// <summary>
    /// Runs each frame: any Player-tagged hero playing neither pose, and having a pose_1 clip,
    /// cross-fades into looping pose_1. This is what returns heroes to idle after a one-shot
    /// pose_2.
    /// </summary>
    void Update()
    {
        GameObject[] heros = GameObject.FindGameObjectsWithTag("Player");
        for (int i = 0; i < heros.Length; ++i)
        {
            Animation heroAnimation = heros[i].GetComponentInChildren<Animation>();
            if (!heroAnimation.animation.IsPlaying("pose_2") && !heroAnimation.animation.IsPlaying("pose_1"))
            {
                AnimationState state = heroAnimation["pose_1"];
                if (state != null)
                {
                    state.wrapMode = WrapMode.Loop;
                    heroAnimation.CrossFade("pose_1", 0.3f);
                }
            }
        }
    }
}
