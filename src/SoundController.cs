using UnityEngine;

/// <summary>
/// The sounds of a character model, played by name when its AnimationController sends a sound
/// signal; a clip answers to its own name. Silent while the player has switched sound off.
/// </summary>
public class SoundController : MonoBehaviour
{
	public AudioClip[] soundClips = new AudioClip[0];

	[HideInInspector]
	public AI ai_;

	private AudioSource audioSource;

	public void PlaySound(string signalName)
	{
		if (string.IsNullOrEmpty(signalName) || soundClips == null)
		{
			return;
		}
		// An unset SystemAudio counts as on, as in Projectile.
		string systemAudio = PlayerPrefs.GetString("SystemAudio");
		if (!string.IsNullOrEmpty(systemAudio) && systemAudio != "1")
		{
			return;
		}
		foreach (AudioClip clip in soundClips)
		{
			if (clip != null && clip.name == signalName)
			{
				if (audioSource == null)
				{
					audioSource = GetComponent<AudioSource>();
				}
				if (audioSource == null)
				{
					audioSource = gameObject.AddComponent<AudioSource>();
				}
				AudioManager.PlaySFX(audioSource, clip);
				return;
			}
		}
	}
}
