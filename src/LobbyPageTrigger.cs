/*
 * Tags a trigger collider with the page name the lobby hero opens.
 */
using UnityEngine;

public class LobbyPageTrigger : MonoBehaviour {
    public string pageName;
}
