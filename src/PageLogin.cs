/*
 * Drives the account login popup: it lets a player log in, register, register as a tourist, bind a
 * phone or reset a password, and it remembers past logins on the device. SysLoginContext is the
 * data-bound model whose button handlers set LoginSt (which panel shows), Title and mainState
 * (which flow the player entered from), then hand field values to the PageLogin singleton.
 * PageLogin checks the input, posts the request forms through HttpRequestControl and moves between
 * panels in BindData and GoBack. Its Update runs the auto-login and resend-code countdowns. Saved
 * logins live in the PlayerPrefs key "sysIOSLoginData" as comma-separated "user&password" entries
 * with the newest first; sysSaveUserName writes them and BindData reads them back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EZData;

using System.Text.RegularExpressions;



/// <summary>
/// Bound model for the login view; PageLogin creates it in Awake, and the view reads and writes
/// every Property here.
/// </summary>
public class SysLoginContext : Context
{
    /// <summary>
    /// Plain field, not bound: it holds which flow the player is in ("1" tourist, "2" register, "3"
    /// forgot password or login-page bind, "4"/"5" phone registration), and it is read by
    /// sysRegister, ComeBindTelephoneUI, SendTelephoneCode and GoBack.
    /// </summary>
    public string mainState = string.Empty;
    #region [绑定属性] LoginStProperty(int)
    /// <summary>
    /// 登录页面状态(int)
    /// </summary>
    private readonly Property<int> _privateLoginStProperty = new Property<int>();
    public Property<int> LoginStProperty { get { return _privateLoginStProperty; } }
    /// <summary>
    /// Holds a LoginState value cast to int; setting it through the property is what switches the
    /// visible panel.
    /// </summary>
    public int LoginSt
    {
        get { return LoginStProperty.GetValue(); }
        set { LoginStProperty.SetValue(value); }
    }
    #endregion

    #region [绑定属性] UserList(Collection<sysLoginUsernameInfor>)
    /// <summary>
    /// 角色名字列表(List<sysLoginUsernameInfor>)
    /// </summary>
    private readonly Collection<sysLoginUsernameInfor> _privateUserList = new Collection<sysLoginUsernameInfor>(false);
    /// <summary>
    /// Saved accounts for the drop-down. BindData clears and refills it from PlayerPrefs, so its
    /// order follows the stored order, with the newest login first.
    /// </summary>
    public Collection<sysLoginUsernameInfor> UserList { get { return _privateUserList; } }
    #endregion

    #region [绑定属性] ShowUserList(bool)
    /// <summary>
    /// 显示角色列表(bool)
    /// </summary>
    private readonly Property<bool> _privateShowUserListProperty = new Property<bool>();
    public Property<bool> ShowUserListProperty { get { return _privateShowUserListProperty; } }
    public bool ShowUserList
    {
        get { return ShowUserListProperty.GetValue(); }
        set { ShowUserListProperty.SetValue(value); }
    }
    #endregion

    #region [绑定属性] AgreeRegister(bool)
    /// <summary>
    /// Set to true in Awake. Account registration and registration-code requests are refused while
    /// it is false.
    /// </summary>
    private readonly Property<bool> _privateAgreeRegisterProperty = new Property<bool>();
    public Property<bool> AgreeRegisterProperty { get { return _privateAgreeRegisterProperty; } }
    public bool AgreeRegister
    {
        get { return AgreeRegisterProperty.GetValue(); }
        set { AgreeRegisterProperty.SetValue(value); }
    }
    #endregion

    #region [绑定属性] ShowRulePlane(bool)
    /// <summary>
    /// Shows or hides the agreement text; OpenRulePlane and RuleGoBack only toggle this flag.
    /// </summary>
    private readonly Property<bool> _privateShowRulePlaneProperty = new Property<bool>();
    public Property<bool> ShowRulePlaneProperty { get { return _privateShowRulePlaneProperty; } }
    public bool ShowRulePlane
    {
        get { return ShowRulePlaneProperty.GetValue(); }
        set { ShowRulePlaneProperty.SetValue(value); }
    }
    #endregion

    public void Disagree()
    {
        AgreeRegister = false;
    }
    public void Onagree()
    {
        AgreeRegister = true;
    }

    public void RuleGoBack()
    {
        ShowRulePlane = false;
    }
    public void OpenRulePlane()
    {
        ShowRulePlane = true;
    }

    /// <summary>
    /// Flips the account drop-down; SelectUser and CloseShowUserList close it again.
    /// </summary>
    public void OnClickSelectUser()
    {
        if (ShowUserList)
        {
            ShowUserList = false;
        }
        else
        {
            ShowUserList = true;
        }
    }
    #region [绑定属性] UserName(string)
    private readonly Property<string> _privateUserNameProperty = new Property<string>();
    public Property<string> UserNameProperty { get { return _privateUserNameProperty; } }
    public string UserName
    {
        get { return UserNameProperty.GetValue(); }
        set { UserNameProperty.SetValue(value); }
    }
    #endregion

    #region [绑定属性] PassWord(string)
    private readonly Property<string> _privatePassWordProperty = new Property<string>();
    public Property<string> PassWordProperty { get { return _privatePassWordProperty; } }
    public string PassWord
    {
        get { return PassWordProperty.GetValue(); }
        set { PassWordProperty.SetValue(value); }
    }
    #endregion

    #region [绑定属性] TimeTip(string)
    /// <summary>
    /// 倒计时提示(string)
    /// </summary>
    private readonly Property<string> _privateTimeTipProperty = new Property<string>();
    public Property<string> TimeTipProperty { get { return _privateTimeTipProperty; } }
    public string TimeTip
    {
        get { return TimeTipProperty.GetValue(); }
        set { TimeTipProperty.SetValue(value); }
    }
    #endregion

    #region [绑定属性] Title(string)
    /// <summary>
    /// 标题(string)
    /// </summary>
    private readonly Property<string> _privateTitleProperty = new Property<string>();
    public Property<string> TitleProperty { get { return _privateTitleProperty; } }
    public string Title
    {
        get { return TitleProperty.GetValue(); }
        set { TitleProperty.SetValue(value); }
    }
    #endregion

    #region [绑定属性] code(string)
    /// <summary>
    /// code(string)
    /// </summary>
    private readonly Property<string> _privatecodeProperty = new Property<string>();
    public Property<string> codeProperty { get { return _privatecodeProperty; } }
    /// <summary>
    /// Verification code typed by the player; it is sent with register, bind and reset requests.
    /// </summary>
    public string code
    {
        get { return codeProperty.GetValue(); }
        set { codeProperty.SetValue(value); }
    }
    #endregion

    #region [绑定属性] Telephone(string)
    private readonly Property<string> _privateTelephoneProperty = new Property<string>();
    public Property<string> TelephoneProperty { get { return _privateTelephoneProperty; } }
    public string Telephone
    {
        get { return TelephoneProperty.GetValue(); }
        set { TelephoneProperty.SetValue(value); }
    }
    #endregion
    /// <summary>
    /// 游客注册->发送绑定界面
    /// </summary>
    public void TouristRegister()
    {
        // Tourist flow is mainState "1", which later makes sysRegister and ComeBindTelephoneUI
        // take their tourist branches.
        LoginSt = (int)LoginState.state_Tourist;
        mainState = "1";
        Title = "游客模式";
    }
    /// <summary>
    /// 从密码正确界面到电话找回密码界面
    /// </summary>
    public void GetPasswordByPhone()
    {
        LoginSt = (int)LoginState.state_getTelephoneInput;
        Title = "手机找回密码";
    }
    /// <summary>
    /// "0" marks a registration code request, so PageLogin also requires AgreeRegister before
    /// sending.
    /// </summary>
    public void SendCodeByTelephone()
    {
        MonoSingleton<PageLogin>.instance.SendTelephoneMessage(Telephone, "0");
    }
    /// <summary>
    /// "1" marks a password-recovery code request, which skips the agreement check.
    /// </summary>
    public void FindPasswordByTele()
    {
        MonoSingleton<PageLogin>.instance.SendTelephoneMessage(Telephone, "1");
    }
    public void CloseShowUserList()
    {
        ShowUserList = false;
    }
    /// <summary>
    /// 登录账户
    /// </summary>
    public void sysLoginOn()
    {
        // Checking happens in PageLogin.sysLogin; a failed check there clears the offending field.
        MonoSingleton<PageLogin>.instance.sysLogin(UserName, PassWord);
    }
    /// <summary>
    /// 账户注册
    /// </summary>
    public void sysRegister()
    {
        // Chooses the request from mainState and whether a phone was entered. For example, a
        // tourist with an empty Telephone registers with blank credentials as type "1", and a
        // tourist who typed a number registers that phone as the account with type "2".
        if (mainState == "1")
        {//游客
            if (string.IsNullOrEmpty(Telephone))
            {//没有绑定电话
                MonoSingleton<PageLogin>.instance.sysRegister(string.Empty, string.Empty, "1", string.Empty);
            }
            else
            {//绑定电话了
                MonoSingleton<PageLogin>.instance.sysRegister(Telephone, PassWord, "2", code);
            }

        }
        else if (mainState == "2")
        {//从登录注册
            if (string.IsNullOrEmpty(Telephone))
            {//没有绑定电话
                // Registration by name: the typed UserName is the account, sent as type "3".
                MonoSingleton<PageLogin>.instance.sysRegister(UserName, PassWord, "3", code);
            }
            else
            {//绑定电话了
                // With a phone entered, this path resets the password for that phone instead of
                // registering.
                MonoSingleton<PageLogin>.instance.CorrectPassword(PassWord, Telephone, code);
            }
        }
        else if (mainState == "3")
        {//忘记密码进入
            // Forgot-password flow always resets by phone, whatever else is filled in.
            MonoSingleton<PageLogin>.instance.CorrectPassword(PassWord, Telephone, code);
        }
        else if (mainState == "4" || mainState == "5")
        {//登录界面绑定手机
            // Phone registration from the login page registers UserName when no phone is given and
            // the phone itself when one is.
            if (string.IsNullOrEmpty(Telephone))
            {//没有绑定电话
                MonoSingleton<PageLogin>.instance.sysRegister(UserName, PassWord, "3", code);
            }
            else
            {//绑定电话了
                MonoSingleton<PageLogin>.instance.sysRegister(Telephone, PassWord, "2", code);
            }
        }
    }
    /// <summary>
    /// Unlike sysRegister, this takes no branch on an empty Telephone. States "4" and "5" send
    /// nothing here.
    /// </summary>
    public void BindTelephoneSysRegister()
    {
        if (mainState == "1")
        {
            //游客绑定电话
            MonoSingleton<PageLogin>.instance.sysRegister(Telephone, PassWord, "2", code);
        }
        else if (mainState == "3")
        {
            MonoSingleton<PageLogin>.instance.CorrectPassword(PassWord, Telephone, code);
        }
        else if (mainState == "2")
        {//注册界面
            MonoSingleton<PageLogin>.instance.sysRegister(Telephone, PassWord, "2", code);
        }
    }

    /// <summary>
    /// 界面上点击返回层层退出
    /// </summary>
    public void OnAllGoBack()
    {
        MonoSingleton<PageLogin>.instance.GoBack();
    }
    /// <summary>
    /// "4" and "5" both show the phone-registration title; they differ in where GoBack returns, to
    /// the method chooser for "4" and to account login for "5".
    /// </summary>
    public void TelephoneRegister()
    {
        mainState = "4";
        ComeBindTelephoneUI();
    }
    public void NewTelephoneRegister()
    {
        mainState = "5";
        ComeBindTelephoneUI();
    }
    /// <summary>
    /// 进入绑定手机界面（手机注册，游客绑定手机，account登录绑定手机，account密码修改绑定手机）
    /// </summary>
    public void ComeBindTelephoneUI()
    {
        // The panel always switches. Every listed state also clears Telephone, while a mainState
        // not listed keeps the old Title and Telephone.
        LoginSt = (int)LoginState.state_Telephone;
        switch (mainState)
        {
            case "1":
                //游客绑定手机
                Title = "绑定手机";
                Telephone = string.Empty;
                break;
            case "2":
                //注册绑定手机
                Title = "手机注册";
                Telephone = string.Empty;
                break;
            case "4":
                //注册绑定手机
                Title = "手机注册";
                Telephone = string.Empty;
                break;
            case "3":
                //忘记密码绑定手机
                Title = "找回密码";
                Telephone = string.Empty;
                break;
            case "5":
                //注册绑定手机
                Title = "手机注册";
                Telephone = string.Empty;
                break;
        }
    }

    /// <summary>
    /// 手机验证或账户账户登录->进入账户登录界面
    /// </summary>
    public void BackLogin()
    {
        // BindData does not touch mainState, so it is set afterwards to make later phone screens
        // act as the forgot-password flow.
        MonoSingleton<PageLogin>.instance.BindData((int)LoginState.state_AccountLogin);
        mainState = "3";
    }
    /// <summary>
    /// Enters the phone screen in the forgot-password flow, so the title comes out as the
    /// recover-password one.
    /// </summary>
    public void FromMainToLogin()
    {
        mainState = "3";
        ComeBindTelephoneUI();
    }
    /// <summary>
    /// 电话验证界面->进入账户注册界面
    /// </summary>
    public void BackRegister()
    {
        // Account registration is mainState "2", so GoBack from the phone screen returns to the
        // registration panel.
        MonoSingleton<PageLogin>.instance.BindData((int)LoginState.state_AccountRegister);
        mainState = "2";
    }
    /// <summary>
    /// 忘记密码界面->从电话验证界面跳到密码重置界面
    /// </summary>
    public void ComeGetPassword()
    {
        MonoSingleton<PageLogin>.instance.BindData((int)LoginState.state_CorrectPassword);
    }
    #region [绑定属性] ShowSendBtn(bool)
    private readonly Property<bool> _privateShowSendBtnProperty = new Property<bool>();
    public Property<bool> ShowSendBtnProperty { get { return _privateShowSendBtnProperty; } }
    public bool ShowSendBtn
    {
        get { return ShowSendBtnProperty.GetValue(); }
        set { ShowSendBtnProperty.SetValue(value); }
    }
    #endregion
    #region [绑定属性] SendBtnTime(string)
    private readonly Property<string> _privateSendBtnTimeProperty = new Property<string>();
    public Property<string> SendBtnTimeProperty { get { return _privateSendBtnTimeProperty; } }
    public string SendBtnTime
    {
        get { return SendBtnTimeProperty.GetValue(); }
        set { SendBtnTimeProperty.SetValue(value); }
    }
    #endregion

}
/// <summary>
/// One saved account row in the drop-down; the bound Username is shown and password stays a plain
/// field.
/// </summary>
public class sysLoginUsernameInfor : Context
{
    public string password = string.Empty;

    #region [绑定属性] Username(string)
    private readonly Property<string> _privateUsernameProperty = new Property<string>();
    public Property<string> UsernameProperty { get { return _privateUsernameProperty; } }
    public string Username
    {
        get { return UsernameProperty.GetValue(); }
        set { UsernameProperty.SetValue(value); }
    }
    #endregion

    /// <summary>
    /// Fills the login fields from this row and closes the list. It reaches PageLogin through its
    /// singleton, so it only works while that page exists.
    /// </summary>
    public void SelectUser()
    {
        MonoSingleton<PageLogin>.instance.Context.UserName = Username;
        MonoSingleton<PageLogin>.instance.Context.PassWord = password;
        MonoSingleton<PageLogin>.instance.Context.ShowUserList = false;
    }
}

/// <summary>
/// Scene singleton for the login popup; SysLoginContext and each account row call into it through
/// MonoSingleton&lt;PageLogin&gt;.instance.
/// </summary>
public class PageLogin : MonoSingleton<PageLogin>
{
    #region
    public NguiRootContext View;
    /// <summary>
    /// Created in Awake rather than set in the Inspector, so it is null before Awake runs.
    /// </summary>
    [HideInInspector]
    public SysLoginContext Context;
    /// <summary>
    /// Drop-down background whose height grows with the number of saved accounts; it may be left
    /// unassigned.
    /// </summary>
    public UISprite heightSprite;
    /// <summary>
    /// 打开登录界面的倒计时
    /// </summary>
    private bool Onlogin = true;
    /// <summary>
    /// Seconds left before auto-login fires while the loading panel is shown.
    /// </summary>
    private float TempTime = 3;
    /// <summary>
    /// Set by SendTelephoneCode; while true and the code panel is shown, Update counts SendTempTime
    /// down.
    /// </summary>
    private bool BeginSendM = false;
    /// <summary>
    /// Seconds left on the resend-code countdown; it is reset to 30 on every code sent.
    /// </summary>
    private float SendTempTime = 30;

    #endregion
    /// <summary>
    /// Binds the context to the view and subscribes to the save and code-sent messages before the
    /// first panel is chosen.
    /// </summary>
    void Awake()
    {
        Context = new SysLoginContext();
        View.SetContext(Context);
        Messenger<string, string>.AddListener("sysSaveUserName", sysSaveUserName);
        Messenger.AddListener("SendTelephoneCode", SendTelephoneCode);
        // With saved logins the page starts on the loading panel, and Update then logs in with the
        // first saved account after the countdown; otherwise it shows the login-method chooser.
        if (PlayerPrefs.HasKey("sysIOSLoginData"))
        {
            Debug.Log("Constant.sysIOSLoginData found");
            BindData((int)LoginState.state_Loading);
        }
        else
        {
            BindData((int)LoginState.state_Chose);
        }
        Context.AgreeRegister = true;
    }
    /// <summary>
    /// Unsubscribes the same handlers as Awake, which matters because sysSaveUserName destroys this
    /// object.
    /// </summary>
    void OnDestroy()
    {
        Messenger<string, string>.RemoveListener("sysSaveUserName", sysSaveUserName);
        Messenger.RemoveListener("SendTelephoneCode", SendTelephoneCode);

    }

    /// <summary>
    /// Runs when the "SendTelephoneCode" message arrives and moves to the code-entry panel. States
    /// "4" and "5" keep their current title.
    /// </summary>
    private void SendTelephoneCode()
    {
        switch (Context.mainState)
        {
            case "1":
                //绑定手机
                Context.Title = "绑定手机";
                break;
            case "2":
                //手机注册
                Context.Title = "手机注册";
                break;
            case "3":
                //找回密码
                Context.Title = "找回密码";
                break;
        }
        // The password box is cleared so a new password can be typed on the code panel.
        Context.PassWord = string.Empty;
        Context.LoginSt = (int)LoginState.state_code;
        Context.ShowSendBtn = true;
        // Starts the 30-second resend countdown that Update runs.
        BeginSendM = true;
        SendTempTime = 30;
    }
    /// <summary>
    /// 界面返回
    /// </summary>
    public void GoBack()
    {
        // Maps each panel to its parent. Panels not listed here, such as the chooser and loading
        // panels, do nothing on back.
        switch (Context.LoginSt)
        {
            case (int)LoginState.state_AccountLogin:
                Context.LoginSt = (int)LoginState.state_Chose;
                Context.Title = "选择登录方式";
                break;
            case (int)LoginState.state_Tourist:
                Context.LoginSt = (int)LoginState.state_Chose;
                Context.Title = "选择登录方式";
                break;
            case (int)LoginState.state_CorrectPassword:
                Context.LoginSt = (int)LoginState.state_getTelephoneInput;
                Context.Title = "手机找回密码";
                break;
            // The code panel returns to the phone-entry screen the flow came from, and the title
            // is set from mainState.
            case (int)LoginState.state_code:
                if (Context.mainState == "3")
                {
                    Context.LoginSt = (int)LoginState.state_getTelephoneInput;
                    Context.Title = "手机找回密码";
                }
                else if (Context.mainState == "2"||Context.mainState=="5")
                {
                    Context.LoginSt = (int)LoginState.state_Telephone;
                    Context.Title = "手机注册";
                }
                else if (Context.mainState == "1")
                {
                    Context.LoginSt = (int)LoginState.state_Telephone;
                    Context.Title = "绑定手机";
                }
                else if (Context.mainState == "4")
                {
                    Context.LoginSt = (int)LoginState.state_Telephone;
                    Context.Title = "手机注册";
                }
                break;
            // Returning to account login refills the fields from the newest saved entry and clears
            // the phone and code fields.
            case (int)LoginState.state_getTelephoneInput:
                {
                    Context.ShowUserList = false;
                    Context.LoginSt = (int)LoginState.state_AccountLogin;
                    Context.Title = "帐号登录";
                    if (PlayerPrefs.HasKey("sysIOSLoginData"))
                    {
                        // The first comma-separated entry is the most recent login; every entry
                        // must contain '&' or the index [1] throws.
                        string[] data = PlayerPrefs.GetString("sysIOSLoginData").Split(',');
                        Context.UserName = data[0].Split('&')[0];
                        Context.PassWord = data[0].Split('&')[1];
                    }
                    else
                    {
                        Context.UserName = string.Empty;
                        Context.PassWord = string.Empty;
                    }
                    Context.Telephone = string.Empty;
                    Context.code = string.Empty;
                    break;
                }

            case (int)LoginState.state_AccountRegister:
                {
                    Context.ShowUserList = false;
                    Context.LoginSt = (int)LoginState.state_AccountLogin;
                    Context.Title = "帐号登录";
                    if (PlayerPrefs.HasKey("sysIOSLoginData"))
                    {
                        string[] data = PlayerPrefs.GetString("sysIOSLoginData").Split(',');
                        Context.UserName = data[0].Split('&')[0];
                        Context.PassWord = data[0].Split('&')[1];
                    }
                    else
                    {
                        Context.UserName = string.Empty;
                        Context.PassWord = string.Empty;
                    }
                    break;
                }
            // Leaving the phone screen returns to wherever that flow began, which depends on
            // mainState.
            case (int)LoginState.state_Telephone:
                //从绑定手机界面返回
                {

                    if (Context.mainState == "1")
                    {//游客绑定电话回去
                        Context.LoginSt = (int)LoginState.state_Tourist;
                        Context.Title = "游客模式";
                        Context.Telephone = string.Empty;
                    }
                    else if (Context.mainState == "2")
                    {//注册电话
                        Context.LoginSt = (int)LoginState.state_AccountRegister;
                        Context.UserName = string.Empty;
                        Context.PassWord = string.Empty;
                        Context.Title = "帐号注册";
                        Context.Telephone = string.Empty;
                    }
                    else if (Context.mainState == "3"||Context.mainState=="5")
                    {//忘记密码绑定电话 从登录界面进入绑定手机
                        // Forgot-password and mainState "5" both return to account login with the
                        // newest saved account filled in.
                        Context.ShowUserList = false;
                        Context.LoginSt = (int)LoginState.state_AccountLogin;
                        Context.Title = "帐号登录";
                        if (PlayerPrefs.HasKey("sysIOSLoginData"))
                        {
                            string[] data = PlayerPrefs.GetString("sysIOSLoginData").Split(',');
                            Context.UserName = data[0].Split('&')[0];
                            Context.PassWord = data[0].Split('&')[1];
                        }
                        else
                        {
                            Context.UserName = string.Empty;
                            Context.PassWord = string.Empty;
                        }
                    }
                    else if (Context.mainState == "4")
                    {//从选择方式进入绑定手机
                        // Phone registration started from the chooser returns there, and the
                        // fields are left as they are.
                        Context.LoginSt = (int)LoginState.state_Chose;
                        Context.Title = "选择登录方式";
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// 记录登录数据
    /// </summary>
    /// <param name="loginDatas"></param>
    private void sysSaveUserName(string loginDatas, string states)
    {

        // Puts loginDatas at the front and keeps older entries whose username differs. For
        // example, stored "a&1,b&2" plus new "b&3" gives "b&3,a&1".
        if (PlayerPrefs.HasKey("sysIOSLoginData"))
        {
            List<string> dataList = new List<string>();
            dataList.Add(loginDatas);
            string oldLogin = PlayerPrefs.GetString("sysIOSLoginData");
            // Keeps an old entry only when it differs from the new one as a whole and also in its
            // username.
            for (int i = 0; i < oldLogin.Split(',').Length; i++)
            {
                if ((oldLogin.Split(',')[i] != loginDatas) && (oldLogin.Split(',')[i].Split('&')[0] != loginDatas.Split('&')[0]))
                    dataList.Add(oldLogin.Split(',')[i]);

            }
            // Joins the list with commas and no trailing comma, the format that BindData and
            // GoBack split.
            string lastLogin = string.Empty;
            for (int i = 0; i < dataList.Count; i++)
            {
                if (i != dataList.Count - 1)
                    lastLogin += dataList[i] + ",";
                else
                    lastLogin += dataList[i];
            }
            PlayerPrefs.SetString("sysIOSLoginData", lastLogin);
        }
        else
        {
            PlayerPrefs.SetString("sysIOSLoginData", loginDatas);
        }

        // states picks the success tip. Values not listed here still save the data and close the
        // page.
        switch (states)
        {
            case "1":
                //登录
                MonoSingleton<CommonPageMgr>.instance.BringTextTip("登录成功！");
                break;
            case "2":
                //注册成功
                MonoSingleton<CommonPageMgr>.instance.BringTextTip("注册成功！");
                break;
            case "3":
                MonoSingleton<CommonPageMgr>.instance.BringTextTip("绑定手机号码成功，正在登录！");
                break;
            case "4":
                MonoSingleton<CommonPageMgr>.instance.BringTextTip("密码重置成功，正在登录！");
                break;
        }
        // Closes the login popup after saving; OnDestroy then drops the message listeners.
        Destroy(gameObject);
    }
    /// <summary>
    /// 账户登录
    /// </summary>
    /// <param name="Username"></param>
    /// <param name="Password"></param>
    public void sysLogin(string Username, string Password)
    {
        // Each check that fails shows a tip, clears only the bad field and returns without a
        // request.
        if (!Tools.IsVerificationUserName(Username))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip("用户名必须是字母，数字或者是邮箱，且字符为6-20");
            Context.UserName = string.Empty;
            return;
        }
        if (!Tools.IsVerificationPassword(Password))
        {

            MonoSingleton<CommonPageMgr>.instance.BringTextTip("密码必须是字母或者数字且字符为6-20");
            Context.PassWord = string.Empty;
            return;
        }
        // Form for the login request. The device name and channel id come from other singletons.
        Dictionary<string, object> loginDatas = new Dictionary<string, object>();
        loginDatas.Add("account", Username);
        loginDatas.Add("password", Password);
        loginDatas.Add("device", MonoSingleton<FirstInitData>.instance.deviceNameIOS);
        loginDatas.Add("channelId", MonoSingleton<ServiceManager>.instance.serverSetting.ios_ChannelId);
        // The response is handled elsewhere; a success is expected to send "sysSaveUserName",
        // which saves the entry and closes this page.
        MonoSingleton<HttpRequestControl>.instance.SendRequestByUrl("998", loginDatas, true, MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.GetLoginUrl());
    }
    /// <summary>
    /// account注册
    /// </summary>
    /// <param name="account"></param>
    /// <param name="password"></param>
    /// <param name="type">1为游客模式</param>
    public void sysRegister(string account, string password, string type, string code)
    {
        // Type "1" (tourist) skips the name, password and agreement checks and may send blank
        // credentials.
        if (type != "1")
        {
            if (!Tools.IsVerificationUserName(account))
            {
                MonoSingleton<CommonPageMgr>.instance.BringTextTip("用户名必须是字母，数字或者是邮箱，且字符为6-20");
                return;
            }
            if (!Tools.IsVerificationPassword(password))
            {

                MonoSingleton<CommonPageMgr>.instance.BringTextTip("密码必须是字母或者数字且字符为6-20");
                return;
            }
            if (!Context.AgreeRegister)
            {
                MonoSingleton<CommonPageMgr>.instance.BringTextTip("阅读并且同意注册协议，才可以注册。");
                return;
            }
        }

        Dictionary<string, object> ht = new Dictionary<string, object>();
        // Empty account, password and code are left out of the form rather than sent as empty
        // values.
        if (!string.IsNullOrEmpty(account))
        {
            ht.Add("account", account);
        }
        if (!string.IsNullOrEmpty(password))
        {
            ht.Add("password", password);
        }
        ht.Add("device", MonoSingleton<FirstInitData>.instance.deviceNameIOS);
        ht.Add("channelId", MonoSingleton<ServiceManager>.instance.serverSetting.ios_ChannelId);
        ht.Add("type", type);
        if (!string.IsNullOrEmpty(code))
        {
            ht.Add("code", code);
        }
        // Fires the request and returns; the outcome arrives through the messages handled above.
        MonoSingleton<HttpRequestControl>.instance.SendRequestByUrl("997", ht, true, MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.GetLoginUrl());
    }
    /// <summary>
    /// account登录绑定手机(可用作找回密码)
    /// </summary>
    public void BindTelephone(string account, string telephone, string code)
    {
        // Requires a valid user name, a phone matching its own pattern and a non-empty code before
        // posting.
        if (!Tools.IsVerificationUserName(account))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip("绑定手机的用户名必须是字母，数字或者是邮箱，且字符为6-20");
            return;
        }
        if (!Regex.IsMatch(telephone, "^[1]+[3,5]+\\d{9}"))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip("手机号码格式不正确！");
            return;
        }
        if (string.IsNullOrEmpty(code))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip("请输入验证码！");
            return;
        }
        // Form keys are "account", "phone" and "code".
        Dictionary<string, object> ht = new Dictionary<string, object>();
        ht.Add("account", account);
        ht.Add("phone", telephone);
        ht.Add("code", code);
        MonoSingleton<HttpRequestControl>.instance.SendRequestByUrl("996", ht, true, MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.GetLoginUrl());
    }
    /// <summary>
    /// 用手机重新设置密码
    /// </summary>
    /// <param name="newPassword"></param>
    /// <param name="phone"></param>
    /// <param name="code"></param>
    public void CorrectPassword(string newPassword, string phone, string code)
    {
        // Checks the new password, then the phone, then the code, and stops at the first failure
        // with a tip.
        if (!Tools.IsVerificationPassword(newPassword))
        {

            MonoSingleton<CommonPageMgr>.instance.BringTextTip("密码必须是字母或者数字且字符为6-20");
            return;
        }
        // Accepts exactly 11 digits where the first is 1 and the second is 3 to 8.
        if (!Regex.IsMatch(phone, "^[1][3-8]\\d{9}$"))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip("手机号码格式不正确！");
            return;
        }
        if (string.IsNullOrEmpty(code))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip("请输入验证码！");
            return;
        }
        Dictionary<string, object> ht = new Dictionary<string, object>();
        ht.Add("newPassword", newPassword);
        ht.Add("phone", phone);
        ht.Add("code", code);
        MonoSingleton<HttpRequestControl>.instance.SendRequestByUrl("995", ht, true, MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.GetLoginUrl());
    }
    /// <summary>
    /// 发送短信验证码
    /// </summary>
    /// <param name="telephone"></param>
    /// <param name="IsRe">是否找回密码 0为账户注册，1电话找回密码</param>
    public void SendTelephoneMessage(string telephone, string IsRe = "0")
    {
        // Empty and malformed numbers are rejected before any request, with different tips.
        if (string.IsNullOrEmpty(telephone))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip("请输入手机号码!");
            return;
        }
        if (!Regex.IsMatch(telephone, "^[1][3-8]\\d{9}$"))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip("手机号码格式不正确！");
            return;
        }
        // Only registration requests ("0") need the agreement; recovery ("1") skips the check.
        if (IsRe == "0" && !Context.AgreeRegister)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip("阅读并且同意注册协议，才可以注册。");
            return;
        }
        Dictionary<string, object> ht = new Dictionary<string, object>();
        ht.Add("phone", telephone);
        ht.Add("isFindPW", IsRe);
        MonoSingleton<HttpRequestControl>.instance.SendRequestByUrl("994", ht, true, MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.GetLoginUrl());
    }

    /// <summary>
    /// 跳转界面
    /// </summary>
    /// <param name="LoginSt"></param>
    public void BindData(int LoginSt)
    {

        // LoginSt is set first so the view switches even for states without a case below.
        Context.LoginSt = LoginSt;
        switch (LoginSt)
        {
            case (int)LoginState.state_AccountLogin:
                // Fills the fields from the newest saved entry and rebuilds the drop-down from all
                // entries.
                if (PlayerPrefs.HasKey("sysIOSLoginData"))
                {
                    string[] data = PlayerPrefs.GetString("sysIOSLoginData").Split(',');
                    Context.UserName = data[0].Split('&')[0];
                    Context.PassWord = data[0].Split('&')[1];
                    // The list is cleared first, so repeated calls do not duplicate rows.
                    Context.UserList.Clear();
                    for (int i = 0; i < data.Length; i++)
                    {
                        string value = data[i];
                        sysLoginUsernameInfor usernameInfor = new sysLoginUsernameInfor();
                        usernameInfor.Username = value.Split('&')[0];
                        usernameInfor.password = value.Split('&')[1];
                        Context.UserList.Add(usernameInfor);
                    }
                    // Height grows by 52 per account beyond two. For example, 5 accounts give
                    // (5-2)*52+82 = 238, and one or two give 82.
                    if (heightSprite != null)
                    {
                        if (Context.UserList.Count > 2)
                            heightSprite.height = (Context.UserList.Count - 2) * 52 + 82;
                        else
                            heightSprite.height = 82;
                    }
                }
                else
                {
                    Context.UserName = string.Empty;
                    Context.PassWord = string.Empty;
                }
                Context.Title = "帐号登录";
                Context.ShowUserList = false;

                break;
            case (int)LoginState.state_AccountRegister:
                Context.UserName = string.Empty;
                Context.PassWord = string.Empty;
                Context.Title = "帐号注册";
                break;
            case (int)LoginState.state_Loading:
                Context.Title = "正在登录";
                // There is no HasKey check here, so callers must enter this state only when saved
                // logins exist, as Awake does.
                string[] data1 = PlayerPrefs.GetString("sysIOSLoginData").Split(',');
                Context.UserName = data1[0].Split('&')[0];
                Context.PassWord = data1[0].Split('&')[1];
                Context.UserList.Clear();
                for (int i = 0; i < data1.Length; i++)
                {
                    string value = data1[i];
                    sysLoginUsernameInfor usernameInfor = new sysLoginUsernameInfor();
                    usernameInfor.Username = value.Split('&')[0];
                    usernameInfor.password = value.Split('&')[1];
                    Context.UserList.Add(usernameInfor);
                }
                if (heightSprite != null)
                {
                    if (Context.UserList.Count > 2)
                        heightSprite.height = (Context.UserList.Count - 2) * 52 + 82;
                    else
                        heightSprite.height = 82;
                }
                break;
            case (int)LoginState.state_CorrectPassword:
                Context.Title = "找回密码";
                break;
            case (int)LoginState.state_Chose:
                Context.Title = "选择登录方式";
                break;
        }
    }

    void Start()
    {

    }
    void Update()
    {
        // Auto-login countdown. It shows the whole seconds left plus one, so 2.5 shows 3 and 0.4
        // shows 1, then it logs in once with the current fields and clears Onlogin so it never
        // repeats.
        if (Context.LoginSt == (int)LoginState.state_Loading && Onlogin)
        {
            TempTime -= Time.deltaTime;
            Context.TimeTip = "登录倒计时" + ((int)TempTime + 1);
            if (TempTime <= 0)
            {
                sysLogin(Context.UserName, Context.PassWord);
                Onlogin = false;
            }
        }
        // Resend countdown on the code panel. It shows the seconds left the same way, and at zero
        // it stops and sets ShowSendBtn to false.
        if (Context.LoginSt == (int)LoginState.state_code && BeginSendM)
        {
            SendTempTime -= Time.deltaTime;
            Context.SendBtnTime = string.Format("再发送（{0}）", ((int)SendTempTime + 1).ToString());
            if (SendTempTime <= 0)
            {
                BeginSendM = false;
                Context.ShowSendBtn = false;
            }
        }
    }
}
