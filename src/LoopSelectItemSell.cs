/// <summary>
/// After the base centering, reports midIndex to whichever of the item-sell page and the gold-coin
/// purchase page is assigned.
/// </summary>
public class LoopSelectItemSell : LoopSelect
{
    public PageItemSell page;
    public PagePurchaseGoldCoin PP;
    protected override void OnCenter(UnityEngine.GameObject center)
    {
        base.OnCenter(center);
        if (this.page)
        {
            this.page.ChangeAmount(this.midIndex);
        }
        if (this.PP)
        {
            this.PP.GetMiddleNumber(this.midIndex);
        }
    }
}
