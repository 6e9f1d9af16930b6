/*
 * Serializable drop entry giving an equipment ID and how many of it drop.
 */
using System;

[Serializable]
public class DropEquipInforModel
{
    public string EquipID;
    public int EquipNumber;
}
