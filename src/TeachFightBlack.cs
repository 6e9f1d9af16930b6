/*
 * On step open, plays the black screen overlay, then closes its own step at once and opens
 * nextStepId if one is set.
 */
using UnityEngine;

/// <summary>
/// 黑幕，打完后
/// </summary>
public class TeachFightBlack : TeachEventReciveBase {
    public string nextStepId;

    protected override void OnOpenStep()
    {
        base.OnOpenStep();
        MonoSingleton<UI_Black>.instance.Play();
        MonoSingleton<TeachManager>.instance.CloseStep(stepID);
        if (!string.IsNullOrEmpty(nextStepId)) {
            MonoSingleton<TeachManager>.instance.OpenStep(nextStepId);
        }
    }

    protected override void OnCloseStep()
    {
        base.OnCloseStep();
    }
}
