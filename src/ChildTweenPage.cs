/*
 * Base component for a child page that moves in or out through its UIPlayTween, with virtual hooks
 * before and after each transition. Awake caches its components and adds a mask widget with a
 * collider. Bring plays the tween, enables that collider and restarts the YieldPlay coroutine.
 * YieldPlay sets isShow, calls the pre hook, waits in real time for the delay computed from the
 * tween, then calls the post hook and disables the collider. Subclasses put their setup in OnAwake
 * and OnStart.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(TweenPosition))]
[RequireComponent(typeof(UIPanel))]
[RequireComponent(typeof(NguiRootContext))]
[RequireComponent(typeof(UIPlayTween))]

public class ChildTweenPage : MonoBehaviour
{
    public bool isShow = false;
    protected NguiRootContext itemData;
    public string ActivityDoubleType = string.Empty;
    UIPlayTween tween;

    void Start()
    {
        OnStart();
    }

    void Awake()
    {
        tween = transform.GetComponent<UIPlayTween>();
        itemData = transform.GetComponent<NguiRootContext>();
        panel = transform.GetComponent<UIPanel>();

        InitBringMaskCollider();

        OnAwake();
    }

    public virtual void OnStart()
    {
    }

    public virtual void OnAwake()
    {

    }

    BoxCollider bringMaskCollider;
    /// <summary>
    /// Adds a 1280x800 widget child at depth 100 with a collider; the collider is enabled only
    /// while a transition is running.
    /// </summary>
    void InitBringMaskCollider()
    {
        GameObject maskObj = new GameObject("BringMask");
        maskObj.transform.parent = this.transform;
        maskObj.transform.localPosition = Vector3.zero;
        maskObj.transform.localScale = Vector3.one;
        UIWidget mask = maskObj.AddComponent<UIWidget>();
        mask.width = 1280;
        mask.height = 800;
        mask.depth = 100;
        NGUITools.AddWidgetCollider(maskObj);
        bringMaskCollider = maskObj.GetComponent<BoxCollider>();
    }

    public virtual void OnPreBringIn(){}
    public virtual void OnBringIn(){}

    public virtual void OnPreBringOut(){}
    public virtual void OnBringOut(){}

    public void Bring(bool forward)
    {
        tween.Play(forward);
        if (bringMaskCollider)
        {
            bringMaskCollider.enabled = true;
        }
        // StopCoroutine with a string stops only coroutines started by that name, which is why
        // StartCoroutine uses the string form; a new Bring cancels a running transition, so its
        // post hook never fires.
        StopCoroutine("YieldPlay");
        StartCoroutine("YieldPlay", forward);
    }

    IEnumerator YieldPlay(object obj)
    {
        bool forward = (bool)obj;
        isShow = forward;
        StartCoroutine(DelayRefresh());
        if (forward)
        {
            OnPreBringIn();
        }
        else
        {
            OnPreBringOut();
        }
        // Real time is used, so Time.timeScale does not stretch or stop the wait.
        float beginTime = Time.realtimeSinceStartup;
        float needTime = Tools.GetMaxDelayTime(tween);
        while (Time.realtimeSinceStartup - beginTime < needTime)
        {
            yield return null;
        }
        if (forward)
        {
            OnBringIn();
        }
        else
        {
            OnBringOut();
        }
        // With a zero wait, one extra frame passes before the collider is disabled.
        if (needTime == 0)
        {
            yield return null;
        }
        if (bringMaskCollider)
        {
            bringMaskCollider.enabled = false;
        }
    }

    protected UIPanel panel;
    /// <summary>
    /// Waits one frame before marking the panel dirty.
    /// </summary>
    protected IEnumerator DelayRefresh()
    {
        yield return null;
        panel.SetDirty();
    }
}
