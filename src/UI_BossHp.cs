/*
 * Drives a three-segment boss health bar and a protect bar through a bound BossHpContext. Awake
 * binds the context and listens for the "InitAI" message. The handler picks the AI whose root
 * object is named BossName and starts one of two coroutines. Both coroutines wait for any movie to
 * end, for the boss to gain a target, and then for WaitTimes seconds before showing the bar. In
 * normal levels the bar follows the boss's own hp every frame until it dies; in world boss mode a
 * shared fractional hp in GameControl is drained once per second. Hide toggles this UI's panels
 * and particles together with those of a FightDistance object.
 */
using EZData;
using System;
using UnityEngine;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections;
public class UI_BossHp : MonoSingleton<UI_BossHp>
{
    public string BossName;
    private AI bossAI;
    public NguiRootContext View;
    public BossHpContext Context;
    /// <summary>
    /// Fraction of world boss hp removed per second. It is set once in Awake, so draining from full
    /// lasts WorldBoss_RealTime seconds; for example, 60 gives 1/60 per tick.
    /// </summary>
    private float reductHp;
    /// <summary>
    /// Seconds to wait after the boss gains a target before the bar appears.
    /// </summary>
    public float WaitTimes = 10f;
    public UI_BossHp()
    {
   
    }
 

    private void Awake()
    {
        // The context must exist and be bound to the view before any InitAI message can reach the
        // methods that write to it.
        Context = new BossHpContext();
        View.SetContext(Context);
        Messenger<AI>.AddListener("InitAI", new Action<AI>(InitAI));
        reductHp = 1f / MonoSingleton<GameControl>.instance.WorldBoss_RealTime;
    }
    void OnDestroy()
    {
        // A fresh delegate for the same instance method compares equal, so this removes the
        // listener added in Awake.
        Messenger<AI>.RemoveListener("InitAI",new Action<AI>(InitAI));
    }
    private void InitAI(AI ai)
    {
        // Every AI announced through the message arrives here. Only the one whose root object name
        // equals BossName is tracked; all others are ignored.
        if (ai.GetRootGameObject().name == BossName)
        {
            bossAI = ai;
            if(MonoSingleton<GameControl>.instance.gameType != GameType.WorldBoss)
            {
                StartCoroutine("UpdateBar");
            }
            else
            {
                // Draws the current world boss hp at once, before the coroutine's waits finish.
                InitWorldBossHp();
                StartCoroutine("UpdateWorldBossBar");
            }
        }
    }
    IEnumerator UpdateWorldBossBar()
    {
        MonoSingleton<LevelManager>.instance.SetBuffIcons(bossAI, Context.BuffIcons);
        // Waits out any playing movie, then waits until the boss has a target, so the bar appears
        // only after both conditions and the extra WaitTimes delay.
        while (MonoSingleton<LevelManager>.instance.isPlayMovie)
        {
            yield return null;
        }
        while (bossAI._targetObject == null)
        {
            yield return null;
        }
        yield return new WaitForSeconds(WaitTimes);
        Context.IsShow = true;
 
        // Each pass waits one second, removes reductHp and redraws. The loop ends on the first
        // tick that brings the shared hp to zero or below.
        while (MonoSingleton<GameControl>.instance.WorldBoss_CurrentHp > 0)
        {
            yield return new WaitForSeconds(1);
            MonoSingleton<GameControl>.instance.WorldBoss_CurrentHp -= reductHp;
            InitWorldBossHp();
        }
        InitWorldBossHp();
        // Hidden after the last redraw, because InitWorldBossHp turns IsShow back on.
        Context.IsShow = false;
    }
    void InitWorldBossHp()
    {
        Context.IsShow = true;
        float segment = 1f/3;
        float barValue = MonoSingleton<GameControl>.instance.WorldBoss_CurrentHp;
        // Hp is a 0..1 fraction split into thirds: bar1 shows the top third and bar3 the bottom.
        // For hp 0.5, bar1 = -0.5 clamped to 0, bar2 = 0.5, and bar3 = 1.5 clamped to 1, so LvText
        // becomes "x2".
        float bar1Value = (barValue - (segment * 2)) / segment;
        float bar2Value = (barValue - segment) / segment;
        float bar3Value = barValue / segment;
 
        float protectValue = bossAI.status.protectHp / bossAI.MaxProtectHp;
        bar1Value = Mathf.Clamp(bar1Value, 0f, 1f);
        bar2Value = Mathf.Clamp(bar2Value, 0f, 1f);
        bar3Value = Mathf.Clamp(bar3Value, 0f, 1f);
        this.SetWidth(Context.Bar1, bar1Value);
        this.SetWidth(Context.Bar2, bar2Value);
        this.SetWidth(Context.Bar3, bar3Value);
        this.SetWidth(Context.ProtectBar, protectValue);
        // The label names the partly filled bar. When no bar is partly filled, as at hp exactly 0,
        // 1/3, 2/3 or 1, LvText keeps its previous value.
        if (bar1Value > 0f && bar1Value < 1f)
        {

            Context.LvText = "x3";
        }
        else if (bar2Value > 0f && bar2Value < 1f)
        {
            Context.LvText = "x2";
        }
        else if (bar3Value > 0f && bar3Value < 1f)
        {
            Context.LvText = "x1";
        }
    }
    IEnumerator UpdateBar()
    {
         MonoSingleton<LevelManager>.instance.SetBuffIcons(bossAI, Context.BuffIcons);

        while (MonoSingleton<LevelManager>.instance.isPlayMovie)
        {
            yield return null;
        }
        while (bossAI._targetObject == null)
        {
            yield return null;
        }
        yield return new WaitForSeconds(WaitTimes);
        Context.IsShow = true;
        // Redraws from the boss's own hp every frame until it dies.
        while (!bossAI.IsDead())
        {
            SetBarValue();
            yield return null;
        }
        // This final redraw reads the world boss hp and sets IsShow on, so hiding has to come
        // after it.
        InitWorldBossHp();
        Context.IsShow = false;

    }
  

