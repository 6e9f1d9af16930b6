/*
 * Plays named cutscenes built from camera steps. BeginEvent and PlayMovie start a coroutine that
 * waits one frame, then takes the first group in movieGroups whose animationName matches, has not
 * run yet and is allowed by IsCanOpen. It hides the fight and mission UI and runs the group's
 * MovieCameraData steps one after another, pushing each step's time scale to TimeManager.
 * Afterwards it switches back to the main camera, restores the UI and sends the group's message to
 * its eventObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MovieCameraControl : EventBase
{
    public string MovieCameraName;
    public List<MovieCameraGroup> movieGroups;

    // Use this for initialization
    void Start()
    {
    }

    public override void BeginEvent(string eventName)
    {
        PlayMovie(eventName);
    }

    public void PlayMovie(string movieName)
    {
        StartCoroutine(PlayMovie_ienu(movieName));
    }
    /// <summary>
    /// 如果属于每场景最好播放一次，则判断是否有过及是否需要执行
    /// </summary>
    /// <returns></returns>
    private bool IsCanOpen(bool IsOneTime)
    {
        // Tutorial scenes always allow the movie, whatever the group's one-time flag.
        if ((MonoSingleton<GameControl>.instance.gameType == GameType.Teach) ||
            (MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild))
        {
            return true;
        }
        // Outside tutorials a movie is allowed unless it is one-time and Tools.IsPVE() holds. In
        // that case an empty missionId or "1" still allows it and a won mission refuses it.
        // Otherwise the scene's cameraAnData entry must be set, not "0", and must contain
        // MovieCameraName as a substring; an empty MovieCameraName refuses.
        if (IsOneTime && Tools.IsPVE())
        {
            string missionId = MonoSingleton<GameControl>.instance.missionId;
            if (string.IsNullOrEmpty(missionId) || missionId == "1")
            {
                return true;
            }
            // Swaps the first character for "1", so "25003" looks up "15003", and a one-character
            // id such as "7" becomes "1".
            string type1MissionId = "1" + missionId.Substring(1);
            UserMissionInfo curMis = DataSingleton<UserMgr>.instance.GetMissionInfo(type1MissionId);
            if (curMis.hasWin)//战斗结束
            {
                return false;
            }
            else
            {
                if (!string.IsNullOrEmpty(MovieCameraName))
                {
                    string _cameraData = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(MonoSingleton<GameControl>.instance.missionId, SceneTypeKey.cameraAnData);
                    if (!string.IsNullOrEmpty(_cameraData) && _cameraData != "0")
                    {
                        return _cameraData.Contains(MovieCameraName);//表示是自身的镜头动画
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }
        return true;
    }
    IEnumerator PlayMovie_ienu(string movieName)
    {
        yield return null;
        foreach (MovieCameraGroup mcg in movieGroups)
        {
            if (mcg.animationName == movieName && !mcg.isFinished && IsCanOpen(mcg.IsOneTime))
            {
                MonoSingleton<LevelManager>.instance.isPlayMovie = true;
                // Marked finished before playing, so a second PlayMovie for the same name, even
                // while this run is going, skips the group.
                mcg.isFinished = true;
                Transform movieCameraTra = MonoSingleton<CameraManager>.instance.movieCamera.transform;
                // The movie camera starts at the main camera's pose, so the cut in the first
                // camera step begins from the same view.
                movieCameraTra.position = MonoSingleton<CameraManager>.instance.mainCamera.transform.position;
                movieCameraTra.rotation = MonoSingleton<CameraManager>.instance.mainCamera.transform.rotation;
                MonoSingleton<UI_Fight>.instance.Hide(true);
                MonoSingleton<UI_Mission>.instance.Hide(true);

                foreach (MovieCameraData cameraData in mcg.cameraDatas)
                {
                    // Each step waits while LevelManager reports an awake effect playing.
                    while (MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect())
                    {
                        yield return null;
                    }
                    StartCoroutine(cameraData.Play());
                    while (cameraData.isPlaying)
                    {
                        // Set every frame because the step changes currentTimeScale while it runs;
                        // after it ends the final value, 1 after a camera move, is applied once
                        // more.
                        MonoSingleton<TimeManager>.instance.SetTimeScale(this, cameraData.currentTimeScale);
                        yield return null;
                    }
                    MonoSingleton<TimeManager>.instance.SetTimeScale(this, cameraData.currentTimeScale);
                }
                MonoSingleton<CameraManager>.instance.EnableMovieCamera(false);
                MonoSingleton<LevelManager>.instance.isPlayMovie = false;
                MonoSingleton<UI_Fight>.instance.Hide(false);
                MonoSingleton<UI_Mission>.instance.Hide(false);
                if (mcg.eventObject != null)
                {
                    mcg.eventObject.SendMessage(mcg.eventName, SendMessageOptions.DontRequireReceiver);
                }
                // Only one group runs per call.
                break;
            }
        }
    }
}
