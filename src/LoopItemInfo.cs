/*
 * Tags a looping-list item with its shown value and half group, and broadcasts itself as
 * "LoopItemClick" when clicked.
 */
using UnityEngine;

public class LoopItemInfo : MonoBehaviour {

	public int index;
	public int groupID;

	void OnClick () {
		Messenger<LoopItemInfo>.Broadcast ("LoopItemClick", this);
	}
}
