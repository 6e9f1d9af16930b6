/*
 * Uses the skill whose aniName matches skillName, found on Enter, and finishes once UseSkill
 * succeeds. Until then it closes on the target: it dashes within dashRange, runs when farther, and
 * holds while another skill is in use.
 */
using UnityEngine;

/// <summary>
/// 使用技能，并且对技能进行逻辑的计算
/// </summary>
public class AS_UseSkill : AIState
{
    public string skillName = string.Empty;
    private int skillIndex;

    protected override void Enter()
    {
        // With no match skillIndex keeps its previous value, which is 0 on first entry.
        for (int i = 0; i < _ai._skillManager.skillList.Length; i++)
        {
            if (_ai._skillManager.skillList[i].aniName == skillName)
            {
                skillIndex = i;
                break;
            }
        }
    }

    protected override void Execute()
    {
        if (_ai.UseSkill(skillIndex))
        {
            isStateFinish = true;
        }
        else
        {
            if (_ai._targetObject != null)
            {
                if (Vector3.SqrMagnitude(_ai.GetPosition() - _ai._targetObject.transform.position) <= _ai.data.dashRange * _ai.data.dashRange)
                {
                    if (!_ai._skillManager.IsUsingSkill())
                    {
                        fsm.DashToPosition(_ai._targetObject.transform.position);
                    }
                }
                else
                {
                    if (!_ai._skillManager.IsUsingSkill())
                        fsm.RunToPosition(_ai._targetObject.transform.position);
                }
            }
        }
    }

    protected override void Exit()
    {
    }
}
