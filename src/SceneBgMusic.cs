/*
 * Plays a scene's background music by named state and keeps this object at the current camera's
 * position. Start reads the "SystemMusic" preference once. If it is "1" or empty, Start plays the
 * entry matching DefaultState after that entry's WaitTime. BeginEvent later switches music by
 * state name or pauses on "close"/"stop". Non-looping entries arm a timer in Update that, after
 * WaitTime seconds, either chains to NextState through ChangeMusic or pauses. Gradient entries run
 * a two-second volume dip in Update, and a settlement flag from LevelManager fades the volume down
 * once.
 */
using UnityEngine;
using System.Collections;

public class SceneBgMusic : EventBase {

    public AudioSource SceneAudioSource;
    public string DefaultState;
    public BgMusicData[] SceneBgMusicData;
    #region scedule music change
    /// <summary>
    /// Seconds elapsed since a non-looping clip was scheduled; Update compares it with WaitTime
    /// while IsOpenChange is set.
    /// </summary>
    private float TempTime;
    private bool IsOpenChange;
    /// <summary>
    /// Keeps its last value when an entry's DurationTime is 0, so that entry reuses the previous
    /// duration; at the default 0 the chain fires on the next frame.
    /// </summary>
    private float WaitTime;
    private string CurrentState;
    /// <summary>
    /// Read only in Start, so ChangeMusic keeps using the preference as it was when the scene
    /// began.
    /// </summary>
    private string MusicState;
    private BgMusicData CurrentMusicData;
    private string NextState;
    #endregion

    #region volume change
    private bool IsChangeMusicVolume;
    /// <summary>
    /// Seconds into the two-second gradient: volume falls from 1 to 0 over the first second and
    /// rises from 0 to 1 over the second, e.g. 0.25 gives 0.75 and 1.5 gives 0.5.
    /// </summary>
    private float TempVolume;
    #endregion

    #region state change music play volume
    /// <summary>
    /// Lets Update capture the starting volume for the settlement fade only once; this class never
    /// sets it back to true.
    /// </summary>
    private bool GetVolume = true;
    private float CuVolume;
    private float TVolume;
    #endregion

    void Start() {
        if (SceneAudioSource == null) {
            SceneAudioSource = gameObject.GetComponent<AudioSource>();
        }

        #region set default music 
        MusicState = PlayerPrefs.GetString("SystemMusic");
        if (MusicState == "1" || string.IsNullOrEmpty(MusicState)) {

            if (SceneBgMusicData != null) {
                for (int i = 0; i < SceneBgMusicData.Length; i++) {
                    // With duplicate StateName entries the loop keeps the last match; a
                    // DefaultState with no match leaves CurrentMusicData null and nothing plays.
                    if (SceneBgMusicData[i].StateName == DefaultState) {
                        CurrentMusicData = SceneBgMusicData[i];
                        CurrentState = DefaultState;
                    }
                }
            }
            if (CurrentMusicData != null) {
                StartCoroutine(DefualtCarryWithMusicData(CurrentMusicData.WaitTime, CurrentMusicData));
            }
        }
        #endregion
    }

    IEnumerator  DefualtCarryWithMusicData(float WaitTi, BgMusicData bgMusicData) {
        yield return new WaitForSeconds(WaitTi);
        // Unlike CarryWithMusicData, the default clip starts at once with no gradient, and
        // TempTime is not reset nor NextState cleared here.
        if (bgMusicData.musicPlayType == MusicPlayType.Loop) {
            if (bgMusicData.MusicFile != null && SceneAudioSource != null) {
                SceneAudioSource.clip = bgMusicData.MusicFile;
                SceneAudioSource.loop = true;
                SceneAudioSource.Play();
            }
        }
        else
        {
            if (bgMusicData.MusicFile != null && SceneAudioSource != null) {
                SceneAudioSource.clip = bgMusicData.MusicFile;
                SceneAudioSource.loop = false;
                SceneAudioSource.Play();
                IsOpenChange = true;
                if (bgMusicData.DurationTime != 0) {
                    WaitTime = bgMusicData.DurationTime;
                }
                if (!string.IsNullOrEmpty(bgMusicData.NextState)) {
                    NextState = bgMusicData.NextState;
                }
            }
        }
    }

