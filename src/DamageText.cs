/*
 * Puts a HUD text under the shared HUD root that follows this object, and destroys it along with
 * this component.
 */
using UnityEngine;

public class DamageText : MonoBehaviour
{
    private HUDText mText;

    public HUDText hudText {
        get { return mText; }
    }

    public void Init(GameObject prefab) {
        // With no HUD root, the component removes itself and mText stays null.
        if (HUDRoot.go == null) {
            Destroy(this);
            return;
        }
        
        GameObject go = NGUITools.AddChild(HUDRoot.go, prefab);
        mText = go.GetComponentInChildren<HUDText>();
        UIFollowTarget follow =  go.AddComponent<UIFollowTarget>();
        follow.target = transform;
    }

    private void OnDestroy() {
        if (null != mText) {
            Destroy(mText.gameObject);
        }
    }
}
