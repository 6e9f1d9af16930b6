using UnityEngine;

/// <summary>
/// None is 0, Material is 1 and SoulStone is 2.
/// </summary>
public enum ItemType
{
    None,
    //材料
    Material,
    //魂石
    SoulStone,
}
