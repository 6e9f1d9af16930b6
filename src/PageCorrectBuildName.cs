/*
 * Lets the player enter a new name and submit it, showing the cost from
 * Constant.modify_guildName_cost each time the page is shown. The context filters the name with
 * Tools.ShieldStr for both the check and the request. PageCorrectBuildName only binds the shared
 * context from MainPageMgr and sets the cost.
 */
using EZData;
using System.Collections.Generic;
using UnityEngine;

public class CorrectBuildNameContext : Context
{
    private readonly Property<string> _privateBuildNameProperty = new Property<string>();
    public Property<string> BuildNameProperty
    {
        get { return this._privateBuildNameProperty; }
    }
    public string BuildName
    {
        get { return this.BuildNameProperty.GetValue(); }
        set { this.BuildNameProperty.SetValue(value); }
    }
    private readonly Property<string> _privateCostDiamousProperty = new Property<string>();
    public Property<string> CostDiamousProperty
    {
        get { return this._privateCostDiamousProperty; }
    }
    public string CostDiamous
    {
        get { return this.CostDiamousProperty.GetValue(); }
        set { this.CostDiamousProperty.SetValue(value); }
    }

    public void OnClickOk()
    {
        // A filtered result containing *** counts as rejected: a fail sound and an alert play and
        // the page stays open. Otherwise the filtered name goes out as request 7205 with type 1,
        // and the page closes at once without waiting for a response.
        if (!Tools.ShieldStr(this.BuildName).Contains("***"))
        {
            Dictionary<string, object> request = new Dictionary<string, object>();
            request.Add("name", Tools.ShieldStr(this.BuildName));
            request.Add("type", "1");
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7205", request, true);
            MonoSingleton<MainPageMgr>.instance.BringPageCorrectBuildName(false, string.Empty);
        }
        else
        {
            Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.TaskFailAudio, true);
            MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue("您输入的内容含有敏感字符，请重新输入!"), null, "确定", true, string.Empty);
        }
    }

    public void OnClickCancel()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageCorrectBuildName(false, string.Empty);
    }
}
public class PageCorrectBuildName : TweenPage
{
    CorrectBuildNameContext correctBuildNameContext;
    protected override void Awake()
    {
        base.Awake();
        this.correctBuildNameContext = MonoSingleton<MainPageMgr>.instance.Context.correctBuildNameContext;
    }
    protected override void OnBringIn()
    {
        base.OnBringIn();
        this.correctBuildNameContext.CostDiamous = Constant.modify_guildName_cost;
    }
    void Start()
    {

    }

    void Update()
    {

    }
}
