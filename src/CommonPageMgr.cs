/*
 * Manages shared popup UI: waiting and loading screens, alerts, message boxes, VIP boxes, press
 * tooltips, notices, level-up and new-module popups, and prompts shown when a cost can't be paid.
 * Each Bring method first obtains its page through CreatePage, which reuses the stored field,
 * finds a scene object by name, or instantiates a prefab from the UI/ path. It then configures the
 * page and calls Bring with the show or hide flag. Alerts are queued and shown one at a time.
 * Message boxes share one page and replace each other. Many show paths broadcast
 * ShowTeachLobbyCamera false, and the matching hide paths broadcast true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CommonPageMgr : NewPageMgrSingleton<CommonPageMgr>
{
	/// <summary>
	/// Each page field stays null until its Bring method fills it through CreatePage; from then on,
	/// the same instance is reused for every show and hide.
	/// </summary>
	public TweenPage alertPage;
	public TweenPage msgBoxPage;
	public TweenPage waitingPage;
    public TweenPage summonerLevelUp;
    public TweenPage notice;
    public TweenPage pageVipMsgBox;
    public TweenPage popNewModule;
    public TweenPage pageSelectService;
	public TweenPage pageLoading;
    public TweenPage pageLoadingMissionMap;
    public TweenPage pageFirstPass;
    public TweenPage pageGiftEquipment;
    public TweenPage iapWaitingPage;
    public TweenPage pageIapppay;
    public TweenPage page30GetHero;
    protected override int GetFirstPageDepth ()
	{
		return 9;
	}
	/// <summary>
	/// Pool of mask pages that have been hidden and deactivated, waiting to be reused by the next
	/// BringMask(true) before any new prefab is instantiated.
	/// </summary>
	List<TweenPage> InactiveMaskList = new List<TweenPage>();
	/// <summary>
	/// Scans pageList for a MaskTweenPage whose targetPage is the given page and returns the first
	/// match. Returns null if no mask is bound to it.
	/// </summary>
	TweenPage GetMask (TweenPage targetPage)
	{
		for(int i=0 ; i<pageList.Count ; i++){
			if(pageList[i] is MaskTweenPage){
				MaskTweenPage mask = (MaskTweenPage)pageList[i];
				if(mask.targetPage==targetPage){
					return mask;
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Shows or hides a mask bound to targetPage. On show, it reuses the most recently pooled mask,
	/// or instantiates one from UI/MaskFirst if the pool is empty. On hide, it looks up the mask
	/// already bound to targetPage. After BringPage runs, a hidden mask is deactivated and returned
	/// to InactiveMaskList, so the same GameObject serves later masks.
	/// </summary>
	public void BringMask( bool isIn , TweenPage targetPage)
	{
		TweenPage mask = null;
		if(isIn){
			mask = null;
			if(InactiveMaskList.Count > 0){
				 // Takes from the end of the pool, so the mask hidden last is the first one
				 // reused.
				 mask = InactiveMaskList[InactiveMaskList.Count-1];
				InactiveMaskList.Remove(mask);
				NGUITools.SetActive(mask.gameObject, true);
			}else{
                // The asset bundle is unloaded right after instantiation, so the prefab is loaded
                // again each time the pool is empty.
                GameObject prefab = ResourceManager.instance.Load("UI/MaskFirst", typeof(GameObject), false, false) as GameObject;
                GameObject go = Instantiate(prefab) as GameObject;
                AssetBundleLoadMgr.instance.Unload("UI/MaskFirst");
                go.name = "Mask";
                go.transform.parent = this.transform;
                go.transform.localScale = Vector3.one;
                mask = go.GetComponent<TweenPage>();
            }			
		}else{
			mask = GetMask(targetPage);			
		}
        BringPage(mask, isIn);
        // The mask must be a MaskTweenPage, because the cast would fail otherwise. Its targetPage
        // is set after BringPage, which is what GetMask later matches on when hiding.
        MaskTweenPage maskTp = (MaskTweenPage)mask;
		maskTp.targetPage = targetPage;
        // Only hidden masks are pooled. A shown mask stays active and findable through GetMask
        // until a matching BringMask(false).
        if (!isIn){
            NGUITools.SetActive(mask.gameObject, false);
            InactiveMaskList.Add(mask);
        }
    }

    /// <summary>
    /// Shows or hides the shared waiting page. The show-delay flag is passed to PageWaiting only
    /// when showing. The lobby camera broadcast is false on show and true on hide.
    /// </summary>
    public void BringWatingPage(bool isIn, bool isDelayShow = true)
	{
		CreatePage(ref waitingPage,"PageWaiting");
        PageWaiting waiting = waitingPage.GetComponent<PageWaiting>();
        if (isIn)
		{
            Messenger<bool>.Broadcast("ShowTeachLobbyCamera", false);
            waiting.SetWindowDelay(isDelayShow);
        }
		else
		{
            Messenger<bool>.Broadcast("ShowTeachLobbyCamera", true);
        }
		waitingPage.Bring(isIn);
	}

    public void BringIAPWatingPage(bool isIn, bool isDelayShow = true)
    {
        Debuger.Log("BringIAPWatingPage1");
        CreatePage(ref iapWaitingPage, "PageIAPWaiting");
        iapWaitingPage.Bring(isIn);
    }



	public void BringLoadingPage(bool isIn)
	{
		CreatePage(ref pageLoading,"PageLoading");
		pageLoading.Bring(isIn);
	}
    public void BringLoadingMissionMapPage(bool isIn)
    {
        CreatePage(ref pageLoadingMissionMap, "PageLoadingMissionMap");
        pageLoadingMissionMap.Bring(isIn);
    }

    /// <summary>
    /// When showing with OldExp, both the old and the current experience are converted to user
    /// levels. For example, if old exp maps to level 10 and current exp also maps to level 10, no
    /// level was gained, so only the new-module popup for level 10 is offered and the method
    /// returns. If current exp maps to level 11, the level-up page gets "10" and "11" and is shown.
    /// OldExp and the stored exp must parse as integers.
    /// </summary>
    public void BringSummonerLevelUp(bool isIn ,string OldExp = "")
    {
        if(isIn == true)
        {
            if (!string.IsNullOrEmpty(OldExp) &&
                DataSingleton<ExpMgr>.instance.GetLevelByExp(int.Parse(OldExp), ExpKey.userExp) >= 
                DataSingleton<ExpMgr>.instance.GetLevelByExp(int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString())) , 
					ExpKey.userExp)) 
            {
                BringPagePopNewModule(true, DataSingleton<ExpMgr>.instance.GetLevelByExp(int.Parse(OldExp), ExpKey.userExp));
                return;
            }
            else
            {
                CreatePage(ref summonerLevelUp, "PageSummonerLevelUp");
                PageSummonerLevelUp pslu = summonerLevelUp.GetComponent<PageSummonerLevelUp>();
                // With an empty OldExp, the level-up page is shown without new level values being
                // set.
                if (!string.IsNullOrEmpty(OldExp))
                {
                    pslu.OldLevelUp = DataSingleton<ExpMgr>.instance.GetLevelByExp(int.Parse(OldExp), ExpKey.userExp).ToString();
                    pslu.NewLevelUp = DataSingleton<ExpMgr>.instance.GetLevelByExp(int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString())),
                        ExpKey.userExp).ToString();
                    pslu.SetValues();
                }
            }
        }
        summonerLevelUp.Bring(isIn);
    }
    public void BringPageFirstPass(bool isIn , Dictionary<string, object> data = null)
    {
        CreatePage(ref pageFirstPass, "PageFirstPass");
        pageFirstPass.Bring(isIn);
    }
    /// <summary>
    /// Dates is assigned before Bring on both show and hide. The page object must be a
    /// Page30GetHero for the cast to succeed.
    /// </summary>
    public void BringPage30GetHero(bool isIn, string data = null)
    {
        CreatePage(ref page30GetHero, "Page30GetHero01");
        Page30GetHero hero30 = (Page30GetHero)page30GetHero;
        hero30.Dates = data;
        page30GetHero.Bring(isIn);
    }
    public void BringPageGiftEquipment(bool isIn)
    {
        CreatePage(ref pageGiftEquipment, "PageGiftEquipment");
        pageGiftEquipment.Bring(isIn);
    }
    /// <summary>
    /// Asks ModuleMgr for popup data for the given old level. When that data is null, the method
    /// returns without touching the page, whatever isIn is. Otherwise the data is handed to the
    /// page before it is brought in or out.
    /// </summary>
    public void BringPagePopNewModule(bool isIn, int oldLevel = 0)
    {
        Dictionary<string , string > moduleData = DataSingleton<ModuleMgr>.instance.PopNewModule(oldLevel);
        if (moduleData == null)
        {
            return;
        }
        else
        {
            CreatePage(ref popNewModule, "PagePopNewModule");
            PagePopNewModule ppm = (PagePopNewModule)popNewModule;
            ppm.data = moduleData;         
        }
        popNewModule.Bring(isIn);
    }

    /// <summary>
    /// Snapshot of one alert request, kept in the queue until that alert is dismissed. The text1
    /// argument is stored as msg1.
    /// </summary>
    [Serializable]
    class PageAlertInfo
    {
        public bool isBringIn;
        public string title;
        public string msg;
        public string msg1;
        public bool hasCancelBtn;
        public System.Action clickOK;
        public string txt_ok;
        public System.Action clickCancel;
        public string txt_cancel;
        public bool canClickMask;
        public PageAlertInfo( string title , string msg , bool hasCancelBtn,
							 System.Action clickOK, string txt_ok, System.Action clickCancel, string txt_cancel , 
							 bool canClickMask , string text1 = "")
        {
			this.title = title;
			this.msg = msg;
            this.hasCancelBtn = hasCancelBtn;
			this.clickOK = clickOK;
			this.txt_ok = txt_ok;
			this.clickCancel = clickCancel;
			this.txt_cancel = txt_cancel;
            this.canClickMask = canClickMask;
            this.msg1 = text1;
        }


    }
	//queue
	List<PageAlertInfo> pageAlertInfoList = new List<PageAlertInfo>();
    //是否已经打开AlertPage
	bool isBringAlertPage = false;
	bool isBringMsgBox = false;
    Queue<string> alertQueue = new Queue<string>();

    /// <summary>
    /// Hides the alert page and drops the alert just shown from the head of the queue. It then
    /// starts HandleAlertPage, which shows the next queued alert one frame later. With an empty
    /// queue, nothing is removed and the coroutine finds nothing to show.
    /// </summary>
    public void BringAlertPageOut()
    {
		CreatePage(ref alertPage,"PageAlert");
		PageAlert pageAlert = (PageAlert)alertPage;
		alertPage.Bring(false);
		isBringAlertPage = false;
		//当要打开的文本队列不为空时，重新打开弹出框
		if(pageAlertInfoList.Count > 0)
		{
			pageAlertInfoList.RemoveAt(0);
			
			// Restores the lobby camera when a queued alert is removed. If another alert follows,
			// its BringAlertPage broadcasts false again.
			Messenger<bool>.Broadcast("ShowTeachLobbyCamera", true);
		}
		// The coroutine is started by its name string, so renaming HandleAlertPage without
		// updating this string stops queued alerts from appearing.
		StartCoroutine ("HandleAlertPage");
    }

    public void BringPageIapppay(bool isIn)
    {
        CreatePage(ref pageIapppay, "PageIapppay");
        pageIapppay.Bring(isIn);
    }
	
	IEnumerator HandleAlertPage()
	{
		// Waits one frame, so the next alert is shown only after the hide above has been issued,
		// not in the same call.
		yield return null;
		//当文本队列不为null 重新打开弹出框
		if(pageAlertInfoList.Count > 0)
		{
			// Shows the new head of the queue but does not remove it; it stays at index 0 until
			// the next BringAlertPageOut.
			PageAlertInfo info = pageAlertInfoList[0];
			BringAlertPage(
				info.title,
				info.msg,
				info.clickOK,
				info.txt_ok,
				info.clickCancel,
				info.txt_cancel,
				info.hasCancelBtn, 
				info.canClickMask , info.msg1);
		}
	}
	
	//判断当前是否已经打开AlertPage
	public bool IsBringAlertPage
	{
		get{ return isBringAlertPage;}
	}
	
	//重载 BringAlertPage
	public void BringAlertPage(string title , string text , 
			System.Action clickOK = null, string txtOk = "确定" , bool canClickMask = true, string text1 = "")
	{
		EnqueAlertPage(title, text , clickOK, txtOk, null, string.Empty, false, canClickMask, text1);

    }



	/// <summary>
	/// Two-button alert that always shows a cancel button and never lets a mask click act, because
	/// canClickMask is passed as false.
	/// </summary>
	public void BringAlertPageTwo(string title , string text , 
			System.Action clickOK = null, string txt_ok = "确定" ,
			System.Action clickCancel = null , string txt_cancel = "取消" )
	{
		EnqueAlertPage(title, text , clickOK, txt_ok, clickCancel, txt_cancel, true, false, string.Empty);
    }

	//使用此方法收集页面弹框提示参数
	private void EnqueAlertPage(		
						string title , string text , 
						System.Action clickOK, string txt_ok ,
						System.Action clickCancel, string txt_cancel ,
						bool hasCancelBtn, bool canClickMask = false,
		string text1 = "")
	{
		PageAlertInfo newInfo = new PageAlertInfo(
											title,
											text,
											hasCancelBtn,
			clickOK, txt_ok, clickCancel, txt_cancel, canClickMask, text1);
		
		pageAlertInfoList.Add(newInfo);
		//没有在弹出框，直接弹出
		if(pageAlertInfoList.Count == 1)
		{
			
			BringAlertPage(newInfo.title, newInfo.msg, newInfo.clickOK,
					newInfo.txt_ok, newInfo.clickCancel, newInfo.txt_cancel,
					newInfo.hasCancelBtn,newInfo.canClickMask, newInfo.msg1);
		}
	}
	/// <summary>
	/// The default labels are localization keys, so they are replaced with localized text. Any
	/// other label is passed through unchanged. This sets the open flag, initialises the shared
	/// PageAlert, shows it, and hides the lobby camera.
	/// </summary>
	private void BringAlertPage(string title , string text , 
	                            System.Action clickOK, string txt_ok ,
	                            System.Action clickCancel, string txt_cancel ,
	                            bool hasCancelBtn, bool canClickMask = false , 
			string text1 = "")
	{
		if(txt_cancel == "取消")
		{
			txt_cancel = DataSingleton<LocalizationMgr>.instance.GetValue(txt_cancel);
		}
		if(txt_ok == "确定")
		{
			txt_ok = DataSingleton<LocalizationMgr>.instance.GetValue(txt_ok);
		}

		isBringAlertPage = true;
        CreatePage(ref alertPage, "PageAlert");
        PageAlert pageAlert = (PageAlert)alertPage;
        pageAlert.Init(title , text , hasCancelBtn , clickOK , txt_ok  ,
        	clickCancel , txt_cancel , canClickMask , text1);
        alertPage.Bring(true);
		Messenger<bool>.Broadcast("ShowTeachLobbyCamera", false);
    }
	
	/// <summary>
	/// Two-button message box that also shows a price. The priceType is used as an item CID to look
	/// up an icon name, which the second Init call receives together with the price. It shares the
	/// PageMsgBox page with the other message box methods, so it overwrites any box currently
	/// shown.
	/// </summary>
	public void BringMsgPageWithCost(
		string title , string text , 
		System.Action clickOK = null, string txt_ok = "确定" ,
		System.Action clickCancel = null , string txt_cancel = "取消" ,
		bool canClickMask = true ,
		string priceType = "" , string price = ""
	)
	{
		if(txt_cancel == "取消")
		{
			txt_cancel = DataSingleton<LocalizationMgr>.instance.GetValue(txt_cancel);
		}
		if(txt_ok == "确定")
		{
			txt_ok = DataSingleton<LocalizationMgr>.instance.GetValue(txt_ok);
		}
		// An empty title is replaced with the localized value of the default title key. A null
		// title does not match string.Empty and is passed on as is.
		if(title == string.Empty)
		{
			title = DataSingleton<LocalizationMgr>.instance.GetValue("提示");
		}
		CreatePage(ref msgBoxPage,"PageMsgBox");
		PageAlert pageAlert = (PageAlert)msgBoxPage;
		
		pageAlert.Init(title , text , true , clickOK , txt_ok  ,
		               clickCancel , txt_cancel , canClickMask , string.Empty);

		BaseItemContext contect = new BaseItemContext();
		contect.CID = priceType;
		string iconName = contect.Icon;
		pageAlert.Init(iconName, price);

        msgBoxPage.Bring(true);
    }
	//重载BringMsgBoxPageOne
	public void BringMsgBoxPageOne(string title , string text , 
			System.Action clickOK = null, string txtOk = "确定" , 
		bool canClickMask = true, bool maskActionEqualOk = true)
	{
        if (maskActionEqualOk)
        {
            BringMsgBoxPage(title, text, clickOK, txtOk, null, string.Empty, false, canClickMask);
        }
        else
        {
            BringMsgBoxPage(title, text, clickOK, txtOk, () => { return; }, string.Empty, false, canClickMask);
        }
	}

	//重载BringMsgBoxPageTwo
    public void BringMsgBoxPageTwo(string title , string text , 
			System.Action clickOK = null, string txt_ok = "确定" , 
			System.Action clickCancel = null , string txt_cancel = "取消" , 
		bool canClickMask = true)
    {
		BringMsgBoxPage(title, text , clickOK, txt_ok, clickCancel, txt_cancel, 
		                true, canClickMask);
	}

	/// <summary>
	/// Message boxes are not queued: each call re-initialises and re-shows the one PageMsgBox page,
	/// replacing whatever it was displaying.
	/// </summary>
	private void BringMsgBoxPage(string title , string text , 
	                             System.Action clickOK, string txt_ok ,
	                             System.Action clickCancel, string txt_cancel ,
	                             bool hasCancelBtn, bool canClickMask = false)
	{
		if(txt_cancel == "取消")
		{
			txt_cancel = DataSingleton<LocalizationMgr>.instance.GetValue(txt_cancel);
		}
		if(txt_ok == "确定")
		{
			txt_ok = DataSingleton<LocalizationMgr>.instance.GetValue(txt_ok);
		}
		if(title == string.Empty)
		{
			title = DataSingleton<LocalizationMgr>.instance.GetValue("提示");
		}
		CreatePage(ref msgBoxPage,"PageMsgBox");
		PageAlert pageAlert = (PageAlert)msgBoxPage;
		
		pageAlert.Init(title , text , hasCancelBtn , clickOK , txt_ok  ,
		               clickCancel , txt_cancel , canClickMask , string.Empty);
		
		msgBoxPage.Bring(true);
	}

    public void BringMsgBoxPageOut()
    {
		CreatePage(ref msgBoxPage,"PageMsgBox");
        msgBoxPage.Bring(false);
    }

    /// <summary>
    /// Fills the VIP box in two steps, first with the VIP requirement, texts, check option and
    /// callbacks, then with the price icon and price, and then shows it. The OK callback receives a
    /// bool from the page.
    /// </summary>
    public void BringVipMsgBox(int needVip , string priceIcon , string price , string title , string descript1 , string descript2 , bool canCheck ,
            System.Action<bool> clickOK = null, string txt_ok = "确定" ,
			System.Action clickCancel = null , string txt_cancel = "取消" ,
			bool canClickMask = true)
    {
        if(txt_cancel == "取消")
        {
            txt_cancel = DataSingleton<LocalizationMgr>.instance.GetValue(txt_cancel);
        }
        if(txt_ok == "确定")
        {
            txt_ok = DataSingleton<LocalizationMgr>.instance.GetValue(txt_ok);
        }
        CreatePage(ref pageVipMsgBox,"PageVipMsgBox");
        PageVipMsg pageVipMsg = (PageVipMsg)pageVipMsgBox;

        pageVipMsg.Init(needVip , title , descript1 , descript2 , canCheck , clickOK , txt_ok  ,
                       clickCancel , txt_cancel , canClickMask);

        pageVipMsg.Init(priceIcon,price);
        pageVipMsgBox.Bring(true);
    }

    public void BringVipMsgBoxOut()
    {
        CreatePage(ref pageVipMsgBox,"PageVipMsgBox");
        pageVipMsgBox.Bring(false);
    }

	/// <summary>
	/// Both overloads share a single tooltip object, found by name or created under this manager at
	/// local x 3000. Calls that would not change the visible state return early, so a visible tip
	/// is not re-initialised and a hidden one is not hidden again.
	/// </summary>
	public void BringPressShowTips(bool isIn, string name, string descript, PressDirection direction = PressDirection.Top)
	{
		GameObject tip = GameObject.Find("PagePressShowTips");
		PagePressShowTips showTip = null;
		if (!tip)
		{
			GameObject prefab = ResourceManager.instance.Load("UI/PagePressShowTips", typeof(GameObject), false, false) as GameObject;
			tip = Instantiate(prefab) as GameObject;
			AssetBundleLoadMgr.instance.Unload("UI/PagePressShowTips");
			tip.name = "PagePressShowTips";
			tip.transform.parent = this.transform;
			tip.transform.localScale = Vector3.one;
			tip.transform.localPosition = new Vector3(3000, 0, 0);
		}

		showTip = tip.GetComponent<PagePressShowTips>();
		// If isIn matches the tooltip's current isShow state, there is nothing to do.
		if (isIn == showTip.isShow)
			return;

		if (isIn)
		{
			showTip.Init(direction, name, descript);
		}
		else
		{
			showTip.Hide();
		}


	}

	/// <summary>
	/// Same lookup and toggle rules as the overload above, but the tip is initialised from an item
	/// CID, show type and id instead of a name and description.
	/// </summary>
	public void BringPressShowTips(bool isIn, string cid = "", PressDirection direction = PressDirection.Top, PressShowType showType = PressShowType.Custom, string id = "")
    {
        GameObject tip = GameObject.Find("PagePressShowTips");
        PagePressShowTips showTip = null;
        if (!tip)
        {
            GameObject prefab = ResourceManager.instance.Load("UI/PagePressShowTips", typeof(GameObject), false, false) as GameObject;
            tip = Instantiate(prefab) as GameObject;
    		AssetBundleLoadMgr.instance.Unload("UI/PagePressShowTips");
            tip.name = "PagePressShowTips";
            tip.transform.parent = this.transform;
            tip.transform.localScale = Vector3.one;
            tip.transform.localPosition = new Vector3(3000, 0, 0);
        }

        showTip = tip.GetComponent<PagePressShowTips>();
        if (isIn == showTip.isShow)
            return;

		if (isIn)
		{
			showTip.Init(cid, direction, showType, id);
		}
		else
		{
			showTip.Hide();
		}
    }

	public void BringPageSelectService( bool isIn )
	{
		CreatePage(ref pageSelectService,"PageSelectService");
		pageSelectService.Bring(isIn);
	}



    /// <summary>
    /// Fills targetPage lazily and writes the result back through ref. A field that is already set
    /// is left unchanged. Otherwise an object with the page name is searched for in the scene;
    /// GameObject.Find only sees active objects. If none is found, the prefab UI/pageName is loaded
    /// and instantiated under this manager, and its bundle is unloaded.
    /// </summary>
    protected override void CreatePage(ref TweenPage targetPage, string pageName)
    {
        //If it is not null , do not need to load again
        if (targetPage != null)
            return;

        TweenPage tweenPage = null;
        GameObject go = null;
        go = GameObject.Find(pageName);
        if (go != null)
        {
            tweenPage = go.GetComponent<TweenPage>();
        }else
        {
            GameObject prefab = ResourceManager.instance.Load("UI/" + pageName, typeof(GameObject), false, false) as GameObject;
            Debuger.Log(pageName);
            go = Instantiate(prefab) as GameObject;
            AssetBundleLoadMgr.instance.Unload("UI/" + pageName);
            // The instance is renamed to the page name, without Unity's clone suffix, so later
            // GameObject.Find calls with the same name can locate it.
            go.name = pageName;
            tweenPage = go.GetComponent<TweenPage>();
            tweenPage.transform.parent = this.transform;
            tweenPage.transform.localScale = Vector3.one;
        }
        targetPage = tweenPage;
    }

	/// <summary>
	/// Clears pending alerts when the manager is released, so stale alerts are not shown later.
	/// </summary>
	protected override void OnRelease()
	{
		pageAlertInfoList.Clear();
	}
    /// <summary>
    /// Showing is skipped when not logged in, while a level is loading, or when NoticeMgr says no
    /// notice can play. Hiding never checks these conditions. If the notice page is already
    /// visible, a show call adds a notice to it instead of bringing the page in again.
    /// </summary>
    public void BringNotice(bool isIn)
    {
        if(isIn)
        {
            if (!MonoSingleton<FirstInitData>.instance.isLogin)
            {
                return;
			}
			
			// 加载中
			if(MonoSingleton<LoadLevelManager>.instance.IsLoading)
			{
				return;
			}
			
            if (!DataSingleton<NoticeMgr>.instance.CanPlay())
            {
                return;
            }
        }
        CreatePage(ref notice, "PageNotice");
        PageNotice pageNotice = (PageNotice)notice;
        if (isIn == true)
        {
            if(notice.IsShow == false)
                notice.Bring(isIn);
            else
                pageNotice.AddNotice();
        }
        else
            notice.Bring(isIn);
    }

    /// <summary>
    /// Shows nothing while a direct child named TextTip exists under this manager, so only one text
    /// tip is visible at a time. The FloatText component is added to this object on first use and
    /// reused afterwards.
    /// </summary>
    public void BringTextTip(string str)
    {
        if (transform.Find("TextTip"))
        {
            return;
        }
        FloatText floatText = this.transform.GetComponent<FloatText>() == null ? this.transform.gameObject.AddComponent<FloatText>() : this.transform.gameObject.GetComponent<FloatText>();
        floatText.Show(str);
    }
    /// <summary>
    /// 开启羁绊显示
    /// </summary>
    public void BringFetterInfor(string HeroIcon, string FetterDes)
    {
        FloatText floatText = this.transform.GetComponent<FloatText>() == null ? this.transform.gameObject.AddComponent<FloatText>() : this.transform.gameObject.GetComponent<FloatText>();
        floatText.ShowFetterData(HeroIcon, FetterDes);
    }
    /// <summary>
    /// Kinds of cost checks for BringCostLimit. The magicka, glamour, elixir and talpot names are
    /// also used, through ToString, as the UserMgr keys for their balances.
    /// </summary>
    public enum CostLimitType
    {
        goldLimit = 1,
        diamLimit = 2,
        powerLimit = 6,
        talpot = 7,
        itemLimit = 996,
        buyTimesLimit = 997,
        vipLimit = 998,
        refreshLimit = 999,
		magicka = 19,
		glamour = 20,
		elixir = 21
    }
    /// <summary>
    /// Returns true and shows a prompt or text tip when the requirement is not met. Otherwise it
    /// runs action and returns false. For example, with gold 500, goldLimit and targetNum 800, the
    /// gold prompt is shown, action is skipped and true is returned. With gold 1000, action runs
    /// and false is returned. Types without a branch here always fall through to action.
    /// </summary>
    public bool BringCostLimit(CostLimitType clt, int targetNum = 0, System.Action action = null, string itemId = "")
    {
        // Gold, diamonds, power and VIP level are read on every call, whatever the check type.
        // int.Parse throws if any stored value is not an integer.
        int gold = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.gold + string.Empty));
        int diam = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam + string.Empty));
        int power = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.power + string.Empty));
        int vipLevel = DataSingleton<VipMgr>.instance.VipLevel(DataSingleton<UserMgr>.instance.GetValue(UserKey.recharge + string.Empty));

        if (clt == CostLimitType.goldLimit)
        {
            if (gold < targetNum)
            {
                BringMsgBoxPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), 
                                   DataSingleton<LocalizationMgr>.instance.GetValue("您的金币不足，是否使用点金？"), 
                                   () => { MonoSingleton<MainPageMgr>.instance.BringPagePurchaseGoldCoin(true); }, DataSingleton<LocalizationMgr>.instance.GetValue("点金"), 
                                   null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"));
                return true;
            }
        }
        else if (clt == CostLimitType.diamLimit)
        {
            if (diam < targetNum)
            {
                BringMsgBoxPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), 
                                   DataSingleton<LocalizationMgr>.instance.GetValue("您的钻石不足，是否马上充值？"), 
                                       () => { MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP"); }, DataSingleton<LocalizationMgr>.instance.GetValue("充值"), 
                                       null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"));
                return true;
            }
        }
        else if (clt == CostLimitType.powerLimit)
        {
            if (power < targetNum)
            {
                BringMsgBoxPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), 
                                       DataSingleton<LocalizationMgr>.instance.GetValue("您的体力不足，是否马上购买？"), 
                                       () => { MonoSingleton<MainPageMgr>.instance.BringBuyPower(true); }, DataSingleton<LocalizationMgr>.instance.GetValue("购买"), 
                                       null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"));
                return true;
            }
        }
        else if (clt == CostLimitType.refreshLimit)
        {
            // For refresh and buy-times checks, targetNum is the count still remaining, and only 0
            // counts as exhausted.
            if (targetNum == 0)
            {
                BringMsgBoxPageOne(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), 
                                   DataSingleton<LocalizationMgr>.instance.GetValue("您今日的刷新次数已经用完，提高[ff0000]VIP等级[-]可获得更多刷新次数。"), 
                                   () => { MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP"); }, 
                                   DataSingleton<LocalizationMgr>.instance.GetValue("充值"));
                return true;
            }
        }
        else if (clt == CostLimitType.vipLimit)
        {
            if (vipLevel < targetNum)
            {
                BringMsgBoxPageOne(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), 
                                   DataSingleton<LocalizationMgr>.instance.GetValue("VIP等级不足，是否提升VIP等级？"), 
                                   () => { MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP"); }, 
                                   DataSingleton<LocalizationMgr>.instance.GetValue("充值"));
                return true;
            }
        }
        else if (clt == CostLimitType.buyTimesLimit)
        {
            if (targetNum == 0)
            {
                BringMsgBoxPageOne(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), 
                                   DataSingleton<LocalizationMgr>.instance.GetValue("您今日可购买次数已经用完，提高[ff0000]VIP等级[-]可获得更多可购买次数。"), 
                                   () => { MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP"); }, 
                                   DataSingleton<LocalizationMgr>.instance.GetValue("充值"));
                return true;
            }
        }
		else if (clt == CostLimitType.magicka)
        {
			// The resource balance is read using the enum name as the user key, and its display
			// name comes from ResourcesMgr.
			int magicka = int.Parse(DataSingleton<UserMgr>.instance.GetValue(clt.ToString()));

			if (magicka < targetNum)
            {
				string resourceName = DataSingleton<ResourcesMgr>.instance.GetResouceValue(UserKey.magicka, ResourcesKey.name);
                BringMsgBoxPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("您的{0}不足，是否马上去抢夺？", resourceName), ()=>
				                   {
					MonoSingleton<ModuleGuide>.instance.GotoPage("PageRob");
				}, DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"));
                return true;
            }
        }
		else if (clt == CostLimitType.glamour)
        {
			int glamour = int.Parse(DataSingleton<UserMgr>.instance.GetValue(clt.ToString()));
			
			if (glamour < targetNum)
            {
				string resourceName = DataSingleton<ResourcesMgr>.instance.GetResouceValue(UserKey.glamour, ResourcesKey.name);
				BringMsgBoxPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("您的{0}不足，是否马上去抢夺？", resourceName), ()=>
				                   {
					MonoSingleton<ModuleGuide>.instance.GotoPage("PageRob");
				}, DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"));
				return true;
            }
        }
		else if (clt == CostLimitType.elixir)
        {
			int elixir = int.Parse(DataSingleton<UserMgr>.instance.GetValue(clt.ToString()));

			if (elixir < targetNum)
            {
				string resourceName = DataSingleton<ResourcesMgr>.instance.GetResouceValue(UserKey.elixir, ResourcesKey.name);
				BringMsgBoxPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("您的{0}不足，是否马上去抢夺？", resourceName), ()=>
				                   {
					MonoSingleton<ModuleGuide>.instance.GotoPage("PageRob");
				}, DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"));
				return true;
            }
        }
		else if (clt == CostLimitType.talpot)
        {
			// For talpot, and for items below, a short text tip replaces the message box.
			int talpot = int.Parse(DataSingleton<UserMgr>.instance.GetValue(clt.ToString()));
			
			if (talpot < targetNum)
            {
				string resourceName = DataSingleton<ResourcesMgr>.instance.GetResouceValue(UserKey.talpot, ResourcesKey.name);
                BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("{0}不足", resourceName));
                return true;
            }
        }
        else if (clt == CostLimitType.itemLimit)
        {
            // The item count is read for itemId. When it is below targetNum, the item's name from
            // ItemMgr fills the tip text.
            int itemCount = DataSingleton<UserMgr>.instance.GetItemCtn(itemId);

            if (itemCount < targetNum)
            {
                string itemName = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(itemId, ItemKey.name);
                BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("{0}不足", itemName));
                return true;
            }
        }
        if (action != null)
        {
            action();
        }
        return false;
    }
    
    /// <summary>
    /// Chooses between two bag-full messages depending on whether PVE equipment is available. Both
    /// open the hero page at index 0 on OK and allow a mask click that acts like OK.
    /// </summary>
    public void BringBagFullAlert()
    {
        if (DataSingleton<RoleMgr>.instance.PveHaveAvaliableEquip())
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(DataSingleton<LocalizationMgr>.instance.GetValue("背包装备超额"),
                DataSingleton<LocalizationMgr>.instance.GetValue("背包中有很多装备，记得给英雄穿上哦！\n(VIP可额外增加背包上限)"), () =>
                    {
                        MonoSingleton<MainPageMgr>.instance.BringHeroPage(true, 0);
                    }, DataSingleton<LocalizationMgr>.instance.GetValue("穿戴装备"), true, true);
        }
        else
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(DataSingleton<LocalizationMgr>.instance.GetValue("背包装备超额"),
                DataSingleton<LocalizationMgr>.instance.GetValue("您的强化材料够多了，升级一下装备吧！\n(VIP可额外增加背包上限)"), () =>
                    {
                        MonoSingleton<MainPageMgr>.instance.BringHeroPage(true, 0);
                    }, DataSingleton<LocalizationMgr>.instance.GetValue("强化装备"), true, true);
        }
    }

    /// <summary>
    /// Reports whether an alert, message box or waiting page is visible. A page that was never
    /// created is null and counts as not shown.
    /// </summary>
    public bool IsShowBox()
    {
        if (alertPage != null && alertPage.IsShow)
        {
            return true;
        }
        if (msgBoxPage != null && msgBoxPage.IsShow)
        {
            return true;
        }
        if (waitingPage != null && waitingPage.IsShow)
        {
            return true;
        }
        return false;
    }
}
