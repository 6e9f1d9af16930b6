using UnityEngine;

/// <summary>
/// Switches the old team screens: the bag panel and the hero panel it can be opened from.
/// </summary>
public class PageControl : MonoSingleton<PageControl>
{
	public GameObject bagPanel;
	public GameObject heroPanel;

	/// <summary>
	/// Opens or closes the bag; when the bag belongs to the hero panel, that panel is hidden while
	/// the bag is open and shown again when it closes.
	/// </summary>
	public void BringBagPanel(bool isIn, bool isFromHeroPage)
	{
		if (bagPanel != null)
		{
			bagPanel.SetActive(isIn);
		}
		if (isFromHeroPage && heroPanel != null)
		{
			heroPanel.SetActive(!isIn);
		}
	}
}
