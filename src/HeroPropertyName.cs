/// <summary>
/// The blank lines only group the keys. Hp continues the numbering at 4.
/// </summary>
public enum HeroPropertyName
{
    ID, //英雄ID
    Icon, //头像
    Model,//模型
    Name, //名称

    Hp, //生命
    DashRange, //距离

    WSpeed, //移速
    DashSpeed,//冲刺速度
    Height, //高度
    PAtk, //物攻
    MAtk, //魔攻
    PDef, //物防
    MDef, //魔防
    PDodge,  //物理命中
    MDodge,  //魔法命中
    ASpeed,  //攻速
    Mass, //重量
    Scale, //缩放
    AtkDelay,    //攻击延迟
    AtkFrame,     //伤害帧

    PCrit,     //物暴
    PCritDmg,  //物暴伤害
    MCrit,      // 魔暴
    MCritDmg,   //魔暴伤害

    /// <summary>
    /// EID1 to EID6 take the values 24 to 29.
    /// </summary>
    EID1,
    EID2,
    EID3,
    EID4,
    EID5,
    EID6,

    StarL,

    /// <summary>
    /// Lv is 31 and Positon is 32.
    /// </summary>
    Lv,
    Positon,
}
