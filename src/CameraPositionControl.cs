/*
 * Runs a camera move for one tutorial step, and only when TeachManager's last step is
 * "guideCastellan_3". Start then shows the tutorial camera, enables the black mask with its alpha
 * saved and set to zero, and plays the attached TweenPosition forward. OnFishedTrigger puts the
 * saved alpha back, hides that camera and passes triggerTeachStep to TeachManager.ReceiveEvent.
 */
using UnityEngine;

public class CameraPositionControl : MonoBehaviour
{

    public string triggerTeachStep;

    private TweenPosition tweenPosition;
    public bool IsPlayCameraTween = true;
    public GameObject Mask;
    public CameraPositionControl()
    {
    }

    private void Awake()
    {
        tweenPosition = GetComponent<TweenPosition>();
    }

    // Use this for initialization
    private void Start()
    {
        if (MonoSingleton<TeachManager>.instance.lastStepId != "guideCastellan_3")
        {
            return;
        }

        if (MonoSingleton<TeachLobbyControl>.instance.myCamera != null)
        {
            MonoSingleton<TeachLobbyControl>.instance.blackMask.enabled = true;
            tempAlph = MonoSingleton<TeachLobbyControl>.instance.blackMask.alpha;
            MonoSingleton<TeachLobbyControl>.instance.blackMask.alpha = 0;

            NGUITools.SetActive(MonoSingleton<TeachLobbyControl>.instance.myCamera.gameObject, true);
        }
        if (IsPlayCameraTween && tweenPosition != null)
        {
            tweenPosition.PlayForward();
        }
    }
    /// <summary>
    /// Holds the mask alpha read in Start; it stays 0 if Start returned early.
    /// </summary>
    float tempAlph;
    public void OnFishedTrigger()
    {
        if (MonoSingleton<TeachLobbyControl>.instance.myCamera != null)
        {
            MonoSingleton<TeachLobbyControl>.instance.blackMask.enabled = true; MonoSingleton<TeachLobbyControl>.instance.blackMask.alpha = tempAlph;
            NGUITools.SetActive(MonoSingleton<TeachLobbyControl>.instance.myCamera.gameObject, false);
        }
        if (triggerTeachStep != null)
        {
            MonoSingleton<TeachManager>.instance.ReceiveEvent(triggerTeachStep);
        }
    }

}
