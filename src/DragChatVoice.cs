/*
 * Forwards NGUI drag deltas on this object to the linked PageChat.
 */
using UnityEngine;

public class DragChatVoice : MonoBehaviour 
{
    public PageChat chat;

    void OnDrag(Vector2 delta)
    {
        chat.OnDrag(delta);
    }
}
