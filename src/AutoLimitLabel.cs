/*
 * Each frame trims the panel's clip region on the left by the width of a visible, non-empty prefix
 * label, and moves this object's label to sit just past that prefix.
 */
using UnityEngine;

public class AutoLimitLabel : MonoBehaviour {
	public UIPanel panel;
	public UILabel prefixLabel;

	Vector4 clip;
	Vector3 beginPos;
	UILabel label;
	Vector3 beginPanelPos;

	// Use this for initialization
	void Start () {
		clip=panel.baseClipRegion;
		label=transform.GetComponent<UILabel>();
		beginPos=label.transform.localPosition+new Vector3(5,0,0);

		beginPanelPos=panel.transform.localPosition;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		int width=!string.IsNullOrEmpty(prefixLabel.text) && prefixLabel.enabled ? prefixLabel.width:0;

		panel.baseClipRegion=new Vector4(clip.x+width/2f,clip.y,clip.z-width,clip.w);

		if(label.width<=panel.baseClipRegion.z){
			label.transform.localPosition=new Vector3(beginPos.x+width,beginPos.y,beginPos.z);
		}else{
			// Overflow example: a clip width of 200 and a prefix of 40 leave 160, so a 190-wide
			// label moves 30 left and its end stays inside the clip.
			label.transform.localPosition=new Vector3(beginPos.x+width-(label.width-panel.baseClipRegion.z),beginPos.y,beginPos.z);
		}
	}
}
