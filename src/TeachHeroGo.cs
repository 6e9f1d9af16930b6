/*
 * Runs the entrance and exit of the teaching hero in the first fight. BeginEvent waits a second,
 * resets the hero's model-change timer, moves the hero here with its idle animation and then fires
 * a linked event. When the step named by stepID opens, the hero plays its exit animation with an
 * optional effect and is deactivated. The roles and avatar grid are then refreshed, and this
 * script closes the step itself.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 英雄登场
/// </summary>
public class TeachHeroGo : EventBase
{
    /// <summary>
    /// 特效
    /// </summary>
    public GameObject effectPrefab;
    /// <summary>
    /// Set by the exit coroutine; the entrance coroutine uses its own local variable of the same
    /// name.
    /// </summary>
    GameObject hero;
    public EventBase eventBase;
    public string eventName;
    public string stepID;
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
            // Opening the step starts the exit, and the exit coroutine ends by closing that same
            // step, so the step lasts as long as the exit sequence.
            DestroyHero();
        }
    }

    void OnCloseStepInner(string stepID)
    {
        if (stepID == this.stepID)
        {

        }
    }

    /// <summary>
    /// 外部调用的开启出生
    /// </summary>
    public override void BeginEvent()
    {
        // Outside the first fight the whole entrance is skipped, including the linked event.
        if (!MonoSingleton<LevelManager>.instance.isFirstFight) { return; }
        base.BeginEvent();
        StartCoroutine("YieldBegin");
    }

    IEnumerator YieldBegin() {
        yield return new WaitForSeconds(1f);
        GameObject hero = GetHero();
        if (hero)
        {
            ChangeBackModel cbm = hero.GetComponent<ChangeBackModel>();
            if (cbm!=null)
            {
                cbm.ChangeBackModelTime = 0f;
            }
            
            yield return null;
            hero = GetHero();
            AnimationController animControl = hero.GetComponentInChildren<AnimationController>();
            AI ai = hero.GetComponentInChildren<AI>();
            Messenger<AI>.Broadcast("RemoveAllEffect", ai);
            animControl.PlayIdle();
            MonoSingleton<ChangePosition>.instance.ClickChangePosition(1);
            hero.transform.position = transform.position;
            hero.transform.rotation = transform.rotation;
            if (eventBase != null)
            {
                if (!string.IsNullOrEmpty(eventName))
                {
                    eventBase.BeginEvent(eventName);
                }
                else
                {
                    eventBase.BeginEvent();
                }
            }

        }
    }
    /// <summary>
    /// 消失
    /// </summary>
    public void DestroyHero()
    {
        StartCoroutine("YieldDestroy");
    }

    IEnumerator YieldDestroy()
    {
        float beginTime = Time.realtimeSinceStartup;
        hero = GetHero();
        if (effectPrefab != null)
        {
            GameObject effect = Instantiate(effectPrefab, transform.position, transform.rotation) as GameObject;
        }        
        // With no teaching hero left there is no exit to play; the step still ends below.
        if (hero != null)
        {
            AnimationController animControl = hero.GetComponentInChildren<AnimationController>();
            animControl.Play("exit", false, true);
    
            // The wait equals the exit clip's length: a 1.2 second clip holds the coroutine 1.2
            // seconds before the hero is hidden.
            float animationTime = animControl._animation.GetClip("exit").length;
         
            yield return new WaitForSeconds(animationTime);
        }

        MonoSingleton<GameSuccessShow>.instance.SlowTime = 0f;
        MonoSingleton<GameSuccessShow>.instance.NormalTime = 0f;
        MonoSingleton<GameSuccessShow>.instance.IsOpended = true;
        if (hero != null)
            hero.SetActive(false);
        yield return null;
        MonoSingleton<LevelManager>.instance.RefreshRoles();
        MonoSingleton<UI_Fight>.instance.RefreshAvatarGrid(true);
        MonoSingleton<TeachManager>.instance.CloseStep(stepID);
    }

    GameObject GetHero() {
        GameObject go = null;
        // Returns the root of the first player AI flagged isTeachHero, or null when there is none,
        // so callers must check the result before use.
        for (int i = 0; i < MonoSingleton<LevelManager>.instance.PlayerAIs.Length;i++ )
        {
            AI heroAi=MonoSingleton<LevelManager>.instance.PlayerAIs[i];
            if (heroAi.data.isTeachHero)
            {
                go = heroAi.GetRootGameObject();
                break;
            }
        }
        return go;
    }
}
