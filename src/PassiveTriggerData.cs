/*
 * Holds one talent trigger rule, built from three strings, and decides for a given event and value
 * whether the rule fires after a random roll.
 */
using UnityEngine;
using System;

/// <summary>
/// 天赋技能触发数据格式
/// </summary>
[Serializable]
public class PassiveTriggerData {
    public PassiveTriggerType passiveTriggerType;//触发条件
    public string passiveTriggerCondition;//条件值
    public float passiveTriggerProbability;//概率

    public PassiveTriggerData(string type, string condition, string probability) {
        // int.Parse throws on a non-numeric type string. A bad probability string instead leaves
        // the probability at 0, so the rule never fires.
        passiveTriggerType = (PassiveTriggerType)int.Parse(type);
        passiveTriggerCondition = condition;
        float.TryParse(probability, out passiveTriggerProbability);
    }

    public bool isTrigger(PassiveTriggerType type, float val) {
        if (type != passiveTriggerType) {
            return false;
        }
        // Random.value lies in the range 0 to 1, so a probability of 0.3 fires on about 30% of
        // matching events.
        if (UnityEngine.Random.value < passiveTriggerProbability) {
            switch (passiveTriggerType) {

                case PassiveTriggerType.HpUnder:
                    // The condition is parsed on each call; for example, a condition of 0.5 fires
                    // for a val of 0.4 but not for 0.5. Trigger types with no case here return
                    // false.
                    return val < float.Parse(passiveTriggerCondition);
                case PassiveTriggerType.BeAttack:
                case PassiveTriggerType.KillEnemy:
                case PassiveTriggerType.Dead:
                    return true;

            }
        }
        return false;
    }
}
