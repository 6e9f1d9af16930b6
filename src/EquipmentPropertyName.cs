using System;

/// <summary>
/// Blank lines only group the keys. Hp continues the numbering at 4.
/// </summary>
public enum EquipmentPropertyName
{
    ID,     //装备ID
    Type,   //类型
    Icon,   //图标
    Name,   //名称

    Hp,     //生命
    PAtk,   //物攻
    PDef,   //物防
    MAtk,   //魔攻
    MDef,   //魔防
    PDodge, //物躲
    MDodge, //魔躲
    ASpeed, //攻速

    /// <summary>
    /// The crit keys continue the numbering at 12 through 15.
    /// </summary>
    PCrit, //物理暴击
    PCritDmg, //物理暴击伤害
    MCrit, //魔法暴击
    MCritDmg,//魔法暴击伤害

    WSpeed, //移速
}
