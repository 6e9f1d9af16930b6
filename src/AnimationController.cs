using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on a character model beside its Animation. Plays the clips (idle, run, dash, skills...),
/// keeps their speeds in step with the AI's move and attack speed, and fires the signal frames of
/// signalDataList while a clip plays: Skill signals make the SkillManager land the hit, Effect and
/// Sound signals go to the model's EffectController and SoundController. Frames count at 30 per
/// second.
/// </summary>
public class AnimationController : MonoBehaviour
{
	public const float FramesPerSecond = 30f;

	/// <summary>
	/// Team slot of the unit: 1 to 3 are the heroes in the field, higher codes are reserves,
	/// helpers and monsters.
	/// </summary>
	public int PositionCode;

	[HideInInspector]
	public Animation _animation;
	[HideInInspector]
	public EffectController _effectCtrl;
	[HideInInspector]
	public SkinnedMeshRenderer[] skinnedMeshes = new SkinnedMeshRenderer[0];

	public AnimationSignalData[] signalDataList = new AnimationSignalData[0];

	/// <summary>
	/// Base playback speeds of single clips; clips not listed play at 1.
	/// </summary>
	public AnimationData[] animationDatas = new AnimationData[0];

	/// <summary>
	/// Clips a normal attack picks from at random.
	/// </summary>
	public List<string> normalAttackAnimations = new List<string>();

	/// <summary>
	/// Clips that loop until something else plays.
	/// </summary>
	private static readonly string[] loopAnimations = { "idle", "run", "dash", "wait", "vertigo" };

	private AI _ai;
	private SoundController _soundCtrl;
	private string curAniName;
	private float lastSignalTime = -1f;

	void Awake()
	{
		BindComponents();
	}

	void BindComponents()
	{
		if (_animation == null)
		{
			_animation = GetComponent<Animation>();
			if (_animation == null)
			{
				_animation = GetComponentInChildren<Animation>();
			}
		}
		if (_effectCtrl == null)
		{
			_effectCtrl = GetComponentInChildren<EffectController>();
		}
		if (_soundCtrl == null)
		{
			_soundCtrl = GetComponentInChildren<SoundController>();
		}
		if (skinnedMeshes == null || skinnedMeshes.Length == 0)
		{
			skinnedMeshes = GetComponentsInChildren<SkinnedMeshRenderer>();
		}
		if (signalDataList == null)
		{
			signalDataList = new AnimationSignalData[0];
		}
		if (_animation != null)
		{
			foreach (string name in loopAnimations)
			{
				AnimationState state = _animation[name];
				if (state != null)
				{
					state.wrapMode = WrapMode.Loop;
				}
			}
		}
	}

	/// <summary>
	/// Called by the AI once it has found its parts; the controller then plays for that AI.
	/// </summary>
	public void AwakeByAI(AI ai)
	{
		_ai = ai;
		BindComponents();
		if (_soundCtrl != null)
		{
			_soundCtrl.ai_ = ai;
		}
	}

	/// <summary>
	/// Plays a clip. A clip already playing keeps running unless isReplay restarts it; crossFade
	/// blends from the current clip instead of cutting. False when the model has no such clip.
	/// </summary>
	public bool Play(string aniName, bool isReplay = false, bool crossFade = true)
	{
		if (_animation == null || string.IsNullOrEmpty(aniName) || _animation[aniName] == null)
		{
			return false;
		}
		if (!isReplay && _animation.IsPlaying(aniName))
		{
			return true;
		}
		_animation.Rewind(aniName);
		_animation[aniName].speed = GetAnimationSpeed(aniName);
		if (crossFade)
		{
			_animation.CrossFade(aniName, 0.1f);
		}
		else
		{
			_animation.Play(aniName);
		}
		curAniName = aniName;
		lastSignalTime = -1f;
		return true;
	}

	public void PlayIdle()
	{
		Play("idle", false, true);
	}

	public void PlayRun()
	{
		Play("run", false, true);
	}

	public void PlayDash()
	{
		if (!Play("dash", false, true))
		{
			PlayRun();
		}
	}

	/// <summary>
	/// Stunned: the vertigo clip, or idle on models without one.
	/// </summary>
	public void PlayVertigo()
	{
		if (!Play("vertigo", false, true))
		{
			PlayIdle();
		}
	}

	/// <summary>
	/// With no name, whether any clip plays.
	/// </summary>
	public bool IsPlaying(string aniName = null)
	{
		if (_animation == null)
		{
			return false;
		}
		if (string.IsNullOrEmpty(aniName))
		{
			return _animation.isPlaying;
		}
		return _animation.IsPlaying(aniName);
	}

	public bool IsExist(string aniName)
	{
		return _animation != null && !string.IsNullOrEmpty(aniName) && _animation[aniName] != null;
	}

	public void Stop()
	{
		if (_animation != null)
		{
			_animation.Stop();
		}
		curAniName = null;
	}

	/// <summary>
	/// Applies the AI's current move and attack speed to the clips: run and dash scale with move
	/// speed, attack clips with attack speed, each relative to the unit's base value.
	/// </summary>
	public void UpdateAnimationSpeed()
	{
		if (_animation == null)
		{
			return;
		}
		foreach (AnimationState state in _animation)
		{
			state.speed = GetAnimationSpeed(state.name);
		}
	}

