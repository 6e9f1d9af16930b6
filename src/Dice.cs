/*
 * Plays a dice throw that ends on a requested value: the dice gets a random yaw and the throw
 * sound, and the inner model is turned to a fixed rotation for that value before the animation
 * runs.
 */
using UnityEngine;

public class Dice : MonoBehaviour
{
    public Animation anim;
    public GameObject diceModel;

    void Start()
    {
    }

    public void Play(int target)
    {
        anim.Rewind();
        this.transform.localEulerAngles = new Vector3(0, Random.Range(0, 360), 0);
        Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.ThrowDice, true);
        Vector3 euler = GetEuler(target);
        this.diceModel.transform.localEulerAngles = euler;
        this.anim.Play();
    }

    private Vector3 GetEuler(int target)
    {
        // Values outside 1 to 6 return zero rotation, the same pose used for 6.
        Vector3 result = Vector3.zero;

        if (target == 1)
        {
            result = new Vector3(180, 0, 0);
        }
        else if (target == 2)
        {
            result = new Vector3(270, 0, 0);
        }
        else if (target == 3)
        {
            result = new Vector3(0, 0, 90);
        }
        else if (target == 4)
        {
            result = new Vector3(0, 0, 270);
        }
        else if (target == 5)
        {
            result = new Vector3(90, 0, 0);
        }
        else if (target == 6)
        {
            result = new Vector3(0, 0, 0);
        }

        return result;
    }
}
