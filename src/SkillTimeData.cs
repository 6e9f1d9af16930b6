/// <summary>
/// One entry of a SkillManager's time table: a skill and when it was last used.
/// </summary>
public class SkillTimeData
{
	public int skillIndex;
	public float time;
}
