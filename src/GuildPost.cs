/// <summary>
/// Guild member job (GuildMemberKey.job): 0 applicant, 1 member, 2 vice leader, 3 leader.
/// </summary>
public enum GuildPost
{
	CommonTryOut = 0,
	CommonMember = 1,
	TeamLeader = 2,
	Founder = 3,
	postMember = 1,
	postsub = 2,
	postLeader = 3,
}
