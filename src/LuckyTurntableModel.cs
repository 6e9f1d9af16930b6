/*
 * Serializable record of one turntable slot: position, item id, amount and draw weight.
 */
using System;

[Serializable]
public class LuckyTurntableModel
{
	public int Index;
	public string EquipId = string.Empty;
	public int EquipNumber;
	public int EquipRate;
}
