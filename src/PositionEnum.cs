/// <summary>
/// Team slots of the hero line-up (PosType.pos), main first.
/// </summary>
public enum PositionEnum
{
	MAINB = 1,
	WINGB = 3,
}
