/// <summary>
/// Quick-sell selection actions: none, or selecting or deselecting white or green items.
/// </summary>
public enum PageQuickSellSelectType
{
    none,
    selectWhite,
    selectGreen,
    unSelectWhite,
    unSelectGreen,
}
