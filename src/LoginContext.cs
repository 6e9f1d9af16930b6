/*
 * Bindable model behind the login screen: each Property holds a value the UI binds by alias, and
 * the OnClick methods change those values or call into LoginControl. LoginState picks the panel
 * shown; the handlers set it to 1, 2 or 4, and OnClickAgree's choice depends on clickShowNotice.
 * OnClickLoad chooses the first scene from the user's step and modifyNameCount, then sends a
 * platform request and resets a local preference. NoticeItemCtx is the per-entry model for the
 * notice list and reports expand toggles through a callback.
 */
using System.Collections.Generic;
using EZData;
using UnityEngine;

[ModelAlias("LoginContext")]
public class LoginContext : Context
{
    /// <summary>
    /// Controller passed to the constructor; the login, notice and server-select clicks are
    /// forwarded to it.
    /// </summary>
    private LoginControl login;
    public LoginContext(LoginControl lc)
    {
        login = lc;
    }

    /// <summary>
    /// Besides 1 and 2, the handlers also set 4, when the agreement is opened through
    /// OnClickShowAgree.
    /// </summary>
    [Bindable("LoginState")]
    private readonly Property<int> _privateLoginStateProperty = new Property<int>();  //协议状态：1 dialog 2 login
    public Property<int> LoginStateProperty
    { 
        get { return _privateLoginStateProperty; } 
    }
    public int LoginState
    {
        get { return LoginStateProperty.GetValue(); }
        set { LoginStateProperty.SetValue(value); }
    }

    [Bindable("AgreeTip")]
    private readonly Property<string> _privateAgreeTipProperty = new Property<string>();  //协议按钮文本
    public Property<string> AgreeTipProperty
    { 
        get { return _privateAgreeTipProperty; } 
    }
    public string AgreeTip
    {
        get { return AgreeTipProperty.GetValue(); }
        set { AgreeTipProperty.SetValue(value); }
    }

    [Bindable("YYBLoginState")]
    private readonly Property<bool> _privateYYBLoginStateProperty = new Property<bool>();   //是否yyb版登陆
    public Property<bool> YYBLoginStateProperty
    { 
        get { return _privateYYBLoginStateProperty; } 
    }
    public bool YYBLoginState
    {
        get { return YYBLoginStateProperty.GetValue(); }
        set { YYBLoginStateProperty.SetValue(value); }
    }

    [Bindable("LoginProgressBar")]
    private readonly Property<float> _privateLoginProgressBarProperty = new Property<float>();  //加载进度
    public Property<float> LoginProgressBarProperty
    { 
        get { return _privateLoginProgressBarProperty; } 
    }
    public float LoginProgressBar
    {
        get { return LoginProgressBarProperty.GetValue(); }
        set { LoginProgressBarProperty.SetValue(value); }
    }

    [Bindable("CanBeginGame")]
    private readonly Property<bool> _privateCanBeginGameProperty = new Property<bool>();  //是否可以开始游戏
    public Property<bool> CanBeginGameProperty
    { 
        get { return _privateCanBeginGameProperty; } 
    }
    public bool CanBeginGame
    {
        get { return CanBeginGameProperty.GetValue(); }
        set { CanBeginGameProperty.SetValue(value); }
    }

    [Bindable("HintLabel")]
    private readonly Property<string> _privateHintLabelProperty = new Property<string>();  //提示文本
    public Property<string> HintLabelProperty
    { 
        get { return _privateHintLabelProperty; } 
    }
    public string HintLabel
    {
        get { return HintLabelProperty.GetValue(); }
        set { HintLabelProperty.SetValue(value); }
    }

    [Bindable("NoticeTex")]
    private readonly Property<string> _privateNoticeTexProperty = new Property<string>();  //用户协议内容文本
    public Property<string> NoticeTexProperty
    { 
        get { return _privateNoticeTexProperty; } 
    }
    public string NoticeTex
    {
        get { return NoticeTexProperty.GetValue(); }
        set { NoticeTexProperty.SetValue(value); }
    }

    [Bindable("NoticeCollection")]
    private readonly Collection<NoticeItemCtx> _privateNoticeCollection = new Collection<NoticeItemCtx>(false);   //公告内容集合
    public Collection<NoticeItemCtx> NoticeCollection
    {
        get { return _privateNoticeCollection; }
    }

