/// <summary>
/// Serializable plain record of one purchase-equipment offer; every field starts as an empty
/// string.
/// </summary>
[System.Serializable]
public class PurchaseEquipData
{
    public string RMBId = string.Empty;
    public string Discount = string.Empty;
    public string RMB = string.Empty;
    public string RewardData = string.Empty;
    public string TimeD = string.Empty;
}
