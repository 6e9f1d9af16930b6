/*
 * Game state that, on each frame when no skill is active, picks a target list from the owner's
 * tag: players for a Monster, monsters for a Player, and both lists otherwise. It looks for the
 * first living AI within the range of skill 0, sets it as the owner's target and tries to attack
 * it.
 */
using UnityEngine;

public class TrapPatrol : State {
    private float range;
    private int[] skillUseRate_;
    private int nextSkill_;
    private AI[] targetAIs;
    
    
    override protected void Start () {
        base.Start ();
    }

    // Update is called once per frame
    void Update () {
        if (!_ai._skillManager.IsUsingSkill())
		{
            if (_ai.GetRootGameObject().tag.Contains("Monster"))
            {
                targetAIs = LevelManager.instance.PlayerAIs;
            } 
            else if (_ai.GetRootGameObject().tag.Contains("Player"))
            {
                targetAIs = LevelManager.instance.MonsterAIs;
            }
            else
            {
                // Builds a merged list with all monsters first, then all players after them.
                targetAIs = new AI[LevelManager.instance.MonsterAIs.Length+ LevelManager.instance.PlayerAIs.Length];
                for (int i = 0; i < LevelManager.instance.MonsterAIs.Length; i++)
                {
                    targetAIs[i] = LevelManager.instance.MonsterAIs[i];
                }
                for (int i = 0; i < LevelManager.instance.PlayerAIs.Length; i++)
                {
                    targetAIs[LevelManager.instance.MonsterAIs.Length + i] = LevelManager.instance.PlayerAIs[i];
                }
            }
            range = _ai._skillManager.GetSkillData(0).range;

            foreach (var monsterAI in targetAIs)
            {
                // Compares squared distances to avoid a square root; a range of 3 matches targets
                // closer than 9 squared units.
                if (monsterAI != null && monsterAI.status != null && monsterAI.status.hp > 0 &&
                    Vector3.SqrMagnitude(_ai.GetPosition() - monsterAI.GetPosition()) <
                    range * range)
                {
                    _ai._targetObject = monsterAI.GetRootGameObject();
                    GoAttack();
                    // Only the first matching target in list order is taken each frame.
                    break;
                }
            }
        }

        return; 
    }
    
    void GoAttack()
    {
        // Checks the distance against the range of skill nextSkill_, but always casts skill 0.
        if (!_ai._skillManager.IsUsingSkill() && _ai.CheckTargetDistance(_ai._skillManager.GetSkillRange(nextSkill_), _ai._targetObject))
        {
            _ai.UseSkill(0);
            nextSkill_ = 0;
        }
    }
}
