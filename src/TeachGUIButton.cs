/*
 * Links a UI button to the tutorial manager. When the manager names this button for a step, the
 * button waits until its collider is on and any mission-map loading page is gone. It then opens
 * the step and asks the lobby controller to highlight it. Depending on the step's typeID, the step
 * then closes on a click, a page navigation, a new map point or a successful equip. Activation
 * comes either from the ActiveTeachButton message while the button is enabled, or from OnEnable
 * asking the manager for a pending step with this button's ID.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 教学GUI按钮
/// </summary>
public class TeachGUIButton : MonoBehaviour
{
    /// <summary>
    /// 只进入一次（只发一次消息）
    /// </summary>
    public bool onlyOneTime;
    /// <summary>
    /// 当前按钮ID
    /// </summary>
    public string buttonID;
    /// <summary>
    /// 步骤ID
    /// </summary>
    string stepID;

    /// <summary>
    /// 人物在当前按钮处，true->按钮会被高亮
    /// </summary>
    bool isActive;
    /// <summary>
    /// 激活按钮前的延迟时间
    /// </summary>
    public float delayTime;
    /// <summary>
    /// Cached in Awake; the activation coroutines keep waiting while it is disabled.
    /// </summary>
    BoxCollider boxCollider;
    TeachButtonData currentTeachButtonData;
    bool isDelay = false;
    /// <summary>
    /// Stops repeated clicks from adding the OnNavigateOpenPage listener more than once; it is
    /// cleared when that listener fires.
    /// </summary>
    bool hasAddNavigateOpenListener;

    public bool IsActivie
    {
        get { return isActive; }
    }

    /// <summary>
    /// 构造
    /// </summary>
    void Awake()
    {
        Messenger.AddListener("OnGetNewPoint",OnGetNewPoint);
        Messenger.AddListener("OnEquipSuccess", OnEquipSuccess);
        Messenger<string>.AddListener("DelayActiveBtn", DelayActiveBtn);
        boxCollider = GetComponent<BoxCollider>();
        if (!string.IsNullOrEmpty(buttonID)) {
            // Trimmed so that stray spaces typed in the Inspector do not stop the ID from matching
            // the manager's button IDs.
            buttonID = buttonID.Trim();
        }
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("OnGetNewPoint", OnGetNewPoint);
        Messenger.RemoveListener("OnEquipSuccess", OnEquipSuccess);
        Messenger<string>.RemoveListener("DelayActiveBtn", DelayActiveBtn);
    }

    /// <summary>
    /// 让按钮开始响应教学系统
    /// </summary>
    void OnEnable()
    {
        // Subscribed only while enabled, so a hidden button ignores activation requests; OnDisable
        // removes the listener.
        Messenger<string, string>.AddListener("ActiveTeachButton", ActiveTeachButton);
        this.StopCoroutine("YieldEnable");
        this.StartCoroutine("YieldEnable");
    }

    IEnumerator YieldEnable()
    {
        yield return null;
        if (boxCollider != null)
        {
            while (!boxCollider.enabled)
            {
                yield return null;
            }
        }
        string sID;
        // Covers a button that was disabled when the manager activated it and so missed the
        // ActiveTeachButton message; sID receives the step waiting on this button.
        if (MonoSingleton<TeachManager>.instance.IsButtonIdActive(buttonID,out sID))
        {
            Debuger.Log("test1!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

            ActiveTeachButton(buttonID, sID);
        }
    }

    /// <summary>
    /// 第一关胜利后延迟触发返回按钮的教学
    /// </summary>
    /// <param name="missionId"></param>
    void DelayActiveBtn(string missionId) {
        // Only this one mission and button pair raises the event.
        if (missionId == "10101" && buttonID == "js_sl_fh")
        {
            MonoSingleton<TeachManager>.instance.ReceiveEvent("4_win");
        }
    }

    /// <summary>
    /// 让按钮不响应教学系统
    /// </summary>
    void OnDisable()
    {
        Messenger<string, string>.RemoveListener("ActiveTeachButton", ActiveTeachButton);
    }

    /// <summary>
    /// 激活该按钮
    /// </summary>
    /// <param name="buttonID"></param>
    /// <param name="stepID"></param>
    void ActiveTeachButton(string buttonID, string stepID)
    {
        if (buttonID == this.buttonID)
        {
            Debuger.Log("ActiveTeachButton,stepID:" + stepID + " buttonID:" + buttonID);
            // A second request for a button that is already highlighted is logged and dropped, and
            // the first step ID is kept.
            if (isActive)
            {
                Debuger.LogWarning("ActiveTeachButton 已经被激活:" + buttonID);
                return;
            }
            this.stepID = stepID;
            //激活教学按钮

            this.StopCoroutine("YieldActive");
            // YieldActive waits for the collider itself. The checks below run alongside it and
            // cancel it when the collider is missing or stays off.
            this.StartCoroutine("YieldActive");

            UIWidget uiWidget = GetComponent<UIWidget>();
            BoxCollider bc = GetComponent<BoxCollider>();
            if (bc != null)
            {
                if (!bc.enabled)
                {
                    StartCoroutine(DelayCheck(boxCollider)); 
                }
            }
            else {
                // Reached when the button has no BoxCollider: the click mask and black mask are
                // turned off, activation is cancelled and the fail_2 step is saved.
                MonoSingleton<TeachLobbyControl>.instance.clickMask.SetActive(false);
                MonoSingleton<TeachLobbyControl>.instance.blackMask.enabled = false;
                this.StopCoroutine("YieldActive");
                Debuger.LogError("ui button is null");
                MonoSingleton<TeachManager>.instance.SaveStep("fail_2");
            }
        }
    }

    /// <summary>
    /// Polls every 0.1 seconds, up to 15 times. If the collider is still off when count reaches 14,
    /// the masks are cleared, YieldActive is stopped and fail_2 is saved. If it turns on earlier,
    /// count is set to 16 and the increment makes it 17, which ends the loop.
    /// </summary>
    IEnumerator DelayCheck(BoxCollider bc){
        int count =0;
        while (count < 15 && !bc.enabled){
            yield return new WaitForSeconds(0.1f);
            if (bc.enabled){
                count = 16;
                UnityEngine.Debug.Log("正常跳出");
            }else if(count==14){
                MonoSingleton<TeachLobbyControl>.instance.clickMask.SetActive(false);
                MonoSingleton<TeachLobbyControl>.instance.blackMask.enabled = false;
                this.StopCoroutine("YieldActive");
                Debuger.LogError("ui button is not enabled");
                MonoSingleton<TeachManager>.instance.SaveStep("fail_2");
            }
            count++;
        }
    }
    IEnumerator YieldActive()
    {
        if (boxCollider != null)
        {
            while (!boxCollider.enabled)
            {
                yield return null;
            }
        }
        // Holds activation while the mission-map loading page is showing, so the highlight does
        // not appear under it.
        while (MonoSingleton<CommonPageMgr>.instance.pageLoadingMissionMap != null && MonoSingleton<CommonPageMgr>.instance.pageLoadingMissionMap.IsShow)
        {
            yield return null;
        }
        if (delayTime > 0f)
        {
            yield return new WaitForSeconds(delayTime);
        }
        yield return null;

        TeachButtonData td = DataSingleton<TeachButtonMgr>.instance.GetTeachButtonData(buttonID);
        if (td != null)
        {
            Active(td);          
        }
        else
        {
            Debuger.LogError("TeachButtonData is null,buttonID:" + buttonID);
        }

        // Gameplay is frozen while the highlight waits, but only inside a level and only while
        // IsSettleDateBack is false; the closing branches of OnClick set the time scale back to 1.
        if (MonoSingleton<LevelManager>.IsExist() && !MonoSingleton<LevelManager>.instance.IsSettleDateBack) {
            Debuger.Log("Time is Stop");
            MonoSingleton<TimeManager>.instance.SetTimeScale(this,0f);
        }

    }

    /// <summary>
    /// 真正的激活按钮
    /// </summary>
    /// <param name="teachButtonData"></param>
    void Active(TeachButtonData teachButtonData)
    {
        // isActive is set before the manager calls, so OnClick and the message handlers treat the
        // button as live from this point on.
        isActive = true;
        MonoSingleton<TeachManager>.instance.OpenStep(stepID);
        MonoSingleton<TeachManager>.instance.RemoveButton(buttonID);
        MonoSingleton<TeachLobbyControl>.instance.ShowButton(true, gameObject, teachButtonData,stepID);
        currentTeachButtonData = teachButtonData;
    }

    /// <summary>
    /// 点击按钮
    /// </summary>
    void OnClick()
    {
        if (isActive)
        {
            // A step whose button navigates to another page does not close on click. It closes one
            // frame after the OnNavigateOpenPage message, and the tutorial hand is removed
            // straight away.
            if (!string.IsNullOrEmpty(currentTeachButtonData.navigatePage))
            {
                if (!hasAddNavigateOpenListener)
                {
                    Messenger.AddListener("OnNavigateOpenPage", OnNavigateOpenPage);
                    MonoSingleton<TeachLobbyControl>.instance.DestoryTeachHand();
                    hasAddNavigateOpenListener = true;
                }
                return;
            }
            string typeId = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepID, TeachKey.typeID); 
            // A getReward_back step closes on click unless the reward page reports a delay; in
            // that case the click is ignored and the step stays open.
            if (typeId == "getReward_back")
            {
                isDelay = MonoSingleton<MainPageMgr>.instance.Context.pageGetReward.isDelay;
                if (isDelay) { return; }
                isActive = false;
                MonoSingleton<TeachLobbyControl>.instance.ShowButton(false, null, null, null);
                MonoSingleton<TeachManager>.instance.CloseStep(stepID);
                if (onlyOneTime)
                {
                    Destroy(this);
                }
                if (MonoSingleton<LevelManager>.IsExist())
                {
                    MonoSingleton<TimeManager>.instance.SetTimeScale(this, 1f);
                }
            }

            // xzzb and yxgl_mjzr steps are closed by OnEquipSuccess and OnGetNewPoint instead, and
            // getReward_back was handled above; every other type closes here on click.
            if (typeId != "xzzb" && typeId != "yxgl_mjzr" && typeId != "getReward_back")
            {
                isActive = false;
                MonoSingleton<TeachLobbyControl>.instance.ShowButton(false, null, null, null);
                MonoSingleton<TeachManager>.instance.CloseStep(stepID);
                if (onlyOneTime)
                {
                    Destroy(this);
                }

                if (MonoSingleton<LevelManager>.IsExist())
                {
                    MonoSingleton<TimeManager>.instance.SetTimeScale(this, 1f);
                }
                if (typeId == "yxgl_zb")
                {
                    Debuger.Log("5");
                }
            }
            Debuger.Log(" TeachGuiButton  TeachManager.instance.lastStepId : " + MonoSingleton<TeachManager>.instance.lastStepId);
            // Runs after the branches above, even when the step was left open. If the last step is
            // the one named here, 1 is stored in PlayerPrefs under the user's uid. The next event
            // then depends on available equipment for positions 2 and 3: both gives
            // outOfEquipment_4, only 3 gives _5, only 2 gives _8, and neither sends no event.
            if (MonoSingleton<TeachManager>.instance.lastStepId == "outOfEquipment_3")
            {
                PlayerPrefs.SetInt(DataSingleton<UserMgr>.instance.GetValue(UserKey.uid), 1);
                MonoSingleton<TeachLobbyControl>.instance.IsRidOfAlert = false;

                bool hasAvailableEquiment2 = DataSingleton<RoleMgr>.instance.PveHaveAvaliableEquipByPos(2);
                bool hasAvailableEquiment3 = DataSingleton<RoleMgr>.instance.PveHaveAvaliableEquipByPos(3);
                Debuger.Log("hasAvailableEquiment2 : " + hasAvailableEquiment2 + "hasAvailableEquiment3 : " + hasAvailableEquiment3);
                if (hasAvailableEquiment2 && hasAvailableEquiment3)
                {
                    MonoSingleton<TeachManager>.instance.ReceiveEvent("outOfEquipment_4");
                }
                if (!hasAvailableEquiment2 && hasAvailableEquiment3)
                {
                    MonoSingleton<TeachManager>.instance.ReceiveEvent("outOfEquipment_5");
                }
                if (hasAvailableEquiment2 && !hasAvailableEquiment3)
                {
                    MonoSingleton<TeachManager>.instance.ReceiveEvent("outOfEquipment_8");
                }               
            }
        }
    }

    /// <summary>
    /// 主界面打开的事件，这个教学步骤必须在主界面
    /// </summary>
    void OnNavigateOpenPage()
    {
        StartCoroutine("OnNavigateOpenPage_Ienum");
    }

    IEnumerator OnNavigateOpenPage_Ienum()
    {
        yield return null;
        // Removing the listener here means each click on a navigate button subscribes once, and
        // the next page open closes the step once.
        Messenger.RemoveListener("OnNavigateOpenPage", OnNavigateOpenPage);
        isActive = false;
        MonoSingleton<TeachLobbyControl>.instance.ShowButton(false, null, null, null);
        Debuger.Log("OnNavigateOpenPage_Ienum", gameObject);
        MonoSingleton<TeachManager>.instance.CloseStep(stepID);
        hasAddNavigateOpenListener = false;
    }

    /// <summary>
    /// 得到新的点
    /// </summary>
    void OnGetNewPoint()
    {
        // Only yxgl_mjzr steps end on a new point. The OnPress(false) broadcast releases any
        // pressed state still held by the button and its children.
        if (isActive)
        {
            string typeID = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepID, TeachKey.typeID); 
            if (typeID == "yxgl_mjzr")
            {
                Debuger.Log("Close:" + stepID);
                isActive = false;
                MonoSingleton<TeachLobbyControl>.instance.ShowButton(false, null, null, null);
                MonoSingleton<TeachManager>.instance.CloseStep(stepID);
                gameObject.BroadcastMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// 穿戴成功
    /// </summary>
    void OnEquipSuccess()
    {
        // Only xzzb steps end on a successful equip; other types ignore it.
        if (isActive)
        {
            string typeID = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepID, TeachKey.typeID); 
            if (typeID == "xzzb")
            {
                Debuger.Log("Close:" + stepID);
                isActive = false;
                MonoSingleton<TeachLobbyControl>.instance.ShowButton(false, null, null, null);
                MonoSingleton<TeachManager>.instance.CloseStep(stepID);
            }
        }
    }
}
