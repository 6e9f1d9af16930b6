/*
 * Shows dropped rewards one at a time. PushDropData queues DropObjectData, and a coroutine started
 * in Start takes one entry per pass, sets the icon sprite from the equipment or item table and
 * replays the icon's tween. Entries are spaced 1.4 seconds apart. An empty queue is checked again
 * after a zero-length wait, and the icon is cleared at the start of every pass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RewardControl : MonoBehaviour {
    public GameObject rewardTextPrefab;
    public UISprite iconSprite;

    private Queue<DropObjectData> dropDataQueue = new Queue<DropObjectData>();

	// Use this for initialization
	void Start () {
        StartCoroutine("ShowDropData");
    }

    IEnumerator ShowDropData() {
        float waitTime = 0.0f;
        while (true) {
            iconSprite.spriteName = string.Empty;
            if(dropDataQueue.Count == 0) {
                waitTime = 0.0f;
            } else {
                DropObjectData dod = dropDataQueue.Dequeue();
                string equipId = dod.EquipId;
                if(!string.IsNullOrEmpty(equipId)) {
                    string iconName = null;
                    // Ids starting with "11" take the icon column from EquipMgr, and ids starting
                    // with "12" take the image column from ItemMgr. Any other id leaves iconName
                    // null, so the sprite stays blank while the tween still plays.
                    if(equipId.IndexOf("11") == 0) {
                        iconName = EquipMgr.instance._GetValueByPropertyName(equipId, EquipKey.icon.ToString() + "");
                    } else if(equipId.IndexOf("12") == 0) {
                        iconName = ItemMgr.instance._GetValueByPropertyName(equipId, ItemKey.image.ToString() + "");
                    }
                    iconSprite.spriteName = iconName;
                    UIPlayTween iconTween = iconSprite.GetComponent<UIPlayTween>();
                    iconTween.resetOnPlay = true;
                    iconTween.Play(true);
                }
                waitTime = 1.4f;
            }
            yield return new WaitForSeconds(waitTime);
        }
    }

    IEnumerator DestroyRewardObject(GameObject textObj) {
        yield return new WaitForSeconds(1.4f);
        Destroy(textObj);
    }

    public void PushDropData(DropObjectData dod) {
        dropDataQueue.Enqueue(dod);
    }
}
