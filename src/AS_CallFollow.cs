/*
 * Follow state that keeps a unit near the position-one player by walking it to a random point
 * within RingValue of that player, and that switches to AS_CallAttack once there is something to
 * fight. In the nine listed game modes it never follows and goes to attack at once. Otherwise,
 * inside the player circle it attacks the global target or the closest one found; outside the
 * circle it keeps walking and picks a new point when the player drifts away.
 */
using UnityEngine;

public class AS_CallFollow : AS_CallBase
{
    public Vector3 targetPosition;
    protected override void Enter()
    {
        base.Enter();
        GetRandomPosition();
        _ai._targetObject = null;
    }

    protected override void Execute()
    {

        if (GameControl.instance.gameType == GameType.PVP ||
            GameControl.instance.gameType == GameType.Midas_Pvp ||
            GameControl.instance.gameType == GameType.Lord_Pve ||
            GameControl.instance.gameType == GameType.Friend_Pvp ||
            GameControl.instance.gameType == GameType.RobShip ||
            GameControl.instance.gameType == GameType.GuildProtoss ||
            GameControl.instance.gameType == GameType.New_Pvp ||
            GameControl.instance.gameType == GameType.Lord_Pvp ||      //封印战场,副本玩法
            GameControl.instance.gameType == GameType.WorldBossUserRob)    //世界bossPvP玩法
        {
            fsm.GotoState(typeof(AS_CallAttack));
            return;
        }

        // Overwritten every tick, so any target set elsewhere is replaced by the global one, which
        // may be null.
        _ai._targetObject = LevelManager.instance.globalTargetObject;

        if (_ai.IsInPlayerCircle())
        {
            if (LevelManager.instance.globalTargetObject != null)
            {
                fsm.GotoState(typeof(AS_CallAttack));
                return;
            }
            else
            {
                _ai._targetObject = _ai.FindClosestTarget(12, string.Empty);
                fsm.GotoState(typeof(AS_CallAttack));
                return;
            }
        }
        else
        {
            if (LevelManager.instance.PosOnePlayer == null)
            {
                _ai._targetObject = _ai.FindClosestTarget(12, string.Empty);
                fsm.GotoState(typeof(AS_CallAttack));
                return;
            }
            else
            {
                // The squared distance from the stored point to the player is compared with
                // RingValue itself; when it is larger, a new point is picked around the player's
                // current position.
                if (Vector3.SqrMagnitude(targetPosition - LevelManager.instance.PosOnePlayer.transform.position) > _ai.RingValue)
                {
                    GetRandomPosition();
                }
            }
        }


        // A squared threshold of 2 means arrival within about 1.41 units; in both branches no
        // movement order is given while a skill plays.
        if (Vector3.SqrMagnitude(_ai.GetPosition() - targetPosition) < 2f)
        {
            if (!_ai._skillManager.IsUsingSkill())
            {
                fsm.Idle();
            }
        }
        else
        {
            if (!_ai._skillManager.IsUsingSkill())
            {
                fsm.RunToPosition(targetPosition);
            }
        }
    }

    public void GetRandomPosition()
    {
        // With no position-one player there is nothing to circle, so the unit attacks the closest
        // target instead.
        if (LevelManager.instance.PosOnePlayer == null)
        {
            _ai._targetObject = _ai.FindClosestTarget(12, string.Empty);
            fsm.GotoState(typeof(AS_CallAttack));
            return;
        }
        float radius = _ai.RingValue;

        // insideUnitCircle lies in the XY plane, so its y is mapped to world z: for radius 3 and
        // cir (1.5, -2), the point is the player's position plus (1.5, 0, -2).
        Vector2 cir = Random.insideUnitCircle * radius;
        targetPosition = LevelManager.instance.PosOnePlayer.transform.position + new Vector3(cir.x, 0, cir.y);
    }
}
