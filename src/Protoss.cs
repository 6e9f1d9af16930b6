/// <summary>
/// Guild protoss ranking.
/// </summary>
public static class Protoss
{
	/// <summary>
	/// Rank (Guild_battle_rankKey.rank) of the four protoss seats.
	/// </summary>
	public static class ProtossOrder
	{
		public const int Protoss1 = 1;
		public const int Protoss2 = 2;
		public const int Protoss3 = 3;
		public const int Protoss4 = 4;
	}
}
