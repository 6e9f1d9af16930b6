/// <summary>
/// Field keys for an item record: type, text, price, stack limit, colour, image, drop guide and
/// daily purchase cost.
/// </summary>
public enum ItemKey
{
    id,
    name,
    type,
    describe,
    price,
    repeatMax,
    colour,
    image,
    dropguide,
    dailyPurchaseCost,
}
