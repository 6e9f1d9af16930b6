/*
 * Tween page with no behaviour of its own; Start and Update are empty.
 */
using UnityEngine;

public class PageHuntRule : TweenPage {

	void Start () {
	}
	
	void Update () {
	}
}
