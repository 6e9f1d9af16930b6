/*
 * On wake, synchronously adds the gameplay scene named in GameControl to the current scene.
 */
using UnityEngine;

public class LoadMap : MonoBehaviour
{
    public string nextLevel;

    private bool isLoaded = false;

    public bool IsLoaded
    {
        get
        {
            return isLoaded;
        }
    }

    void Awake()
    {
        Application.LoadLevelAdditive(GameControl.instance.sceneName);
    }
}
