/// <summary>
/// Store item state, as PageStore uses it: 1 bought out, 2 still for sale.
/// </summary>
public enum StoreItemState
{
	bought = 1,
	unBuy = 2,
}
