/*
 * Attack state for a unit run by this FSM: each tick it makes sure the unit has a target and then
 * hands over to fsm.AIAttack. In the nine game modes listed below it takes any closest target and
 * skips the follow check. In other modes, a player unit outside the player circle returns to
 * AS_CallFollow, and a missing target is taken from the level's global target or from a nearby
 * search.
 */
using UnityEngine;

public class AS_CallAttack : AS_CallBase
{
    protected override void Enter()
    {
        _aniCtrl.PlayIdle();
    }

    protected override void Execute()
    {
        base.Execute();
        // AS_CallFollow jumps straight here in exactly these nine modes, so the two lists must
        // match or the states can send the unit back and forth.
        if (GameControl.instance.gameType != GameType.PVP &&
            GameControl.instance.gameType != GameType.Lord_Pve &&
            GameControl.instance.gameType != GameType.Midas_Pvp &&
            GameControl.instance.gameType != GameType.GuildProtoss &&
            GameControl.instance.gameType != GameType.Friend_Pvp &&
            GameControl.instance.gameType != GameType.Lord_Pvp &&
            GameControl.instance.gameType != GameType.New_Pvp && //封印战场,副本玩法
            GameControl.instance.gameType != GameType.RobShip &&
            GameControl.instance.gameType != GameType.WorldBossUserRob    //世界bossPvP玩法
            )
        {
            if (_ai.IsPlayer() && (!_ai.IsInPlayerCircle()))
            {
                fsm.GotoState(typeof(AS_CallFollow));
                return;
            }

            if (_ai._targetObject == null)
            {
                if (LevelManager.instance.globalTargetObject != null)
                {
                    _ai._targetObject = LevelManager.instance.globalTargetObject;
                }
                else
                {
                    _ai._targetObject = _ai.FindClosestTarget(12, string.Empty);
                }
            }
        }
        else
        {
            if (_ai._targetObject == null)
            {
                _ai._targetObject = _ai.FindClosestTarget(0, string.Empty);
            }
        }

        // Reached even when every search above came back empty.
        fsm.AIAttack();
    }

    protected override void Exit()
    {

    }
}
