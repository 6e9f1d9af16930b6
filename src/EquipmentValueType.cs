using UnityEngine;

/// <summary>
/// Attack is 0, so an unset value type reads as Attack.
/// </summary>
public enum EquipmentValueType
{
    Attack,     //攻击
    Defense,    //防御
    MagicAttack,//魔法攻击
    MagicDefense,//魔法防御
    AttackSpeed, //攻速
    Speed,       //移速
}
