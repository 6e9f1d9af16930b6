using UnityEngine;

/// <summary>
/// Attaches to a scene object with empty Start and Update, so it has no behaviour at runtime.
/// </summary>
public class ChangeScenceDealWithData : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