    public override void BeginEvent(string eventName)
    {
        // Pause keeps the clip position; clearing IsOpenChange and TempTime stops a pending chain
        // from restarting the music.
        if (eventName == "close" || eventName == "stop") {
            SceneAudioSource.Pause();
            IsOpenChange = false;
            TempTime = 0f;

        } else {
            // Any other event name is taken as a state name; a name that matches no entry changes
            // nothing.
            ChangeMusic(eventName);
        }
    }
      //music change
    void ChangeMusic(string CMusicState) {
        
        if (MusicState == "1" || string.IsNullOrEmpty(MusicState)) {

            if (SceneBgMusicData != null) {
                BgMusicData MusicDataTemp = null;
                for (int i = 0; i < SceneBgMusicData.Length; i++) {
                    if (SceneBgMusicData[i].StateName == CMusicState) {
                        MusicDataTemp = SceneBgMusicData[i];
                        CurrentState = MusicDataTemp.StateName;
                    }
                }
                if (MusicDataTemp != null) {
                    // Overlapping calls each start their own coroutine, so the one whose wait ends
                    // last sets the final clip.
                    StartCoroutine(CarryWithMusicData(MusicDataTemp.WaitTime, MusicDataTemp));
                }
            }
            
        }
    }
    IEnumerator CarryWithMusicData(float WaitTi, BgMusicData bgMusicData) {
        yield return new WaitForSeconds(WaitTi);
        if (bgMusicData.musicPlayType == MusicPlayType.Loop) {
            if (bgMusicData.MusicFile != null && SceneAudioSource != null) {
                // With IsGradient the clip swap waits one second, the moment the fade in Update
                // reaches volume 0, and the volume then climbs back to 1 over the next second.
                if (bgMusicData.IsGradient) {
                    StartCoroutine(PlayerMusic(1f, true, bgMusicData.MusicFile));
                    IsChangeMusicVolume = true;
                } else {
                    StartCoroutine(PlayerMusic(0f, true, bgMusicData.MusicFile));
                }
            }
        }
        else
        {
            if (bgMusicData.MusicFile != null && SceneAudioSource != null) {
                if (bgMusicData.IsGradient) {
                    StartCoroutine(PlayerMusic(1f, false, bgMusicData.MusicFile));
                   IsChangeMusicVolume = true;
                } else {
                   StartCoroutine(PlayerMusic(0f, false, bgMusicData.MusicFile));
                }
                IsOpenChange = true;
                TempTime = 0f;
                if (bgMusicData.DurationTime != 0) {
                    WaitTime = bgMusicData.DurationTime;
                }
                if (!string.IsNullOrEmpty(bgMusicData.NextState)) {
                    NextState = bgMusicData.NextState;
                } else {
                    // Cleared so an entry without NextState pauses at the end of its duration
                    // instead of chaining to a state left over from an earlier clip.
                    NextState = string.Empty;
                }

            }

        }
    }

    /// <summary>
    /// Assigns the clip and loop flag and starts playback after WaitT seconds: 1 for gradient
    /// swaps, 0 otherwise.
    /// </summary>
    IEnumerator PlayerMusic(float WaitT, bool IsLoop, AudioClip Clip) {
        yield return new WaitForSeconds(WaitT);
        SceneAudioSource.clip = Clip;
        SceneAudioSource.loop = IsLoop;
        SceneAudioSource.Play();
    }
    void Update() {
        //music follow camera 
        transform.position = CameraManager.instance.CurrentCamera.transform.position;

        //sceduled music
        if (IsOpenChange) {
            TempTime += Time.deltaTime;
            if (TempTime >= WaitTime) {
                // The new clip sets IsOpenChange again only after its own WaitTime delay, so
                // nothing is scheduled in between.
                if (!string.IsNullOrEmpty(NextState)) {
                    IsOpenChange = false;
                    ChangeMusic(NextState);
                    TempTime = 0f;
                } else {
                    SceneAudioSource.Pause();
                    IsOpenChange = false;
                    TempTime = 0f;
                }
            }
        }

        //volume change

        if (IsChangeMusicVolume)
        {
            TempVolume += Time.deltaTime;
            if(TempVolume <= 1f)
            {
                SceneAudioSource.volume = 1f - TempVolume;
            }
            if (TempVolume > 1f && TempVolume <= 2f)
            {
                SceneAudioSource.volume = TempVolume - 1f;
            }
            // Past two seconds the dip ends and the volume stays at the last value set, close to
            // 1.
            if (TempVolume > 2f)
            {
                TempVolume = 0f;
                IsChangeMusicVolume = false;
            }
        }

        if (LevelManager.instance.IsSettleDateBack) {
            if (GetVolume) {
                // The starting volume is sampled on the first frame the settlement flag is seen.
                CuVolume = SceneAudioSource.volume;
                GetVolume = false;
            }
            TVolume += Time.deltaTime;
            // Volume drops linearly to 10% of its start over half a second: at 0.25 it is CuVolume
            // × 0.55, at 0.5 it is CuVolume × 0.1, and it stays there afterwards.
            if (TVolume <= 0.5f) {
                SceneAudioSource.volume = CuVolume - TVolume * 1.8f * CuVolume;
            }
        }
    }
}
