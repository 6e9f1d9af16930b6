/*
 * Serializable scene area entry: player and portal marker objects, the scene name and its monster
 * lists.
 */
using System;
using UnityEngine;

[Serializable]
public class InScenceAreaList
{
    public GameObject PlayerCoordinate;   //玩家坐标
    public GameObject ThePortalCoordinate;//传送门显示坐标
    public string ScenceName;             //场景名称
    public MonsterModers[] MonsterLists;  //怪物
}
