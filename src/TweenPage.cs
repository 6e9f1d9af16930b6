/*
 * Base page for NGUI screens that tween in and out. Bring(forward) activates the page, turns on a
 * full-screen mask collider, runs the pre-bring hook and restarts YieldPlay. YieldPlay plays the
 * UIPlayTween, waits in real time, then calls OnBringInInner or OnBringOut. Those check
 * tweenPageBringState, turn off the mask and notify listeners through Messenger. With
 * IsAutoDisable, a page brought out is deactivated half a second later. The rest sets render
 * layers, builds the tab strip from tabButtons and updates lobby details when pages open or close
 * above this one.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UIPanel))]
[RequireComponent(typeof(UIPlayTween))]
[RequireComponent(typeof(TweenPosition))]
public class TweenPage : MonoBehaviour
{
    #region BringState

    protected virtual void Awake()
    {
        panel = GetComponent<UIPanel>();
        tween = GetComponent<UIPlayTween>();
        tweenPosition = GetComponent<TweenPosition>();
        tweenPosition.duration = 0.01f;
        childTweeners = GetComponentsInChildren<UITweener>(true);
        pageAudio = GetComponent<TweenPageAudio>();

        // delayTime becomes the latest end time of any child tweener, skipping those on the page
        // itself. For example, children with delay 0.1 and duration 0.3 and with delay 0.2 and
        // duration 0.2 give 0.4.
        foreach (UITweener tweener in childTweeners)
        {
            if (tweener.gameObject == gameObject)
            {
                continue;
            }

            if (delayTime < tweener.delay + tweener.duration)
            {
                delayTime = tweener.delay + tweener.duration;
            }
        }
        InitBringMaskCollider();
        if (MonoSingleton<MainPageMgr>.IsExist() && isAutoCreatTab)
        {
            CreateTab();
        }
    }
    private void InitBringMaskCollider()
    {
        if (IsNeedBackMask)
        {
            // A 1280 by 800 widget at depth 100 with a collider. It is enabled in Bring and
            // disabled when a bring in or out completes, so it catches clicks during the
            // transition.
            GameObject maskObj = new GameObject("BringMask");
            maskObj.transform.parent = transform;
            maskObj.transform.localPosition = Vector3.zero;
            maskObj.transform.localScale = Vector3.one;
            UIWidget widget = maskObj.AddComponent<UIWidget>();
            widget.width = 1280;
            widget.height = 800;
            widget.depth = 100;
            NGUITools.AddWidgetCollider(maskObj);
            bringMaskCollider = maskObj.GetComponent<BoxCollider>();
        }
    }
    private void SetChildTweenDelay(bool isIn)
    {
        foreach (UITweener tweener in childTweeners)
        {
            if (tweener.gameObject == gameObject)
            {
                continue;
            }

            // Only tweeners in the same tweenGroup as the page's UIPlayTween are shifted.
            if (tweener.tweenGroup != tween.tweenGroup)
            {
                continue;
            }

            if (isIn)
            {
                tweener.delay += bringInDelayTime;
            }
            else
            {
                tweener.delay -= bringInDelayTime;
                // Removing the delay clamps at zero, so a delay lowered elsewhere in between
                // cannot go negative.
                tweener.delay = Mathf.Max(0, tweener.delay);
            }
        }
    }
    protected virtual void SetDelayTime(bool forward)
    {
        if (forward)
        {
            // hasSetDelayTime makes the shift one-shot in each direction; without it, repeated
            // calls would add 0.3 seconds again and again.
            if (hasSetDelayTime)
            {
                return;
            }
            hasSetDelayTime = true;
            tweenPosition.delay = bringInDelayTime;
            SetChildTweenDelay(true);
        }
        else
        {
            if (!hasSetDelayTime)
            {
                return;
            }
            hasSetDelayTime = false;
            // Going back, the page's own tween waits delayTime, until the latest child tween has
            // finished.
            tweenPosition.delay = delayTime;
            SetChildTweenDelay(false);
        }
    }
    public void Bring(bool forward)
    {
        Hide(false);
        if (bringMaskCollider)
            bringMaskCollider.enabled = true;
        if (forward)
        {
            // The object is activated in both directions because YieldPlay runs as a coroutine,
            // which needs an active object.
            NGUITools.SetActive(gameObject, true);
            _isShow = true;
            OnPreBringInInner();
            if (tween)
                tweenPageBringState = TweenPageBringState.PreBringIn;
        }
        else
        {
            NGUITools.SetActive(gameObject, true);
            _isShow = false;
            OnPreBringOutInner();
            tweenPageBringState = TweenPageBringState.PreBringOut;
        }
        // Stopping by name first means a new Bring replaces a running transition, so only the last
        // direction completes.
        StopCoroutine("YieldPlay");
        StartCoroutine("YieldPlay", forward);
    }
    private IEnumerator YieldPlay(object obj)
    {
        bool forward = (bool)obj;
        if (forward)
        {
            tweenPageBringState = TweenPageBringState.BringIn;
        }
        else
        {
            tweenPageBringState = TweenPageBringState.BringOut;
        }

        // The state is set before the one-frame wait, so the completion handlers accept the end of
        // this run.
        yield return null;
        StartCoroutine(DelayRefresh());
        if (tween)
            tween.Play(forward);

        float beginTime = Time.realtimeSinceStartup;
        // Waits Tools.GetMaxDelayTime(tween) seconds of real time, independent of Time.timeScale.
        float needTime = Tools.GetMaxDelayTime(tween);
        Debug.Log("needTime:" + needTime);
        while (Time.realtimeSinceStartup - beginTime < needTime)
        {
            yield return null;
        }

        if (forward)
        {
            OnBringInInner();
        }
        else
        {
            OnBringOut();
        }
    }
    protected void OnBringInInner()
    {
        // Does nothing unless a bring-in is pending, e.g. when called again after the state has
        // been reset to None.
        if (tweenPageBringState != TweenPageBringState.BringIn)
        {
            return;
        }

        if (bringMaskCollider)
            bringMaskCollider.enabled = false;
        tweenPageBringState = TweenPageBringState.None;
        Messenger<string>.Broadcast("AddTeachPageOpenEvent", gameObject.name);
        OnBringIn();
    }
    protected virtual void OnBringIn()
    {
    }
    protected IEnumerator DelayRefresh()
    {
        // Yielding a plain value waits one frame before the panel is marked dirty.
        yield return 1;
        Panel.SetDirty();
    }
    protected virtual void OnBringOut()
    {
        if (tweenPageBringState != TweenPageBringState.BringOut)
        {
            return;
        }

        if (bringMaskCollider)
            bringMaskCollider.enabled = false;
        if (IsAutoDisable)
        {
            // The disable waits 0.5 seconds; OnPreBringInInner stops it, so a page reopened within
            // that time stays active.
            StopCoroutine("DelayDisable");
            StartCoroutine("DelayDisable");
        }
        Messenger<TweenPage>.Broadcast("PageBringOut", this);
        tweenPageBringState = TweenPageBringState.None;
    }
    private void OnPreBringInInner()
    {
        if (pageAudio != null)
        {
            pageAudio.PlayAudio();
        }
        NGUITools.SetActive(gameObject, true);
        if (IsAutoDisable)
        {
            StopCoroutine("DelayDisable");
        }
        OnPreBringIn();
    }
    protected virtual void OnPreBringIn()
    {
    }
    private void OnPreBringOutInner()
    {
        OnPreBringOut();
    }
    protected virtual void OnPreBringOut()
    {
    }
    IEnumerator DelayDisable()
    {
        yield return new WaitForSeconds(0.5f);
        NGUITools.SetActive(gameObject, false);
    }

    #endregion

    #region Page

    public bool ShowTopInfo;//是否順便顯示頂欄

    public UIPanel mainTabPanel;
    public bool IsAutoDisable = true;//是否需要隱藏
    public bool IsNoNeedMask;//是否需要绕过顶欄、底欄遮罩
    public bool tabCanDrag = true;//主页签是否能拖动
    public int mainTabOffect = 4;
    public bool IsNeedBackMask = true;


    private float delayTime;
    public UIPanel Panel
    {
        get { return panel; }
    }
    private UIPanel panel;
    protected UIPlayTween tween;
    private TweenPosition tweenPosition;
    private UITweener[] childTweeners;

    private bool _isShow;
    public bool IsShow
    {
        get { return _isShow; }
    }
    #region TabButton
    public TweenPosition GetTweenPosition()
    {
        return tweenPosition;
    }
    public List<TabButtonInfo> tabButtons;
    public GameObject tabBtnParent;
    public GameObject anchorTarget;

    public bool isHorizontal = false;

    public int buttonState;
    public int hTabWidth = 0;
    public int hTabGridWidth;
    public List<GameObject> tabList = new List<GameObject>();
    #endregion
    [HideInInspector]
    public bool IsFrontPage;
    [HideInInspector]
    public int currentDepth = 0;

    private BoxCollider bringMaskCollider;

    private TweenPageAudio pageAudio;
    private bool hasSetDelayTime = false;
    

    public TweenPageBringState tweenPageBringState = TweenPageBringState.None;
    private float bringInDelayTime = 0.3f;

    #region PageEvents

    public void Hide(bool isHide)
    {
        // Hiding moves the whole hierarchy to layer 12 instead of deactivating it. Showing uses
        // layer 19 for CommonPageMgr's alert and waiting pages and layer 10 for every other page.
        if (isHide)
        {
            NGUITools.SetLayer(gameObject, 12);
        }
        else
        {
            if (MonoSingleton<CommonPageMgr>.IsExist() && (this == MonoSingleton<CommonPageMgr>.instance.alertPage || this == MonoSingleton<CommonPageMgr>.instance.waitingPage))
            {//如果是全局页面，使用更高层级显示
                NGUITools.SetLayer(gameObject, 19);
            }
            else
            {
                NGUITools.SetLayer(gameObject, 10);
            }
        }
    }

    #endregion

    #region Tab
    /// <summary>
    /// 创建页签
    /// </summary>
    /// <returns></returns>
    public GameObject CreateTab()
    {
        if (tabButtons == null
            || tabButtons.Count == 0)
        {
            // A page without tab buttons gets no tab strip, and the method returns null.
            return null;
        }

        GameObject realBtnParent = tabBtnParent == null ? gameObject : tabBtnParent;
        GameObject tabPageOBJ = MonoSingleton<ResourceManager>.instance.Load("UI/MainPageTab", typeof(GameObject), false, false) as GameObject;
        GameObject obj = GameObject.Instantiate(tabPageOBJ) as GameObject;
        // The loaded entry is unloaded as soon as the instance exists.
        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/MainPageTab");
        MainPageTab mainPageTab = obj.GetComponent<MainPageTab>();
        this.mainPageTab = mainPageTab;
        // The strip anchors to anchorTarget when set, otherwise to tabBtnParent or the page
        // itself.
        tabList = mainPageTab.Init(tabButtons, anchorTarget ? anchorTarget : realBtnParent, isHorizontal, hTabWidth, hTabGridWidth, buttonState, tabCanDrag);
        obj.transform.parent = realBtnParent.transform;
        obj.transform.localPosition = new Vector3(0, 0, -1200);
        obj.transform.localScale = Vector3.one;

        PanelDepthOffset pdOffset = obj.GetComponent<PanelDepthOffset>();
        // The tab panel's depth follows mainTabPanel, or this page's own panel when that is unset,
        // offset by mainTabOffect.
        pdOffset.orgPanel = mainTabPanel == null ? panel : mainTabPanel;
        pdOffset.offset = this.mainTabOffect;

        mainPageTabObject = obj;
        return obj;
    }
    /// <summary>
    /// 清除页签
    /// </summary>
    public void ClearTab()
    {
        // tabButtons is emptied, so a later CreateTab returns null until buttons are added again.
        tabButtons.Clear();
        if (mainPageTabObject)
        {
            Destroy(mainPageTabObject);
        }
    }

    private GameObject mainPageTabObject;
    public bool isAutoCreatTab = true;
    [HideInInspector]
    public MainPageTab mainPageTab;
    #endregion

    #region 操作调用
    public virtual string GetPageName()
    {
        return DataSingleton<LocalizationMgr>.instance.GetValue(gameObject.name);
    }


    /// <summary>
    /// 当上一个界面消失的时候被调用
    /// </summary>
    public virtual void OnCloseHigherPage(TweenPage higherPage)
    {
        // Mission and hunt pages call OpenOrHideDetail with only the first flag true, the lobby
        // sets all three, and any other page sets only the third.
        if (this == MonoSingleton<MainPageMgr>.instance.pageMission
            || this == MonoSingleton<MainPageMgr>.instance.pageHunt)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OpenOrHideDetail(true, false, false);
        }
        else if (this == MonoSingleton<MainPageMgr>.instance.pageLobby)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OpenOrHideDetail(true, true, true);
        }
        else
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OpenOrHideDetail(false, false, true);
        }
        Messenger.Broadcast("OnCloseHigherPage");
    }
    /// <summary>
    /// 当上面的界面被调用的时候被调用
    /// </summary>
    public void OnOpenHigherPageInner(TweenPage higherPage)
    {
        OnOpenHigherPage(higherPage);
    }
    protected virtual void OnOpenHigherPage(TweenPage higherPage)
    {
        // Opening the mission, lobby or hunt page above this one leaves the lobby details alone;
        // any other page hides them with the same flags as the default close case.
        if (higherPage != MonoSingleton<MainPageMgr>.instance.pageMission
            && higherPage != MonoSingleton<MainPageMgr>.instance.pageLobby
            && higherPage != MonoSingleton<MainPageMgr>.instance.pageHunt)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OpenOrHideDetail(false, false, true);
        }
    }

    #endregion

    /// <summary>
    /// 返回
    /// </summary>
    public virtual void OnClickBack()
    {
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    /// <returns></returns>
    public virtual bool OnClickMask()
    {
        return true;
    }

    public int GetRenderQueue()
    {
        return Panel.startingRenderQueue;
    }
    #endregion
}
