/*
 * Lays out visible children in a centered horizontal row spaced by distance, and also runs in edit
 * mode so the layout updates while editing.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class CenterGrid : MonoBehaviour {

    //间距
    public float distance;

    void Start()
	{
        Sort ();
    }

    // Update is called once per frame
    void Update()
    {
        // Application.isEditor is also true in play mode inside the editor, so there the grid
        // re-sorts every frame, while a built player sorts only once in Start.
        if (Application.isEditor) {
            Sort ();
        }
    }

    public void Sort(){
        List<Transform> list = new List<Transform> ();
        for (int i = 0; i < this.transform.childCount; i++) {
            Transform tran = this.transform.GetChild (i);
            if (IsWigetEnable (tran.gameObject))
                list.Add (tran);
        }

        if(list.Count > 1){
            // With three visible children and distance 100, the row spans 200, so the children go
            // to x = -100, 0 and 100, with y and z reset to 0.
            float totleSize = (list.Count - 1) * distance;
            float startPosX = -totleSize / 2;
            for (int i = 0; i < list.Count; i++) {
                float posX = startPosX+i*distance;
                Transform child = list [i];
                child.localPosition = new Vector3 (posX,0,0);
            }
        }else if(list.Count == 1){
            list [0].localPosition = Vector3.zero;
        }

    }

    /// <summary>
    /// A child counts as visible if any UIWidget found on it or below it is enabled.
    /// </summary>
    bool IsWigetEnable(GameObject target){
        UIWidget[] widgets = target.GetComponentsInChildren<UIWidget> ();
        if (widgets == null)
            return false;
        foreach (var item in widgets) {
            if (item.enabled)
                return true;
        }
        return false;
    }
}
