/*
 * Tweened page that rebuilds its tab list and broadcasts RefreshRedPoints each time it is about to
 * show.
 */
using UnityEngine;


public class PageGHugemoney :TweenPage {


    protected override void Awake()
    {
       
        base.Awake();
    }
    protected override void OnPreBringIn()
    {
       
        base.OnPreBringIn();
        RefreshTabButton();

        Messenger.Broadcast("RefreshRedPoints");
       
    }
    private void RefreshTabButton()
    {
        // Tabs are cleared before the two entries are added, so entering the page again does not
        // stack duplicate tabs.
        ClearTab();
        TabButtonInfo tab = new TabButtonInfo();
        tab.buttonName = DataSingleton<LocalizationMgr>.instance.GetValue("战队争霸");
        EventDelegate del = new EventDelegate(this, "OnClickTab");
        // Each tab's delegate calls OnClickTab with the page name placed in its first parameter.
        del.parameters[0].value = "PageGuildNHall";
        tab.eventDelegate = del;
        tabButtons.Add(tab);

        TabButtonInfo tab1 = new TabButtonInfo();
        tab1.buttonName = DataSingleton<LocalizationMgr>.instance.GetValue("积分排行");
        EventDelegate del1 = new EventDelegate(this, "OnClickTab");
        del1.parameters[0].value = "PageGuildNHall";
        tab1.eventDelegate = del1;
        tabButtons.Add(tab1);
    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
