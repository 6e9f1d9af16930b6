/// <summary>
/// State of an invite rebate row; rows sort by it, so claimable rows come first.
/// </summary>
public class RebateItemState
{
	public const int Complete = 0;
	public const int Ing = 1;
	public const int Received = 2;
}