	float GetAnimationSpeed(string aniName)
	{
		float speed = 1f;
		if (animationDatas != null)
		{
			foreach (AnimationData ad in animationDatas)
			{
				if (ad != null && ad.aniName == aniName && ad.speed > 0f)
				{
					speed = ad.speed;
				}
			}
		}
		if (_ai == null || _ai.data == null || _ai.aIPropertyModel == null)
		{
			return speed;
		}
		AIPropertyModel baseModel = _ai.aIPropertyModel;
		if ((aniName == "run" || aniName == "dash") && baseModel.ConstSpe > 0f && _ai.data.spe > 0f)
		{
			speed *= _ai.data.spe / baseModel.ConstSpe;
		}
		else if (IsNormalAttack(aniName) && baseModel.ConstAttSpe > 0f && _ai.data.attSpe > 0f)
		{
			speed *= _ai.data.attSpe / baseModel.ConstAttSpe;
		}
		return speed;
	}

	bool IsNormalAttack(string aniName)
	{
		return aniName == "attack" || aniName == "c_attack" || normalAttackAnimations.Contains(aniName);
	}

	/// <summary>
	/// Projectile or effect name carried by the clip's skill signal; empty when it has none.
	/// </summary>
	public string FindSignalParamByAniName(string aniName)
	{
		foreach (AnimationSignalData data in signalDataList)
		{
			if (data != null && data.aniName == aniName && data.signalType == SignalType.Skill)
			{
				return data.signalParam ?? string.Empty;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// First signal frame of that type in the clip, or 0 when it has none.
	/// </summary>
	public float GetFirstSignalFrame(string aniName, SignalType signalType)
	{
		foreach (AnimationSignalData data in signalDataList)
		{
			if (data == null || data.aniName != aniName || data.signalType != signalType)
			{
				continue;
			}
			int[] frames = ParseFrames(data.signalFrames);
			if (frames.Length > 0)
			{
				return frames[0];
			}
		}
		return 0f;
	}

	public void SendEffectSignal(string signalName)
	{
		if (_effectCtrl != null)
		{
			_effectCtrl.PlayEffect(signalName);
		}
	}

	public void SendSoundSignal(string signalName)
	{
		if (_soundCtrl != null)
		{
			_soundCtrl.PlaySound(signalName);
		}
	}

	public void StopAllEffects()
	{
		if (_effectCtrl != null)
		{
			_effectCtrl.StopAllEffects();
		}
	}

	/// <summary>
	/// After the clips advanced this frame: fires every signal frame the current clip passed since
	/// the last check. A clip that ended this frame counts as having reached its end.
	/// </summary>
	void LateUpdate()
	{
		if (_animation == null || string.IsNullOrEmpty(curAniName))
		{
			return;
		}
		AnimationState state = _animation[curAniName];
		if (state == null)
		{
			curAniName = null;
			return;
		}
		float now;
		bool ended = false;
		if (state.enabled)
		{
			now = state.time;
			// A looping clip that wrapped starts its signals again.
			if (state.length > 0f && state.wrapMode == WrapMode.Loop)
			{
				now = state.time % state.length;
				if (now < lastSignalTime)
				{
					FireSignals(curAniName, lastSignalTime, state.length);
					lastSignalTime = -1f;
				}
			}
		}
		else
		{
			now = state.length;
			ended = true;
		}
		string aniName = curAniName;
		float from = lastSignalTime;
		lastSignalTime = now;
		FireSignals(aniName, from, now);
		if (ended && curAniName == aniName)
		{
			curAniName = null;
		}
	}

	void FireSignals(string aniName, float from, float to)
	{
		for (int i = 0; i < signalDataList.Length; i++)
		{
			AnimationSignalData data = signalDataList[i];
			if (data == null || data.aniName != aniName)
			{
				continue;
			}
			int[] frames = ParseFrames(data.signalFrames);
			for (int f = 0; f < frames.Length; f++)
			{
				float at = frames[f] / FramesPerSecond;
				if (at <= from || at > to)
				{
					continue;
				}
				SendSignal(data, f, frames.Length);
			}
		}
	}

	void SendSignal(AnimationSignalData data, int index, int count)
	{
		switch (data.signalType)
		{
			case SignalType.Skill:
				if (_ai != null && _ai._skillManager != null)
				{
					AnimationHitType hitType = index == 0 ? AnimationHitType.firstHit
						: (index == count - 1 ? AnimationHitType.lastHit : AnimationHitType.otherHit);
					_ai._skillManager.OnSignal(data.signalParam, hitType);
				}
				break;
			case SignalType.Effect:
				SendEffectSignal(data.signalParam);
				break;
			case SignalType.Sound:
				SendSoundSignal(data.signalParam);
				break;
		}
	}

	static int[] ParseFrames(string signalFrames)
	{
		if (string.IsNullOrEmpty(signalFrames))
		{
			return new int[0];
		}
		List<int> frames = new List<int>();
		foreach (string part in signalFrames.Split(','))
		{
			int frame;
			if (int.TryParse(part.Trim(), out frame))
			{
				frames.Add(frame);
			}
		}
		return frames.ToArray();
	}
}
