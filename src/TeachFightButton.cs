/*
 * Puts a tutorial hand on a fight button while its step is open, and optionally freezes time until
 * the step closes. The step ends when the button is clicked or when any other step opens, so it
 * does not stay open alongside another step.
 */
using UnityEngine;

/// <summary>
/// 看战斗时的按钮，暂时没用过
/// </summary>
public class TeachFightButton : TeachEventReciveBase
{
    public bool isStopTime=true;
    public bool isDoubleClick=true;

    /// <summary>
    /// 构造方法
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // Subscribed for the object's whole lifetime, not just while the step is open, so
        // OnOtherOpen can end this step as soon as a different step opens.
        Messenger<string>.AddListener("OnOpenStep", OnOtherOpen);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Messenger<string>.RemoveListener("OnOpenStep", OnOtherOpen);
    }

    protected override void OnOpenStep()
    {
        if (isStopTime)
        {
            MonoSingleton<TimeManager>.instance.SetTimeScale(this, 0f);
        }
        teachHand = MonoSingleton<TeachManager>.instance.CreateHand();
        teachHand.transform.parent = transform;
        teachHand.transform.localPosition = Vector3.zero;
        teachHand.InitHand(stepID, true);
    }

    protected override void OnCloseStep()
    {
        isBegin = false;
        if (isStopTime)
        {
            MonoSingleton<TimeManager>.instance.SetTimeScale(this, 1f);
        }
        if (teachHand != null) {
            Destroy(teachHand.gameObject);
        }
    }
    //other step call
    void OnOtherOpen(string stepId)
    {
        if (stepId != stepID)
        {
            if (isBegin)
            {
                MonoSingleton<TeachManager>.instance.CloseStep(stepID);
            }
        }
    }

    void OnClick() {
        if (isBegin) {
            MonoSingleton<TeachManager>.instance.CloseStep(stepID);
        }
    }
}
