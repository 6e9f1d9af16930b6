using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The effects of a character model, played by name when its AnimationController sends an effect
/// signal ("hit", "caution", "dash_atk", a skill's effect...). Effects that follow the model are
/// kept in DestroyGoList until they end or StopAllEffects clears them.
/// </summary>
public class EffectController : MonoBehaviour
{
	[System.Serializable]
	public class sEffectPair
	{
		public string signalName;
		public GameObject effect;
		public EffectBaseY effectBaseY = EffectBaseY.Bottom;
		/// <summary>
		/// Attached to the model, so it moves with it and is removed with the model's effects.
		/// </summary>
		public bool isFollow;
		public float lifeTime = 3f;
	}

	public sEffectPair[] effectPairs = new sEffectPair[0];

	[HideInInspector]
	public List<GameObject> DestroyGoList = new List<GameObject>();

	/// <summary>
	/// Spawns every effect paired with the signal, at the model's feet, centre or top.
	/// </summary>
	public void PlayEffect(string signalName)
	{
		if (string.IsNullOrEmpty(signalName) || effectPairs == null)
		{
			return;
		}
		DestroyGoList.RemoveAll(go => go == null);
		foreach (sEffectPair pair in effectPairs)
		{
			if (pair == null || pair.effect == null || pair.signalName != signalName)
			{
				continue;
			}
			Vector3 position = transform.position + new Vector3(0f, GetBaseY(pair.effectBaseY), 0f);
			GameObject go = Instantiate(pair.effect, position, transform.rotation) as GameObject;
			if (pair.isFollow)
			{
				go.transform.parent = transform;
				DestroyGoList.Add(go);
			}
			if (pair.lifeTime > 0f)
			{
				Destroy(go, pair.lifeTime);
			}
		}
	}

	public void StopAllEffects()
	{
		foreach (GameObject go in DestroyGoList)
		{
			if (go != null)
			{
				Destroy(go);
			}
		}
		DestroyGoList.Clear();
	}

	float GetBaseY(EffectBaseY baseY)
	{
		if (baseY == EffectBaseY.Bottom)
		{
			return 0f;
		}
		AI ai = transform.parent != null ? transform.parent.GetComponentInChildren<AI>() : null;
		float height = (ai != null && ai._navAgent != null ? ai._navAgent.height : 2f) * transform.localScale.y;
		return baseY == EffectBaseY.Top ? height : height / 2f;
	}
}