    [Bindable("LoginAccount")]
    private readonly Property<string> _privateLoginAccountProperty = new Property<string>();  //账号输入框文本
    public Property<string> LoginAccountProperty
    { 
        get { return _privateLoginAccountProperty; } 
    }
    public string LoginAccount
    {
        get { return LoginAccountProperty.GetValue(); }
        set { LoginAccountProperty.SetValue(value); }
    }

    [Bindable("LoginPsd")]
    private readonly Property<string> _privateLoginPsdProperty = new Property<string>();   //密码输入框文本
    public Property<string> LoginPsdProperty
    { 
        get { return _privateLoginPsdProperty; } 
    }
    public string LoginPsd
    {
        get { return LoginPsdProperty.GetValue(); }
        set { LoginPsdProperty.SetValue(value); }
    }

    [Bindable("ServiceName")]
    private readonly Property<string> _privateServiceNameProperty = new Property<string>();  //当前选区名
    public Property<string> ServiceNameProperty
    { 
        get { return _privateServiceNameProperty; } 
    }
    public string ServiceName
    {
        get { return ServiceNameProperty.GetValue(); }
        set { ServiceNameProperty.SetValue(value); }
    }

    [Bindable("ShowLoginInput")]
    private readonly Property<bool> _privateShowLoginInputProperty = new Property<bool>();  //是否显示输账号密码面板
    public Property<bool> ShowLoginInputProperty
    { 
        get { return _privateShowLoginInputProperty; } 
    }
    public bool ShowLoginInput
    {
        get { return ShowLoginInputProperty.GetValue(); }
        set { ShowLoginInputProperty.SetValue(value); }
    }

    public void OnClickConfirm()
    {
        LoginState = 2;
    }

    /// <summary>
    /// Steers OnClickAgree: when true it goes to the notice panel and records the agreement, when
    /// false it goes back to state 2.
    /// </summary>
    public bool clickShowNotice = false;
    /// <summary>
    /// Opening the agreement from here clears clickShowNotice, so agreeing returns to state 2. The
    /// button label is set from localization.
    /// </summary>
    public void OnClickShowAgree()
    {
        clickShowNotice = false;
        LoginState = 4;
        AgreeTip = LocalizationMgr.instance.GetValue("确定");
    }

    public void OnClickShowNotice()
    {
        LoginState = 1;
    }

    //同意按钮显示逻辑
    public void OnClickAgree()
    {
        // On the notice path, UserAgreement is stored as "1" in PlayerPrefs before
        // LoginControl.SetNotice runs, so the choice persists across sessions.
        if (clickShowNotice)
        {
            LoginState = 1;
            PlayerPrefs.SetString("UserAgreement", "1");
            login.SetNotice();
        }
        else
        {
            LoginState = 2;
        }
    }

    public void OnClickLogin()
    {
        login.OnClickLogin();
    }

    #region 应用宝
    /// <summary>
    /// Both channel handlers call the same manager's Login and differ only in the channel string
    /// passed.
    /// </summary>
    public void OnQQClickListener()
    {
		Debuger.Log("OnQQClickListener");
		MonoSingleton<YingYongBao.YingYongBaoManager>.instance.Login("QQ");
		
    }

    /// <summary>
    /// 微信点击监听
    /// </summary>
    public void OnWXClickListener()
    {
        Debuger.Log("OnWXClickListener");
        MonoSingleton<YingYongBao.YingYongBaoManager>.instance.Login("WX");
    }

    #endregion

    //点击进入按钮响应
    public void OnClickLoad()
    {
        // Users whose modifyNameCount is "0" and who are in Teach mode or have no step get the
        // animation. Step "0_2" goes to the guided scene, and everyone else loads
        // FirstInitData.nextLevel.
        string step = DataSingleton<UserMgr>.instance.GetValue(UserKey.step);

        // Both parts must hold: a user in Teach mode or with an empty step whose modifyNameCount
        // is not "0" falls through and, unless the step is "0_2", loads nextLevel.
        if ((GameControl.instance.gameType == GameType.Teach || string.IsNullOrEmpty(step))
            && DataSingleton<UserMgr>.instance.GetValue(UserKey.modifyNameCount) == "0")
        {
            LoadTeachAnimationScene();
        }
        else
        {
            if (step == "0_2")
            {
                LoadTeachScene();
            }
            else
            {
                LoadLevelManager.instance.LoadLevelAsync(MonoSingleton<FirstInitData>.instance.nextLevel);
            }
        }

        // Sent on every route after the scene load has been requested, with the platform fixed to
        // android.
        string pa = "android";
        Dictionary<string, object> paraDic = new Dictionary<string, object>();
        paraDic.Add("platform", pa);
        HttpRequestControl.instance.SendRequest("8998", paraDic, true);

        InitLoaclPlayerData();
    }

