/*
 * Builds a strip of tab buttons from a list of TabButtonInfo and keeps exactly one of them shown
 * as selected. Init picks one of four anchors by buttonState (1 for chat, 2 for activity,
 * otherwise horizontal or vertical), points that anchor at the given target, and creates each
 * button under the anchor's UIGrid through AddTabButton. Each TabButton gets a reference back to
 * this component, and its click returns here through OnClickOneTabButton. Init must run before
 * AddTabButton, because AddTabButton parents every button to the grid that Init looks up.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Describes one tab: its localization key, icon, click action, optional red point and teach id;
/// tabButton is filled in only when the button is created.
/// </summary>
[Serializable]
public class TabButtonInfo
{
    public string buttonName;
    public string buttonIcon;
    public EventDelegate eventDelegate;
    [HideInInspector]
    public TabButton tabButton;
    //红点元素所用到的属性
    public RedPointData redPointData;
    public string teachButtonId;

    public CanClick canClick;
    /// <summary>
    /// A non-empty returned string blocks the click and is shown as a tip by TabButton.OnClick;
    /// null or empty lets the click through.
    /// </summary>
    public delegate string CanClick();
};

public class MainPageTab : MonoBehaviour
{
    UIGrid grid;
    public GameObject tabButtonPrefab;
    public GameObject redPointPrefab;
    public bool isHorizontal;
    public int buttonState;
    public UIAnchor vAnchor;
    public UIAnchor hAnchor;
    public UIAnchor chatAnchor;
    public UIAnchor activityAnchor;

    List<TabButton> tabButtonList = new List<TabButton>();

    public int hTabWidth;
    public NguiItemDataContext itemDataContext;
    public List<GameObject> Init(List<TabButtonInfo> tabButtonInfos, GameObject anchorTarget, bool isHorizontal, int hTabWidth, int hTabGridWidth, int buttonState, bool isCanDrag)
    {
        // A width of 0 falls back to 140, so with hTabGridWidth 10 a horizontal grid gets cells
        // 150 wide.
        this.hTabWidth = hTabWidth == 0 ? 140 : hTabWidth;
        this.isHorizontal = isHorizontal;
        this.buttonState = buttonState;

        //由于横纵两种显示方式中，有一些特殊性，所以不能仅靠 vAnchor或hAnchor 来判断是否显示
        if (buttonState == 1)
        {
            chatAnchor.gameObject.SetActive(true);
            hAnchor.gameObject.SetActive(false);
            vAnchor.gameObject.SetActive(false);
            activityAnchor.gameObject.SetActive(false);
        }
        else if(buttonState == 2)
        {
            chatAnchor.gameObject.SetActive(false);
            hAnchor.gameObject.SetActive(false);
            vAnchor.gameObject.SetActive(false);
            activityAnchor.gameObject.SetActive(true);
        }
        else
        {
            chatAnchor.gameObject.SetActive(false);
            hAnchor.gameObject.SetActive(isHorizontal);
            vAnchor.gameObject.SetActive(!isHorizontal);
            activityAnchor.gameObject.SetActive(false);
        }

        UIAnchor nowAnchor = null;
        if (buttonState == 1)
        {
            nowAnchor = chatAnchor;
        }
        else if (buttonState == 2)
        {
            nowAnchor = activityAnchor;
        }
        else
        {
            nowAnchor = isHorizontal ? hAnchor : vAnchor;
        }

        // With runOnlyOnce false, the anchor keeps following anchorTarget instead of placing
        // itself once.
        nowAnchor.container = anchorTarget;
        nowAnchor.runOnlyOnce = false;
        grid = nowAnchor.transform.GetComponentInChildren<UIGrid>();
        List<GameObject> buttonsTrans = new List<GameObject>();
        // The returned list keeps the order of tabButtonInfos.
        foreach (TabButtonInfo info in tabButtonInfos)
        {
            GameObject button = AddTabButton(info, isCanDrag);
            buttonsTrans.Add(button);
        }

        // Cell width is set before Reposition so the layout uses tab width plus gap; vertical
        // grids keep their own cell size.
        if (isHorizontal)
        {
            grid.cellWidth = this.hTabWidth + hTabGridWidth;
        }
        grid.Reposition();
        return buttonsTrans;
    }

    GameObject AddTabButton(TabButtonInfo tabButtonInfo, bool isCanDrag)
    {
        GameObject go = Instantiate(tabButtonPrefab) as GameObject;
		TabButton tabButton = go.GetComponent<TabButton>();
		tabButton.pageTab = this;
        tabButton.Init(tabButtonInfo,isHorizontal, hTabWidth, buttonState);
		tabButtonInfo.tabButton = tabButton;
        // Without drag, the UIDragScrollView is removed so dragging on the tab does not move the
        // surrounding scroll view.
        if (!isCanDrag && go.GetComponent<UIDragScrollView>())
        {
            Destroy(go.GetComponent<UIDragScrollView>());
        }
		tabButtonList.Add(tabButton);
        go.transform.parent = grid.gameObject.transform;

        if(tabButtonInfo.redPointData != null)
        {
            // A red point is made only when its data has a non-zero ID or a method name; it is
            // named "redPoint" because TabButton.OnClick looks it up by that name.
            if (tabButtonInfo.redPointData.ID != 0 || !string.IsNullOrEmpty(tabButtonInfo.redPointData.methodName))
            {
                GameObject redPointNew = (GameObject.Instantiate(redPointPrefab)) as GameObject;
                redPointNew.name = "redPoint";
                RedPointControl redPointControl = redPointNew.GetComponent<RedPointControl>();
                redPointControl.redPointData = tabButtonInfo.redPointData;
                redPointNew.transform.parent = go.transform;
                redPointNew.transform.localPosition = Vector3.zero;
            }
        }

		if (!string.IsNullOrEmpty(tabButtonInfo.teachButtonId))
		{
            go.AddComponent<TeachGUIButton>().buttonID = tabButtonInfo.teachButtonId;
		}
        return go;
    }

    /// <summary>
    /// Buttons are compared by reference: the match is selected and every other one cleared, so a
    /// button not in the list leaves all of them cleared.
    /// </summary>
    public void OnClickOneTabButton(TabButton tabButton)
    {
        foreach (TabButton item in tabButtonList)
        {
            if (item == tabButton)
            {
                item.SetSelect(true);
            }
            else
            {
                item.SetSelect(false);
            }
        }
    }
}
