/// <summary>
/// World-boss health stage passed to WorldBossHpContext.SetHpVal: 1 first third, 3 last.
/// </summary>
public static class BossSkillIcon
{
	public const int CIRCLE = 1;
	public const int TRIANGLE = 2;
	public const int SQUARE = 3;
}
