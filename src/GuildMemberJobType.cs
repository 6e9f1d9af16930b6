/// <summary>
/// Guild member job (GuildMemberKey.job); 0 is an applicant.
/// </summary>
public enum GuildMemberJobType
{
	member = 1,
	vice = 2,
	captain = 3,
}
