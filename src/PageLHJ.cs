/*
 * Runs a reel-style reward page. Pressing the lever asks the server for a pull; the lever object
 * then follows a path, three clipped panels scroll to positions set from the server's result, and
 * a reward popup follows. GetLHJData handles two payload kinds: one with startTime sets the
 * countdown, pool texts and logs, and one with pullIds starts the animation. The isPulling and
 * isScroll flags block new pulls and the back button until DelayScrollEnd clears them. Update
 * refreshes the countdown each second and, after a tag switch, scrolls the log so its last entry
 * shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PageLHJ : TweenPage
{
    private PageLHJContext context;

    bool isScroll = false;

    /// <summary>
    /// Start records each panel's starting position and clip region. LateUpdate and Reset both
    /// measure against these values.
    /// </summary>
    Vector3[] beginPos = new Vector3[3];
    Vector4[] beginSize = new Vector4[3];
    public UIPanel[] panels;

    UIScrollView[] scrolls = new UIScrollView[3];
    UIGrid[] grids = new UIGrid[3];

    public GameObject la;

    public Transform[] movePath;

    /// <summary>
    /// Scroll duration for each panel in seconds. The last value also sets how fast the progress
    /// bar drains.
    /// </summary>
    public float[] times = { 5, 6, 7 };

    public Vector3[] beginMovePos = new Vector3[]
    { 
        new Vector3(0, 4000, 0), 
        new Vector3(0, 4000, 0), 
        new Vector3(0, 4000, 0) };

    /// <summary>
    /// Scroll distance for each panel, filled by SetIds from the server's result before each
    /// Scroll.
    /// </summary>
    Vector3[] movePos = new Vector3[] {Vector3.zero, Vector3.zero, Vector3.zero };

    public UISprite progress;

    List<string> otherLogs = new List<string>();
    List<string> myLogs = new List<string>();

    public UIScrollView logScroll;
    UIGrid logGrid;
    UIPanel logPanel;

    /// <summary>
    /// Latest server payload. A pull payload replaces it, so DelayScrollEnd reads pullTimes,
    /// records, myRecords and rewardDiam from that pull payload.
    /// </summary>
    Dictionary<string, object> rewardData = new Dictionary<string, object>();

    DateTime endTime = new DateTime();

    /// <summary>
    /// Set once a payload arrives. Until then Update skips the countdown and the progress bar.
    /// </summary>
    bool isGet = false;

    float beginScrollTime = 0;

    bool isRefresh = false;

    int tagId = 0;

    float lastRefreshTime = 0;

    bool isCharge = false;

    bool isPulling = false;

    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageLHJ = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageLHJCtx;
        context.Tags.Clear();
        // Two tags: 0 shows everyone's records and 1 shows the player's own, as OnClickTag
        // chooses.
        for (int i = 0; i < 2; i++)
        {
            LHJTagItem itemTag = new LHJTagItem();
            itemTag.tagId = i;
            context.Tags.Add(itemTag);
        }
        context.Rule = DataSingleton<LocalizationMgr>.instance.GetValue(MonoSingleton<FirstInitData>.instance.ConfigDatas["onearmbandit.txt"].ToString());

        logPanel = logScroll.transform.GetComponent<UIPanel>();
        logGrid = logScroll.transform.GetComponentInChildren<UIGrid>();

        context.describe = DataSingleton<UserPayActivityMgr>.instance.GetByID("40").descrip.Replace("|","\n");
        Debug.Log(context.describe);

        Messenger<Dictionary<string, object>>.AddListener("GetLHJData", GetLHJData);

        Messenger.AddListener("OnBuyIAP", OnBuyIAP);
    }

    void OnDestroy()
    {

        Messenger<Dictionary<string, object>>.RemoveListener("GetLHJData", GetLHJData);

        Messenger.RemoveListener("OnBuyIAP", OnBuyIAP);
    }

    void OnBuyIAP()
    {
        isCharge = true;
    }
    void GetLHJData(Dictionary<string, object> dic)
    {
        rewardData = dic;
     
       
        if (dic.ContainsKey("startTime"))
        {
          
            DateTime origin = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
            // endTime is milliseconds since the Unix epoch, converted to local time the same way
            // UpdateTimes converts the server clock, so the two compare directly.
            endTime = origin.AddMilliseconds(long.Parse(dic["endTime"].ToString()));
            UpdateTimes();
            context.TotalDiam = DataSingleton<LocalizationMgr>.instance.GetValue("当前奖池钻石奖励基数：{0}",dic["poolBase"].ToString());
            context.RechargeNum = DataSingleton<LocalizationMgr>.instance.GetValue("活动期间已累计充值：{0}" + DataSingleton<LocalizationMgr>.instance.GetValue("money_type"), dic["rechargeMoney"].ToString());
            // SetData must run before OnClickTag(0), which builds the log from the lists SetData
            // fills.
            SetData();

            OnClickTag(0);
        }
        else
        {
         
            // A payload without startTime is treated as a pull result. Reel positions are set
            // first, then the lever animation starts.
            SetIds(dic["pullIds"] as List<object>);
            OnClickLa();
        }

     

        isGet = true;
       
    }

    void SetData()
    {
        // OnClickLaRequest parses GetNum with int.Parse, so pullTimes must be integer text.
        context.GetNum = rewardData["pullTimes"].ToString();

        otherLogs.Clear();
        myLogs.Clear();

        List<object> logList = rewardData["records"] as List<object>;
        List<object> myLogList = rewardData["myRecords"] as List<object>;

        for (int i = 0; i < logList.Count; i++)
        {
            otherLogs.Add(logList[i].ToString());
        }
        for (int i = 0; i < myLogList.Count; i++)
        {
            myLogs.Add(myLogList[i].ToString());
        }
    }

    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        base.OnCloseHigherPage(higherPage);
        // Asks for fresh data only when the closing page is the purchase page and a purchase was
        // reported while it was open.
        if (higherPage == MonoSingleton<MainPageMgr>.instance.pageIAP && isCharge)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("isGet", 0);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("8932", dic);
            isCharge = false;
        }
    }

    void Update()
    {
        // Runs on the frame after OnClickTag sets isRefresh. The grid is repositioned before its
        // children are measured.
        if (isRefresh)
        {
            this.Panel.SetDirty();
            isRefresh = false;
            logGrid.Reposition();

            

            List<string> targetLogs = tagId == 0 ? otherLogs : myLogs;
            // Expects the grid's children to line up with the active list. An empty list returns
            // here, which also skips the rest of Update for that frame.
            Transform bottomItem =  targetLogs.Count > 0 ? logGrid.transform.GetChild(targetLogs.Count - 1) : null;
            if (!bottomItem)
            {
                return;
            }

            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(logPanel.transform, bottomItem);
            // This is the lower edge of the clip region: its centre minus half its height.
            // Example: with clip offset y 0 and height 400 the edge is -200, so a last item whose
            // bottom is at -350 moves the list up by 150. An item already inside the region does
            // not move.
            float topSideY = logPanel.clipOffset.y - (logPanel.baseClipRegion.w / 2);
            float bottomSideY = b.center.y - (b.extents.y);
            float moveDis = 0;
            if (topSideY > bottomSideY)
            {
                moveDis = topSideY - bottomSideY;
            }
            logScroll.MoveRelative(new Vector3(0, moveDis, 0));
        }

        if (!isGet)
        {
            return;
        }

        // Uses real time, so the countdown updates once a second whatever Time.timeScale is.
        if (Time.realtimeSinceStartup - lastRefreshTime > 1)
        {
            lastRefreshTime = Time.realtimeSinceStartup;
            UpdateTimes();
        }


        if (!isScroll)
        {
            return;
        }
        beginScrollTime+= Time.deltaTime;
        // Drains from 1 to 0 over times[2] seconds; after 3.5 s of 7, the fill is 0.5.
        progress.fillAmount = (times[2] - beginScrollTime)/times[2];

    }


    void UpdateTimes()
    {
        DateTime origin = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        DateTime serTime = origin.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
        // Once the server clock passes endTime, the countdown text is replaced by the ended text.
        if (endTime > serTime)
        {
            TimeSpan delatTs = endTime - serTime;
            context.LastTime = DataSingleton<LocalizationMgr>.instance.GetValue("{0}天{1}时{2}分{3}秒", delatTs.Days, delatTs.Hours, delatTs.Minutes, delatTs.Seconds);
        }
        else
        {
            context.LastTime = DataSingleton<LocalizationMgr>.instance.GetValue("已结束");
        }
    }

    void Start()
    {

        for (int i = 0; i < panels.Length; i++ )
        {
            LoopSelectLHJ loop = panels[i].transform.GetComponentInChildren<LoopSelectLHJ>();
            UIScrollView scroll = panels[i].transform.GetComponentInChildren<UIScrollView>();
          
            UIGrid grid = panels[i].transform.GetComponentInChildren<UIGrid>();
            // Each panel's child LoopSelectLHJ is initialised with 20, and Reset repeats this
            // after every pull.
            loop.Init(20);

            scrolls[i] = scroll;
            grids[i] = grid;

            beginPos[i] = panels[i].transform.localPosition;
            beginSize[i] = panels[i].baseClipRegion;
        }
    }

    void Reset()
    {
        progress.fillAmount = 1;
        for (int i = 0; i < panels.Length; i++)
        {
            // Removes any SpringPanel left on the panel so it cannot move the panel after the
            // reset.
            SpringPanel sp = panels[i].transform.GetComponent<SpringPanel>();
            if (sp)
            {
                Destroy(sp);
            }
            // Restores clip and position from the values Start recorded, so each pull begins from
            // the same place and the movePos offsets stay relative to it.
            panels[i].clipOffset = Vector2.zero;
            panels[i].baseClipRegion = beginSize[i];
            panels[i].transform.localPosition = beginPos[i];
            grids[i].Reposition();

            LoopSelectLHJ loop = panels[i].transform.GetComponentInChildren<LoopSelectLHJ>();
            loop.Init(20);

        }
    }

    void ResetGrid(Transform grid)
    {
        for (int i = 0; i < grid.childCount; i++)
        {
            Transform t = grid.GetChild(i);
            t.localPosition = new Vector3(0, 0 - 200 * i, 0);
        }
    }

    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        // Clearing both flags stops the countdown and lets a pull be requested again after the
        // page reopens.
        isGet = false;
        isPulling = false;
    }

    public override void OnClickBack()
    {
        // Back is ignored while the panels are scrolling.
        if (isScroll)
        {
            return;
        }
        MonoSingleton<MainPageMgr>.instance.BringPageLHJ(false);
    }

    /// <summary>
    /// 拉杆请求
    /// </summary>
    public void OnClickLaRequest()
    {
        // Once a request is sent, further requests stay blocked until DelayScrollEnd or
        // OnPreBringOut clears isPulling.
        if (isScroll || isPulling)
        {
            return;
        }
        // With no pulls left, a two-button box opens and no request is sent. Confirming goes to
        // the purchase page.
        if (int.Parse(context.GetNum) <= 0)
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageTwo(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("您的拉杆次数已用完，请充值"), () =>
            {
                MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
            }, DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null,DataSingleton<LocalizationMgr>.instance.GetValue("取消"));
            return;
        }
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("isGet", 1);
        isPulling = true;
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8932", dic);
    }

    public void OnClickLa()
    {
        if(isScroll)
        {
            return;
        }
        Hashtable ht = new Hashtable();
        // The lever follows movePath for 0.8 s, then calls LaEnd on this object, which starts the
        // panel scroll.
        ht.Add("path", movePath);
        ht.Add("time", 0.8f);

        ht.Add("easetype", iTween.EaseType.easeInOutQuart);
        ht.Add("oncomplete", "LaEnd");
        ht.Add("oncompletetarget", this.gameObject);

        iTween.MoveTo(la, ht);
    }

    void LateUpdate()
    {

        for (int i = 0; i < panels.Length; i++)
        {
            // Offsets the clip by the opposite of how far the panel has moved, so the clip window
            // stays still and the content appears to scroll through it.
            panels[i].clipOffset = -(panels[i].transform.localPosition - beginPos[i]);
        }
    }

    void Scroll()
    {
        beginScrollTime = 0;
        
        for (int i = 0; i < panels.Length;i++ )
        {
            Hashtable ht = new Hashtable();
            // Moves by movePos from the current position, which Reset returns to the start after
            // every pull.
            ht.Add("position",panels[i].transform.localPosition + movePos[i]);
            ht.Add("islocal", true);
            ht.Add("time", times[i]);

            ht.Add("easetype", iTween.EaseType.easeOutQuart);


            // Only the last panel reports completion. With times 5, 6 and 7 it is also the last to
            // stop.
            if (i == panels.Length -1)
            {
                ht.Add("oncomplete", "ScrollEnd");
                ht.Add("oncompletetarget", this.gameObject);
            }

            iTween.MoveTo(panels[i].gameObject, ht);
        }

        // Set once the tweens start. OnClickLa, OnClickBack, OnClickLaRequest and Update's
        // progress bar all check it.
        isScroll = true;
    }

    void LaEnd()
    {
        Scroll();
    }

    void ScrollEnd()
    {
        StartCoroutine(DelayScrollEnd());
    }

    IEnumerator DelayScrollEnd()
    {
        progress.fillAmount = 0;
        // The final result stays on screen for one second before the flags are cleared and the
        // reward is shown.
        yield return new WaitForSeconds(1);
        isScroll = false;
        isPulling = false;

       
        // The user's properties are updated from the pull payload before the popup opens.
        DataSingleton<UserMgr>.instance.UpdateUserProperty(rewardData);

        //奖励弹窗
        List<BaseItemContext> rewardDiam = new List<BaseItemContext>();
        BaseItemContext bic = new BaseItemContext();
        // The popup gets a single entry with CID 2 and the rewardDiam amount from the payload.
        bic.CID = "2";
        bic.Amount = rewardData["rewardDiam"].ToString();
        rewardDiam.Add(bic);
        MonoSingleton<MainPageMgr>.instance.BringPageGetReward(true, rewardDiam);

        SetData();

        OnClickTag(tagId);

        // Reset runs last, after the popup is requested, returning the panels to their start.
        Reset();
    }

    public override bool OnClickMask()
    {
        return false;
    }

    public void OnClickTag(int tagId)
    {
        this.tagId = tagId;
        this.context.Tags.SelectItem(tagId);
        // The log view is reset before being refilled. The scroll to the last entry waits for
        // Update, through isRefresh.
        logScroll.ResetPosition();
        List<GodPvpFightLogItem> tmpList = new List<GodPvpFightLogItem>();

        List<string> targetLogs = tagId == 0 ? otherLogs : myLogs;
        for (int i = 0; i < targetLogs.Count; i++)
        {
            GodPvpFightLogItem item = new GodPvpFightLogItem();
            item.IsShow = true;
            item.LContent = targetLogs[i];
            tmpList.Add(item);
        }
        Tools.CopyContextList(tmpList, context.Log);

        isRefresh = true;
        return;
    }

    private void SetIds(List<object> list)
    {
        // At most three ids fit, since movePos has three slots and a fourth index would throw.
        for (int i = 0; i < list.Count; i++)
        {
            int id = int.Parse(list[i].ToString());
            // Id 10 is placed like 0. Other ids move up 200 per step, so id 3 gives beginMovePos
            // plus (0, 600, 0), which is (0, 4600, 0).
            if (id == 10)
            {
                id = 0;
            }
            movePos[i] = beginMovePos[i] + new Vector3(0, 200 * id, 0);
        }
    }

   public UIScrollView ruleSV;
   public UIPlayTween rulePT;
   public void OnClickRule()
   {
       
       // Plays the rule panel's tween forward and returns its text to the top. OnClickCloseInfo
       // plays the same tween back.
       rulePT.Play(true);
       ruleSV.ResetPosition();
   }

   public void OnClickCloseInfo()
   {
       rulePT.Play(false);
   }

 
}
