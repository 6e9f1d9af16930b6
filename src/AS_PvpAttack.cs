/*
 * Attacks in PVP on each update; a guild-PVP client attacks only with the skill index the server
 * supplied, where -1 means none yet.
 */
using UnityEngine;

/// <summary>
/// 攻击状态
/// </summary>
public class AS_PvpAttack : AIState
{
    public override void Init()
    {
        _ai.IsON = true;
    }

    protected override void Enter()
	{
	}

    protected override void Execute()
	{
        base.Execute();
        if (GameCenter.instance != null && GameCenter.instance.isGuildPvpClient)
        {
            if (_ai.serverSkillIndex != -1)
                fsm.GuildPvpAttack(_ai.serverSkillIndex);
        }
        else
        {
            fsm.PVPAttack();
        }
	}

    protected override void Exit()
    {
    }
}
