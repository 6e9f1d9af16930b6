/*
 * Hero info widget whose sprite is visible only while targetModel is set.
 */
using UnityEngine;

public class HeroInfoColor : MonoBehaviour
{
	public UISprite uipsprit;
	public Transform center;
	public UILabel label_heroName;
	public UILabel label_attack;
	public UILabel label_lv;
	public GameObject[] stars;
	public UIGrid starGrid;
	public GameObject targetModel;
  
	void Start()
	{
        
	} 
	
	void LateUpdate()
	{ 
		if (targetModel == null)
		{
			uipsprit.alpha = 0;
			return;
		}
		
		uipsprit.alpha = 1;
	}

	/// <summary>
	/// Turns on the first cnt stars and turns off the rest. A count above the number of stars
	/// leaves them unchanged, but the grid still repositions.
	/// </summary>
	public void SetStarCnt(int cnt)
	{ 
		if (cnt <= stars.Length)
		{
			for (int i = 0; i < stars.Length; ++i)
			{
				if (i < cnt)
				{
					stars[i].SetActive(true);
				}
				else
				{
					stars[i].SetActive(false);
				}
			} 
		}
		starGrid.Reposition();
	}
}
