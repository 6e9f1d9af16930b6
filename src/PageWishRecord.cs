/*
 * Shows the guild wish donation history: each 'BrushGuildWishRecordData' message replaces the list
 * bound in the shared WishRecordContext. Awake registers the page with MainPageMgr and subscribes,
 * and OnDestroy unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageWishRecord : TweenPage {
    private WishRecordContext Context;
    protected override void Awake()
    {
        base.Awake();
        Context = MonoSingleton<MainPageMgr>.instance.Context.wishRecordContext;
        MonoSingleton<MainPageMgr>.instance.Context.pageWishRecord = this;
        Messenger<List<object>>.AddListener("BrushGuildWishRecordData", BindData);
    }

    private void OnDestroy()
    {
        Messenger<List<object>>.RemoveListener("BrushGuildWishRecordData", BindData);
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
    }
    void BindData(List<object> dic)
    {
        List< WishRecordInfor> li = new List<WishRecordInfor>();
        // Walks the received list from last to first, so the bound list is in the reverse of the
        // received order.
        for (int i = dic.Count - 1; i >= 0 ; i--)
        {
            Dictionary<string, object> tempDic = dic[i] as Dictionary<string, object>;
            WishRecordInfor item = new WishRecordInfor();
            // Each entry needs 'time', 'ssId', 'tName' and 'type' keys; a missing key throws, and
            // 'time' must parse as a long.
            item.WTime = Tools.GetTimeFormatByTimePoint(long.Parse(tempDic["time"].ToString()));


            string mName = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(tempDic["ssId"].ToString(), ItemKey.name);
            string wName = tempDic["tName"].ToString();
            // Type '1' formats the line as a donation from the player to tName. Any other value
            // formats it as a donation from tName to the player. Both name the item taken from
            // ItemMgr.
            if (tempDic["type"].ToString() == "1")
            {

                item.WContent = DataSingleton<LocalizationMgr>.instance.GetValue("您向[ffc720]{0}[-]捐赠1颗[cf36da]{1}[-]", wName, mName);
            }
            else
            {
                item.WContent = DataSingleton<LocalizationMgr>.instance.GetValue("[ffc720]{0}[-]向您捐赠1颗[cf36da]{1}[-]", wName, mName);
            }

            li.Add(item);

        }
        StartCoroutine(Tools.DelayCopyContextList(li, Context.WishRecordList));
        // The coroutine has not copied the rows yet, so the count is taken from the new list
        // rather than the bound one.
        if (li.Count >= 1)
        {
            Context.NoData = false;
        }
        else
        {
            Context.NoData = true;
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
