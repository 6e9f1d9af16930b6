using UnityEngine;

public class SetRenderQueue : MonoBehaviour {
	
	public int renderQueue ;
	
	// Use this for initialization
	void Start () {
		// Adds an offset to the existing queue instead of replacing it.
		renderer.material.renderQueue += renderQueue;
	}
	
}
