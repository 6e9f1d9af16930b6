/*
 * On Start, shows the mouse cursor and sets the first UISprite found on this object or its
 * children to a fixed sprite, doubled scale and fixed local position.
 */
using UnityEngine;

public class MainGUI : MonoBehaviour
{
    UIAtlas m_uiAtlas;
    public GameObject Sprites;

    void Start()
    {
        Screen.showCursor = true;
        UISprite uis = GetComponentInChildren<UISprite>();
        uis.spriteName = "icon_xiaomei02";
        uis.transform.localScale = new Vector3(2f, 2f, 1f);
        uis.transform.localPosition = new Vector3(-50f, 15f, 0f);

    }

    // Update is called once per frame
    void Update()
    {

    }
}
