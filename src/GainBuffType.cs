/// <summary>
/// Stats a gain buff can raise, from physical and magic attack and defense to attack and walk
/// speed.
/// </summary>
public enum GainBuffType
{
    physicAttack,
    physicDefense,
    magicStrength,
    magicDefense,
    dodge,
    cri,
    breakArm,
    harmReduce,
    suckBlood,
    cureAdd,
    attackSpeed,
    walkSpeed,
}
