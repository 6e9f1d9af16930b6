// Stand-in for the Cinema Director runtime (Cutscene, CutsceneTrigger and their event args): a cutscene plays for its duration in game time.
using System;
using UnityEngine;

namespace CinemaDirector
{
	public class CutsceneEventArgs : EventArgs
	{
	}

	public class ShotEventArgs : EventArgs
	{
	}

	public class Cutscene : MonoBehaviour
	{
		// True from the start of a cutscene until it finishes.
		public static bool isPlayingCg;

		// Length in seconds; a cutscene with no shots (duration 0) ends on its first frame.
		public float Duration;
		public event CutsceneHandler CutsceneFinished;

		float elapsed;
		bool playing;

		public void Play()
		{
			elapsed = 0f;
			playing = true;
			isPlayingCg = true;
		}

		void Update()
		{
			if (!playing) return;
			elapsed += Time.deltaTime;
			if (elapsed < Duration) return;
			playing = false;
			isPlayingCg = false;
			if (CutsceneFinished != null) CutsceneFinished(this, new CutsceneEventArgs());
		}
	}

	public class CutsceneTrigger : MonoBehaviour
	{
		public Cutscene cutscene;
		// Shown while the cutscene plays; the caller hides it when "OnFinishedCg" arrives.
		public GameObject goST;

		public void PlayCg()
		{
			if (cutscene == null) cutscene = GetComponentInChildren<Cutscene>();
			if (cutscene == null) cutscene = gameObject.AddComponent<Cutscene>();
			cutscene.CutsceneFinished -= OnFinished;
			cutscene.CutsceneFinished += OnFinished;
			if (goST != null) goST.SetActive(true);
			cutscene.Play();
		}

		void OnFinished(object sender, CutsceneEventArgs e)
		{
			Messenger.Broadcast("OnFinishedCg");
		}
	}
}

namespace CinemaDirector.Helpers
{
	public class RevertInfo
	{
	}
}
