/*
 * PlayAudio restarts the attached AudioSource from its start, stopping any current playback, only
 * while Tools.IsAudioOn() allows sound.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class TweenPageAudio : MonoBehaviour {
    AudioSource audioSource;
	// Use this for initialization
	void Awake () {
        audioSource = GetComponent<AudioSource>();
	}
	
	public void PlayAudio () {
        if (Tools.IsAudioOn())
        {
            audioSource.Stop();
            audioSource.Play();
        }
	}
}
