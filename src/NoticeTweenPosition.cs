/*
 * Slides a label until its position plus its width reaches to.x. On passing triggerPos.x it calls
 * a one-shot trigger callback, and at the end it calls a finish callback and then destroys the
 * object.
 */
using UnityEngine;

public class NoticeTweenPosition : MonoBehaviour
{
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.zero;
    public Vector3 triggerPos = Vector3.zero;
    public float speed = 80f;
    public delegate void EventTrigger();
    public EventTrigger ev;
    public delegate void Finished();
    public Finished finish;

    private bool play = false;
    private UILabel curLabel;


    void Start()
    {
        curLabel = transform.GetComponent<UILabel>();
    }

    void Update()
    {

        if (play)
        {
            // The target x is to.x minus the label width. Moving at 80 units per second of
            // unscaled time, a 200-wide label starting at x 500 with to.x 0 covers 700 units in
            // about 8.75 seconds.
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(to.x - curLabel.width, to.y, to.z), speed * RealTime.deltaTime);
            if (transform.localPosition.x + curLabel.width <= triggerPos.x)
            {
                if (ev != null)
                {
                    ev();
                    ev = null;
                }
            }
            if (transform.localPosition.x + curLabel.width <= to.x)
            {
                if (finish != null)
                {
                    finish();
                    finish = null;
                }

                // Disabling stops further Update calls; the object is destroyed 0.1 seconds later.
                enabled = false;
                play = false;
                Destroy(gameObject, 0.1f);

            }
        }

    }

    public void Play(Vector3 fromVec, Vector3 toVec, Vector3 triggerVec)
    {
        play = true;
        enabled = true;
        transform.localPosition = from = fromVec;
        to = toVec;
        triggerPos = triggerVec;
    }
}
