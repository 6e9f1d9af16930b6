/*
 * Loads LoadLevelManager.nextLevel when its scene starts, synchronously for MainGUI and
 * asynchronously otherwise, and shows async progress on a bar.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
    public UIProgressBar progressBar;

    private AsyncOperation async = null;

    void Start()
    {
        LoadLevel();
    }

    void LoadLevel()
    {
        string level = LoadLevelManager.instance.nextLevel;
        if (level == "MainGUI")
        {
            Application.LoadLevel(level);
        }
        else
        {
            StartCoroutine(LoadLevelAsync(level));
        }
    }

    IEnumerator LoadLevelAsync(string levelName)
    {
        async = Application.LoadLevelAsync(levelName);
        yield return async;
    }

    /// <summary>
    /// Progress below 0.25 shows as 0.25, and only an async load ever moves the bar.
    /// </summary>
    void Update()
    {
        if (async != null)
        {
            if (async.progress < 0.25f)
            {
                progressBar.value = 0.25f;
            }
            else
            {
                progressBar.value = async.progress;
            }
        }
    }
}
