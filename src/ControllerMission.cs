/*
 * Toggles a mission panel between two states through a UIPlayTween and remembers the choice in
 * PlayerPrefs under "StateMission". Start and OnClick both end with
 * playTween.Play(!ChangeController), so the false state plays forward and the true state plays in
 * reverse. A saved "1" means true. Any other saved non-empty value means false. A missing or empty
 * key leaves the default of true.
 */
using UnityEngine;
public class ControllerMission : MonoBehaviour
{
    public Camera MainCameras;
    float TempTime;
    GameObject MissonPlane;
    bool oldState;
    UISprite UIShow;
    bool ControllerMiShow = true;
    public float ControllerTime = 0.1f;
    bool ChangeController = true;
    [HideInInspector]
    public SaveLevelData sld;
    public UIPlayTween playTween;
	void Start ()
    {
        MissonPlane = GameObject.Find("mission");
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("StateMission")))
        {
            if (PlayerPrefs.GetString("StateMission") == "1")
            {
                ChangeController = true;
            }
            else
            {
                ChangeController = false;
            }
        }
        playTween.Play(!ChangeController);
    }

    void Update ()
    {
    }

    /// <summary>
    /// A saved "0" becomes "1" (true), and any other saved value becomes "0" (false). With no key
    /// saved, both branches end at false and write "0", so the first click from the default state
    /// plays the tween forward.
    /// </summary>
    public void OnClick()
    {
        oldState = ControllerMiShow;
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("StateMission")))
        {
            if (PlayerPrefs.GetString("StateMission") == "0")
            {
                PlayerPrefs.SetString("StateMission", "1");
                PlayerPrefs.Save();
                ChangeController = true;
            }
            else
            {
                PlayerPrefs.SetString("StateMission", "0");
                ChangeController = false;
                PlayerPrefs.Save();
            }
        }
        else
        {
            PlayerPrefs.SetString("StateMission", "0");
            PlayerPrefs.Save();
            if (ChangeController)
            {
                ChangeController = false;
            }
            else
            {
                ChangeController = false;
            }
        }
        playTween.Play(!ChangeController);
    }

    /// <summary>
    /// Disables every Renderer, UISprite, UILabel and BoxCollider under the object. The object
    /// stays active but is neither drawn nor clickable.
    /// </summary>
    void HideUI(GameObject gos)
    {
        Renderer[] renderer = gos.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderer.Length; i++)
        {
            renderer[i].enabled = false;
        }
        UISprite[] sprites = gos.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].enabled = false;
        }
        UILabel[] Labels = gos.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < Labels.Length; i++)
        {
            Labels[i].enabled = false;
        }
        BoxCollider[] bc = gos.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < bc.Length; i++)
        {
            bc[i].enabled = false;
        }
    }
}
