/*
 * Two serializable data types for draw rewards; LuckDrawModel holds a slot Index, a RewardID and a
 * RewardRate.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
public class TempLuckDrawRewardData
{
    string EquipID = string.Empty;
    string EquipNumber = string.Empty;
}

[Serializable]
public class LuckDrawModel
{
    public int Index;
    public string RewardID = string.Empty;
    public int RewardRate;
}
