/// <summary>
/// Field keys for a friend invite record: page and tab, description, function id, number, reward,
/// limit and times.
/// </summary>
public enum PageFriendInviteKey
{
    ID,
    page,
    tab,
    description,
    functionId,
    number,
    reward,
    numberlimit,
    times,
}
