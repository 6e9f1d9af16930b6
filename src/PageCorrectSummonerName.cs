/*
 * Runs the team-rename dialog. CorrectSummonerName rejects an empty name, closes the page and
 * passes the name through Tools.ShieldStr. A name that comes back without "***" is sent as request
 * "2027"; any other is refused with a fail sound and a tip, and the field is cleared. RandomGetSN
 * sends request "2026", and the page copies the string carried by the "RandomGetSummonerName"
 * message into the name. Awake seeds the name and adds three listeners that OnDestroy removes, and
 * OnBringIn sets the cost text.
 */
using System;
using EZData;
using System.Collections.Generic;
using UnityEngine;
using Debug = Debuger;
/// <summary>
/// Holds the bound name input and the cost text shown beside it.
/// </summary>
public class CorrectSummonerNameContext : Context
{
    private readonly Property<string> _privateSummonerNameProperty = new Property<string>();
    private readonly Property<string> _privateCostDiamousProperty = new Property<string>();
    public Property<string> SummonerNameProperty
    {
        get { return _privateSummonerNameProperty; }
    }
    public string SummonerName
    {
        get { return SummonerNameProperty.GetValue(); }
        set { SummonerNameProperty.SetValue(value); }
    }
    public Property<string> CostDiamousProperty
    {
        get { return _privateCostDiamousProperty; }
    }
    public string CostDiamous
    {
        get { return CostDiamousProperty.GetValue(); }
        set { CostDiamousProperty.SetValue(value); }
    }
    public virtual void ClosePlane()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageCorrectSummonerName(false);
    }
    /// <summary>
    /// An empty or null name only shows a tip and returns, leaving the dialog open.
    /// </summary>
    public virtual void CorrectSummonerName()
    {
        if (String.IsNullOrEmpty(SummonerName))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("您没有输入战队名称，请输入!"));
            return;
        }
        int changeNameCount = 0;
        string nameCount = DataSingleton<UserMgr>.instance.GetValue(UserKey.modifyNameCount.ToString());
        if (!String.IsNullOrEmpty(nameCount))
        {
            changeNameCount = Int32.Parse(nameCount);
        }
        
        // The dialog closes before the name is checked, so the sensitive-word tip appears after
        // the dialog is gone.
        MonoSingleton<MainPageMgr>.instance.BringPageCorrectSummonerName(false);
        SendMessageCorrectSN();
    }
    protected virtual void SendMessageCorrectSN()
    {
        string afterstr = Tools.ShieldStr(SummonerName);
        // Any result containing "***" is rejected, so a name the user typed with "***" in it is
        // refused too; otherwise the shielded string is what gets sent.
        if (!afterstr.Contains("***"))
        {
            HttpRequestControl httpRequestControl = MonoSingleton<HttpRequestControl>.instance;
            Dictionary<string, object> parmDic = new Dictionary<string, object>();
            parmDic.Add("name", afterstr);
            httpRequestControl.SendRequest("2027", parmDic, true);
        }
        else
        {
            Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.TaskFailAudio, true);
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("您输入的内容含有敏感字符，请重新输入!"));
            // Clearing the bound name empties the input for the next try.
            SummonerName = string.Empty;
        }
        
    }
    public void RandomGetSN()
    {
        SendMessageGetRandomSN();
    }
    private void SendMessageGetRandomSN()
    {
        HttpRequestControl httpRequestControl = MonoSingleton<HttpRequestControl>.instance;
        // This request carries no parameters.
        httpRequestControl.SendRequest("2026", null,true);
    }
}
public class PageCorrectSummonerName : TweenPage
{
    private UserMgr userMgr;
    private CorrectSummonerNameContext correctSummonerNameContext;
    protected override void Awake()
    {
        base.Awake();
        userMgr = DataSingleton<UserMgr>.instance;
        correctSummonerNameContext = MonoSingleton<MainPageMgr>.instance.Context.correctSummonerNameContext;
        // Seeded only once, in Awake, so later openings keep the last text unless
        // "UpdateSummonerInformation" reloads the nickname.
        correctSummonerNameContext.SummonerName = MonoSingleton<MainPageMgr>.instance.Context.summonerDetailContext.SumName;
        Messenger.AddListener("UpdateSummonerInformation", CorrectSummonerName);
        Messenger.AddListener("CorrectSummonerNameSuccess", CorrectSummonerNameSuccess);
        Messenger<string>.AddListener("RandomGetSummonerName", RandomGetSummonerName);
    }
    private void Start()
    {

    }
    protected override void OnBringIn()
    {
        base.OnBringIn();
        // An empty or missing modifyNameCount counts as zero; a count of at least one means
        // earlier renames, so the price is shown, while zero shows "free".
        string nameCount = userMgr.GetValue(UserKey.modifyNameCount.ToString());
        if (!String.IsNullOrEmpty(nameCount) && int.Parse(nameCount) >= 1)
        {
            correctSummonerNameContext.CostDiamous = Constant.modify_user_name_cost;
        }
        else
        {
            correctSummonerNameContext.CostDiamous = DataSingleton<LocalizationMgr>.instance.GetValue("免费");
        }
    }
    private void OnDestroy()
    {
        Messenger.RemoveListener("UpdateSummonerInformation", CorrectSummonerName);
        Messenger<string>.RemoveListener("RandomGetSummonerName", RandomGetSummonerName);
        Messenger.RemoveListener("CorrectSummonerNameSuccess", CorrectSummonerNameSuccess);
    }
    /// <summary>
    /// Distinct from the context's method of the same name: it resets the input to the stored
    /// nickname.
    /// </summary>
    private void CorrectSummonerName()
    {
        correctSummonerNameContext.SummonerName = userMgr.GetValue(UserKey.nickname.ToString());
    }
    /// <summary>
    /// Only gives feedback, because the context has already closed the dialog.
    /// </summary>
    private void CorrectSummonerNameSuccess()
    {
        Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.TaskSuccess, true);
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("恭喜您，修改战队名字成功"));
    }
    private void RandomGetSummonerName(string SName)
    {
        correctSummonerNameContext.SummonerName = SName;
    }
}
