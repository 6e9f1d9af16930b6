/*
 * Plays the lobby background music on this object's AudioSource after a WaitTime delay, and lets
 * the "SetSystemMusic" message pause or resume it. The listener is added in Awake and removed in
 * OnDestroy, so it is registered for the component's whole life. Start assigns MusicFile to the
 * source before the delayed coroutine plays it.
 */
using UnityEngine;
using System.Collections;

public class ControllerLobbyMusic : MonoBehaviour
{
    public float WaitTime;
    public AudioClip MusicFile;
    private bool IsPlayMusic;
    private AudioSource musicPlayer;
    public bool Isloop = true;

    private void Awake()
    {
        Messenger<bool>.AddListener("SetSystemMusic", SetSystemMusic);
    }
    private void Start()
    {
        musicPlayer = gameObject.GetComponent<AudioSource>();
        musicPlayer.clip = MusicFile;
        StartCoroutine(WaitPlayMusic());
    }
    private void OnDestroy()
    {
        Messenger<bool>.RemoveListener("SetSystemMusic", SetSystemMusic);
    }

    /// <summary>
    /// 是否开启背景音乐
    /// </summary>
    /// <param name="isPlay"></param>
    void SetSystemMusic(bool isPlay)
    {
        if (isPlay)
        {
            // Pause rather than Stop is used below, so a later Play resumes from the same point.
            musicPlayer.Play();
            musicPlayer.loop = Isloop;
        }
        else
        {
            musicPlayer.Pause();
        }
    }
    private IEnumerator WaitPlayMusic()
    {
        yield return new WaitForSeconds(WaitTime);
        string MusicState = PlayerPrefs.GetString("SystemMusic");
        // A saved value of "1", or no saved value, means music on. Any other value leaves the
        // music silent until a SetSystemMusic(true) message arrives.
        if (MusicState == "1" || string.IsNullOrEmpty(MusicState))
        {
            musicPlayer.Play();
            musicPlayer.loop = Isloop;
        }
    }
    private void Update()
    {
    }
}
