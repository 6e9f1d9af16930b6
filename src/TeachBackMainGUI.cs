/*
 * Hands the player from the main screen into mission 10100 as a tutorial step. The component
 * listens for the "UpdateTeachStep" broadcast. When the step id it carries matches this
 * component's step, it closes the step through TeachManager and starts loading the mission. The
 * mission's scene and terrain names come from the SceneTypeMgr table. They are written into
 * GameControl before LoadLevelAsync is started on the terrain. The component also holds a server
 * request path whose response handler fills the same GameControl fields; hasLoad limits that path
 * to one successful response.
 */
using UnityEngine;

/// <summary>
/// 返回主界面引导
/// </summary>
public class TeachBackMainGUI : TeachEventReciveBase{
	/// <summary>
	/// 是否加载
	/// </summary>
    private bool hasLoad = false;
	/// <summary>
	/// 从收到消息传回响应传回消息是否激活
	/// </summary>
    private bool isActive = true;
    protected override void Awake()
    {
        base.Awake();
        // The listener is paired with the removal in OnDestroy, so a destroyed component is never
        // called by later broadcasts.
        Messenger<string>.AddListener("UpdateTeachStep", UpdateTeachStep);
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        Messenger<string>.RemoveListener("UpdateTeachStep", UpdateTeachStep);
    }
    protected override void OnOpenStep()
    {
        base.OnOpenStep();
        // Opening the step saves it to the server right away, instead of relying on the step's
        // isSave flag when it closes.
        MonoSingleton<TeachManager>.instance.SaveStep(stepID);
    }
    /// <summary>
    /// 更新提示
    /// </summary>
    private void UpdateTeachStep(string stepID)
    {
        // isActive makes this a one-shot: a second broadcast for the same step is ignored after
        // the mission load has started.
        if (stepID == this.stepID && isActive)
        {
            // The step is closed before the load is started, so TeachManager has no open step
            // while the scene changes.
            MonoSingleton<TeachManager>.instance.CloseStep(stepID);
            LoadMission();
            isActive = false;
        }
    }

    protected override void OnCloseStep()
    {
        base.OnCloseStep();
    }

    /// <summary>
    /// 扣体力
    /// </summary>
    private void ReduceUserPower()
    {
        // Once a successful response has set hasLoad, no further request is sent.
        if (!hasLoad)
        {
            //这里向服务器发送 一个扣体力的请求 反馈教程的效果
            MonoSingleton<HttpRequestControl>.instance.SendRequest("2011", new System.Collections.Generic.Dictionary<string, object>(){{"cpid","10100"}}, true);
        }
    }
    
    /// <summary>
    /// 加载关卡
    /// </summary>
    private void LoadMission()
    {
        string missionId = "10100";
        string chapter = DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName(missionId, SceneTypeKey.chapter);
        string scenetype = DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName(missionId, SceneTypeKey.scenetype);
        string checkpoint = DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName(missionId, SceneTypeKey.checkpoint);
        string terrain = DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName(missionId, SceneTypeKey.terrain);
        // Scene names join the type, the chapter, a dot and the checkpoint; for example type "A",
        // chapter "1" and checkpoint "3" give "A1.3".
        string sceneName = scenetype + chapter + "." + checkpoint;
        MonoSingleton<GameControl>.instance.sceneName =sceneName;
        MonoSingleton<GameControl>.instance.terrainName = terrain;
        MonoSingleton<GameControl>.instance.missionId = missionId;
        MonoSingleton<GameControl>.instance.gameType = GameType.Level;
        // The load is keyed by the terrain name, while sceneName is only stored on GameControl.
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync(terrain);
    }

    /// <summary>
    /// 降低体力请求响应回掉函数
    /// </summary>
    private void ReducePowerSuccess(bool isSuccess)
    {
        // Only the first successful response is applied; failures and later responses leave
        // GameControl untouched.
        if (isSuccess && !hasLoad)
        {
            hasLoad = true;
            string missionId = "10100";
            string chapter = DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName(missionId, SceneTypeKey.chapter);
            string scenetype = DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName(missionId, SceneTypeKey.scenetype);
            string checkpoint = DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName(missionId, SceneTypeKey.checkpoint);
            string terrain = DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName(missionId, SceneTypeKey.terrain);
            string sceneName = scenetype + chapter + "." + checkpoint;
            MonoSingleton<GameControl>.instance.sceneName = sceneName;
            MonoSingleton<GameControl>.instance.terrainName = terrain;
            MonoSingleton<GameControl>.instance.missionId = missionId;
            MonoSingleton<GameControl>.instance.gameType = GameType.Level;
        }
    }
}