    void InitLoaclPlayerData()
    {
        // Resets the IsHeroCanWash preference to 0 on each entry into the game.
        PlayerPrefs.SetInt("IsHeroCanWash", 0);
    }


    /// <summary>
    /// 加载新手引导关卡
    /// </summary>
    void LoadTeachScene()
    {
        // A saved auto-fight choice is deleted and the mode set to manual, so it does not carry
        // into the guided scene.
        if (PlayerPrefs.HasKey("AutoFightState"))
        {
            PlayerPrefs.DeleteKey("AutoFightState");
            GameControl.instance.autoFightState = AutoFightState.manual;
        }

        // Game type, mission and sceneName are set before loading because LoadLevelManager
        // compares the requested level with terrainName and then adds sceneName on top.
        GameControl.instance.gameType = GameType.Teach;
        string teachMission = "1";
        GameControl.instance.missionId = teachMission;
        GameControl.instance.sceneName = "teach0.0";
        // The terrain comes from SceneTypeMgr's row for mission 1; if that lookup is empty,
        // LoadLevelAsync logs it and ignores the request.
        string terrain = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(teachMission, SceneTypeKey.terrain.ToString());
        GameControl.instance.terrainName = terrain;
        LoadLevelManager.instance.LoadLevelAsync(GameControl.instance.terrainName);
    }

    /// <summary>
    /// 加载新手引导动画
    /// </summary>
    void LoadTeachAnimationScene()
    {
        // Loaded as an ordinary level, so unless it matches terrainName, Update drives the
        // progress bar.
        LoadLevelManager.instance.LoadLevelAsync("Animation");
    }

    public void OnClickSelectServicePage()
    {
        login.OnClickSelectServicePage();
    }
}

/// <summary>
/// One entry of NoticeCollection; IsOpen tracks whether its content is expanded.
/// </summary>
[ModelAlias("NoticeItemCtx")]
public class NoticeItemCtx : Context
{
    [Bindable("TitleName")]
    private readonly Property<string> _privateTitleNameProperty = new Property<string>();  //标题
    public Property<string> TitleNameProperty
    { 
        get { return _privateTitleNameProperty; } 
    }
    public string TitleName
    {
        get { return TitleNameProperty.GetValue(); }
        set { TitleNameProperty.SetValue(value); }
    }

    [Bindable("DateStr")]
    private readonly Property<string> _privateDateStrProperty = new Property<string>();  //发布日期
    public Property<string> DateStrProperty
    { 
        get { return _privateDateStrProperty; } 
    }
    public string DateStr
    {
        get { return DateStrProperty.GetValue(); }
        set { DateStrProperty.SetValue(value); }
    }

    [Bindable("IsOpen")]
    private readonly Property<bool> _privateIsOpenProperty = new Property<bool>();   //是否打开
    public Property<bool> IsOpenProperty
    { 
        get { return _privateIsOpenProperty; } 
    }
    public bool IsOpen
    {
        get { return IsOpenProperty.GetValue(); }
        set { IsOpenProperty.SetValue(value); }
    }

    [Bindable("Content")]
    private readonly Property<string> _privateContentProperty = new Property<string>();  //内容
    public Property<string> ContentProperty
    { 
        get { return _privateContentProperty; } 
    }
    public string Content
    {
        get { return ContentProperty.GetValue(); }
        set { ContentProperty.SetValue(value); }
    }
    /// <summary>
    /// Called with index and the new IsOpen after each toggle; index stays -1 unless whoever builds
    /// the list sets it.
    /// </summary>
    public System.Action<int,bool> OnClickExplandAction;
    public int index=-1;
    /// <summary>
    /// 内容展开
    /// </summary>
    public void OnClickExpand(){
        // The toggle happens first so the callback receives the new state; with no callback, only
        // the bound property changes.
        IsOpen = !IsOpen;
        if (OnClickExplandAction != null)
        {
            OnClickExplandAction(index,IsOpen);
        }
    }

}
