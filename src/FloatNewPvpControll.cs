/*
 * Shows up to maxShow kill notices stacked on screen, driven by the "AddFloatNewPvpKillItem"
 * message. Each new notice comes from a pooled stack or is cloned from the item prefab. Notices
 * already visible are told to shift up one slot. A notice hands itself back through Push when it
 * hides, which also drops it from the visible list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FloatNewPvpControll : MonoBehaviour {

	public GameObject item;
	public int maxShow = 3;

	private Stack<FloatNewPvpKillItem> poorItems = new Stack<FloatNewPvpKillItem>();
	private List<FloatNewPvpKillItem> showItems = new List<FloatNewPvpKillItem>();

	void Awake () {
		Messenger<FloatNewPvpKillData>.AddListener ("AddFloatNewPvpKillItem", AddItem);
	}

	void OnDestroy () {
		Messenger<FloatNewPvpKillData>.RemoveListener ("AddFloatNewPvpKillItem", AddItem);
	}

	private void AddItem (FloatNewPvpKillData data) {
		// When the list is full, the oldest notice is hidden first. Its Hide calls Push, which
		// removes it from showItems before the loop below moves the rest.
		if (showItems.Count == maxShow) {
			FloatNewPvpKillItem item = showItems[0];
			item.Hide ();
		}
		for (int i = 0; i < showItems.Count; i++) {
			FloatNewPvpKillItem show = showItems[i];
			show.Move (true);
		}
		FloatNewPvpKillItem newItem = Pop ();
		newItem.SetData (data);
		newItem.Move (false);

		// Keeps the same notice from being listed twice.
		if (!showItems.Contains (newItem)) {
			showItems.Add (newItem);
		}
	}

	private FloatNewPvpKillItem Pop () {
		FloatNewPvpKillItem itemTemp = null;
		if (poorItems.Count == 0) {
			// The clone is parented under this controller so the notice's GetComponentInParent
			// lookup finds it.
			GameObject go = Instantiate (item) as GameObject;
            go.name = item.name;
			go.transform.parent = transform;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
			itemTemp = go.transform.GetComponent<FloatNewPvpKillItem> ();
		} else {
			itemTemp = poorItems.Pop ();
		}
		return itemTemp;
	}

    public void Push(FloatNewPvpKillItem item) {
		poorItems.Push (item);
		if (showItems.Contains (item)) {
			showItems.Remove (item);
		}
    }
}
