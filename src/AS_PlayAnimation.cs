/*
 * Plays one animation for PlayerNumber loops with a following effect, then finishes.
 */
using UnityEngine;

public class AS_PlayAnimation : AIState
{
    public string AnimationName;
    public int PlayerNumber;
    public GameObject EffectGo;
    public EffectBaseY EffectBasY;
    public float EffectHoldOn;
    float TempTime;
    protected override void Enter()
    {
        TempTime = 0;
        fsm.CreateFollowEffect(EffectGo, EffectBasY, EffectHoldOn);
        if (_aniCtrl.IsExist(AnimationName))
        {
            // Duration is clip length times PlayerNumber, e.g. 1.5 s and 2 gives 3 s; a missing
            // clip leaves 0, so the state finishes on its first Execute.
            TempTime = _aniCtrl._animation[AnimationName].length * PlayerNumber;
        }
	}
    public override void Init()
    {
        
    }
    protected override void Execute()
	{
        TempTime -= Time.deltaTime;
        if (TempTime > 0)
        {
            fsm.PlayAppointAnimation(AnimationName);
        }
        else
        {
            isStateFinish = true;
        }
	}

    protected override void Exit()
    {
    }
}
