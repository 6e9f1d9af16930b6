/*
 * Shows a tutorial hand on this button at the given angle when an OpenNoForceHand message carries
 * this object's ID with true, and removes it when the message carries false. It works only once:
 * after closing, or after the SetGameOver message, isPassed blocks any further open.
 */
using UnityEngine;

/// <summary>
/// 裸露手
/// </summary>
public class TeachNoForceHandBtn : MonoBehaviour
{
    public const string Msg_OpenNoForceHand = "OpenNoForceHand";
    public string ID;
    TeachHand teachHand;
    bool isBegin;
    public float angle;
    bool isPassed;

    void Awake()
    {
        Messenger.AddListener("SetGameOver", SetGameOver);
        Messenger<string, bool>.AddListener(Msg_OpenNoForceHand, OpenNoForceHand);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("SetGameOver", SetGameOver);
        Messenger<string, bool>.RemoveListener(Msg_OpenNoForceHand, OpenNoForceHand);
    }

    void SetGameOver()
    {
        OpenNoForceHand(ID, false);
        isPassed = true;
    }

    void OpenNoForceHand(string ID, bool isOpen)
    {
        if (isPassed) { return; }
        if (string.IsNullOrEmpty(ID)||string.IsNullOrEmpty(this.ID)) {return;}
        if (ID == this.ID)
        {
            if (isOpen)
            {
                Open();
            }
            else
            {
                Close();
            }
        }

    }

    void Open()
    {
        if (isBegin||isPassed) { return; }
        teachHand = MonoSingleton<TeachManager>.instance.CreateHand();
        teachHand.InitOnlyHand(angle,transform);
        isBegin = true;
    }

    void Close()
    {
        if (!isBegin||isPassed) { return; }
        isBegin = false;
        Destroy(teachHand.gameObject);
        isPassed = true;
    }

    void OnClick()
    {
        // Clicking while the hand is up broadcasts the close message. Listeners whose ID matches
        // this one close their hand, and one that has already passed ignores it.
        if (isBegin||isPassed)
        {
            Messenger<string, bool>.Broadcast(Msg_OpenNoForceHand, ID, false);
        }
    }
}
