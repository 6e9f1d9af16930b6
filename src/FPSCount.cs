/*
 * Counts frames in roughly one-second windows and writes the last window's count to the label
 * every frame.
 */
using UnityEngine;

public class FPSCount : MonoBehaviour
{ 
	public UILabel label;
	float timeA = 0;
	public int fps;
	public int lastFPS;
	
	void Start()
	{
		label = GetComponent<UILabel>();
	}

	void Update()
	{ 
		if (Time.time - timeA <= 1)
		{
			fps++;
		}
		else
		{ 
			lastFPS = fps+1;
			timeA = Time.time; 
			fps = 0;
		} 
		label.text = "FPS : " + lastFPS;
	}
}
