/// <summary>
/// AnimationController.PositionCode values with a meaning of their own.
/// </summary>
public static class PositionCodeType
{
	//主角：剧情中由它带出场景
	public const int Appear = 1;
}
