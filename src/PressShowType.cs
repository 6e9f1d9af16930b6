using UnityEngine;

public enum PressShowType
{
    /// <summary>
    /// Custom is 1, so Equip is 2 and Feters is 7. The value 0 has no name.
    /// </summary>
    Custom = 1,     //自定义 - 描述
    Equip,          //装备
    Skill,          //技能
    SuitTicket,     //怪物掉落物
    ShowReward,     //展示奖励物品
    Simple,     //简单的描述
    Feters,     //羁绊
}
