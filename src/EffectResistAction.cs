/*
 * Marks its target as resisting the listed action buffs for the effect's lifetime. It assigns the
 * list to targetAI.ResistControlData and clears that reference when the effect expires.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectResistAction : EffectTargetBase
{
    // 无法被动作
    public List<ActionBuffType> ActionBuffs = new List<ActionBuffType>();

    protected override void Start()
    {
        base.Start();
        // The list itself is assigned, not a copy, so later edits to ActionBuffs are visible
        // through the AI.
        targetAI.ResistControlData = this.ActionBuffs;

        // Listeners such as GatherAndMove destroy their own control effect on this AI when they
        // receive this broadcast.
        Messenger<AI>.Broadcast("ResistAction", targetAI);
    }

    void Update()
    {
        if (IsNeedDestroy())
        {
            targetAI.ResistControlData = null;
            Destroy(this.gameObject);
            return;
        }
        SetEffectPosition();
    }

    protected override void EndEffect()
    {
    }
}
