/// <summary>
/// Places a chat panel can appear: None first at 0, then two pages.
/// </summary>
public enum ChatPostion
{
    None,
    PageLobby,
    PageClimbTowerOver,
}
