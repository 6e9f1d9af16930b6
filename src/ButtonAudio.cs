/*
 * Plays the attached AudioSource on each click, but only while Tools.IsAudioOn() reports that
 * sound is on.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ButtonAudio : MonoBehaviour {
    AudioSource audioSource;

	// Use this for initialization
	void Awake () {
        audioSource = GetComponent<AudioSource>();
	}
	
	void Start () {
	
	}

    public void OnClick()
    {
        if (Tools.IsAudioOn())
        {
            audioSource.Play();
        }
    }
}
