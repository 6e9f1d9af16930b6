/*
 * When its teaching step opens, fires a linked event if one is set, then spawns the configured
 * hero at the birth point as the next player slot. With isTeachStep set, it also closes its own
 * step and opens nextStepId, which chains the guide forward. isAutoRefreshUI rebuilds the fight
 * avatar grid so the new hero shows up.
 */
using UnityEngine;

/// <summary>
/// 新手引导角色出生
/// </summary>
public class TeachCreateHero :TeachEventReciveBase {
    /// <summary>
    /// 如果负责创建的是tigger节点，true->tigger会被删除，false->tigger不会被删除
    /// </summary>
    public bool isTeachStep;
    /// <summary>
    /// 负责创建的英雄ID
    /// </summary>
    public string heroId;
    /// <summary>
    /// 出生位置
    /// </summary>
    public GameObject bornPosition;
    public string nextStepId;
    public EventBase eventBase;
    public string eventName;
    public bool isAutoRefreshUI;
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnOpenStep()
    {
        base.OnOpenStep();
        if (eventBase != null) {
            if (!string.IsNullOrEmpty(eventName))
            {
                eventBase.BeginEvent(eventName);
            }
            else {
                eventBase.BeginEvent();
            }
        }
        // The slot number is one past the current player count: with three players already in the
        // level, the hero gets slot 4.
        int playerCount = MonoSingleton<LevelManager>.instance.Players.Length + 1;
        MonoSingleton<InitPlayer>.instance.CreateTeachRole(heroId, playerCount, bornPosition.transform);
        if (isTeachStep) {
            MonoSingleton<TeachManager>.instance.CloseStep(stepID);
            if (!string.IsNullOrEmpty(nextStepId))
            {
                MonoSingleton<TeachManager>.instance.OpenStep(nextStepId);
            }
        }
        if (isAutoRefreshUI) {
            MonoSingleton<UI_Fight>.instance.RefreshAvatarGrid(true);
        }
    }

    protected override void OnCloseStep()
    {
        base.OnCloseStep();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
