/*
 * Plays the object's legacy Animation only after delayTime seconds by turning off its automatic
 * play.
 */
using UnityEngine;
using System.Collections;

public class DelayAnimation : MonoBehaviour 
{
	public float delayTime;

	void Awake()
	{
		animation.playAutomatically = false;
	}
	IEnumerator Start()
	{
		yield return new WaitForSeconds(delayTime);
		animation.Play();
	}
	void Update () {
	
	}
}
