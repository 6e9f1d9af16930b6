/*
 * Drives the login screen through a LoginContext bound to an NGUI data context. Start picks the
 * initial LoginState from the login and agreement flags, restores saved credentials from
 * PlayerPrefs and waits for the notice text before showing the panel. Messenger events feed in
 * server selection, SDK login results and the user-data update. That update saves credentials and
 * then tracks configuration loading. SetNotice turns the notice XML into expandable items, and
 * clicking one scrolls the notice panel.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using MiniJSON;
using UnityEngine;

public class LoginControl : MonoBehaviour
{
    public NguiItemDataContext context;

    LoginContext login;

    public UIPlayTween loginTween;

    public UIPlayTween YybLoginTween;

    public UILabel version;

    public UITable noticeTable;
    public UIScrollView noticeScrollView;

    public UITexture logoTextures;

    void Awake()
    {
        // Each listener added here is removed in OnDestroy with the same name and delegate, so
        // keep the two lists matched.
        Messenger.AddListener("OnSelectService", OnSelectService);
        Messenger<string>.AddListener("OnLoginCallback", OnLoginCallback);
        Messenger.AddListener("UpdateUserData", UpdateUserData);
        Messenger.AddListener("ShowYYBLogin", ShowYYBLogin);
        Messenger<string>.AddListener("LoginGame", LoginGame);
        // The logo path is "Textures/" followed by the server setting's logoIcon.
        logoTextures.mainTexture = MonoSingleton<ResourceManager>.instance.Load("Textures/" + MonoSingleton<ServiceManager>.instance.serverSetting.logoIcon, typeof(Texture2D), false, false) as Texture2D;
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("OnSelectService", OnSelectService);
        Messenger<string>.RemoveListener("OnLoginCallback", OnLoginCallback);
        Messenger.RemoveListener("UpdateUserData", UpdateUserData);
        Messenger.RemoveListener("ShowYYBLogin", ShowYYBLogin);
        Messenger<string>.RemoveListener("LoginGame", LoginGame);
        Debug.Log("LoginControl OnDestroy");
    }


    IEnumerator Start()
    {
        if (MonoSingleton<GlobalStaticData>.instance.isFirstLogin)
        {
            MonoSingleton<GlobalStaticData>.instance.isFirstLogin = false;
        }
        version.text = MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.releaseVersion;
        login = new LoginContext(this);
        context.SetContext(login);

        login.CanBeginGame = false;

        login.LoginProgressBar = 0;
        login.ShowLoginInput = false;
        login.ShowLoginInput = false;

        Debug.Log("FirstLoadingUI ==== Start");
        Debug.Log("FirstInitData.instance.isLogin === " + MonoSingleton<FirstInitData>.instance.isLogin);
        // LoginState is 2 when already logged in and 1 when the user agreement key is saved.
        // Otherwise it is 4, with the notice shown and an agreement tip set from a localization
        // key.
        if (MonoSingleton<FirstInitData>.instance.isLogin)
        {
            login.LoginState = 2;
        }
        else
        {
            if (PlayerPrefs.HasKey("UserAgreement"))
            {
                login.LoginState = 1;
            }
            else
            {
                login.clickShowNotice = true;
                login.LoginState = 4;
                login.AgreeTip = DataSingleton<LocalizationMgr>.instance.GetValue("同意");
            }
        }
        // Missing keys fall back to empty strings rather than null.
        if (PlayerPrefs.HasKey("LoginAccount"))
        {
            login.LoginAccount = PlayerPrefs.GetString("LoginAccount");
        }
        else
        {
            login.LoginAccount = string.Empty;
        }
        if (PlayerPrefs.HasKey("LoginPsd"))
        {
            login.LoginPsd = PlayerPrefs.GetString("LoginPsd");
        }
        else
        {
            login.LoginPsd = string.Empty;
        }
        login.HintLabel = string.Empty;

        // Polls once per frame until the notice text arrives, so the panel stays hidden until
        // then.
        while (string.IsNullOrEmpty(MonoSingleton<FirstInitData>.instance.noticeText))
        {
            yield return null;
        }
        Debug.Log("FirstLoadingUI 显示界面");
        loginTween.Play(true);
        // The notice list is built here only in state 1.
        if (login.LoginState == 1)
        {
            SetNotice();
        }
    }

    public void SetNotice()
    {
        // Clearing first stops repeated calls from duplicating items.
        login.NoticeCollection.Clear();
        string srcText = MonoSingleton<FirstInitData>.instance.noticeText;
        XmlDocument doc = new XmlDocument();
        // A null resolver stops XmlDocument from fetching external DTDs or entities.
        doc.XmlResolver = null;
        doc.LoadXml(srcText);
        XmlElement rootNode = doc.DocumentElement;
        XmlNodeList nodeList = rootNode.ChildNodes;
        int count = 0;
        foreach (XmlNode node in nodeList)
        {
            NoticeItemCtx noticeTemp = new NoticeItemCtx();
            login.NoticeCollection.Add(noticeTemp);
            // Every child node must carry titleName, date and autoOpen attributes, and an autoOpen
            // value of "1" opens the item.
            XmlAttributeCollection collection = node.Attributes;
            XmlNode noticeNode = collection.GetNamedItem("titleName");
            string title = noticeNode.Value;
            string dateStr = collection.GetNamedItem("date").Value;
            string content = node.InnerText;
            bool isOpen = collection.GetNamedItem("autoOpen").Value == "1";
            noticeTemp.TitleName = title;
            noticeTemp.DateStr = dateStr;
            noticeTemp.Content = content;
            noticeTemp.IsOpen = isOpen;
            // The index is the node's position. The click handler uses it to pick the same
            // position from noticeTable's children, so both orders must match.
            noticeTemp.index = count;
            noticeTemp.OnClickExplandAction = (index, isExpland) =>
            {
                Transform targetTra = noticeTable.GetChildList()[index];
                StartCoroutine(YieldRepostitionTable(targetTra,isExpland));
            };
            count++;
        }
        login.NoticeTex = MonoSingleton<FirstInitData>.instance.noticeText;
    }

    IEnumerator YieldRepostitionTable(Transform targetTra,bool isOpen)
    {
        noticeTable.Reposition();
        // Waits one frame so the repositioned layout is applied before measuring.
        yield return null;
        Vector3 pos = noticeTable.transform.InverseTransformPoint(targetTra.position);
        // The offset scrolls the target to the top of the panel with a 30-unit margin: an item at
        // local y -200 gives an offset of 170. Collapsing springs the panel back to 0.
        float offSet = -pos.y - 30;
        if (isOpen)
        {
            SpringPanel.Begin(noticeScrollView.panel.cachedGameObject, new Vector3(0f, offSet, 0f), 8f);
        }
        else
        {
            SpringPanel.Begin(noticeScrollView.panel.cachedGameObject, new Vector3(0f, 0f, 0f), 8f);
        }
    }

    void UpdateUserData()
    {
        // Saves the credentials, moves to state 3 and starts tracking how far the configuration
        // load has got.
        PlayerPrefs.SetString("LoginAccount", login.LoginAccount);
        PlayerPrefs.SetString("LoginPsd", login.LoginPsd);
        PlayerPrefs.Save();
        login.LoginState = 3;
        StartCoroutine(UpdateIenum());
    }
    
    IEnumerator UpdateIenum()
    {
        while (MonoSingleton<FirstInitData>.instance.percentOfLoadTxt < 1)
        {
            login.LoginProgressBar = MonoSingleton<FirstInitData>.instance.percentOfLoadTxt;
            // Progress is shown as a truncated percentage, so 0.456 appears as 45%.
            login.HintLabel = DataSingleton<LocalizationMgr>.instance.GetValue("载入配置文件 {0}", (int)(login.LoginProgressBar * 100) + "%");
            yield return null;
        }
        login.HintLabel = string.Empty;
        // Once progress reaches 1, the load is triggered automatically.
        login.OnClickLoad();
    }

    public void ShowYYBLogin()
    {
        YybLoginTween.Play(true);
    }

    bool isLoginSuccess = false;

    public void LoginGame(string json)
    {
        isLoginSuccess = true;
        login.YYBLoginState = false;
        long time = MonoSingleton<ServerTimeMgr>.instance.ServerTime;
        string deviceName = SystemInfo.deviceUniqueIdentifier;
        // json must be a JSON object without time or deviceName keys, because Add throws on a key
        // that already exists. The enriched object is serialized again and stored as sdkLoginData.
        Dictionary<string, object> dict = Json.Deserialize(json) as Dictionary<string, object>;
        dict.Add("time", time);
        dict.Add("deviceName", deviceName);
        string sign = Json.Serialize(dict);
        MonoSingleton<FirstInitData>.instance.sdkLoginData = sign;
    }
    
    public void OnClickLogin()
    {
        if (!string.IsNullOrEmpty(MonoSingleton<FirstInitData>.instance.sdkLoginData))
        {
            DataSingleton<UserMgr>.instance.InitData();
        }
        else
        {
            DataSingleton<UserMgr>.instance.InitData();
        }
    }

    void OnLoginCallback(string loginData)
    {

        MonoSingleton<FirstInitData>.instance.sdkLoginData = loginData;
        isLoginSuccess = true;
    }
    
    public void OnClickSelectServicePage()
    {
        StartCoroutine(DelayGetServices());
    }

    IEnumerator DelayGetServices()
    {
        // Set before the request so that ServiceManager.ApplyServiceDatas skips auto-selection
        // while the player picks a server.
        MonoSingleton<FirstInitData>.instance.clickShowServers = true;
        // The selection page opens only after the list response has arrived.
        yield return StartCoroutine(MonoSingleton<ServiceManager>.instance.RequestServiceList());
        MonoSingleton<CommonPageMgr>.instance.BringPageSelectService(true);
    }

    void OnSelectService()
    {
        // Runs on the OnSelectService broadcast from ServiceManager.AutoSelectService.
        login.ServiceName = MonoSingleton<ServiceManager>.instance.currentServiceData.name;
    }
}
