/*
 * Runs a tabbed page for daily tasks, achievements, bounty tasks and titles. It turns raw string
 * dictionaries from singleton managers and server replies into item contexts and copies them into
 * the shared pageDailyTaskCtx collections that the UI binds to. The server replies arrive as
 * Messenger events, which Awake registers and OnDestroy removes. pageDailyTaskCtx.isTask holds the
 * active tab: 1 for daily, 2 for achievements, 3 for bounty, 4 for titles, and 0 while the page is
 * out. A tab click returns early when its tab is already active; otherwise it plays its own tween
 * forward, plays the others backward and rebuilds its data. The bounty tab switches in two steps:
 * OnClickBounty sends a request, and ApplyBountyData changes the tab once the reply is in. Title
 * data is cached in Dic by ShowTitile and read later, while Update refreshes running bounty
 * countdowns once per second.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EZData;


/// <summary>
/// IsShow, tabList and tabButtons used below are not declared in this class, so they come from
/// TweenPage.
/// </summary>
public class PageDailyTask : TweenPage
{
    /// <summary>
    /// Shared data context taken from MainPageMgr in Awake; it carries the active-tab state and
    /// every collection this page fills, so it must be set before any other method here runs.
    /// </summary>
    PageDailyTaskContext pageDailyTaskCtx;

    public UIScrollView taskView;

    public UIScrollView achieveView;
    /// <summary>
    /// Title scroll views; each is reset to its start when the title tab opens or the title type
    /// changes, and a null list is skipped.
    /// </summary>
    public List<UIScrollView> TitleView;

    /// <summary>
    /// RefreshScrollViews resets element 0 before a daily-task rebuild and element 1 before an
    /// achievement rebuild, so at least two entries are required.
    /// </summary>
    public UIScrollView[] uvs;

    /// <summary>
    /// SetBottomBoxPos places the children of this grid along a 530-unit bar, pairing child i with
    /// activity id i.
    /// </summary>
    public Transform activityGrid;

    public UIPlayTween bountyTween;
    public UIPlayTween taskTween;
    public UIPlayTween achieveTween;
    /// <summary>
    /// Played forward by OnClickShowGet to show a bounty box's rewards, and backward by the mask
    /// click and by OnBringOut.
    /// </summary>
    public UIPlayTween bountyBoxTween;

    public UIPlayTween TitleTween;
    public NguiItemDataContext bountyBoxItem;


    /// <summary>
    /// Separate from pageDailyTaskCtx.isTask; it is read only in OnPreBringIn, as a 1-based index
    /// into tabButtons, so it must be at least 1.
    /// </summary>
    public int isTask;

    /// <summary>
    /// The six tip and icon arrays are indexed by activity box position j in GetDailyTaskData and
    /// hold four entries each; every box item receives the entry at its index from all six arrays.
    /// </summary>
    private string[] cantActivityTips = new string[] { "tag_01", "tag_01", "tag_01", "tag_01" };
    private string[] canActivityTips = new string[] { "tag_5", "tag_5", "tag_5", "tag_5" };
    private string[] getActivityTips = new string[] { "tag_06", "tag_06", "tag_06", "tag_06" };
    private string[] cantActivityIcons = new string[] { "button_chest00", "button_chest00", "button_chest00", "button_chest00" };
    private string[] canActivityIcons = new string[] { "button_chest01", "button_chest03", "button_chest05", "button_chest05" };
    private string[] getActivityIcons = new string[] { "button_chest02", "button_chest04", "button_chest06", "button_chest06" };

    /// <summary>
    /// Localization keys indexed by a bounty task's configured level minus one, so levels 1 to 3
    /// map to entries 0 to 2.
    /// </summary>
    private string[] bountyTaskTypes = new string[3] { "初级任务", "中级任务", "高级任务" };
    /// <summary>
    /// Lock texts indexed by a task's position after sorting; they pair with UpdateBountyTaskOpen(i
    /// + 1), which checks 5 heroes, then 3 heroes of star 3 or more, then 5 heroes of star 4 or
    /// more.
    /// </summary>
    private string[] boutyTaskLimitTexs = new string[3] { "拥有5个英雄后解锁", "拥有3个三星英雄后解锁", "拥有5个四星英雄后解锁" };


    /// <summary>
    /// Selected title type tab, "1" to "3"; BindtabBtn marks the tab item whose id matches. It
    /// returns to "1" when the title tab opens and when the page goes out.
    /// </summary>
    public string TabBtnID = "1";
    /// <summary>
    /// Title type that ShowTitile redisplays; OncliclkGetTitle sets it to the claimed title's type
    /// so the list stays on that type after the reply.
    /// </summary>
    private string RtitleType="1";
    /// <summary>
    /// 1-based; ShowTitile clicks the TabBtnList item at this value minus one.
    /// </summary>
    public int previousTitleOnclickIndex = 1;
    /// <summary>
    /// Latest title payload; ShowTitile must have stored it before OnClickTitleType or OnClickTitle
    /// runs, because both read it directly.
    /// </summary>
    public Dictionary<string, object> Dic;
    public UILabel titleLabel;

    /// <summary>
    /// Parallel lists with one entry per title type, in the order of the payload's titleInfos;
    /// BindtabBtn reads indices 0 to 2 from both.
    /// </summary>
    private List<int> maxTypeProcess = new List<int>();
    private List<int> curTypeProcess = new List<int>();
    /// <summary>
    /// Claimable flags for title types "1", "2" and "3"; ShowTitile clears them, tabredPoint sets
    /// them, BindtabBtn copies all three to every tab item, and RefreshTitleRedPoint ORs them.
    /// </summary>
    private bool red_1 = false,red_2 = false,red_3 = false;

    public UIGrid achieveGrid;

    /// <summary>
    /// max_bounty_task minus bounties already received, computed in ShowBountyTopTaskData;
    /// OnClickLookTask shows a tip instead of the info page when it is 0.
    /// </summary>
    private int remainBountyTimes;

    /// <summary>
    /// Title whose claim request was last sent; ShowTitile reports the outcome and clears it.
    /// </summary>
    private TitleTaskItem curGetTitle;
    /// <summary>
    /// Assumed true; OnClickTitleType sets it false when the claimed title id still appears in the
    /// rebuilt list, and ShowTitile resets it to true after reporting.
    /// </summary>
    private bool isGetTitleSucces = true;
    /// <summary>
    /// The context must be fetched first, because InitBountyTaskData clears and fills its bounty
    /// collections; the page also stores itself in the context.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        pageDailyTaskCtx = MonoSingleton<MainPageMgr>.instance.Context.pageDailyTaskCtx;
        MonoSingleton<MainPageMgr>.instance.Context.pageDailyTask = this;

        InitBountyTaskData();

        InitTeachGuiButton();

        // Each AddListener pairs with a RemoveListener in OnDestroy that uses the same name and
        // delegate type; a change to one must be made to the other.
        Messenger<bool>.AddListener("GetDailyTaskData", GetDailyTaskData);
        Messenger<object>.AddListener("GetDailyTaskReward", GetDailyTaskReward);
        Messenger.AddListener("ShowDailyTask", ShowDailyTask);
        Messenger.AddListener("ShowAchieve", ShowAchieve);
        Messenger.AddListener("ShowBountyTask", ShowBountyTask);
        Messenger.AddListener("ShowBountyTaskData", ShowBountyTaskData);
        Messenger.AddListener("ShowBountyTopTaskData", ShowBountyTopTaskData);
        Messenger.AddListener("ApplyBountyData", ApplyBountyData);
        Messenger.AddListener("ResetDailyTasks", ResetDailyTasks);
        Messenger<Dictionary<string, object>>.AddListener("ShowTitile", ShowTitile);
    }

    void OnDestroy()
    {
        Messenger<bool>.RemoveListener("GetDailyTaskData", GetDailyTaskData);
        Messenger<object>.RemoveListener("GetDailyTaskReward", GetDailyTaskReward);
        Messenger.RemoveListener("ShowDailyTask", ShowDailyTask);
        Messenger.RemoveListener("ShowAchieve", ShowAchieve);
        Messenger.RemoveListener("ShowBountyTask", ShowBountyTask);
        Messenger.RemoveListener("ShowBountyTaskData", ShowBountyTaskData);
        Messenger.RemoveListener("ShowBountyTopTaskData", ShowBountyTopTaskData);
        Messenger.RemoveListener("ApplyBountyData", ApplyBountyData);
        Messenger.RemoveListener("ResetDailyTasks", ResetDailyTasks);
        Messenger<Dictionary<string, object>>.RemoveListener("ShowTitile", ShowTitile);
    }

    /// <summary>
    /// Rebuilds only when the daily (1) or achievement (2) tab is active; bounty, title and closed
    /// states are left alone.
    /// </summary>
    private void ResetDailyTasks()
    {
        if (pageDailyTaskCtx.isTask == 1)
        {
            GetDailyTaskData(true);
        }
        else if (pageDailyTaskCtx.isTask == 2)
        {
            GetDailyTaskData(false);
        }
    }

    // 奖杯科技树引导
    void InitTeachGuiButton()
    {
        // Attaches a guide button to the second tab so the guide can target it by this id.
        TeachGUIButton teach = tabList[1].AddComponent<TeachGUIButton>();
        teach.buttonID = "chengjiu";
    }

    /// <summary>
    /// Runs after the bounty view reply. isTask is only set to 3 here, not in OnClickBounty, so the
    /// tab switches only once the data exists. The title tween is played backward here too.
    /// </summary>
    private void ApplyBountyData()
    {
        pageDailyTaskCtx.isTask = 3;            
        taskTween.Play(false);
        bountyTween.Play(true);
        achieveTween.Play(false);
        TitleTween.Play(false);
        ShowBountyTopTaskData();
        ShowBountyTaskData();
        //接受悬赏任务刷新
        if (DataSingleton<UserMgr>.instance.redPointIDs.Contains(23))
        {
            MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);
        }
    }

    /// <summary>
    /// The early return stops the tweens from replaying and the list from rebuilding when the tab
    /// is already active; GetDailyTaskData(true) builds both the daily list and the activity boxes.
    /// </summary>
    public void OnClickTask()
    {
        if (pageDailyTaskCtx.isTask == 1)
        {
            return;
        }
        pageDailyTaskCtx.isTask = 1;
        taskTween.Play(true);
        bountyTween.Play(false);
        achieveTween.Play(false);
        TitleTween.Play(false);
        GetDailyTaskData(true);
    }

    /// <summary>
    /// Same pattern as OnClickTask, but GetDailyTaskData(false) builds only achievement records.
    /// </summary>
    public void OnClickAchieve()
    {
        if (pageDailyTaskCtx.isTask == 2)
        {
            return;
        }
        pageDailyTaskCtx.isTask = 2;
        taskTween.Play(false);
        bountyTween.Play(false);
        achieveTween.Play(true);
        TitleTween.Play(false);
        GetDailyTaskData(false);
    }
    /// <summary>
    /// This handler has no early return of its own: it resets the scroll views, selects type 1 and
    /// rebuilds that list from the cached Dic, then BringTitle makes the tab switch, and BringTitle
    /// does skip when the tab is already active.
    /// </summary>
    public void OnClickTitle()
    {
        Debug.Log("称号");
        if (TitleView != null)
        {
            foreach (var titleView in TitleView)
            {
            titleView.ResetPosition();
            }
        }
        TabBtnID = "1";
        BindtabBtn();
        OnClickTitleType("1");
        BringTitle();
    }

    /// <summary>
    /// Only sends the view request with view set to 1; isTask stays as it is until ApplyBountyData
    /// handles the reply.
    /// </summary>
    public void OnClickBounty()
    {
        if (pageDailyTaskCtx.isTask == 3)
        {
            return;
        }
        // 打开页面，发送请求
        Dictionary<string, object> datas = new Dictionary<string, object>();
        datas.Add("view", 1);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("4002", datas, true);
    }

    /// <summary>
    /// Broadcast handlers such as this one and the two below do nothing while the page is hidden,
    /// then go through the normal tab click path.
    /// </summary>
    private void ShowDailyTask()
    {
        if (!IsShow) return;
        OnClickTask();
    }

    private void ShowAchieve()
    {
        if (!IsShow) return;
        OnClickAchieve();
    }

    private void ShowBountyTask()
    {
        if (!IsShow) return;
        OnClickBounty();
    }
    
     //称号显示
    private void ShowTitile(Dictionary<string, object> dic)
    {
        Dic = dic;

        // Cleared first, so a type with no claimable title loses its dot.
        red_1 = false;red_2 = false;red_3 = false;
        if (Dic.ContainsKey("titleInfos"))
        {            
            // Cleared so that both lists stay aligned with this payload's type order.
            maxTypeProcess.Clear();
            curTypeProcess.Clear();
            //类型信息
            List<object> typeDicts = Dic["titleInfos"] as List<object>;
            foreach (var typeDic in typeDicts)
            {
                var tpyedic = typeDic as Dictionary<string, object>;
                //每一类最大值和当前值的列表
                maxTypeProcess.Add(int.Parse(tpyedic["maxTypeProcess"].ToString()));
                curTypeProcess.Add(int.Parse(tpyedic["curTypeProcess"].ToString()));
                List<object> titleDicts = tpyedic["titleInfos"] as List<object>;
                //判断每一类的称号是否可领取
                tabredPoint(tpyedic["type"].ToString(),titleDicts);
            }
        }
        if (curGetTitle != null)
        {
            Debug.Log(curGetTitle.TitleId+"\t"+curGetTitle.Name);
        }
        if (!IsShow) return;
        // Must run before the curGetTitle check below, because it sets isGetTitleSucces to false
        // when the claimed title is still listed.
        OnClickTitleType(RtitleType);
        BindtabBtn();
        Messenger.Broadcast("RefreshRedPoints");
        if (curGetTitle != null)
        {   
            //称号获取提示         
            if (isGetTitleSucces)
            {
                // On success, shows the reward title popup with the title's name and its resource
                // value, which is used as the quality.
                string quality = DataSingleton<TitleMgr>.instance._GetValueByPropertyName(curGetTitle.TitleId, TitleKey.resource);
                MonoSingleton<MainPageMgr>.instance.BringRewardTitle(true, DataSingleton<TitleMgr>.instance._GetValueByPropertyName(curGetTitle.TitleId, TitleKey.name), quality);
            }
            else
            {
                Debug.Log("获取title失败");
            }
            // Reset so that the next claim starts from the assumption of success.
            isGetTitleSucces = true;                
            curGetTitle = null;
        }
        //加载触发预制体另一个预制体，不执行点击事件，故加入此代码
        pageDailyTaskCtx.TabBtnList.GetItem(previousTitleOnclickIndex-1).OnClickTabBtn();
        Debug.Log("显示位置:"+previousTitleOnclickIndex);
    }
    /// <summary>
    /// 判断每一类型的称号是否可以领取，并在类型按钮上显示红点
    /// </summary>
    private void tabredPoint(string titleType,List<object> dicst)
    {
        foreach (var dic in dicst)
        {
            var st = dic as Dictionary<string, object>;
            string process = st["process"].ToString();
            string titleId = st["titleId"].ToString();
            if (((float)int.Parse(process) / int.Parse(DataSingleton<TitleMgr>.instance._GetValueByPropertyName(titleId,TitleKey.obtainParam)))>=1)
            {
                if (titleType == "1")
                {
                    red_1 = true;
                }
                else if (titleType == "2")
                {
                    red_2 = true;
                }
                else if (titleType == "3")
                {
                    red_3 = true;
                }
            }
        }
    }
    //称号显示
    private void BringTitle()
    {
        if (pageDailyTaskCtx.isTask == 4)
        {
            return;
        }
        pageDailyTaskCtx.isTask = 4;
        taskTween.Play(false);
        bountyTween.Play(false);
        achieveTween.Play(false);
        TitleTween.Play(true);
        GetDailyTaskData(false);
    }
    /// <summary>
    /// Opening the page clicks the stored tab's button so the normal click handler runs; since
    /// OnBringOut leaves pageDailyTaskCtx.isTask at 0, that handler's early return does not skip
    /// it.
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        tabButtons[isTask - 1].tabButton.OnClick();
    }

    /// <summary>
    /// Resetting isTask to 0 lets the next click on any tab, including the last one, pass its early
    /// return; the box popup is hidden and the title type goes back to "1".
    /// </summary>
    protected override void OnBringOut()
    {
        base.OnBringOut();

        pageDailyTaskCtx.isTask = 0;

        bountyBoxTween.Play(false);
        TabBtnID = "1";
    }

    /// <summary>
    /// Ensures TabBtnList has at least three items, creating any that are missing. It gives each
    /// item all three red flags, its 1-based id, a progress text built from curTypeProcess[i] and
    /// maxTypeProcess[i], and IsSelect when its id equals TabBtnID.
    /// </summary>
    public void BindtabBtn()
    {
        for (int i = 0; i < 3; i++)
        {
            TileTabItem item = null;
            if (pageDailyTaskCtx.TabBtnList.Count > i)
            {
                item = pageDailyTaskCtx.TabBtnList.GetItem(i);
            }
            else
            {
                item = new TileTabItem();
                pageDailyTaskCtx.TabBtnList.Add(item);
            }
            item.RedPoint_1 = red_1;
            item.RedPoint_2 = red_2;
            item.RedPoint_3 = red_3;
            item.TabBtnId = (i+1).ToString();
            item.textLable = DataSingleton<LocalizationMgr>.instance.GetValue("当前进度{0}/{1}", curTypeProcess[i], maxTypeProcess[i]);

            if ((i + 1).ToString() == TabBtnID)
            {

                item.IsSelect = true;
            }
            else
            {

                item.IsSelect = false;
            }
        }
    }

    /// <summary>
    /// Sets the selected title type and rebinds the tab items so only that tab shows as selected.
    /// </summary>
    public void setBtnId(string fid)
    {
        TabBtnID = fid;
        BindtabBtn();
    }

    /// <summary>
    /// Sends claim request 4012 with the title id, records the title and its type for ShowTitile,
    /// sends 4013 with no payload, then selects the claimed title's type tab.
    /// </summary>
    public void OncliclkGetTitle(TitleTaskItem Title)
    {

        var datas = new Dictionary<string, object>();
        datas.Add("titleId", Title.TitleId);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("4012", datas, true);
        Debug.Log("title:"+DataSingleton<TitleMgr>.instance._GetValueByPropertyName(Title.TitleId,TitleKey.name));
        curGetTitle = Title;
        RtitleType = Title.ItemType;
        MonoSingleton<HttpRequestControl>.instance.SendRequest("4013", null, true);
        TabBtnID = Title.ItemType;
        BindtabBtn();
    }
    /// <summary>
    /// 称号内容
    /// </summary>
    public void OnClickTitleType(string param)
    {
        if (TitleView != null)
        {
            foreach (var titleView in TitleView)
            {
                titleView.ResetPosition();
            }
        }
        if(Dic.ContainsKey("titleInfos"))
        {
            pageDailyTaskCtx.TitleTaskList.Clear();
            //类型信息
            List<object> typeDicts = Dic["titleInfos"] as List<object>;
            foreach (var typeDic in typeDicts)
            {
                var tpyedic = typeDic as Dictionary<string, object>;
                //单独的称号类型
                if(tpyedic["type"].ToString()==param)
                {
                    List<object> titleDicts = tpyedic["titleInfos"] as List<object>;
                    foreach (var Titledict in titleDicts)
                    {
                        var titledic = Titledict as Dictionary<string, object>;
                        TitleTaskItem ti = new TitleTaskItem();
                        ti.IsShow = true;
                        ti.ItemType = tpyedic["type"].ToString();
                        ti.Icon = "icon_mission";
                        ti.ShowProgress = true;
                        string titleId = titledic["titleId"].ToString();


                        //判断处于状态的时候称号是否已获取
                        if (curGetTitle != null && titleId.Equals(curGetTitle.TitleId))
                        {
                            isGetTitleSucces = false;
                        }
                        ti.TitleId = titledic["titleId"].ToString();
                        string process = titledic["process"].ToString();
                        ti.Describe = DataSingleton<TitleMgr>.instance._GetValueByPropertyName(titleId, TitleKey.desc);
                        // Progress is process divided by obtainParam as a float; for example, 3
                        // out of 10 gives 0.3 and state 2, and any value of 1 or more gives state
                        // 3.
                        ti.Progress = (float)int.Parse(process)/int.Parse(DataSingleton<TitleMgr>.instance._GetValueByPropertyName(titleId,TitleKey.obtainParam));
                        ti.ProgressDis = Tools.NumToW(process)+"/"+Tools.NumToW(DataSingleton<TitleMgr>.instance._GetValueByPropertyName(titleId,TitleKey.obtainParam));
                        ti.Guide = DataSingleton<TitleMgr>.instance._GetValueByPropertyName(titleId, TitleKey.guide);
                        string quality = DataSingleton<TitleMgr>.instance._GetValueByPropertyName(titleId,TitleKey.resource);
                        string name = DataSingleton<TitleMgr>.instance._GetValueByPropertyName(titleId,TitleKey.name);
                        ti.Name = name;
                        
                        // The same shared titleLabel is recoloured for each title, so after the
                        // loop it holds the colour of the last title listed.
                        Tools.SetTitleColor(quality, ref titleLabel);
                        if (ti.Progress < 1)
                        {
                            ti.State = 2;
                        }
                        else
                        {
                            ti.State = 3;
                        }
                        pageDailyTaskCtx.TitleTaskList.Add(ti);
                    }
                }
            }
        }
    }
    //t判断当前称号类型是都有可领取的
    public bool RefreshTitleRedPoint()
    {
        if (red_1 || red_2 || red_3)
        {              
            return true;
        }                
        return false;
    }

    private void RefreshScrollViews(bool task)
    {
        if (task)
        {
            uvs[0].ResetPosition();
        }
        else
        {
            uvs[1].ResetPosition();
        }
    }

    /// <summary>
    /// Creates the four box contexts up front so that ShowBountyTopTaskData can fill them by index
    /// without adding any; the task list starts empty.
    /// </summary>
    private void InitBountyTaskData()
    {
        pageDailyTaskCtx.BountyCtx.BoxRewards.Clear();
        pageDailyTaskCtx.BountyCtx.Tasks.Clear();
        for (int i = 0; i < 4; i++)
        {
            BountyBoxContext bbc = new BountyBoxContext();
            pageDailyTaskCtx.BountyCtx.BoxRewards.Add(bbc);
        }
    }
        
    /// <summary>
    /// Remaining count is max_bounty_task minus receiveCount; for example, a max of 5 with 2
    /// received gives 3 and the text "3/5". fetchState holds one digit per box, so it must be no
    /// longer than the four prebuilt boxes. Box i's tip names i + 2 completions, and its rewards
    /// come from activity config id "100" plus (i + 1).
    /// </summary>
    private void ShowBountyTopTaskData()
    {
        int receiveCount = int.Parse(DataSingleton<UserDailyTaskMgr>.instance.bountyBoxDatas["receiveCount"]);
        int maxCount = (int)DataSingleton<ConstantMgr>.instance.GetValue("max_bounty_task");
        remainBountyTimes = maxCount - receiveCount;
        pageDailyTaskCtx.BountyCtx.RemainTimes = (maxCount - receiveCount) + "/" + maxCount;
        string fetchState = DataSingleton<UserDailyTaskMgr>.instance.bountyBoxDatas["fetchState"];
        for (int i = 0; i < fetchState.Length; i++)
        {
            BountyBoxContext bbc = pageDailyTaskCtx.BountyCtx.BoxRewards.GetItem(i);

            bbc.index = i + 1;
            // Adding string.Empty turns the char into a string, so int.Parse reads the digit
            // rather than the character code.
            bbc.State = int.Parse(fetchState[i] + string.Empty);
            bbc.BoxTips = DataSingleton<LocalizationMgr>.instance.GetValue("完成{0}次悬赏任务可领取", i + 2);

            string rewardsText = DataSingleton<ActivityMgr>.instance._GetValueByPropertyName("100" + (i + 1) , ActivityKey.bountyRewards + string.Empty);
            List<BaseItemContext> bicList = new List<BaseItemContext>();
            // Box rewards use the format "cid&amount", with entries separated by commas.
            string[] rewards = rewardsText.Split(',');
            for (int j = 0; j < rewards.Length; j++)
            {
                string[] reward = rewards[j].Split('&');
                BaseItemContext bic = new BaseItemContext();
                bic.CID = reward[0];
                bic.Amount = reward[1];
                bic.press = OnPressItem;
                bic.pressUp = OnPressUpItem;
                bicList.Add(bic);
            }
            Tools.CopyContextList<BaseItemContext>(bicList, bbc.BoxItemCollection);
        }
    }

    /// <summary>
    /// Index 1 unlocks once at least 5 heroes are owned, index 2 once 3 heroes have starlv 3 or
    /// more, and index 3 once 5 heroes have starlv 4 or more. The checks run inside the hero loop
    /// and return as soon as the threshold is met, so with no heroes, or with any other index, the
    /// result is false.
    /// </summary>
    private bool UpdateBountyTaskOpen(int index)
    {
        int count = 0;
        foreach (Dictionary<string, string> dic in DataSingleton<UserRolesMgr>.instance.IdDataDic.Values)
        {
            if (index == 1)
            {
                if (DataSingleton<UserRolesMgr>.instance.IdDataDic.Count >= 5)
                {
                    return true;
                }
            }
            else if (index == 2)
            {
                if (int.Parse(dic[UserRolesKey.starlv + string.Empty]) >= 3)
                {
                    count++;
                }
                if (count >= 3)
                {
                    return true;
                }
            }
            else if (index == 3)
            {
                if (int.Parse(dic[UserRolesKey.starlv + string.Empty]) >= 4)
                {
                    count++;
                }
                if (count >= 5)
                {
                    return true;
                }
            }
        }
        return false;
    }
    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        base.OnCloseHigherPage(higherPage);
    }
    /// <summary>
    /// Clears bountyUpHeros and refills it with every hero id assigned to a bounty, while building
    /// one BountyTaskItem per bounty record from the task config. Items are then sorted by cid, and
    /// each item's position decides its unlock rule and lock text.
    /// </summary>
    private void ShowBountyTaskData()
    {
        DataSingleton<UserDailyTaskMgr>.instance.bountyUpHeros.Clear();

        List<BountyTaskItem> btiList = new List<BountyTaskItem>();
        foreach (Dictionary<string, string> dic in DataSingleton<UserDailyTaskMgr>.instance.bountyDatas.Values)
        {
            BountyTaskItem bti = new BountyTaskItem();
            bti.id = dic["id"];
            string cid = dic["task"];
            bti.cid = cid;
            bti.heroLimit = int.Parse(DataSingleton<BountyTaskMgr>.instance._GetValueByPropertyName(cid, BountyTaskKey.heroNum + string.Empty));
            bti.Name = DataSingleton<BountyTaskMgr>.instance._GetValueByPropertyName(cid, BountyTaskKey.name + string.Empty);
            bti.TaskType = DataSingleton<LocalizationMgr>.instance.GetValue(bountyTaskTypes[int.Parse(DataSingleton<BountyTaskMgr>.instance._GetValueByPropertyName(cid, BountyTaskKey.level + string.Empty)) - 1]);
            bti.State = int.Parse(dic["state"]);
            bti.hours = int.Parse(DataSingleton<BountyTaskMgr>.instance._GetValueByPropertyName(cid, BountyTaskKey.hours + string.Empty));
            bti.CostTime = DataSingleton<LocalizationMgr>.instance.GetValue("{0}小时", bti.hours);
            bti.starLimit = int.Parse(DataSingleton<BountyTaskMgr>.instance._GetValueByPropertyName(cid, BountyTaskKey.starLimit + string.Empty));
            bti.Require = DataSingleton<LocalizationMgr>.instance.GetValue("{0}星及以上英雄", bti.starLimit);
            bti.Descript = DataSingleton<BountyTaskMgr>.instance._GetValueByPropertyName(cid, BountyTaskKey.discription + string.Empty);
            bti.receiveTime = long.Parse(dic["stamp"]);
            if (bti.State == 0)
            {
                // A task not started shows its full duration and a cost of hours * 60 / 5; for
                // example, 4 hours gives 48.
                bti.RemainTime = DataSingleton<LocalizationMgr>.instance.GetValue("剩余时间 {0:D2}:00:00", bti.hours);
                bti.CostAmount = (bti.hours * 60 / 5) + string.Empty;
            }
            else if (bti.State == 2)
            {
                CaculateBountyTime(bti);
            }
            // A fresh item gets three hero slots and three backgrounds.
            if (bti.Heros.Count == 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    BountyTaskHeroItem bthi = new BountyTaskHeroItem();
                    bti.Heros.Add(bthi);
                    BaseUnitContext ic = new BaseUnitContext();
                    bti.HeroBgs.Add(ic);
                }
            }
            for (int i = 0; i < bti.HeroBgs.Count; i++)
            {
                // Only backgrounds below heroLimit are shown; for example, a heroLimit of 2 shows
                // slots 0 and 1.
                bti.HeroBgs.GetItem(i).IsShow = i < bti.heroLimit;
            }
            DataSingleton<BountyTaskMgr>.instance.SetBoutyTaskDescripts(bti, cid, dic["heros"], bti.State == 2);

            if (string.IsNullOrEmpty(dic["heros"]))
            {
                for (int i = 0; i < bti.Heros.Count; i++)
                {
                    BountyTaskHeroItem bthi = bti.Heros.GetItem(i);
                    bthi.IsShow = false;
                }
                bti.HaveHero = false;
            }
            else
            {
                string[] heroIds = dic["heros"].Split(',');
                for (int i = 0; i < bti.Heros.Count; i++)
                {
                    BountyTaskHeroItem bthi = bti.Heros.GetItem(i);
                    // A slot is shown only when an id exists for it; for example, "12,34" shows
                    // slots 0 and 1 and hides slot 2, and ids beyond the slot count are ignored.
                    bthi.IsShow = (i < heroIds.Length);
                    if (bthi.IsShow)
                    {
                        DataSingleton<UserDailyTaskMgr>.instance.bountyUpHeros.Add(heroIds[i]);
                        bthi.id = heroIds[i];
                        bthi.SetSkinIcon(bthi.id, true);
                    }
                }
                bti.HaveHero = heroIds.Length > 0;
            }
            btiList.Add(bti);
        }
        btiList.Sort(BountyTaskSort);
        for (int i = 0; i < btiList.Count; i++)
        {
            BountyTaskItem bti = btiList[i];
            // Unlocking depends on sorted position, not on the task's level; a state 4 task that
            // is unlocked is changed to state 0.
            bti.IsOpen = UpdateBountyTaskOpen(i + 1);
            if (bti.IsOpen && bti.State == 4)
            {
                bti.State = 0;
            }
            bti.LockTips = DataSingleton<LocalizationMgr>.instance.GetValue(boutyTaskLimitTexs[i]);
        }
        Tools.CopyContextList<BountyTaskItem>(btiList, pageDailyTaskCtx.BountyCtx.Tasks);
    }

    /// <summary>
    /// Compares cids as integers, so "9" sorts before "10".
    /// </summary>
    private int BountyTaskSort(BountyTaskItem item1, BountyTaskItem item2)
    {
        if (int.Parse(item1.cid) < int.Parse(item2.cid))
        {
            return -1;
        }
        else if (int.Parse(item1.cid) > int.Parse(item2.cid))
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// At most once per second of real time, recomputes the countdown of every running (state 2)
    /// bounty; CaculateBountyTime may move a task to state 3.
    /// </summary>
    private void Update()
    {
        if (!IsShow)
        {
            return;
        }
        if (pageDailyTaskCtx.BountyCtx.Tasks.Count == 0)
        {
            return;
        }

        if (Time.realtimeSinceStartup - lastRefreshTime > 1)
        {
            lastRefreshTime = Time.realtimeSinceStartup;
            for (int i = 0; i < pageDailyTaskCtx.BountyCtx.Tasks.Count; i++)
            {
                BountyTaskItem bti = pageDailyTaskCtx.BountyCtx.Tasks.GetItem(i);
                if (bti.State == 2)
                {
                    CaculateBountyTime(bti);
                }
            }
        }
    }

    /// <summary>
    /// Starts at 0, so the first check after start-up refreshes at once.
    /// </summary>
    private float lastRefreshTime;
    /// <summary>
    /// Server time and the task's receive stamp are milliseconds added to the same origin, so their
    /// difference is the true remaining time; the deadline is the receive stamp plus the task's
    /// hours.
    /// </summary>
    private void CaculateBountyTime(BountyTaskItem bti)
    {
        DateTime origin = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        DateTime receiveTime = origin.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
        DateTime fetchTime = origin.AddMilliseconds(bti.receiveTime).AddHours(bti.hours);
        if (receiveTime >= fetchTime)
        {
            // The state is also written into the manager's raw record, so a later
            // ShowBountyTaskData keeps the task finished.
            bti.State = 3;
            DataSingleton<UserDailyTaskMgr>.instance.bountyDatas[bti.id]["state"] = "3";
            Messenger.Broadcast("RefreshRedPoints");
        }
        else
        {
            TimeSpan remainTime = fetchTime - receiveTime;
            bti.RemainTime = DataSingleton<LocalizationMgr>.instance.GetValue("剩余时间 {0}", string.Format("{0:D2}:{1:D2}:{2:D2}", remainTime.Hours, remainTime.Minutes, remainTime.Seconds));
            // Cost rounds up per 5 minutes left; for example, 12.5 minutes gives 2.5, which rounds
            // up to 3.
            bti.CostAmount = Mathf.Ceil((float)remainTime.TotalMinutes / 5f) + string.Empty;
        }
    }

    /// <summary>
    /// With task true, keeps daily and activity records and skips achievements; with false, keeps
    /// achievements only. Daily items and achievements are sorted and copied into their
    /// collections, while the activity record fills the box collection and the progress bar.
    /// </summary>
    public void GetDailyTaskData(bool task)
    {
        Debug.Log("刷新全部任务");
        RefreshScrollViews(task);
        List<DailyTaskItem> dailyTaskList = new List<DailyTaskItem>();
        List<DailyTaskItem> achieveList = new List<DailyTaskItem>();
        List<DailyTaskActivityItem> dailyActiveList = new List<DailyTaskActivityItem>();
        int maxtimes = 0;
        foreach (var ele in DataSingleton<UserDailyTaskMgr>.instance.IdDataDic.Values)
        {
            var dic = ele;
            string cid = dic[UserDailyTaskKey.task.ToString()].ToString();
            TaskType ty = (TaskType)(int.Parse(dic[UserDailyTaskKey.type.ToString()].ToString()));
            if (task)
            {
                if (ty == TaskType.Achieve)
                {
                    continue;
                }
            }
            else
            {
                if (ty != TaskType.Achieve)
                {
                    continue;
                }
            }
            if (ty == TaskType.DailyTask)
            {
                DailyTaskItem dti = new DailyTaskItem();
                dti.ID = cid;
                dti.Icon = DataSingleton<DailyTaskMgr>.instance._GetValueByPropertyName(cid, DailyTaskKey.icon.ToString());
                dti.ActivityVal = int.Parse(DataSingleton<DailyTaskMgr>.instance._GetValueByPropertyName(cid, DailyTaskKey.activity.ToString()));

                // Added before the level check below, so tasks hidden by level still raise the
                // activity maximum.
                maxtimes += dti.ActivityVal;
                dti.MaxCount = int.Parse(DataSingleton<DailyTaskMgr>.instance._GetValueByPropertyName(cid, DailyTaskKey.times.ToString()));
                dti.Count = int.Parse(dic[UserDailyTaskKey.progress.ToString()].ToString());
                dti.Describe = string.Format(DataSingleton<DailyTaskMgr>.instance._GetValueByPropertyName(cid, DailyTaskKey.taskdesc.ToString()), dti.MaxCount);
                dti.Level = int.Parse(DataSingleton<DailyTaskMgr>.instance._GetValueByPropertyName(cid, DailyTaskKey.lvreq.ToString()));
                dti.Name = DataSingleton<DailyTaskMgr>.instance._GetValueByPropertyName(cid, DailyTaskKey.timesname.ToString());
                dti.Progress = dti.Count / (float)dti.MaxCount;
                dti.ProgressDis = string.Format("{0}/{1}", dti.Count, dti.MaxCount);
                dti.ShowProgress = dti.MaxCount > 0;
                dti.State = int.Parse(dic[UserDailyTaskKey.state.ToString()].ToString());
                dti.Guide = DataSingleton<DailyTaskMgr>.instance._GetValueByPropertyName(cid, DailyTaskKey.guide.ToString());
                int lvl = DataSingleton<UserMgr>.instance.GetLevel();
                if (lvl < dti.Level)
                {
                    continue;
                }
                {
                    // Any nonzero activity value is shown first as a reward item with CID "11",
                    // ahead of the configured rewards.
                    if (dti.ActivityVal != 0)
                    {
                        BaseItemContext tmp = new BaseItemContext();
                        tmp.CID = "11";
                        tmp.Amount = dti.ActivityVal + string.Empty;
                        tmp.press = OnPressItem;
                        tmp.pressUp = OnPressUpItem;
                        dti.AwardCollection.Add(tmp);
                    }
                    string itemRewards = DataSingleton<DailyTaskMgr>.instance._GetValueByPropertyName(cid, DailyTaskKey.rewards.ToString());
                    ShowTaskOrAchieveRewards(dti.AwardCollection, itemRewards);
                }
                dailyTaskList.Add(dti);
            }
            else if (ty == TaskType.Activity)
            {
                // The maximum is the activity value summed over the daily records visited before
                // this record.
                int max = maxtimes;
                int cur = 0;
                cur = int.Parse(dic[UserDailyTaskKey.progress.ToString()].ToString());
                List<string> ActivityIdList = new List<string>();
                foreach (string key in DataSingleton<ActivityMgr>.instance.IdDataDic.Keys)
                {
                    ActivityIdList.Add(key);
                }
                for (int j = 0; j < ActivityIdList.Count; j++)
                {
                    DailyTaskActivityItem dtai = new DailyTaskActivityItem();
                    dtai.Effect = string.Empty;
                    dtai.IsShow = true;
                    dtai.OpenActivity = int.Parse(DataSingleton<ActivityMgr>.instance._GetValueByPropertyName(ActivityIdList[j], ActivityKey.activityreq.ToString()));
                    dtai.CanGetBoxIcon = canActivityIcons[j];
                    dtai.CanGetBoxTip = canActivityTips[j];
                    dtai.CantGetBoxIcon = cantActivityIcons[j];
                    dtai.CantGetBoxTip = cantActivityTips[j];
                    dtai.GetBoxIcon = getActivityIcons[j];
                    dtai.GetBoxTip = getActivityTips[j];
                    dtai.ID = ActivityIdList[j];
                    dtai.Index = j;
                    string[] rewardParts = DataSingleton<ActivityMgr>.instance._GetValueByPropertyName(dtai.ID, ActivityKey.reward.ToString()).Split('&');
                    BaseItemContext tmp = new BaseItemContext();
                    tmp.CID = rewardParts[0];
                    dtai.Count = int.Parse(rewardParts[1]);
                    dtai.Icon = tmp.Icon;
                    int fetch = int.Parse(dic[UserDailyTaskKey.state.ToString()].ToString());
                    // Pulls box j's field from the record's state value. When it is 1, the box is
                    // state 1 while cur is below OpenActivity and state 2 with Effect "1"
                    // otherwise; for example, cur 60 against 50 gives state 2. Any other value
                    // gives state 3.
                    int state = (int)DataSingleton<UserDailyTaskMgr>.instance.GetByte((ulong)fetch, (byte)j, 1);
                    if (state == 1)
                    {
                        if (cur < dtai.OpenActivity)
                        {
                            dtai.State = 1;
                        }
                        else
                        {
                            dtai.Effect = "1";
                            dtai.State = 2;
                        }
                    }
                    else
                    {
                        dtai.State = 3;
                    }
                    dailyActiveList.Add(dtai);
                }
                Tools.CopyContextList<DailyTaskActivityItem>(dailyActiveList, pageDailyTaskCtx.ActivityBoxCollection);

                // For example, cur 60 and max 120 give 0.5 and "60/120".
                pageDailyTaskCtx.Progress = cur / (float)max;
                pageDailyTaskCtx.ProgressDis = string.Format("{0}/{1}", cur, max);
                // Started as a coroutine that waits one frame before positioning the grid's
                // children.
                StartCoroutine(SetBottomBoxPos(ActivityIdList, max));
            }
            else if (ty == TaskType.Achieve)
            {
                DailyTaskItem dti = new DailyTaskItem();
                dti.ID = cid;
                dti.Icon = DataSingleton<AchieveMgr>.instance._GetValueByPropertyName(cid, AchieveKey.image.ToString());
                dti.Describe = string.Format(DataSingleton<AchieveMgr>.instance._GetValueByPropertyName(cid, AchieveKey.descript.ToString()));
                dti.Sort = int.Parse(DataSingleton<AchieveMgr>.instance._GetValueByPropertyName(cid, AchieveKey.sort.ToString()));
                dti.Name = DataSingleton<AchieveMgr>.instance._GetValueByPropertyName(cid, AchieveKey.name.ToString());
                dti.State = int.Parse(dic[UserDailyTaskKey.state.ToString()].ToString());
                dti.MaxCount = int.Parse(DataSingleton<AchieveMgr>.instance._GetValueByPropertyName(cid, AchieveKey.amount.ToString()));
                dti.Count = int.Parse(dic[UserDailyTaskKey.progress.ToString()].ToString());
                dti.Progress = dti.Count / (float)dti.MaxCount;
                dti.ProgressDis = string.Format("{0}/{1}", dti.Count, dti.MaxCount);
                dti.ShowProgress = dti.MaxCount > 0;
                dti.Guide = DataSingleton<AchieveMgr>.instance._GetValueByPropertyName(cid, AchieveKey.guide.ToString());
                string itemRewards = DataSingleton<AchieveMgr>.instance._GetValueByPropertyName(cid, AchieveKey.rewards.ToString());
                ShowTaskOrAchieveRewards(dti.AwardCollection, itemRewards);
                achieveList.Add(dti);
            }
        }

        if (task)
        {
            dailyTaskList.Sort(CompareDailyTaskItem);
            StartCoroutine(Tools.DelayCopyContextList<DailyTaskItem>(dailyTaskList, pageDailyTaskCtx.TaskCollection));
        }
        else
        {
            // Set before sorting, so the page knows whether any achievement exists.
            pageDailyTaskCtx.HaveAchieve = achieveList.Count != 0;
            achieveList.Sort(CompareDailyTaskItem);
            StartCoroutine(Tools.DelayCopyContextList<DailyTaskItem>(achieveList, pageDailyTaskCtx.AchieveCollection));
            // Adds a guide button to the first OnClickGetReward binding under the grid's first
            // child, then stops searching.
            Transform achievenGridPar = achieveGrid.GetChild(0);
            if (!achievenGridPar) return;
            NguiOnClickBinding[] bindings = achievenGridPar.GetComponentsInChildren<NguiOnClickBinding>();
            foreach (NguiOnClickBinding binding in  bindings)
            {
                if (binding.Path == "OnClickGetReward")
                {
                    TeachGUIButton teach = binding.gameObject.AddComponent<TeachGUIButton>();
                    teach.buttonID = "chengjiu_reward";
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Once remainBountyTimes reaches 0, a tip is shown instead of the bounty info page.
    /// </summary>
    public void OnClickLookTask(BountyTaskItem item)
    {
        if (remainBountyTimes == 0)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("今日悬赏任务已经全部完成"));
        }
        else
        {
            MonoSingleton<MainPageMgr>.instance.BringPageShowBountyInfo(true, item);
        }
    }



    /// <summary>
    /// "0" means no rewards; otherwise the format is "cid&amp;amount" with entries separated by
    /// semicolons, unlike the commas in bounty box rewards, and each item is added to the given
    /// collection.
    /// </summary>
    private void ShowTaskOrAchieveRewards(EZData.Collection<BaseItemContext> collection, string str3)
    {
        if (str3 == "0")
        {
            return;
        }
        string[] rewards = str3.Split(';');
        {
            for (int i = 0; i < rewards.Length; i++)
            {
                string[] awardtip = rewards[i].Split('&');
                BaseItemContext bic = new BaseItemContext();
                bic.CID = awardtip[0];
                bic.Amount = awardtip[1];
                bic.press = OnPressItem;
                bic.pressUp = OnPressUpItem;
                collection.Add(bic);
            }
        }
    }
    /// <summary>
    /// Waits a frame, then sets child i's x to activityreq / maxCount * 530; for example, 60 out of
    /// 120 gives 265. Child i is matched with ids[i].
    /// </summary>
    IEnumerator SetBottomBoxPos(List<string> ids, int maxCount)
    {
        yield return null;
        for (int i = 0; i < activityGrid.childCount; i++)
        {
            int activityReq = int.Parse(DataSingleton<ActivityMgr>.instance._GetValueByPropertyName(ids[i], ActivityKey.activityreq.ToString()));
            Transform tr = activityGrid.GetChild(i);
            tr.localPosition = new Vector3(activityReq / (float)maxCount * 530, 0, 0);
        }
    }

    public override void OnClickBack()
    {
        MonoSingleton<MainPageMgr>.instance.BringDailyTaskPage(false, 1);
    }


    /// <summary>
    /// Higher State comes first, then higher Sort, then lower numeric ID; daily items are given no
    /// Sort here, so their ties fall through to ID.
    /// </summary>
    private int CompareDailyTaskItem(DailyTaskItem item1, DailyTaskItem item2)
    {
        if (item1.State > item2.State)
        {
            return -1;
        }
        else if (item1.State < item2.State)
        {
            return 1;
        }
        else if (item1.Sort > item2.Sort)
        {
            return -1;
        }
        else if (item1.Sort < item2.Sort)
        {
            return 1;
        }
        else if (int.Parse(item1.ID) < int.Parse(item2.ID))
        {
            return -1;
        }
        else if (int.Parse(item1.ID) > int.Parse(item2.ID))
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Reads exp before the rewards are applied, so the level-up page receives the value from
    /// before the reward.
    /// </summary>
    private void GetDailyTaskReward(object datas)
    {
        Dictionary<string, object> dic = datas as Dictionary<string, object>;
        Dictionary<string, object> reward = dic["data"] as Dictionary<string, object>;
        string oldExpStr = DataSingleton<UserMgr>.instance.GetValue(UserKey.exp + string.Empty);
        DataSingleton<UserMgr>.instance.UpdateAndShowRewards(reward);
        MonoSingleton<CommonPageMgr>.instance.BringSummonerLevelUp(true, oldExpStr);
    }

    /// <summary>
    /// Binds the chosen box context to the popup's item view and shows the popup.
    /// </summary>
    public void OnClickShowGet(BountyBoxContext bbc)
    {
        bountyBoxTween.Play(true);
        bountyBoxItem.SetContext(bbc);
    }

    public void OnClickBountyMask()
    {
        bountyBoxTween.Play(false);
    }

    /// <summary>
    /// While an item is pressed, shows a tip for its CID above it; OnPressUpItem hides the tip when
    /// the press ends.
    /// </summary>
    public void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom);
    }

    public void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom);
    }
}
