/*
 * Serializable coin drop entry: a coin value kept as a string, empty by default, and a count.
 */
using System;

[Serializable]
public class DropGoldCoinInforModel
{
    public string GoldCoinValue = string.Empty;
    public int GoleCoinNumber;
}
