using UnityEngine;

/// <summary>
/// One skill tooltip for the lobby scenes: Show places it beside the pressed skill icon, Hide
/// closes it (on every scene change).
/// </summary>
public class TooltipUI : MonoBehaviour
{
	static TooltipUI instance_;

	public UILabel label;

	void Awake()
	{
		instance_ = this;
		gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		if (instance_ == this)
		{
			instance_ = null;
		}
	}

	/// <summary>
	/// x, y: icon position; size: icon size. The tip hangs below the icon, on its left for a
	/// right-aligned icon row and on its right otherwise.
	/// </summary>
	public static void Show(int character, int skillNo, float x, float y, float size, TextAnchor alignment, int depth)
	{
		if (instance_ == null)
		{
			return;
		}
		bool right = alignment == TextAnchor.UpperRight;
		instance_.transform.localPosition = new Vector3(right ? x - size : x + size, y - size, -depth);
		if (instance_.label != null)
		{
			instance_.label.text = DataSingleton<LocalizationMgr>.instance.GetValue(string.Format("skill_{0}_{1}", character, skillNo));
		}
		instance_.gameObject.SetActive(true);
	}

	public static void Hide()
	{
		if (instance_ != null)
		{
			instance_.gameObject.SetActive(false);
		}
	}
}
