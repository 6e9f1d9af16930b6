/*
 * Runs the Midas room page. Each time the page is brought in, it reads the user's relic key count
 * and fills three box view models with the key cost taken from each box's raffle price. Choosing a
 * box fills a six-slot reward window with the items of that raffle's bag. Opening a box sends
 * request "7008" through HttpRequestControl, and a later "OnOpenMidasBox" message carries the
 * result, which refreshes the boxes and shows the reward page. Awake stores the page and reads the
 * shared context through MainPageMgr, so the box and window contexts can call back into the page.
 */
using EZData;
using System.Collections.Generic;
using UnityEngine;

public class PageMidasRoom : TweenPage {
    /// <summary>
    /// The page does not create this context. Awake takes the shared instance held by MainPageMgr's
    /// context.
    /// </summary>
    public PageMidasRoomContext Context;

    public UIPlayTween rewardPanel;

    protected override void Awake() {
        base.Awake();
        // The page must be registered here before any box or window context handles a click,
        // because their handlers reach the page through Context.pageMidasRoom.
        MonoSingleton<MainPageMgr>.instance.Context.pageMidasRoom = this;
        Context = MonoSingleton<MainPageMgr>.instance.Context.pageMidasRoomContext;

        // This listener is paired with the removal in OnDestroy.
        Messenger<string>.AddListener("OnOpenMidasBox", OnOpenMidasBox);
    }

    private void OnDestroy() {
        Messenger<string>.RemoveListener("OnOpenMidasBox", OnOpenMidasBox);
    }

    protected override void OnPreBringIn() {
        base.OnPreBringIn();
        RefreshRoomBox();
    }

    private void RefreshRoomBox() {
        Context.KeyCount = DataSingleton<UserMgr>.instance.GetValue(UserKey.relicKey.ToString());

        int boxCount = int.Parse(DataSingleton<UserMidasMgr>.instance.GetValue(UserMidasKey.chest.ToString()));

        // The three box contexts are created only once. Later refreshes rewrite the same contexts,
        // so views bound to the collection keep their items.
        if (Context.BoxesCollection.Count == 0) {
            for (int i = 0; i < 3; ++i) {
                Context.BoxesCollection.Add(new MidasRoomBoxContext());
            }
        }

        for (int i = 0; i < Context.BoxesCollection.Count; ++i) {
            var mctx = Context.BoxesCollection.GetItem(i);
            mctx.boxIndex = i;
            string raffleID = GetRaffleId(mctx.boxIndex);
            // The raffle price field is split on '&' and its second field becomes the displayed
            // cost. For example, "x&5" gives "5".
            mctx.CostKey = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName(raffleID, RaffleKey.price + string.Empty).Split('&')[1];
        }
    }

    /// <summary>
    /// 打开盒子王的界面
    /// </summary>
    public void BringBoxInfoWindow(bool isBringIn, int index = 0) {
        // The window's contents are rebuilt only when it opens. On closing, only the tween plays,
        // with isBringIn as its direction.
        if (isBringIn) {
            RefreshBoxInfoWindow(index);
        }

        rewardPanel.Play(isBringIn);
    }

    private void RefreshBoxInfoWindow(int boxIndex) {
        string raffleId = GetRaffleId(boxIndex);
        // The title uses a 1-based number, so box index 0 shows 1.
        Context.roomBoxWindowCtx.Title = DataSingleton<LocalizationMgr>.instance.GetValue("{0}号许愿池",boxIndex+1);

        if (Context.roomBoxWindowCtx.MidasBoxItemCollection.Count == 0) {
            for (int i = 0; i < 6; i++) {
                Context.roomBoxWindowCtx.MidasBoxItemCollection.Add(new MidasBoxRewardContext());
            }
        }
        string bag = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName(raffleId, RaffleKey.bags1.ToString());
        // Every slot is hidden first, so slots filled for a box with more items don't stay visible
        // for a box with fewer.
        for (int i = 0; i < 6; ++i) {
            var mctx = Context.roomBoxWindowCtx.MidasBoxItemCollection.GetItem(i);
            mctx.IsShow = false;
        }
        int j = 0;
        // Scans every raffle item and fills slots in dictionary order for items whose bags value
        // equals this raffle's bags1. Each item string is "id&amount", so the id gives the icon
        // and the amount gives the count.
        foreach (var item in DataSingleton<RaffleItemMgr>.instance.IdDataDic.Values) {
            if (item[RaffleItemKey.bags.ToString()] == bag) {
                var mctx = Context.roomBoxWindowCtx.MidasBoxItemCollection.GetItem(j);
                mctx.IsShow = true;

                string strItem = item[RaffleItemKey.item.ToString()];
                string strItemId = strItem.Split('&')[0];
                string strItemAmount = strItem.Split('&')[1];
                mctx.Count = strItemAmount;
                mctx.Icon = Tools.GetIconByDataId(strItemId);
                j++;
            }
        }
    }

    /// <summary>
    /// Box indices map to raffle ids in reverse: 0 gives "13", 1 gives "12", and any other index
    /// gives "11".
    /// </summary>
    private string GetRaffleId(int boxIndex) {
        if (boxIndex == 0) {
            return "13";
        } else if (boxIndex == 1) {
            return "12";
        } else {
            return "11";
        }
    }

    public override void OnClickBack() {
        base.OnClickBack();
        MonoSingleton<MainPageMgr>.instance.BringPageMidasRoom(false);
    }

    public void OnClickOpen(int boxIndex) {
        Dictionary<string, object> dataDict = new Dictionary<string, object>();
        // The request uses a 1-based index, so box 0 sends idx 1.
        dataDict.Add("idx", boxIndex + 1);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7008", dataDict, true);
    }



    private void OnOpenMidasBox(string showStr) {
        // Key count and costs are re-read before the reward is shown. showStr is "id&amount" and
        // becomes a single reward entry.
        RefreshRoomBox();
        List<BaseItemContext> list = new List<BaseItemContext>();
        var ctx = new BaseItemContext();
        ctx.CID = showStr.Split('&')[0];
        ctx.Amount = showStr.Split('&')[1];
        list.Add(ctx);
        MonoSingleton<MainPageMgr>.instance.BringPageGetReward(true, list);
    }

    public override string GetPageName() {
        return DataSingleton<LocalizationMgr>.instance.GetValue("许愿池");
    }
}
