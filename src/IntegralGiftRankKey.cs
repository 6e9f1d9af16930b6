/// <summary>
/// Field keys for an integral gift ranking record: a low and high rank range and its prize.
/// </summary>
public enum IntegralGiftRankKey
{
    id,
    rankLow,
    rankHigh,
    prize,
}
