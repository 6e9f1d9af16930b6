/*
 * Runs the tutorial as a step state machine backed by the TeachMgr table. ReceiveEvent checks a
 * step id and dispatches it, by its type column, to a button highlight, a story panel or a texture
 * prefab. OpenStep makes a step current and broadcasts Msg_OpenStep. CloseStep accepts only the
 * open step: it moves that step into lastStepId, broadcasts Msg_CloseStep, saves it if the table
 * says so, and chains to the next step when autoNextStep is set. MainGUIOpenEvent,
 * ReceiveGameOverEvent and FirstOpenPage start steps from the lobby, the end of a fight and the
 * opening of a page. activeButtonIdDic records which buttons are highlighted for which step.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class TeachManager : MonoSingleton<TeachManager> {
    /// <summary>
    /// 打开教程步骤的消息
    /// </summary>
    public const string Msg_OpenStep = "OnOpenStep";
    /// <summary>
    /// 关闭教程步骤的消息
    /// </summary>
    public const string Msg_CloseStep = "OnCloseStep";
    /// <summary>
    /// 强制教程锁屏开启 少数教程会使用，野服基本不使用
    /// </summary>
    public bool isTeachStep = false;
    /// <summary>
    /// 当前新手引导步骤状态
    /// </summary>
    private TeachStepState stepState = TeachStepState.none;
    /// <summary>
    /// 最后操作的步骤ID
    /// </summary>
    public string lastStepId = string.Empty;
    /// <summary>
    /// 当前步骤ID
    /// </summary>
    public string currentStepID = string.Empty;
    /// <summary>
    /// 完成界面打开的阶段通知 要求阻止输入 野服不用
    /// </summary>
    private string pageOpenEvent = string.Empty;
    /// <summary>
    /// 开启的按钮IDDic，key是buttonID，value是controllerID
    /// </summary>
    private Dictionary<string, string> activeButtonIdDic = new Dictionary<string, string>();
    /// <summary>
    /// 是否第一次进入大厅
    /// </summary>
    public bool isFirstEnterLobby = true;

    /// <summary>
    /// 当前新手引导步骤状态
    /// </summary>
    public TeachStepState StepState {
        get { return stepState; }
    }

    /// <summary>
    /// Listeners are added here and removed in OnDestroy, keeping registration tied to this
    /// singleton's lifetime.
    /// </summary>
    void Awake() {
        Messenger.AddListener("UpdateUserData", UpdateUserData);
        Messenger<string>.AddListener("AddTeachPageOpenEvent", OnPageOpenEvent);
    }

    void OnDestroy() {
        Messenger.RemoveListener("UpdateUserData", UpdateUserData);
        Messenger<string>.RemoveListener("AddTeachPageOpenEvent", OnPageOpenEvent);
    }

    /// <summary>
    /// 更新用户数据的时候调用此方法
    /// </summary>
    void UpdateUserData() {
        // lastStepId is taken from user data only while it is empty, so progress already recorded
        // locally is not overwritten by later refreshes.
        if (string.IsNullOrEmpty(lastStepId)) {
            lastStepId = DataSingleton<UserMgr>.instance.GetValue(UserKey.step.ToString());
        }
    }

    /// <summary>
    /// 打开步骤之前做一些操作
    /// </summary>
    public void OnPreOpenStep(string stepId) {
        // Applies side effects tied to particular step ids before a step opens. Any other id
        // changes nothing.
        Debuger.Log("OnPreOpenStep is in!");
        if (stepId == "10_3") {
            isTeachStep = true;
        }

        if (stepId == "guideCastellan_1") {
            isTeachStep = true;
        }
        if (stepId == "SevenGoodManners_1") {
            isTeachStep = false;
        }

        //强制自动战斗
        if (stepId == "guideCastellan_2") {
            // The auto-fight mode is stored per account under "AutoFightState" + account, as the
            // enum's integer value written as a string.
            PlayerPrefs.SetString("AutoFightState" + DataSingleton<UserMgr>.instance.account, ((int)AutoFightState.halfAuto).ToString());
            MonoSingleton<GameControl>.instance.autoFightState = AutoFightState.halfAuto;
            Debug.Log("自动战斗处理");
        }

        if (stepId == "1_clickTexture") {
            // The stored auto-fight mode is removed for this account, so no saved mode applies
            // afterwards.
            if (PlayerPrefs.HasKey("AutoFightState" + DataSingleton<UserMgr>.instance.account)) {
                PlayerPrefs.DeleteKey("AutoFightState" + DataSingleton<UserMgr>.instance.account);
            }
            Debug.Log("删除寻路:" + DataSingleton<UserMgr>.instance.account);
        }
        if (stepId == "2_2" || stepId == "1_6") {
             // Besides forcing half-auto fighting, this stores "0" under the per-account "AddRate"
             // key.
             PlayerPrefs.SetString("AutoFightState" + DataSingleton<UserMgr>.instance.account, ((int)AutoFightState.halfAuto).ToString());
            MonoSingleton<GameControl>.instance.autoFightState = AutoFightState.halfAuto;
            PlayerPrefs.SetString("AddRate" + DataSingleton<UserMgr>.instance.account, "0");
            Debug.Log("自动寻路处理");
        }
    }

    /// <summary>
    /// 开启步骤
    /// </summary>
    public void OpenStep(string stepId) {
        Debuger.Log("OpenStep:" + stepId + "  last step id : " + lastStepId);
        // Progress requests for these two steps are sent only in the Teach game type, before any
        // state changes.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach
            && stepId.Equals("2_bornHero")) {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("step", "attackBoss");
            MonoSingleton<HttpRequestControl>.instance.SendRequest("1010", dic, true);
        }

        if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach
            && stepId.Equals("1_6")) {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("step", "teachOver");
            MonoSingleton<HttpRequestControl>.instance.SendRequest("1010", dic, true);
       
        }
        // The per-step side effects run before the previous step is closed and before the new step
        // becomes current.
        OnPreOpenStep(stepId);

        // Only one step can be open. A step still open is closed first, which can run its save and
        // auto-next logic before the new id is set.
        if (stepState != TeachStepState.none && !string.IsNullOrEmpty(currentStepID)) {
            Debuger.Log("OpenStep " + stepId + " 时还有步骤" + currentStepID + "未结束，强制结束");
            CloseStep(currentStepID);
        }
        MonoSingleton<TeachLobbyControl>.instance.PlayTeachAudion(stepId);
        // currentStepID must be set before the broadcast, because the CloseStep calls made by
        // listeners must match it.
        currentStepID = stepId;
        stepState = TeachStepState.open;
        Messenger<string>.Broadcast(Msg_OpenStep, stepId);
    }

    /// <summary>
    /// 是否是下一步
    /// </summary>
    public bool IsNextStepId(string stepId) {
        // Matches when the table's next step after lastStepId equals stepId. It is always false
        // while lastStepId is empty.
        if (!string.IsNullOrEmpty(lastStepId) && DataSingleton<TeachMgr>.instance.GetNextStepId(lastStepId) == stepId) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否是经过的步骤
    /// </summary>
    public bool IsPassedStep(string stepId) {
        if (string.IsNullOrEmpty(stepId) || string.IsNullOrEmpty(lastStepId)) {
            return false;
        }
        bool isStepFound = false;
        // Relies on the key order of IdDataDic matching table order. Returns true for lastStepId
        // itself and any step before it, and false if lastStepId is not in the table.
        foreach (string id in DataSingleton<TeachMgr>.instance.IdDataDic.Keys) {
            // For key order A, B, C with lastStepId B: asking about A finds A and then returns
            // true at B, while asking about C reaches B first and returns false.
            if (id == stepId) {
                isStepFound = true;
            }
            if (id == lastStepId) {
                return isStepFound;
            }
        }
        return false;
    }

    /// <summary>
    /// 目标步骤ID是否在源步骤ID之后
    /// </summary>
    public bool IsStepAfter(string targetStepId, string sourceStepId) {
        if (string.IsNullOrEmpty(targetStepId) || string.IsNullOrEmpty(sourceStepId)) {
            return false;
        }

        // Returns true when sourceStepId comes before targetStepId in key order. For A, B, C,
        // IsStepAfter("C", "A") is true, IsStepAfter("A", "C") is false, and equal ids give false.
        // If targetStepId is absent but sourceStepId is present, the result is true.
        foreach (string id in DataSingleton<TeachMgr>.instance.IdDataDic.Keys) {
            if (id == targetStepId) {
                return false;
            }
            if (id == sourceStepId) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 关闭step
    /// </summary>
    public void CloseStep(string stepId) {
        Debuger.Log("CloseStep:" + stepId);
        // A close is accepted only for the step that is open. Stale or duplicate closes fall
        // through to the error log and change nothing.
        if (stepState == TeachStepState.open && currentStepID == stepId) {
            ClearActiveButtonIdDic();
            // State is reset before the broadcast and before auto-next, so listeners and the
            // chained step find no step open.
            lastStepId = currentStepID;
            currentStepID = string.Empty;
            stepState = TeachStepState.none;
            Messenger<string>.Broadcast(Msg_CloseStep, stepId);

            //需要保存
            bool isSave = (DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepId, TeachKey.isSave.ToString()) == "1");
            // The table flag is compared as the string "1"; any other value, including empty,
            // skips the save.
            if (isSave) {
                SaveStep(stepId);
            }
            // With autoNextStep "1", the next step is received at once. An empty next id ends the
            // chain.
            bool isAuto = (DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepId, TeachKey.autoNextStep.ToString()) == "1");
            Debug.Log("curid:" + stepId + "\t" + isAuto);
            if (isAuto) {
                string nextid = DataSingleton<TeachMgr>.instance.GetNextStepId(stepId);
                if (!string.IsNullOrEmpty(nextid)) {
                    ReceiveEvent(nextid);
                }
            }
            // Runs last, so it sees lastStepId set to the step that was just closed.
            OnAfterCloseStep();
        } else {
            Debuger.LogError("CloseStep error,stepId:" + stepId + " ,currentStepID:" + currentStepID);
        }
    }

    void OnAfterCloseStep() {
        Debuger.Log("last step Id :" + MonoSingleton<TeachManager>.instance.lastStepId);

        // Closing guideCastellan_10 starts SevenGoodManners_1.
        if (MonoSingleton<TeachManager>.instance != null && MonoSingleton<TeachManager>.instance.lastStepId == "guideCastellan_10") {
            //开启一葉障目 、七日礼包的新手引导
            MonoSingleton<TeachManager>.instance.ReceiveEvent("SevenGoodManners_1");
        }
        // After guideCastellan_9, SevenGoodManners_1 starts only when the world-fight end page was
        // flagged as first in lobby by ShowWorldFightEndPage.
        if (MonoSingleton<TeachManager>.instance.lastStepId == "guideCastellan_9" 
            && MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightEndCtx.isFirstInLobby) {
            //开启一葉障目 、七日礼包的新手引导
            MonoSingleton<TeachManager>.instance.ReceiveEvent("SevenGoodManners_1");
        }

        // This branch runs after the one above, so OnClickFirstPay is broadcast after any
        // SevenGoodManners_1 event.
        if (MonoSingleton<TeachManager>.instance.lastStepId == "guideCastellan_9") {
            Messenger.Broadcast("OnClickFirstPay");
            isTeachStep = false;
            Debug.Log("开启七日礼包");
            isTeachStep = false;
        }
    }

    /// <summary>
    /// 创建手指对象
    /// </summary>
    public TeachHand CreateHand() {
        // Loads the hand prefab and returns a fresh instance's TeachHand component. The caller is
        // responsible for parenting and initialising it, as TeachClickTarget does.
        GameObject handPrefabBundle = MonoSingleton<ResourceManager>.instance.Load("UI/TeachHand", typeof(GameObject)) as GameObject;
        GameObject instance = Instantiate(handPrefabBundle) as GameObject;
        // The asset path is unloaded once the instance exists; the instantiated hand is kept.
        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/TeachHand");
        TeachHand hand = instance.GetComponent<TeachHand>();
        return hand;
    }

    /// <summary>
    /// 接收指引系统传出的事件
    /// </summary>
    public void ReceiveEvent(string stepID) {
        Debuger.Log("Receive : " + stepID);
        // The request for "0_1" goes out before the id check below, so it is sent whether or not
        // the table holds that id.
        if (stepID == "0_1") {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("step", "animation");
            dic.Add("skipState", MonoSingleton<GameControl>.instance.isSkipAnimation);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("1010", dic, true);
        }
        // Ids that are empty or not in the TeachMgr table are logged and dropped.
        if (string.IsNullOrEmpty(stepID) || !DataSingleton<TeachMgr>.instance.HasID(stepID)) {
            Debuger.LogError("ReciveEvent Error,stepID:" + stepID);
            return;
        }

        if (!CanReceiveEvent(stepID)) {
            return;
        }

        // The type column holds the enum's integer as a string. A type outside these three
        // triggers no presentation, but its pageOpenEvent is still recorded.
        string type = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepID, TeachKey.type.ToString());
        if (type == ((int)TeachStepType.teachButton).ToString()) {
            HandleButtonEvent(stepID);
        }
        else if (type == ((int)TeachStepType.story).ToString()) {
            HandleUIStoryEvent(stepID);
        }
        else if (type == ((int)TeachStepType.texture).ToString()) {
            HandleTeachTextureEvent(stepID);
        }
        // Only a non-empty value replaces pageOpenEvent, so an earlier page event stays pending
        // through steps that leave the column empty.
        string stepPageOpenEvent = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepID, TeachKey.pageOpenEvent);
        if (!string.IsNullOrEmpty(stepPageOpenEvent)) {
            pageOpenEvent = stepPageOpenEvent;
        }
    }

    /// <summary>
    /// 能否接受此事件引导
    /// </summary>
    private bool CanReceiveEvent(string stepID) {
        // Only a button step whose typeID is "zbqh_yjtj" is gated, and only on the blacksmith tab
        // being Strength; every other step is accepted.
        string type = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepID, TeachKey.type.ToString());
        if (type == ((int)TeachStepType.teachButton).ToString()) {
            string typeID = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepID, TeachKey.typeID.ToString());
            if (typeID == "zbqh_yjtj") {
                if (MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.tabState == BlacksmithTabState.Strength) {
                    return true;
                } else {
                    return false;
                }
 
            }

        }
        return true;
    }

    private void OnPageOpenEvent(string pageName) {
        // When the awaited page opens, the button guide is hidden and whatever step is current is
        // closed.
        if (pageName == pageOpenEvent) {
            pageOpenEvent = null;
            MonoSingleton<TeachLobbyControl>.instance.ShowButton(false);
            CloseStep(currentStepID);
        }
    }

    public void ClearActiveButtonIdDic() {
        activeButtonIdDic.Clear();
    }

    /// <summary>
    /// 处理按钮类型的事件
    /// </summary>
    private void HandleButtonEvent(string stepID) {
        Debuger.Log("HandleButtonEvent:" + stepID);
        string typeID = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepID, TeachKey.typeID.ToString());
        // The mask setup runs only when the lobby control and its camera exist; the button
        // registration below runs regardless.
        if (!string.IsNullOrEmpty(typeID) && MonoSingleton<TeachLobbyControl>.IsExist() && MonoSingleton<TeachLobbyControl>.instance.myCamera != null) {
            MonoSingleton<TeachLobbyControl>.instance.myCamera.gameObject.SetActive(true);
            TeachButtonData tbdata = DataSingleton<TeachButtonMgr>.instance.GetTeachButtonData(typeID);
            //是否非强制按钮
            bool isNotForce = (DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepID, TeachKey.isNotForce) == "1");
            // Forced steps activate clickMask, while steps marked isNotForce also lose the dark
            // mask.
            MonoSingleton<TeachLobbyControl>.instance.clickMask.SetActive(!isNotForce);
            if (isNotForce) {
                //不遮罩
                MonoSingleton<TeachLobbyControl>.instance.blackMask.enabled = false;
            }
            else {
                // For forced steps, the button table decides the dark mask, and the special case
                // may then turn both masks off.
                MonoSingleton<TeachLobbyControl>.instance.blackMask.enabled = tbdata.isShowMask;
                //特殊判断，如果是特价购买活动，则需根据活动是否开启来判断是否遮罩
                SpecialJudgeButtonActivity(stepID);
            }
        }
        // typeID may list several buttons separated by '|'. For example "btnA|btnB" maps both to
        // this step, and each gets its own ActiveTeachButton broadcast.
        string typeidstr = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepID, TeachKey.typeID.ToString());
        Debuger.Log("typeidstr :  " + typeidstr);
        string[] typeidArr = typeidstr.Split(new char[] { '|' });
        foreach (string tempTypeid in typeidArr) {
            // A button already registered keeps its first step. The duplicate is logged and not
            // broadcast again.
            if (!activeButtonIdDic.ContainsKey(tempTypeid)) {
                activeButtonIdDic.Add(tempTypeid, stepID);
                Messenger<string, string>.Broadcast("ActiveTeachButton", tempTypeid, stepID);
            }
            else {
                Debuger.LogError("已经开启了教程按钮事件:" + tempTypeid);
            }
        }
    }

    /// <summary>
    /// 如果是特价购买活动，则需根据活动是否开启来判断是否遮罩
    /// </summary>
    private void SpecialJudgeButtonActivity(string step) {
        // Only step SevenGoodManners_2 is affected. Both masks are turned off when the activity
        // record is missing or not open; otherwise the masks set earlier stay.
        if (step == "SevenGoodManners_2") {
            // 如果未查询到活动数据,不开启引导提示
            UserPayActivityData tempUserPayActivityData = DataSingleton<UserPayActivityMgr>.instance.GetByID("29");
            if (tempUserPayActivityData == null) {
                MonoSingleton<TeachLobbyControl>.instance.blackMask.enabled = false;
                MonoSingleton<TeachLobbyControl>.instance.clickMask.SetActive(false);
            }
            else {
                if (!tempUserPayActivityData.open) {
                    MonoSingleton<TeachLobbyControl>.instance.blackMask.enabled = false;
                    MonoSingleton<TeachLobbyControl>.instance.clickMask.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 此按钮是否已经被要求开启引导了 并且没有引导结束
    /// </summary>
    public bool IsButtonIdActive(string buttonID, out string stepID) {
        // stepID is always assigned, as empty on a false result. This lets callers read it without
        // a separate check.
        stepID = string.Empty;

        if (string.IsNullOrEmpty(buttonID)) {
            return false;
        }

        if (activeButtonIdDic.ContainsKey(buttonID)) {
            stepID = activeButtonIdDic[buttonID];
            return true;
        }

        return false;
    }

    /// <summary>
    /// 移除按钮这次指引
    /// </summary>
    /// <param name="buttonID"></param>
    public void RemoveButton(string buttonID) {
        // Removing one button also removes every other button registered for the same step. With
        // {a:S1, b:S1, c:S2}, RemoveButton("a") removes a and b and keeps c. Unknown ids do
        // nothing.
        if (activeButtonIdDic.ContainsKey(buttonID)) {
            string id = activeButtonIdDic[buttonID];
            activeButtonIdDic.Remove(buttonID);
            // Removing a key while enumerating invalidates the enumerator. Each pass therefore
            // removes one match and breaks, and the while restarts the scan until no key maps to
            // id.
            while (activeButtonIdDic.ContainsValue(id)) {
                Dictionary<string, string>.KeyCollection keys = activeButtonIdDic.Keys;
                foreach (string key in keys) {
                    if (activeButtonIdDic[key] == id) {
                        activeButtonIdDic.Remove(key);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 处理UIStory类型的事件
    /// </summary>
    private void HandleUIStoryEvent(string stepID) {
        string typeID = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepID, TeachKey.typeID.ToString());
        MonoSingleton<TeachLobbyControl>.instance.ShowUIStory(true, stepID, typeID);
    }

    /// <summary>
    /// 处理TeachTexture类型的事件
    /// </summary>
    private void HandleTeachTextureEvent(string stepID) {
        // TeachPrefab.OnClick later hides this prefab again and closes the step.
        MonoSingleton<TeachLobbyControl>.instance.ShowTeachPrefab(true,stepID);
    }

    protected override void OnRelease() {
        base.OnRelease();
    }

    /// <summary>
    /// 请求保存step数据
    /// </summary>
    public void SaveStep(string stepID) {
        Debuger.Log("---------------------------------------------- save Step ------------------------------------ : " + stepID);
        // Called from CloseStep for steps with isSave, from ReceiveGameOverEvent on a loss, and
        // from TeachBackMainGUI when its step opens.
        Dictionary<string, object> reqDic = new Dictionary<string, object>();
        reqDic.Add("step", stepID);
        if (stepID == "heroHelp_4") {
            reqDic.Add("noEnforce", 1);
        }
        MonoSingleton<HttpRequestControl>.instance.SendRequest("1010", reqDic, true);
    }

    public void ReceiveGameOverEvent(bool isWin) {
        // Tutorial steps tied to a fight result fire only inside a level, on its first fight, and
        // not when the tutorial is ignored.
        if (IsIgnoreTech()) {
            return;
        }
        if (!MonoSingleton<LevelManager>.IsExist()) {
            Debuger.LogError("游戏结算引导没有在副本中触发");
            return;
        }
        if (!MonoSingleton<LevelManager>.instance.isFirstFight) {
            return;
        }
        Debuger.Log("游戏结算在副本中触发");
        string missionId = MonoSingleton<GameControl>.instance.missionId;
        string stepId = string.Empty;
        // The step comes from the mission's winTeachId or loseTeachId column; an empty value means
        // the mission has no result step.
        if (isWin) {
            stepId = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId, SceneTypeKey.winTeachId);
        }
        else {
            stepId = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId, SceneTypeKey.loseTeachId);
        }
        Debuger.Log("mission id : " + missionId + "  stepId : " + stepId);
        if (!string.IsNullOrEmpty(stepId)) {
            // Steps that ModuleMgr lists are not received here. Mission 10101 with "4_win" is
            // skipped as well.
            if (!DataSingleton<ModuleMgr>.instance.ContainTeachId(stepId)) {
                if (MonoSingleton<GameControl>.instance.missionId == "10101" && stepId == "4_win") {
                    //关卡10101 4_win只能在教学过程中触发
                }
                else {
                    ReceiveEvent(stepId);
                }
            }
            // On a loss, the step is saved even when it was skipped above.
            if (!isWin) {
                SaveStep(stepId);
            }
        }
    }

    /// <summary>
    /// 主界面入口第一次进入页面调用此方法
    /// </summary>
    public void MainGUIOpenEvent() {
        // The picture check runs first and returns without clearing isFirstEnterLobby, so it can
        // fire on any call. Every later early return clears the flag, so the rest runs at most
        // once.
        if (NeedOpenPagePicture()) {
            return;
        }
        if (!isFirstEnterLobby) {
            return;
        }
        //关卡教学直接结束引导
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Level) {
            isFirstEnterLobby = false;
            return;
        }
        if (IsIgnoreTech()) {
            isFirstEnterLobby = false;
            return;
        }

        // When the last step has no nextBigId, the forced chain is over, and lastStepId is cleared
        // for good.
        if (!IsForceStep(lastStepId)) {
            isFirstEnterLobby = false;
            MonoSingleton<TeachManager>.instance.lastStepId = string.Empty;
            return;
        }

        if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach) {
            isFirstEnterLobby = false;
            //防止开局战斗副本中INFO触发指引
            return;
        }

        // isFirstEnterLobby is passed before being cleared, so the lookup still sees this as the
        // first entry.
        string nextStepId = DataSingleton<TeachMgr>.instance.GetNextBigStepId(lastStepId, isFirstEnterLobby);
        isFirstEnterLobby = false;
        // Next steps whose ids contain "fail" or "win" are left to the fight-result path.
        if (string.IsNullOrEmpty(nextStepId) || nextStepId.Contains("fail") || nextStepId.Contains("win")) {
            return;
        }
        else {
            Debuger.Log("activeButtonIdDic:" + MiniJSON.Json.Serialize(activeButtonIdDic));
            // Button registrations left from before are dropped, so the new step's buttons are not
            // reported as duplicates.
            activeButtonIdDic.Clear();
            if (nextStepId == "10_5") {
                MonoSingleton<MainPageMgr>.instance.BringGetHeroPage(true, "101201", 1);
            }
            if (MonoSingleton<GameControl>.instance.gameType != GameType.Teach_Guild) {
                // Outside Teach_Guild, the world-fight end page is reopened for guideCastellan_9.
                // The isFirstInLobby flag it sets is read by OnAfterCloseStep.
                if (nextStepId == "guideCastellan_9") {
                    Debuger.Log("携程强制弹出领主之战的结算界面");
                    StartCoroutine(ShowWorldFightEndPage());
                }
            }
           
            if (!string.IsNullOrEmpty(nextStepId)) {
                Debuger.Log("next Step : " + nextStepId);
                ReceiveEvent(nextStepId);
            }
        }
    }

    IEnumerator ShowWorldFightEndPage() {
        // The wait is in scaled game time.
        yield return new WaitForSeconds(0.5f);
        Debuger.Log("now page :" + MonoSingleton<MainPageMgr>.instance.GetCurLayerPage());
        // The flag is set before the page is brought up.
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightEndCtx.isFirstInLobby = true;
        MonoSingleton<MainPageMgr>.instance.BringPageWorldFightEndIndependent(true);
    }

    public bool NeedOpenPagePicture() {
        // Returns true only when it has started a picture step, which makes MainGUIOpenEvent stop.
        if (IsInTeach()) {
            return false;
        }
        // If any owned role maps to heroId "131", no picture step starts.
        foreach (var userRoleId in DataSingleton<UserRolesMgr>.instance.IdDataDic.Keys) {
            string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(userRoleId, UserRolesKey.cid);
            string heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId);
            if (heroId == "131") {
                return false;
            }
        }
        string itemId = "122131";
        int itemCount = DataSingleton<UserMgr>.instance.GetItemCtn(itemId);
        int star = int.Parse(DataSingleton<RoleMgr>.instance._GetValueByPropertyName("101311", RoleKey.star));
        int needStone = DataSingleton<RoleStarMgr>.instance.GetNeedStone(star);
        // The stone count needed for the table star of role "101311" is compared with the stock of
        // item "122131". For example, needing 30 with 45 held passes, while holding 20 returns
        // false.
        if (needStone <= itemCount) {
            // The picture step starts only from the None, Mission or Hunting main pages.
            if (MonoSingleton<GameControl>.instance.mainPageKey != MainPageKey.None
                && MonoSingleton<GameControl>.instance.mainPageKey != MainPageKey.Mission
                && MonoSingleton<GameControl>.instance.mainPageKey != MainPageKey.Hunting) {
                return false;
            }

            // Guard, Hide, Level and Run lead to "picture_1", None leads to "picture_2", and any
            // other game type returns false.
            if (MonoSingleton<GameControl>.instance.gameType == GameType.Guard
                || MonoSingleton<GameControl>.instance.gameType == GameType.Hide
                || MonoSingleton<GameControl>.instance.gameType == GameType.Level
                || MonoSingleton<GameControl>.instance.gameType == GameType.Run) {
                ReceiveEvent("picture_1");
                return true;
            }
            if (MonoSingleton<GameControl>.instance.gameType == GameType.None) {
                ReceiveEvent("picture_2");
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 经过此步骤之后，强制接受下一步引导
    /// </summary>
    public bool IsForceStep(string stepID) {
        // A step counts as forced when its nextBigId column is non-empty. MainGUIOpenEvent and
        // IsInTeach use this to decide whether a tutorial chain is still running.
        string nextBigId = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepID, TeachKey.nextBigId.ToString());
        if (!string.IsNullOrEmpty(nextBigId)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 忽略指引
    /// </summary>
    public bool IsIgnoreTech() {
        // lastStepId "-1" makes MainGUIOpenEvent and ReceiveGameOverEvent skip tutorial steps.
        return lastStepId == "-1";
    }

    /// <summary>
    /// 强制开启的界面
    /// </summary>
    public void FirstOpenPage(string pageName) {
        // The running coroutine is stopped by name before a new one starts, so only the latest
        // page request is handled.
        StopCoroutine("YieldFirstOpenPage");
        StartCoroutine("YieldFirstOpenPage", pageName);
    }

    IEnumerator YieldFirstOpenPage(string pageName) {
        // The page name doubles as a step id; pages without a step in the table are ignored.
        if (!DataSingleton<TeachMgr>.instance.HasID(pageName)) {
            yield break;
        }

        // The coroutine waits for any level load to finish before showing the step.
        while (MonoSingleton<LoadLevelManager>.instance.IsLoading) {
            yield return null;
        }

        // A module that is already open is skipped. Otherwise the step is received and request
        // 1012 reports the page name.
        if (!DataSingleton<UserModuleOpenMgr>.instance.IsModuleHasOpened(pageName)) {
            ReceiveEvent(pageName);
            //通知后台开启模块
            Dictionary<string, object> reqDic = new Dictionary<string, object>();
            reqDic.Add("pageName", pageName);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("1012", reqDic, true);
        }
    }

    /// <summary>
    /// 是否步骤可以被新步骤打断
    /// </summary>
    public bool IsCanInterrupt(string stepId) {
        // No step, or an empty id, can be interrupted. Otherwise the isCanInterrupt column must be
        // "1".
        if (string.IsNullOrEmpty(stepId)) {
            return true;
        }
        string result = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepId, TeachKey.isCanInterrupt);
        if (result == "1") {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 判断是否在教学中，前或者正在教学
    /// </summary>
    public bool IsInTeach() {
        // Counts as in tutorial when a step is open, when the last or current step is forced, or
        // when the last step auto-advances.
        if (!string.IsNullOrEmpty(MonoSingleton<TeachManager>.instance.currentStepID)) {
            return true;
        }
        if (MonoSingleton<TeachManager>.instance.IsForceStep(MonoSingleton<TeachManager>.instance.lastStepId)) {
            return true;
        }
        if (MonoSingleton<TeachManager>.instance.IsForceStep(MonoSingleton<TeachManager>.instance.currentStepID)) {
            return true;
        }
        if (DataSingleton<TeachMgr>.instance._GetValueByPropertyName(MonoSingleton<TeachManager>.instance.lastStepId, TeachKey.autoNextStep) == "1") {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否处于强制引导状态
    /// </summary>
    public bool IsInForceStep() {
        // True exactly when a step is open.
        if (string.IsNullOrEmpty(MonoSingleton<TeachManager>.instance.currentStepID)) {
            return false;
        }
        return true;
    }

    public bool IsInNForceStep() {
        // True exactly when a step is open.
        if (string.IsNullOrEmpty(MonoSingleton<TeachManager>.instance.currentStepID)) {
            return false;
        }
        return true;
    }
}
