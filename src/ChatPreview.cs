/*
 * Shows one chat or system message in a preview panel. Each new message restarts a seven-second
 * countdown. Update runs the countdown down by frame time and hides the panel when it reaches
 * zero.
 */
using UnityEngine;

public class ChatPreview : MonoBehaviour
{
    public ChatListItem chatListItem;

    private float hideTimeout_;

    void Start()
    {
        gameObject.SetActive(false);
    }

    public void SetMessage(int usn, string msg)
    {
        chatListItem.SetMessage(usn, msg);
        gameObject.SetActive(true);

        hideTimeout_ = 7.0f;
    }


    public void SetSystemMessage(int usn, string msg)
    {
        chatListItem.SetSystemMessage(usn, msg);
        gameObject.SetActive(true);

        hideTimeout_ = 7.0f;
    }

    void Update()
    {
        // The countdown is only positive after a message arrives, so a hidden idle panel does no
        // work here.
        if (hideTimeout_ > 0.0f)
        {
            hideTimeout_ -= Time.deltaTime;
            if (hideTimeout_ <= 0.0f)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
