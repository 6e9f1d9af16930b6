/// <summary>
/// TeachKey.type of a teach step; the numbers follow TeachType.
/// </summary>
public enum TeachStepType
{
	story = 2,
	teachButton = 3,
	texture = 4,
}
