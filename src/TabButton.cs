/*
 * One tab of a MainPageTab strip. Init picks the visual variant by buttonState as MainPageTab
 * does, finds the selected and unselected sprites, their labels and the icon inside that variant,
 * and sizes the widget and collider to the selected sprite. OnClick checks canClick, runs the
 * stored action and marks the red point, then LightTab has pageTab select this tab and moves the
 * panel to it. pageTab must be set before any click; MainPageTab sets it before calling Init.
 */
using UnityEngine;

public class TabButton : MonoBehaviour
{
	UILabel titleLabel;
	UISprite selectSprite;
	UISprite noSelectSprite;
	UISprite titleSprite;

    public string buttonName;
	TabButtonInfo info;
    public EventDelegate buttonAction;

	public MainPageTab pageTab;
    public GameObject hObj;
    public GameObject vObj;
	public GameObject chatObj;
    public GameObject activityObj;

    bool isHorizontal;

    UIPanel panel;
    //panel所依附的scollowView
    UIScrollView scroll;
    /// <summary>
    /// Exactly one of the two sprites is shown.
    /// </summary>
    public void SetSelect(bool isSelect)
    {
        selectSprite.gameObject.SetActive(isSelect);
        noSelectSprite.gameObject.SetActive(!isSelect);
    }

	public void Init(TabButtonInfo tabInfo, bool isHorizontal, int hTabWidth, int buttonState)
    {
		info = tabInfo;
        //由于横纵两种显示方式中，有一些特殊性，所以不能仅靠 vAnchor或hAnchor 来判断是否显示
		if (buttonState == 1)
        {
            chatObj.SetActive(true);
            hObj.SetActive(false);
            vObj.SetActive(false);
            activityObj.SetActive(false);
        }
        else if (buttonState == 2)
        {
            chatObj.SetActive(false);
            hObj.SetActive(false);
            vObj.SetActive(false);
            activityObj.SetActive(true);
        }
        else
        {
            chatObj.SetActive(false);
            hObj.SetActive(isHorizontal);
            vObj.SetActive(!isHorizontal);
            activityObj.SetActive(false);
        }

		GameObject nowObj;
		if(buttonState == 1)
		{
			nowObj = chatObj;
		}
        else if (buttonState == 2)
        {
            nowObj = activityObj;
        }
		else
		{
			nowObj = isHorizontal ? hObj : vObj;
		}

		// The chosen variant must have children named SelectIcon, NoSelectIcon and Icon, each with
		// a Label under the two state sprites.
		selectSprite = nowObj.transform.Find("SelectIcon").GetComponent<UISprite>();
		noSelectSprite = nowObj.transform.Find("NoSelectIcon").GetComponent<UISprite>();

		titleLabel = selectSprite.transform.Find("Label").GetComponent<UILabel>();
		titleLabel.text = DataSingleton<LocalizationMgr>.instance.GetValue(info.buttonName);

		// Both labels get the same localized name; titleLabel ends up pointing at the unselected
		// one.
		titleLabel = noSelectSprite.transform.Find("Label").GetComponent<UILabel>();
		titleLabel.text = DataSingleton<LocalizationMgr>.instance.GetValue(info.buttonName);
		titleSprite = nowObj.transform.Find("Icon").GetComponent<UISprite>();

		buttonName = info.buttonName;
		buttonAction = info.eventDelegate;
		// An empty icon name is replaced with a fixed one, and the change is written into the
		// shared TabButtonInfo.
		if (string.IsNullOrEmpty(info.buttonIcon))
		{
			info.buttonIcon = "xxxx";
		}

		// hTabWidth applies only to horizontal tabs in state 0; other layouts keep the sprite's
		// own width.
		if (buttonState == 0 && isHorizontal)
		{
			selectSprite.width = noSelectSprite.width = hTabWidth;
		}

        //设置tabButton的中心点位置
        UIWidget widget = transform.GetComponent<UIWidget>();
        // In state 2 the widget keeps its own size, while the collider still takes the sprite size
        // and is shifted 44 units right.
        if (buttonState != 2)
        {
            widget.width = selectSprite.width;
            widget.height = selectSprite.height;
        }
        BoxCollider collider = transform.GetComponent<BoxCollider>();
        collider.size = new Vector3(selectSprite.width, selectSprite.height, 1);
        if (buttonState == 2)
        {
            collider.center = new Vector3(44, 0);
        }
        else
        {
            collider.center = new Vector3(0, 0);
        }

		MakeTabIcon(tabInfo);
    }
	
	public void MakeTabIcon(TabButtonInfo tabInfo)
	{
		// When the isHorizontal field is false and canClick returns a message, a fixed sprite
		// replaces buttonIcon; calling this again re-evaluates canClick.
		if(!isHorizontal && tabInfo.canClick != null && !string.IsNullOrEmpty(tabInfo.canClick()))
		{
			titleSprite.spriteName = "teb_icon000";
		}
		else
		{
			titleSprite.spriteName = tabInfo.buttonIcon;
		}
		titleSprite.MakePixelPerfect();
	}

    public void OnClick()
    {
		if(info == null)
		{
			return;
		}

		if(info.canClick != null)
		{
			string tip = info.canClick();
			// A blocked click shows the tip and returns before the tab is selected.
			if(!string.IsNullOrEmpty(tip))
			{
				MonoSingleton<CommonPageMgr>.instance.BringTextTip(tip);
				return;
			}
		}

        if (buttonAction != null)
        {
            buttonAction.Execute();

            // The red point is the child that MainPageTab.AddTabButton names "redPoint"; it is
            // marked only after the action runs.
            if (transform.FindChild("redPoint") != null && transform.FindChild("redPoint").GetComponent<RedPointControl>() != null)
            {
                transform.FindChild("redPoint").GetComponent<RedPointControl>().FristSgin();
            }
        }

        // LightTab runs even with no action, so a tab without a delegate still becomes selected.
        LightTab();
    }

    public void LightTab()
    {
        pageTab.OnClickOneTabButton(this);

		// The panel and scroll view are looked up on the first call and then reused; a UIPanel
		// must be among the parents.
		if(panel == null)
		{
			panel = transform.GetComponentInParent<UIPanel>();
			scroll = panel.transform.GetComponent<UIScrollView>();
		}

		Tools.AutoMovePanel(panel, transform);
    }
}
