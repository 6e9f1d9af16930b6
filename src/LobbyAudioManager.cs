/*
 * Plays lobby sounds on request through Messenger events registered in Awake and removed in
 * OnDestroy. "PlayLobbyAudio" uses this object's AudioSource without looping; "LoopPlayLobbyAudio"
 * uses a looping source on a separately created GameObject. Both pass to PlayAudio, which finds
 * the clip for the requested LobbyAudioType in audioList and plays or pauses it after that entry's
 * waitTime. "PlayHeroSound" loads a clip from the "Sound/" resource path and plays it at once.
 * AuSource is shared by all three handlers, so each sets it before use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One inspector entry tying a LobbyAudioType to its clip and start delay.
/// </summary>
[System.Serializable]
public class LobbyAudioData
{
    public AudioClip CurrentAudio;
    public LobbyAudioType AudioType;
    public float waitTime;
}

public class LobbyAudioManager : MonoBehaviour
{
    public List<LobbyAudioData> audioList;
    private AudioSource AuSource;
    /// <summary>
    /// Holds the looping source's GameObject; it is created on the first loop request and reused
    /// after that.
    /// </summary>
    GameObject NGo;
    void Awake()
    {
        Messenger<LobbyAudioType, bool>.AddListener("PlayLobbyAudio", PlayLobbyAudio);
        Messenger<LobbyAudioType, bool>.AddListener("LoopPlayLobbyAudio", LoopPlayLobbyAudio);
        Messenger<string>.AddListener("PlayHeroSound", PlayHeroSound);
    }
    void OnDestroy()
    {
        Messenger<LobbyAudioType, bool>.RemoveListener("PlayLobbyAudio", PlayLobbyAudio);
        Messenger<LobbyAudioType, bool>.RemoveListener("LoopPlayLobbyAudio", LoopPlayLobbyAudio);
        Messenger<string>.RemoveListener("PlayHeroSound", PlayHeroSound);
    }

    void PlayHeroSound(string AudioName)
    {
        AuSource = GetComponent<AudioSource>();
        AudioClip tmpAudio = MonoSingleton<ResourceManager>.instance.Load("Sound/" + AudioName, typeof(AudioClip), false, true) as AudioClip;
        if (tmpAudio != null)
        {
            // Plays only when the SystemAudio preference is unset or exactly "1".
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("SystemAudio")) ||(!string.IsNullOrEmpty(PlayerPrefs.GetString("SystemAudio")) && PlayerPrefs.GetString("SystemAudio") == "1"))
            {
                AuSource.clip = tmpAudio;
                AuSource.Play();
            }
        }
    }

    void LoopPlayLobbyAudio(LobbyAudioType audioType,bool re)
    {
        GameObject tmp = null;
        if (NGo == null)
        {
           tmp  = new GameObject();
           tmp.transform.position = gameObject.transform.position;
           AuSource = tmp.AddComponent<AudioSource>();
           NGo = tmp;
        }
        else
        {
            AuSource = NGo.GetComponent<AudioSource>();
        }
        AuSource.loop = true;
        // With re false, the loop holder is destroyed. Unity defers that to the end of the frame,
        // after which NGo compares equal to null, so the next loop request builds a fresh one.
        if (!re)
        {
            if (NGo != null)
            {
                Destroy(NGo);
            }
        }
        
        PlayAudio(audioType,re);
    }

    void PlayLobbyAudio(LobbyAudioType audioType, bool re)
    {
        AuSource = GetComponent<AudioSource>();
        AuSource.loop = false;
        PlayAudio(audioType, re);
    }

    void PlayAudio(LobbyAudioType audioType, bool re)
    {
        string auStr = PlayerPrefs.GetString("SystemAudio");
        // Only the value "0" mutes this path; an unset or other value still plays.
        if (auStr == "0")
        {
            return;     
        }

        float wTime = 0f;
        AudioClip tmpClip = null;
        // There is no break, so with duplicate types the last matching entry wins.
        for (int i = 0; i < audioList.Count;++i )
        {
            if (audioType == audioList[i].AudioType)
            {
                tmpClip = audioList[i].CurrentAudio;
                wTime = audioList[i].waitTime;
            }
        }
        if (tmpClip != null)
        {
            if (AuSource != null)
            {
                // re true plays the clip and false pauses it, both after wTime seconds.
                if (re)
                {
                    AuSource.clip = tmpClip;
                    StartCoroutine(waitPlay(wTime));
                }
                else
                {
                    AuSource.clip = tmpClip;
                    StartCoroutine(waitPause(wTime));
                }
            }
        }
    }

    IEnumerator waitPlay(float wTime)
    {
        // The source is captured before waiting, so a handler that reassigns AuSource during the
        // delay does not redirect this call. The null check skips a source destroyed meanwhile.
        AudioSource src = AuSource;
        yield return new WaitForSeconds(wTime);
        if (src != null)
        {
            src.Play();
        }
    }

    IEnumerator waitPause(float wTime)
    {
        AudioSource src = AuSource;
        yield return new WaitForSeconds(wTime);
        if (src != null)
        {
            src.Pause();
        }
    }

	// Use this for initialization
	void Start () {
        // Handlers fetch their source again when called, so this value is only a starting point.
        AuSource = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
        
	}
}
