/*
 * Keys for the stored team positions of each game mode, numbered from 0 in declaration order.
 */
using UnityEngine;

public enum PosType
{
    pos,
    defpos,
    relicPos,
    huntPos,
    guildPos,
    bountyPos,
    godPvpPos,
    activityPos,
    hugemoneyPos,//点金手阵位
    robPos,
    robPos1,
    worldFightPointPos,      
    worldFightGoHomePos,       
    attackPos,
    /// <summary>
    /// None is declared last, so it is 14, not 0, and a default PosType is pos.
    /// </summary>
    None,
}
