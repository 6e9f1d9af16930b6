using UnityEngine;

/// <summary>
/// firstTime is 0, so an unset type reads as firstTime.
/// </summary>
public enum MultiHitBuffType
{
    firstTime, //第一次加成
    everyTime, //每次均加成
    lastTime,  //最后一次加成
}
