/*
 * Plays sound effects and background music through static methods on a singleton component. The
 * effect volume is kept in a static field and copied into NGUITools.soundVolume. The overloads
 * that take an AudioSource check that value before playing, so a zero effect volume silences them.
 * The music volume is kept separately and applied to the AudioSource on the singleton's own
 * GameObject. The name-based overloads load clips from the resource manager under a sound/ prefix
 * with an .ogg suffix, then hand them to the clip overloads. PlayBGM adds that AudioSource on
 * first use; bgmVolume and StopBGM only touch it when it already exists.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AnimationData
{
	public string aniName;
	public float speed;
}

[System.Serializable]
public class AnimationSignalData
{
	public string aniName;
	public string signalFrames;
	public string signalParam;
	public SignalType signalType;
}

public class AudioManager : SingletonMono<AudioManager> {
	private static float sfxVolume_;
	private static float bgmVolume_;
	public static float sfxVolume
	{
		get
		{
			return sfxVolume_;
		}
		
		set
		{
			sfxVolume_ = value;
			NGUITools.soundVolume = value;
		}
	}
	
	public static float bgmVolume
	{
		get
		{
			return bgmVolume_;
		}
		
		set
		{
			bgmVolume_ = value;
			AudioSource audioSource = Instance.GetComponent<AudioSource>();
			if(null != audioSource)
			{
				audioSource.volume = value;
			}
		}
	}
	
	public static void PlaySFX(AudioSource audioSource, AudioClip audioClip)
	{	
		if(null == audioSource)
		{
			return;
		}
		
		if(null == audioClip)
		{
			return;
		}
		
		if(NGUITools.soundVolume <= 0f)
		{
			return;
		}
		
		audioSource.PlayOneShot(audioClip);
	}
	
	public static void PlaySFX(AudioSource audioSource)
	{
		if(null == audioSource)
		{
			return;
		}
		
		if(NGUITools.soundVolume <= 0f)
		{
			return;
		}
		
		audioSource.Play();
	}
	
	public static void PlaySFX(AudioClip audioClip)
	{
		NGUITools.PlaySound(audioClip);
	}
	
	public static void PlaySFX(string audioName, float delay = 0f)
	{
		// A positive delay starts PlaySFXRoutine by name on the singleton. The name and delay
		// travel as one KeyValuePair because a coroutine started from a string takes a single
		// argument.
		if(delay > 0f)
		{
			Instance.StartCoroutine("PlaySFXRoutine", new KeyValuePair<string, float>(audioName, delay));
		}
		else
        {
            var audioClip = MonoSingleton<ResourceManager>.instance.Load("sound/" + audioName + ".ogg", typeof(AudioClip), false, true) as AudioClip;
			PlaySFX(audioClip);
		}
	}
	
	System.Collections.IEnumerator PlaySFXRoutine(KeyValuePair<string, float> pair)
	{
		yield return 0;
	}
	
	public static void PlayBGM(string audioName, bool loop = true)
	{
        var audioClip = MonoSingleton<ResourceManager>.instance.Load("sound/" + audioName + ".ogg", typeof(AudioClip), false, true) as AudioClip;
		PlayBGM(audioClip, loop);
	}
	
	public static void PlayBGM(AudioClip audioClip, bool loop = true)
	{
		if(null == audioClip)
		{
			return;
		}
		
		AudioSource audioSource = Instance.GetComponent<AudioSource>();
		if(null == audioSource)
		{
			audioSource = Instance.gameObject.AddComponent<AudioSource>();
		}
		
		// Asking for the clip that is already assigned returns early, so repeated calls keep the
		// current track playing instead of restarting it.
		if(audioSource.clip == audioClip)
		{
			return;
		}
		
		audioSource.loop = loop;
		audioSource.volume = bgmVolume;
		audioSource.Stop();
		audioSource.clip =  audioClip;
		audioSource.Play();
	}

	public static void StopBGM()
	{
		AudioSource audioSource = Instance.GetComponent<AudioSource>();
		if(null != audioSource)
		{
			audioSource.Stop();
		}
	}
}