    public void Hide(bool isHide)
    {
        UIPanel[] objPanel = GetComponentsInChildren<UIPanel>(); ;

        FightDistance fightDistance = GameObject.FindObjectOfType<FightDistance>();
        if (fightDistance != null)
        {
            UIPanel[] otherPanel = fightDistance.gameObject.GetComponentsInChildren<UIPanel>();
            foreach (UIPanel panel in otherPanel)
            {
                panel.enabled = !isHide;
                if (isHide)
                {
                    panel.alpha = 0;
                }
                else
                {
                    panel.alpha = 1;
                }
            }
            // FightDistance particle renderers are toggled directly, without the visibility
            // binding check applied to this object's particles below.
            ParticleSystem[] ps = fightDistance.GetComponentsInChildren<ParticleSystem>();
            foreach (var p in ps)
            {
                p.renderer.enabled = !isHide;
            }
        }
        foreach (var item in objPanel)
        {
            item.enabled = !isHide;
            if (isHide)
            {
                item.alpha = 0;
            }
            else
            {
                item.alpha = 1;
            }
        }
        ParticleSystem[] psArr = gameObject.GetComponentsInChildren<ParticleSystem>();
        foreach (var psNode in psArr)
        {
            if (isHide)
            {
                psNode.renderer.enabled = false;
            }
            else
            {
                // When showing, a particle under an NguiVisibilityBinding follows that binding's
                // ComponentVisible instead of being forced on.
                NguiVisibilityBinding nvBinding = NGUITools.FindInParents<NguiVisibilityBinding>(psNode.gameObject);
                if (nvBinding != null)
                {
                    psNode.renderer.enabled = nvBinding.ComponentVisible;
                }
                else
                {
                    psNode.renderer.enabled = true;
                }
            }
        }
    }
    void SetBarValue()
    {
        float segment =  1f/3;
        // Uses the same third-split as InitWorldBossHp, but hp comes from the boss's current hp
        // over MaxHp. The cast keeps the division in floating point.
        float barValue = bossAI.status.hp / (float)bossAI.MaxHp;
        float bar1Value = (barValue - (segment * 2)) / segment;
        float bar2Value = (barValue - segment) / segment;
        float bar3Value = barValue / segment;

        float protectValue = bossAI.status.protectHp / bossAI.MaxProtectHp;
        bar1Value = Mathf.Clamp(bar1Value, 0f, 1f);
        bar2Value = Mathf.Clamp(bar2Value, 0f, 1f);
        bar3Value = Mathf.Clamp(bar3Value, 0f, 1f);
        this.SetWidth(Context.Bar1, bar1Value);
        this.SetWidth(Context.Bar2, bar2Value);
        this.SetWidth(Context.Bar3, bar3Value);
        this.SetWidth(Context.ProtectBar, protectValue);
        if (bar1Value > 0f && bar1Value < 1f)
        {
           
            Context.LvText = "x3";
        }
        else if (bar2Value > 0f && bar2Value < 1f)
        {
            Context.LvText = "x2";
        }
        else if (bar3Value > 0f && bar3Value < 1f)
        {
            Context.LvText = "x1";
        }
    }

    void Update()
{
    // Buff icons are refreshed every frame while the tracked boss lives, on top of the single call
    // at the start of each coroutine.
    if (bossAI != null && !bossAI.IsDead())
    {
        MonoSingleton<LevelManager>.instance.SetBuffIcons(bossAI, Context.BuffIcons);
    }
}

    private void SetWidth(BossHpBarContext barCtx, float barVal)
    {
        barCtx.BarValue = barVal;
        // The thumb shows only when the bar is strictly between 5% and 99% full.
        if (barVal < 0.99f && barVal > 0.05f)
        {
            barCtx.IsShowThumb = true;
        }
        else
        {
            barCtx.IsShowThumb = false;
        }

        // The thumb's x offset scales with fill; for example, 0.5 places it at 183.
        barCtx.ThumbPosition = new Vector3(366f * barVal, 0f, 0f);
    }
}
