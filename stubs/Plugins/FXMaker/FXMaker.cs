// Stand-in for the FXMaker effect scripts (NcEffectBehaviour, NcCurveAnimation, NcParticleSystem, NgObject).
using UnityEngine;

/// <summary>
/// Effect components report animation state; the curve animation times delay plus duration from its
/// last enable; NgObject destroys, relayers or toggles children.
/// </summary>
public class NcEffectBehaviour : MonoBehaviour
{
	// -1: no animation of its own; 0: finished; 1: playing.
	public virtual int GetAnimationState()
	{
		return -1;
	}

	// Textures here load with their materials, so there is nothing to warm up ahead.
	public static void PreloadTexture(GameObject go)
	{
	}
}

public class NcCurveAnimation : NcEffectBehaviour
{
	public float m_fDelayTime;
	public float m_fDurationTime;

	float startTime = -1f;

	void OnEnable()
	{
		startTime = Time.time;
	}

	public override int GetAnimationState()
	{
		if (!enabled || !gameObject.activeInHierarchy || startTime < 0f) return -1;
		return Time.time - startTime < m_fDelayTime + m_fDurationTime ? 1 : 0;
	}
}

public class NcParticleSystem : NcEffectBehaviour
{
}

public static class NgObject
{
	public static bool IsActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	public static void RemoveAllChildObject(GameObject parent, bool immediate)
	{
		Transform t = parent.transform;
		for (int i = t.childCount - 1; i >= 0; i--)
		{
			GameObject child = t.GetChild(i).gameObject;
			if (immediate) Object.DestroyImmediate(child);
			else Object.Destroy(child);
		}
	}

	public static void ChangeLayerWithChild(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++) ChangeLayerWithChild(t.GetChild(i).gameObject, layer);
	}

	public static void SetActiveRecursively(GameObject go, bool active)
	{
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++) SetActiveRecursively(t.GetChild(i).gameObject, active);
		go.SetActive(active);
	}
}
