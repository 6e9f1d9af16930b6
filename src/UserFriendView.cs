/// <summary>
/// Friend page views.
/// </summary>
public static class UserFriendView
{
	/// <summary>
	/// Tab index sent with "GetFriendsData" (1 friends, 3 requests, 4 recommendations).
	/// </summary>
	public enum ViewType
	{
		FriendList = 1,
		RecommendFriend = 4,
	}
}
