/*
 * At start, adds a TeachGUIButton carrying buttonId when the parent object's name equals gName,
 * otherwise removes any TeachGUIButton already on this object.
 */
using System;
using UnityEngine;
public class AutoAddTeachBtn : MonoBehaviour
{
    public GameObject parent;
    public string gName = "0";
    public string buttonId = string.Empty;
    private void Start()
    {
        if (this.parent.name.Equals(this.gName))
        {
            TeachGUIButton teachGUIButton = base.gameObject.AddComponent<TeachGUIButton>();
            teachGUIButton.buttonID = this.buttonId;
        }
        else if (base.gameObject.GetComponent<TeachGUIButton>())
        {
            UnityEngine.Object.Destroy(base.gameObject.GetComponent<TeachGUIButton>());
        }
    }
}
