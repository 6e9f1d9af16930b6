/*
 * Sends the agent back to a heal point and heals it there. Outside Teach_Guild and LightFight it
 * runs to destination and, within squared distance 4, heals 16.5% of MaxHp per second; in those
 * modes it only returns to its birth position. Hp is clamped to MaxHp.
 */
using UnityEngine;

public class AS_GotoHeal : AIState
{
	public GameObject destination;
	public Vector3 destinationPoint;
	private float healRemainder;

	protected override void Enter()
	{
		healRemainder = 0f;
	}

    protected override void Execute()
	{
		float temp = 0;
		//如果不是新手引导模式
		if (MonoSingleton<GameControl>.instance.gameType != GameType.Teach_Guild && MonoSingleton<GameControl>.instance.gameType != GameType.LightFight)
		{
			temp = Vector3.SqrMagnitude(_ai.GetPosition() - destination.transform.position);
		}
		else //降低AI的回血标准
		{
			temp = Vector3.SqrMagnitude(_ai.GetPosition() - _ai.BornPosition);
		}

		if(temp < 1)
			fsm.Idle();
		else{
			//如果不是新手引导模式
			if (MonoSingleton<GameControl>.instance.gameType != GameType.Teach_Guild && MonoSingleton<GameControl>.instance.gameType != GameType.LightFight)
			{
				fsm.RunToPosition(destination.transform.position);
			}
			else
			{
				fsm.RunToPosition(_ai.BornPosition);
			}
		}
		//每秒回16.5%血
		if (temp < 4 && MonoSingleton<GameControl>.instance.gameType != GameType.Teach_Guild && MonoSingleton<GameControl>.instance.gameType != GameType.LightFight)
		{
		    // Fractions build up in healRemainder so small per-frame amounts are not lost: MaxHp
		    // 100 at 0.02 s adds 0.33 a frame, healing 1 point on the fourth frame.
		    healRemainder += _ai.MaxHp * 0.165f * Time.deltaTime;
		    int heal = (int)healRemainder;
		    healRemainder -= heal;
		    _ai.status.hp += heal;
		}
        if (_ai.status.hp > _ai.MaxHp)
        {
		    _ai.status.hp = _ai.MaxHp;
            isStateFinish = true;
        }
	}

    protected override void Exit()
    {
    }
}
