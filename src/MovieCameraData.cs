/*
 * Describes one step of a cutscene and plays it in the Play coroutine, which MovieCameraControl
 * starts and then polls through isPlaying and currentTimeScale. The step does the first of three
 * things that is flagged. It either moves the movie camera to toObject, or plays a UI story and
 * waits for its finish message, or shows the boss name through MovieGUIAnimation and waits for its
 * end message. Throughout the step, the AIs named in ignoreNames get IsIgnoreMovie set, and it is
 * cleared when the step ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MovieCameraData
{
    [HideInInspector]
    public bool isFinished = false;

    public string ignoreNames;

    public bool isCameraMove;
    public Transform toObject;
    public float moveTime;
    public float stopTime;

    public bool isUIStory;
    public string UIStoryName;
    private bool isStoryFinish;

    public bool isMovieGUI;
    private MovieGUIAnimation movieGUI;
    private bool isMovieGuiPlayOver;

    public float timeScale = 1f;
    private Vector3 positionVec = Vector3.zero;

    public string movieText = string.Empty;

    private Transform movieCameraTra;

    [System.NonSerialized]
    public bool isPlaying;
    [System.NonSerialized]
    public float currentTimeScale = 1.0f;
    public IEnumerator Play()
    {
        isPlaying = true;
        SetIngoreNames(true);
        if (isCameraMove)
        {
            currentTimeScale = timeScale;
            movieCameraTra = MonoSingleton<CameraManager>.instance.movieCamera.transform;
            // The movie camera stays enabled after the step; MovieCameraControl switches back
            // after the group's last step.
            MonoSingleton<CameraManager>.instance.EnableMovieCamera(true);

            iTween.RotateTo(movieCameraTra.gameObject, iTween.Hash("time", moveTime, "rotation", toObject, "easetype", iTween.EaseType.linear, "ignoretimescale", false));
            iTween.MoveTo(movieCameraTra.gameObject, iTween.Hash("time", moveTime, "position", toObject.position, "easetype", iTween.EaseType.linear, "ignoretimescale", false));
            // Both tweens follow the time scale, and so does Time.time, so the wait below matches
            // them. For example, with moveTime 2 and timeScale 0.5 both take four real seconds.
            yield return null;
            float beginTime = Time.time;
            while (Time.time - beginTime < moveTime)
            {
                // Called every frame rather than once, so AIs that appear during the step are
                // flagged too.
                SetIngoreNames(true);
                yield return null;
            }

            // Ends any tween still running so the camera holds still for stopTime.
            iTween.Stop(movieCameraTra.gameObject);

            beginTime = Time.time;
            while (Time.time - beginTime < stopTime)
            {
                SetIngoreNames(true);
                yield return null;
            }
            // Back to normal speed; MovieCameraControl applies this value once isPlaying turns
            // false.
            currentTimeScale = 1.0f;
        }
        else if (isUIStory)
        {
            isStoryFinish = false;
            // The listener is added before the broadcast so a finish sent at once is still caught;
            // UIStoryFinish ignores stories with other names.
            Messenger<string>.AddListener("UIStoryFinish", UIStoryFinish);
            Messenger<string>.Broadcast("MovieEvent", UIStoryName);//播放UIStory
            while (!isStoryFinish)
            {
                SetIngoreNames(true);
                yield return null;
            }

            Messenger<string>.RemoveListener("UIStoryFinish", UIStoryFinish);
        }
        else if (isMovieGUI)
        {
            if (movieGUI == null)
            {
                movieGUI = Object.FindObjectOfType<MovieGUIAnimation>();
            }
            if (movieGUI == null)
            {
                Debuger.LogError("movieGUI is null!!");
                // With no MovieGUIAnimation in the scene the step ends at once and the cutscene
                // goes on.
                isPlaying = false;
                yield break;
            }
            isMovieGuiPlayOver = false;
            Messenger.AddListener("MovieGUIPlayOver", MovieGUIPlayOver);
            string missionId = MonoSingleton<GameControl>.instance.missionId;
            string bossStr = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId, SceneTypeKey.bossId.ToString());
            string[] bosses = bossStr.Split(',');
            // The scene's bossId entry is a comma list and its last id is shown, e.g. "301,305"
            // gives "305".
            string bossID = bosses[bosses.Length - 1];
            string bossName = DataSingleton<MonsterMgr>.instance._GetValueByPropertyName(bossID, MonsterKey.name.ToString());
            movieGUI.Play(bossName);
            while (!isMovieGuiPlayOver)
            {
                SetIngoreNames(true);
                yield return null;
            }
            Messenger.RemoveListener("MovieGUIPlayOver", MovieGUIPlayOver);
        }
        SetIngoreNames(false);
        isPlaying = false;
    }

    private void MovieGUIPlayOver()
    {
        isMovieGuiPlayOver = true;
    }
    private void SetIngoreNames(bool isIgnore)
    {
        if (!string.IsNullOrEmpty(ignoreNames))
        {
            if (ignoreNames == "player")
            {
                // The shorthand "player" is replaced in the field itself, so later calls split the
                // three names directly.
                ignoreNames = "Player1,Player2,Player3";
            }
            string[] igNames = ignoreNames.Split(',');
            foreach (AI ai in MonoSingleton<LevelManager>.instance.MonsterAIs)
            {
                if (ai != null)
                {
                    foreach (string str in igNames)
                    {
                        // Matching is by exact root object name, against both monster and player
                        // AIs.
                        if (str == ai.GetRootGameObject().name)
                        {
                            ai.IsIgnoreMovie = isIgnore;
                        }
                    }
                }
            }
            foreach (AI ai in MonoSingleton<LevelManager>.instance.PlayerAIs)
            {
                if (ai != null)
                {
                    foreach (string str in igNames)
                    {
                        if (str == ai.GetRootGameObject().name)
                        {
                            ai.IsIgnoreMovie = isIgnore;
                        }
                    }
                }
            }
        }
    }
    private void UIStoryFinish(string storyName)
    {
        if (storyName == UIStoryName)
        {
            isStoryFinish = true;
        }
    }
}
