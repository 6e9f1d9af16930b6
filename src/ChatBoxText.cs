/*
 * Keeps the BoxCollider sized to the UILabel every frame, spanning x from 0 to the label width.
 */
using UnityEngine;

public class ChatBoxText : MonoBehaviour {

    private UILabel label;
    private BoxCollider box;

	void Start () {
        label = this.transform.GetComponent<UILabel> ();
        box = this.transform.GetComponent<BoxCollider> ();
    }
	
	void Update () {
        if (label == null || !label.enabled)
            return;
        // A label 200 wide gives a box centered at x = 100 with width 200.
        box.center = new Vector3 (label.width / 2,0,0);
        box.size = new Vector3 (label.width, label.height,0);
	}
}
