/// <summary>
/// State of a recovery slot on the world-fight field.
/// </summary>
public enum WorldGoHomeStateType
{
	common = 0,
	recovering = 1,
	unOpen = 2,
}
