/// <summary>
/// BaseItemContext.State of a skin reward (UserMgr reward parsing).
/// </summary>
public static class SKIN_RES
{
	//已拥有，转化为钻石
	public const int NOT_SINGLE_OWNED = 3;
}
