/*
 * Plays staged damage animations on a building as its health drops. Each Execute that sees hp
 * change plays the animation of every BuildDestroyData whose LifeValue the hp fraction has
 * reached, once per entry. A coroutine then sets all animation speeds to zero after that clip's
 * length, holding the last pose until the next stage starts them again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AS_Building : AIState 
{
    public List<BuildDestroyData> buildDestroyDegree;
    string CurrentAnimationState;
    bool IsPlayAnimation;
    float AnimationTime;
    float TempTime;
    int IndexID;
    BuildDestroyData CurrentData;
    BuildDestroyData OldData;
    int OldHp;
    int NewHp;
    public override void Init()
    {
    }
    protected override void Enter()
    {
    }
    private bool IsFinishOver()
    {
        bool IsFinish = true;
        for (int i = 0; i < buildDestroyDegree.Count; i++)
        {
            if (buildDestroyDegree[i].IsPlay)
            {
                IsFinish = false;
            }
        }
        return !IsFinish;
    }
    /// <summary>
    /// Freezes every animation state after AniTime seconds, so the model stays on the final frame
    /// of its damage stage.
    /// </summary>
    IEnumerator StopAllAnimation(float AniTime)
    {
        yield return new WaitForSeconds(AniTime);
        foreach (AnimationState state in _ai._aniCtrl.gameObject.animation)
        {
            _ai._aniCtrl._animation[state.name].speed = 0;
        }
    }
    void ReturnPlayAnimation()
    {
        foreach (AnimationState state in _ai._aniCtrl.gameObject.animation)
        {
            _ai._aniCtrl._animation[state.name].speed = 1;
        }
    }
    protected override void Execute()
    {
        NewHp = _ai.status.hp;
        if (NewHp != OldHp)
        {
            for (int i = 0; i < buildDestroyDegree.Count; i++)
            {
                // The hp fraction is a float, so hp 30 of MaxHp 100 gives 0.3 and matches entries
                // with LifeValue 0.3 or above; IsPlay keeps each stage from firing twice.
                if (_ai.status.hp / (_ai.MaxHp * 1f) <= buildDestroyDegree[i].LifeValue && !_ai._aniCtrl.IsPlaying(buildDestroyDegree[i].AnimationName) && !buildDestroyDegree[i].IsPlay)
                {
                    // Cancels any pending freeze and restores speed 1 so the new stage's clip can
                    // run.
                    StopAllCoroutines();
                    ReturnPlayAnimation();
                    //设置各个模型机击动作
                    _ai._aniCtrl.Play(buildDestroyDegree[i].AnimationName, false, true);
                    buildDestroyDegree[i].IsPlay = true;
                    float TempAni = _ai._aniCtrl._animation[buildDestroyDegree[i].AnimationName].length;
                    StartCoroutine(StopAllAnimation(TempAni));
                }
            }
            OldHp = _ai.status.hp;
        }
    }
}
