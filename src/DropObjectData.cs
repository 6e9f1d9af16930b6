/*
 * Serializable drop description for an AI. It holds an equipment ID, a coin value, coin counts for
 * hits and for death, the dropping AI and object, and HideLevel_ lists of objects, coins and
 * equipment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DropObjectData
{
    public string EquipId;
    public string CoinsValue;
    public int CoinsHitNumber;
    public int CoinsDieNumber;
    public AI DropAI;
    public GameObject DropObject;
    public List<DropDownObjectModel> HideLevel_DropObjects;
    public DropGoldCoinInforModel HideLevel_DropCoinInfor;
    public List<DropEquipInforModel> HideLevel_DropEquipInfor;
}
