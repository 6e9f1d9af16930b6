/*
 * Drives the thirty-day sign-in page. Get30SignInData builds one Day30SignInItem per configured
 * day and applies any diamond cost and rewards from the current data. It pushes the list into the
 * shared context only once init is set; before that, SignInInit copies the list one frame later.
 * SelectItem highlights a claimable day and scrolls to the first unsigned one. Update recomputes
 * the states each frame, and clicks either claim a day, offer a paid make-up or show a tip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Page30DaySignIn : TweenPage
{
    public UIScrollView uv;
    Page30DaySignInContext context;
    List<Day30SignInItem> list;
    public bool init = false;
    //是否长按
    bool press = false;

    /// <summary>
    /// Registers this page on the main context so the item and page contexts can reach it, and
    /// subscribes to the two messages that OnDestroy removes.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        MonoSingleton<MainPageMgr>.instance.Context.page30DaySignIn = this;

        context = MonoSingleton<MainPageMgr>.instance.Context.page30SignInCtx;

        Messenger.AddListener("Get30SignInData", Get30SignInData);
        Messenger.AddListener("SignInInit", SignInInit);
    }
    void OnDestroy()
    {
        Messenger.RemoveListener("Get30SignInData", Get30SignInData);
        Messenger.RemoveListener("SignInInit", SignInInit);
    }

    void SignInInit()
    {
        init = true;
        StartCoroutine(DelaySignInInit());
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();

        uv.ResetPosition();

        Get30SignInData();
    }

    /// <summary>
    /// Waits one frame, then copies the list built by the latest Get30SignInData into the context
    /// and picks the selection, so list must already be built.
    /// </summary>
    IEnumerator DelaySignInInit()
    {
        yield return null;
        Tools.CopyContextList(list, context.SignInItems);
        SelectItem();
    }

    void Get30SignInData()
    {
        Dictionary<string, object> temp = DataSingleton<SignIn30DayMgr>.instance.curData;
        Dictionary<string, object> thirtydaysData = temp["thirtydaysData"] as Dictionary<string, object>;
        int curSignInDay = DataSingleton<SignIn30DayMgr>.instance.curSignInDay;
        int canSignInDay = DataSingleton<SignIn30DayMgr>.instance.canSignInDay;
        context.TotalSignInDay = DataSingleton<LocalizationMgr>.instance.GetValue("{0}天", curSignInDay);

        this.list = new List<Day30SignInItem>();
        foreach (var dic in DataSingleton<SignIn30DayMgr>.instance.IdDataDic.Values)
        {

            Day30SignInItem item = new Day30SignInItem();
            // Each config row gives the day id, the VIP level that doubles the reward, and a
            // reward string whose second ampersand field is the amount; for example, 5 there shows
            // x5.
            int id = int.Parse(dic["id"]);//行Id
            int vip = int.Parse(dic["doubleVip"]);//vip
            string[] rewards = dic["reward"].Split('&');
            item.CID = thirtydaysData[id + string.Empty].ToString();//dataid
            item.Amount = "x" + int.Parse(rewards[1]);
            item.HaveVip = vip != 0;
            item.DoubleVip = "V" + vip;
            item.press = OnPressItem;
            item.pressUp = OnPressUpItem;
            item.SignInDay = id + string.Empty;
            // State codes: 1 means signed (id up to curSignInDay), 2 means the next day and
            // claimable now, 4 means the next day within canSignInDay, and 3 covers everything
            // else. With cur 4, can 6 and CanGet false, day 3 is 1, day 5 is 4, and days 6 and 7
            // are 3. With CanGet true, day 5 is 2.
            item.State = id <= curSignInDay ? 1 : id == (curSignInDay + 1) && DataSingleton<SignIn30DayMgr>.instance.CanGet() ? 2 : id <= canSignInDay && id == (curSignInDay + 1) ? 4 : 3;
            if (item.State != 2 || item.State != 4)
            {
                item.Effect = string.Empty;
            }
            this.list.Add(item);
        }
        if (this.init)
        {
            Tools.CopyContextList(list, context.SignInItems);
            SelectItem();
        }
        // A cost in the data is subtracted from the user's local diamond value, and any rewards
        // are applied and shown.
        if (temp.ContainsKey("diam"))
        {
            int my_diam = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam.ToString()));
            int cutDiam = int.Parse(temp["diam"].ToString());
            DataSingleton<UserMgr>.instance.SetValue(UserKey.diam.ToString(), (my_diam - cutDiam).ToString(), true);
        }
        if (temp.ContainsKey("rewards"))
        {
            var Rewards = temp["rewards"] as Dictionary<string, object>;
            DataSingleton<UserMgr>.instance.UpdateAndShowRewards(Rewards);
        }
    }
    /// <summary>
    /// Scans for the first day not in state 1. If that day is in state 2 it becomes the selection;
    /// otherwise nothing is selected. For states 1, 1, 4, 3 the index found is 2, nothing is
    /// selected, and the view scrolls to index 2.
    /// </summary>
    void SelectItem()
    {
        bool isBreak = false;
        int temp = -1;
        for (int i = 0; i < context.SignInItems.Count; i++)
        {
            Day30SignInItem item = context.SignInItems.GetItem(i);
            if (item.State != 1 && temp == -1)
            {
                if (item.State == 2)
                {
                    isBreak = true;
                    context.SignInItems.SelectItem(i);
                }
                temp = i;
            }

        }
        if (!isBreak)
        {
            context.SignInItems.SelectItem(-1);
        }
        //如果都签完了 那么temp 就会是-1
        if (temp == -1)
        {
            temp = 0;
        }
        StartCoroutine(SetScrollView(temp));

    }

    IEnumerator SetScrollView(int index)
    {
        yield return null;
        Tools.AutoMovePanel(uv.transform.GetComponent<UIPanel>(), index, false);
    }

    /// <summary>
    /// Once day 30 is signed and a claim is available again, curSignInDay is set back to 0 on the
    /// manager, so day 1 becomes state 2 in the same pass.
    /// </summary>
    void Update()
    {
        if (context.SignInItems.Count == 0)
        {
            return;
        }
        if (DataSingleton<SignIn30DayMgr>.instance.curSignInDay == 30 && DataSingleton<SignIn30DayMgr>.instance.CanGet())
        {
            DataSingleton<SignIn30DayMgr>.instance.curSignInDay = 0;
        }
        int curSignInDay = DataSingleton<SignIn30DayMgr>.instance.curSignInDay;
        int canSignInDay = DataSingleton<SignIn30DayMgr>.instance.canSignInDay;
        for (int i = 0; i < context.SignInItems.Count; i++)
        {
            Day30SignInItem item = context.SignInItems.GetItem(i);
            int id = int.Parse(item.SignInDay);
            item.State = id <= curSignInDay ? 1 : id == (curSignInDay + 1) && DataSingleton<SignIn30DayMgr>.instance.CanGet() ? 2 : id <= canSignInDay && id == (curSignInDay + 1) ? 4 : 3;
        }
    }

    //按下item
    public void OnClickItem(Day30SignInItem item)
    {
        if (item.State == 2)
        {
            RequestSignIn();
        }
        else if (item.State == 4)
        {
            // The make-up price comes from the BuyPowerMgr row for the next make-up count, so with
            // resignCount 2 the row id is 3. Confirming the message page calls BringCostLimit with
            // that price, and its callback sends the request.
            int costDiam = int.Parse(DataSingleton<BuyPowerMgr>.instance._GetValueByPropertyName((DataSingleton<SignIn30DayMgr>.instance.resignCount + 1) + string.Empty, BuyPowerKey.thirtyDayResetCost + string.Empty));
            MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost(
              string.Empty,
              DataSingleton<LocalizationMgr>.instance.GetValue("是否花费钻石补签？"),
              () =>
              {

                  MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.diamLimit, costDiam, () =>
                  {
                      RequestSignIn();
                  }, string.Empty);

              },
              DataSingleton<LocalizationMgr>.instance.GetValue("确定"),
              null,
              DataSingleton<LocalizationMgr>.instance.GetValue("取消"), false, "2", costDiam + string.Empty);

        }
    }
    /// <summary>
    /// Sends request 8002 with isGet set to 1, for both normal and make-up sign-in.
    /// </summary>
    void RequestSignIn()
    {
        Dictionary<string, object> body = new Dictionary<string, object>();
        body.Add("isGet", 1);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8002", body, true);
    }


    public override void OnClickBack()
    {
        MonoSingleton<MainPageMgr>.instance.BringPage30SignIn(false, true);
    }

    /// <summary>
    /// Days in state 2 or 4 open no tip. press records that a tip was opened, so OnPressUpItem
    /// closes only a tip this page opened.
    /// </summary>
    void OnPressItem(BaseItemContext bic)
    {
        Day30SignInItem item = bic as Day30SignInItem;
        if (item.State == 2 || item.State == 4)
        {
            return;
        }
        press = true;
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
    void OnPressUpItem()
    {
        if (!press)
        {
            return;
        }
        press = false;
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

}
