using UnityEngine;

/// <summary>
/// Anchor of a unit's HP bar, set above the model's head. Init puts the bar prefab under the HUD
/// root, where a UIFollowTarget keeps it over this anchor; the AI then drives uiSlider with the
/// HP and fades the bar through its panel. The bar goes when the anchor goes.
/// </summary>
public class HPBar : MonoBehaviour
{
	[HideInInspector]
	public UISlider uiSlider;
	[HideInInspector]
	public UIPanel panel;

	private GameObject bar;

	/// <summary>
	/// Builds the bar from prefab (loaded from assetPath, which is then released); a second call
	/// replaces the bar. Nothing happens without a HUD root.
	/// </summary>
	public void Init(GameObject prefab, string assetPath)
	{
		if (prefab == null || HUDRoot.go == null)
		{
			return;
		}
		if (bar != null)
		{
			Destroy(bar);
		}
		bar = NGUITools.AddChild(HUDRoot.go, prefab);
		if (!string.IsNullOrEmpty(assetPath))
		{
			MonoSingleton<AssetBundleLoadMgr>.instance.Unload(assetPath);
		}
		UIFollowTarget follow = bar.GetComponent<UIFollowTarget>();
		if (follow == null)
		{
			follow = bar.AddComponent<UIFollowTarget>();
		}
		follow.target = transform;
		uiSlider = bar.GetComponentInChildren<UISlider>();
		panel = bar.GetComponent<UIPanel>();
		if (panel == null)
		{
			panel = bar.GetComponentInChildren<UIPanel>();
		}
	}

	// The bar lives under the HUD root, so hiding the anchor hides it too.
	void OnEnable()
	{
		if (bar != null)
		{
			bar.SetActive(true);
		}
	}

	void OnDisable()
	{
		if (bar != null)
		{
			bar.SetActive(false);
		}
	}

	void OnDestroy()
	{
		if (bar != null)
		{
			Destroy(bar);
		}
	}
}
