/*
 * Base for tutorial listeners: it subscribes to OnOpenStep and OnCloseStep, reacts only to
 * messages carrying its own stepID, and updates isBegin before calling the OnOpenStep or
 * OnCloseStep hook.
 */
using UnityEngine;

public class TeachEventReciveBase : MonoBehaviour {

    // 引导id
    public string stepID;
    // 接收打开指引
    protected bool isBegin = false;
    // 手势
    protected TeachHand teachHand = null;

    /// <summary>
    /// Subclasses that override Awake or OnDestroy must call the base, or the listeners are not
    /// added or not removed.
    /// </summary>
    protected virtual void Awake()
    {
        Messenger<string>.AddListener("OnOpenStep", OnOpenStepInner);
        Messenger<string>.AddListener("OnCloseStep", OnCloseStepInner);
    }

    protected virtual void OnDestroy()
    {
        Messenger<string>.RemoveListener("OnOpenStep", OnOpenStepInner);
        Messenger<string>.RemoveListener("OnCloseStep", OnCloseStepInner);
    }

    void OnOpenStepInner(string stepID)
    {
        if (stepID == this.stepID)
        {
            isBegin = true;
            OnOpenStep();
        }
    }

    void OnCloseStepInner(string stepID)
    {
        if (stepID == this.stepID)
        {
            isBegin = false;
            OnCloseStep();
        }
    }


    protected virtual void OnOpenStep()
    {

    }

    protected virtual void OnCloseStep()
    {

    }
}
