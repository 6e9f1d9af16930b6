/*
 * Lobby scenes; None is first, so a default LobbyScene is None.
 */
using UnityEngine;

public enum LobbyScene
{
    None,
    Main,
    Dungeon,
    Games,
    Ready,
    Shop,
    Enchant,
    Manage,
    Friend,
    UserInfo,
    History,
    GameMode,
}
