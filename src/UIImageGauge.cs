using UnityEngine;

/// <summary>
/// Gauge drawn as a row of images (grade stars, keys): SetCount shows the first n of them.
/// </summary>
public class UIImageGauge : MonoBehaviour
{
	public GameObject[] images;

	public void SetCount(int count)
	{
		for (int i = 0; i < images.Length; i++)
		{
			images[i].SetActive(i < count);
		}
	}
}
