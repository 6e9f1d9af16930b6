/*
 * Drives a chat panel for a Unity NGUI interface with five channels: it turns stored and incoming
 * chat records into ChatItem view models, and it sends text or recorded voice through
 * SocketRequestControl. Chat data arrives through Messenger events registered in Awake. The
 * handlers either rebuild the selected channel's list (RefreshChatData, DelayRefreshChatData) or
 * append to two summary lists (RefreshNewData via RefreshSigleChatInfo), and they set flags that
 * Update consumes to reposition tables and scroll the newest item into view. AnalyzeChatContent
 * splits text into plain and face pieces and CutoutText wraps it; both share the beginWidth
 * counter and use widthLabel to measure text. Voice goes from the microphone through a WAV save
 * and a native conversion to MP3 bytes that OnClickSend posts, and playback writes those bytes
 * back to disk and plays them through audioSource.
 */
using System.Collections;
using System.Runtime.InteropServices;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using EZData;

public class PageChat : TweenPage
{
    /// <summary>
    /// Channel number of the selected tab as a string, "1" to "5". OnPreBringIn uses it as a
    /// 1-based button position, and several checks treat "4" as the private channel.
    /// </summary>
    public string clickIndex = "2";
    /// <summary>
    /// Pixel width at which single-line summaries for the small list (isLimit) are cut short.
    /// </summary>
    public int textViewTextLimit = 420;
    public NguiRootContext rContext;

    public UITable table;
    public UITable[] allChatTables;
    public UIInput input;
    public PanelDepthOffset chatWindowDepth;
    /// <summary>
    /// Depth offset restored on each normal opening. Awake overwrites this initial 3 with the
    /// inspector value of chatWindowDepth before anything reads it.
    /// </summary>
    private int defoultWindowDepth = 3;
    public UIScrollView scroll;
    public UIScrollView[] allChatViewScrolls;
    public UIPanel mPanel;

	public UnityEngine.AudioSource audioSource;
    //恰好时聊天文字宽度
    public UILabel widthLabel;
    public UISprite widthSprite;
    /// <summary>
    /// Channel titles in channel order, so titles[n - 1] names channel n. They are passed to
    /// localization as keys when the tab buttons are built.
    /// </summary>
    private string[] titles = { "世界频道", "系统频道", "战队频道", "私聊频道", "战场频道" };
    //聊天界面的层级，打开聊天界面时要显示在前面
    public PanelDepthOffset chatViewDepth;
    /// <summary>
    /// Inspector depth of chatViewDepth, captured in Start. Update puts it back after
    /// DelayRefreshChatData has temporarily set the offset to -1.
    /// </summary>
    private int initDepth;
    //最小化聊天内容框的大小
    public Vector2 minDragViewInitSize = new Vector2(482f, 158f);
    public ChatPostion chatPos;
    /// <summary>
    /// 语音录制时间
    /// </summary>
    private int recordTime = 10;
    /// <summary>
    /// 聊天字符串的最长宽度
    /// </summary>
    public int maxLimitWidth = 300;

    public UIScrollView chatScrollView;
    /// <summary>
    /// Width already used on the current line while one message is being split. AnalyzeChatContent
    /// resets it to 0 and adds 48 per face; CutoutText adds text widths and resets it on each wrap.
    /// Because it is a field, one message must be fully analyzed before the next one starts.
    /// </summary>
    private int beginWidth;

    /// <summary>
    /// Native entry point in the lame_enc library, called with the path of a saved recording.
    /// WavToMp3File then reads that same path with ".mp3" appended.
    /// </summary>
    [DllImport("lame_enc", EntryPoint = "beWavToMp3")]
    private static extern void beWavToMp3(string filename);

    public PageChatContext context;
    AudioClip myAudioClip;
    /// <summary>
    /// Seconds the speak button has been held. PressVoice resets it, Update grows it with unscaled
    /// time, and OnClickSend sends it as the voice length.
    /// </summary>
    float pressTime;
    /// <summary>
    /// Set when a recording ends without a normal release (the time limit or an upward drag). It
    /// blocks OnPressSpeak until the next release call clears it.
    /// </summary>
    private bool isStop;
    /// <summary>
    /// Item whose playback StopListen ends.
    /// </summary>
    private ChatItem curChatItem;
    #region 发送聊天相关
    //聊天倒计时
    private int chatTimeLimit = 10;
    /// <summary>
    /// Whole seconds counted since the last send. Update raises it once per second until it equals
    /// chatTimeLimit.
    /// </summary>
    private int chatCountDown;
    /// <summary>
    /// Time.realtimeSinceStartup at the last send, so the cooldown runs even when timeScale is 0.
    /// </summary>
    private float sendChatTime;
    #endregion

    /// <summary>
    /// Working list for the selected channel. The refresh methods rebuild it and copy it into
    /// context.ChatItems, and Update uses its count to find the table's last child.
    /// </summary>
    private List<ChatItem> chatItems = new List<ChatItem>();
    /// <summary>
    /// Base for GetTime(long), which reads server timestamps as milliseconds since this UTC
    /// instant.
    /// </summary>
    DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    //是否改变新打开页面的层级
    private bool isSetDepth;
    //是否通过头像点击聊天
    private bool onClickIndex;

    /// <summary>
    /// Set when context.ChatItems has been replaced. Update then repositions the channel table,
    /// scrolls to the newest item and clears the flag.
    /// </summary>
    bool isRefresh;
    /// <summary>
    /// Same as isRefresh, but for the two summary lists and the tables in allChatTables.
    /// </summary>
    bool allChatIsRefresh;

    public PageChat()
    {

    }

    /// <summary>
    /// SetChatView runs first because it may replace context with a fresh PageChatContext, and
    /// every later line writes to whichever context it chose. The large view starts expanded and
    /// the small one collapsed, and eight voice indicator entries are created for
    /// DelayShowVoiceEmit.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        SetChatView();
        defoultWindowDepth = chatWindowDepth.offset;
        context.CanChat = true;
        context.VoiceEmitList.Clear();
        // A y of 2000 versus 0 selects the expanded or minimized view, and OnClickOpenBtn swaps
        // the two.
        context.MaxChatViewScale = new Vector3(0f, 2000f, 0f);
        context.MinChatViewScale = Vector3.zero;
        context.MinChatViewDragViewSize = minDragViewInitSize;
        for (int i = 0; i < 8; ++i)
        {
            context.VoiceEmitList.Add(new BaseUnitContext());
        }

        // Each registration here is matched by a RemoveListener in OnDestroy with the same name
        // and delegate type.
        Messenger<string>.AddListener("RefreshChatData", RefreshChatData);
        Messenger<string>.AddListener("AddChatData", AddChatData);
        Messenger<List<Dictionary<object, object>>, int>.AddListener("RefreshNewData", RefreshNewData);
        Messenger.AddListener("RefreshBeforeTalkData", RefreshBeforeTalkData);
        context.Title = "聊天";

        Debug.Log(MonoSingleton<UserChatMgr>.instance.chatView);
    }

    /// <summary>
    /// Restores the drag area of the minimized view to its inspector size.
    /// </summary>
    public void DragUp()
    {
        context.MinChatViewDragViewSize = minDragViewInitSize;
    }


    /// <summary>
    /// Replays every record kept in UserChatMgr.allChatDatas into both summary lists, one record
    /// per frame. One list is cleared and reused each pass; this works because RefreshSigleChatInfo
    /// builds new ChatItem objects from it and does not keep the list.
    /// </summary>
    IEnumerator DelayShowChatInfo()
    {
        if (MonoSingleton<UserChatMgr>.instance.allChatDatas.Count != 0)
        {
            var data = new List<Dictionary<object, object>>();
            var chatDatas = MonoSingleton<UserChatMgr>.instance.allChatDatas;
            for (int i = 0; i < chatDatas.Count; i++)
            {
                data.Clear();
                data.Add(chatDatas[i].datas);
                //大界面信息
                RefreshSigleChatInfo(data, chatDatas[i].tabIndex, context.AllChatItemMax, false);
                //小页面信息
                RefreshSigleChatInfo(data, chatDatas[i].tabIndex, context.AllChatItemMin, true);

                // Yielding after each record spreads the per-character text measuring across
                // frames.
                yield return 0;
            }
        }
    }

    /// <summary>
    /// Binds the page to one of three placements chosen by chatPos. None keeps the inspector
    /// context and shows the full view. PageLobby creates a context stored on the lobby context and
    /// registers this page with the lobby. PageClimbTowerOver creates a context and hands it to
    /// rContext. Each listed case registers this page as UserChatMgr.chatView and copies chatPos
    /// into the context; any other value leaves context as it was.
    /// </summary>
    private void SetChatView()
    {
        switch (chatPos)
        {
            case ChatPostion.None:
                context.IsShowLeftChatView = false;
                context.IsShowChatView = true;
                context.chatPos = chatPos;
                MonoSingleton<UserChatMgr>.instance.chatView = this;
                
                break;
            case ChatPostion.PageLobby:
                MonoSingleton<MainPageMgr>.instance.Context.pageLobbyCtx.chatCtx = new PageChatContext();
                context = MonoSingleton<MainPageMgr>.instance.Context.pageLobbyCtx.chatCtx;
                MonoSingleton<MainPageMgr>.instance.Context.pageLobby.pageChat = this;
                MonoSingleton<UserChatMgr>.instance.chatView = this;
                context.chatPos = chatPos;
                context.IsShowChatView = false;
                context.IsShowLeftChatView = true;
                break;
            case ChatPostion.PageClimbTowerOver:
                context = new PageChatContext();
                MonoSingleton<UserChatMgr>.instance.chatView = this;
                rContext.SetContext(context);
                context.chatPos = chatPos;
                context.IsShowChatView = false;
                context.IsShowLeftChatView = true;
                break;
        }
    }

    /// <summary>
    /// Starts the replay of stored records, fills the face picker with one entry per face string,
    /// captures the depth offset and adds the one-time opening message.
    /// </summary>
    private void Start()
    {
        StartCoroutine(DelayShowChatInfo());
        context.FaceList.Clear();
        // Each index becomes an icon name and a two-digit tag: i = 7 gives "face07" and "07", and
        // i = 12 gives "face12" and "12".
        for (int i = 0; i < MonoSingleton<UserChatMgr>.instance.faceTexs.Length; i++)
        {
            var fi = new FaceItem();
            fi.Icon = string.Format("face{0:D2}", i);
            fi.iconTag = string.Format("{0:D2}", i);
            fi.chatPos = chatPos;
            context.FaceList.Add(fi);
        }

        initDepth = chatViewDepth.offset;

        SendStartChatText();
    }

    /// <summary>
    /// Toggles between the expanded and minimized view by swapping which scale vector has y 2000.
    /// The other vector is zero, so one of the two views is always collapsed.
    /// </summary>
    public void OnClickOpenBtn()
    {
        if (context.MaxChatViewScale.y != 0)
        {
            context.MaxChatViewScale = Vector3.zero;
            context.MinChatViewScale = Vector3.up * 2000;
        }
        else
        {
            context.MaxChatViewScale = Vector3.up * 2000;
            context.MinChatViewScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Opens the full view at the second tab position; OnPreBringIn shows how "2" maps to a button.
    /// </summary>
    public void OpenChatWindow()
    {
        context.IsShowChatView = true;
        clickIndex = "2";
        OnPreBringIn();
    }

    /// <summary>
    /// Unregisters the handlers added in Awake, so a destroyed page no longer receives chat events.
    /// </summary>
    private void OnDestroy()
    {
        Messenger<string>.RemoveListener("RefreshChatData", RefreshChatData);
        Messenger<string>.RemoveListener("AddChatData", AddChatData);
        Messenger<List<Dictionary<object, object>>, int>.RemoveListener("RefreshNewData", RefreshNewData);
        Messenger.RemoveListener("RefreshBeforeTalkData", RefreshBeforeTalkData);
    }
    /// <summary>
    /// 解析一条聊天文字
    /// </summary>
    private List<ChatTextItem> AnalyzeChatContent(string content,ref string state)
    {
        // Splits content into ChatTextItem pieces, type 1 for text and type 2 for a face, and
        // reports through state: "3" when the whole message is one face, otherwise "4". Every face
        // string is assumed to have the length of faceTexs[0]. On each match, the text before the
        // first occurrence of the match's leading character is wrapped into pieces. A face piece
        // holding the match without that character is added, the content is shortened past the
        // match, and the scan restarts at 0.
        string[] faceTxtStrs = MonoSingleton<UserChatMgr>.instance.faceTexs;
        //内容含有表情
        bool isHaveFace = false;
        List<ChatTextItem> allItem = new List<ChatTextItem>();
        int strLength = faceTxtStrs[0].Length;
        beginWidth = 0;
        // Content shorter than one face string cannot hold a face, so it goes straight to
        // CutoutText.
        if (content.Length >= strLength)
        {
            //遍历聊天内容
            for (int i = 0; i <= content.Length - strLength; ++i)
            {
                //取表情文字长度的子字符串
                string subStr = content.Substring(i, strLength);
                //遍历所有字符是否与字符数组中的值相同，相同则分割字符串中的表情文字#
                for (int j = 0; j < faceTxtStrs.Length; j++)
                {
                    if (subStr == faceTxtStrs[j])
                    {
                        //截取#号前的聊天内容部分
                        string beginTxt = content.Substring(0, content.IndexOf(subStr[0]));
                        //大于起始位置的子字符串不为空时
                        if (!string.IsNullOrEmpty(beginTxt))
                        {
                            allItem.AddRange(CutoutText(beginTxt));
                        }
                        isHaveFace = true;
                        // 48 pixels are counted for each face on the current line, so text that
                        // follows it wraps earlier.
                        beginWidth += 48;
                        //将表情参数传入，
                        allItem.Add(new ChatTextItem(2, subStr.Substring(1), "1"));
                        //将截取后的字符串转换为表情之后的聊天内容
                        content = content.Substring(content.IndexOf(subStr[0]) + strLength);
                        subStr = null;
                        beginTxt = null;
                        // Setting both counters to -1 lets the loop increments restart the scan at
                        // 0 on the shortened content.
                        j = -1;
                        i = -1;
                    }
                }
            }
        }
        // The tail after the last face, or the whole message if nothing matched, is wrapped as
        // text.
        if (!string.IsNullOrEmpty(content))
        {
            allItem.AddRange(CutoutText(content));
        }

        // Examples: text, face, text gives three pieces and "4"; a single face gives one piece and
        // "3"; plain text also gives "4". OnClickSend sends this value as textType.
        if (!isHaveFace)
        {
            state = "4";
        }
        else
        {
            //只有一个表情时
            if (allItem.Count == 1)
            {
                state = "3";
            }
            else
            {
                state = "4";
            }
        }
        return allItem;
    }

    /// <summary>
    /// 将内容按照文本框的大小分割
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    List<ChatTextItem> CutoutText(string str)
    {
        // Wraps str into text pieces that fit maxLimitWidth, continuing from the width beginWidth
        // already uses on the line. While the rest does not fit, characters are added one by one
        // to widthLabel until the line would overflow. The characters before that point become a
        // piece, their width is subtracted from preWidth, and beginWidth restarts at 0. Example:
        // with beginWidth 48 after a face and text 400 pixels wide, the first piece fills about
        // 252 pixels. About 148 pixels remain, which fit, so they form the last piece and
        // beginWidth ends near 148.
        List<ChatTextItem> items = new List<ChatTextItem>();

        //赋值当前字符串给文本框的字符串
        widthLabel.text = str;
        //当宽度超过设定值时
        if (beginWidth + widthLabel.width > maxLimitWidth)
        {
            int preWidth = widthLabel.width;
            string preText = widthLabel.text;
            //当内容还没有耗尽时，执行循环
            while (beginWidth + preWidth > maxLimitWidth)
            {
                widthLabel.text = string.Empty;
                /*遍历内容的每个字符，当宽度到达maxLimitWidth时，将截断的文字赋值给widthLabel.text
                 * 将截断的文字分割到文本框中，并重置beginWidth*/
                for (int i = 0; i < preText.Length; ++i)
                {
                    widthLabel.text += preText[i];

                    if (beginWidth + widthLabel.width > maxLimitWidth)
                    {
                        // Substring(0, i) leaves out the character that caused the overflow, so
                        // that character starts the next piece.
                        widthLabel.text = preText.Substring(0, i);
                        preWidth -= widthLabel.width;
                        beginWidth = 0;

                        items.Add(new ChatTextItem(1, widthLabel.text, "1"));
                        preText = preText.Substring(i);

                        break;
                    }
                }
            }

            // What is left fits on the line, so it becomes a piece and its width is added to
            // beginWidth.
            if (!string.IsNullOrEmpty(preText))
            {
                beginWidth += preWidth;

                items.Add(new ChatTextItem(1, preText, "1"));
            }
        }
        else
        {
            // Text that fits as it is becomes one piece and advances beginWidth.
            widthLabel.text = str;
            beginWidth += widthLabel.width;
            items.Add(new ChatTextItem(1, str, "1"));
        }

        return items;
    }

    /// <summary>
    /// Opens the page on top with depth offset 2000. isSetDepth tells OnPreBringIn to keep that
    /// depth for this one opening instead of restoring defoultWindowDepth.
    /// </summary>
    public void BringIn()
    {
        isSetDepth = true;
        chatWindowDepth.offset = 2000;
        OnPreBringIn();
    }

    /// <summary>
    /// Runs on every opening. If UserChatMgr holds a private partner, onClickIndex is set so that
    /// the following OnClickTab("4") keeps that partner instead of clearing it. The five tab
    /// buttons are then rebuilt, the button at position clickIndex is clicked, and the title and
    /// HavePrivateUser are set for the private channel or reset for the others.
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        if (!string.IsNullOrEmpty(MonoSingleton<UserChatMgr>.instance.privateData.privateUserId))
        {
            onClickIndex = true;
            MonoSingleton<UserChatMgr>.instance.SetIsCheck(MonoSingleton<UserChatMgr>.instance.privateData.privateUserId);
        }
        else
            onClickIndex = false;

        // isSetDepth lasts for one opening: the depth from BringIn is kept once, and later
        // openings return to the default.
        if(isSetDepth)
            isSetDepth = false;
        else
            chatWindowDepth.offset = defoultWindowDepth;
        Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.OpenPlane1, true);

		ClearTab();
        tabButtons = new List<TabButtonInfo>();
        // Positions 0 and 1 are swapped, so the first button carries channel 2 and the second
        // carries channel 1, while positions 2 to 4 carry channels 3 to 5. Each button passes its
        // channel number to OnClickTab as a string. Example: position 1 gives curI 0, the title
        // titles[0] and the parameter "1".
        for (int i = 0; i < 5; ++i)
        {
            int curI = i;
            if (i == 0)
                curI = 1;
            else if (i == 1)
                curI = 0;
            TabButtonInfo item = new TabButtonInfo();
			item.buttonName = DataSingleton<LocalizationMgr>.instance.GetValue(titles[curI]);
            EventDelegate onClick = new EventDelegate(this, "OnClickTab");
            EventDelegate.Parameter[] parameters = onClick.parameters;
            parameters[0].value = (curI + 1) + string.Empty;
            item.eventDelegate = onClick;
            item.redPointData = new RedPointData();
            // Channels 1, 2, 3 and 5 each get their own red point method name; channel 4 falls to
            // the private one in the else branch.
            if (curI == 0)
            {
                item.redPointData.methodName = "HaveWorldChat";
            }
            else if (curI == 1)
            {
                item.redPointData.methodName = "HaveSystemChat";
            }
            else if (curI == 2)
            {
                item.redPointData.methodName = "HaveGuildChat";
            }
            else if (curI == 4)
            {
                item.redPointData.methodName = "HaveWorldFightChat";
            }
            else
            {
                item.redPointData.methodName = "HavePrivateChat";
            }

             // Only channels 3 and 5 get a canClick check.
             if (curI == 2)
            {
                item.canClick = CanClickGuildTab;
            }
            else if (curI == 4)
            {
                item.canClick = CanClickWorldFightTab;
            }

            tabButtons.Add(item);
        }

        CreateTab();
        // clickIndex is used as a 1-based button position, capped at the button count. Because of
        // the swap above, clickIndex "2" clicks the second button, which carries channel "1";
        // positions 3 to 5 match their channel numbers.
        int tabIndex = Mathf.Min(tabButtons.Count, int.Parse(clickIndex));
        tabButtons[tabIndex - 1].tabButton.OnClick();

        if (clickIndex == "4")
        {
            context.Title = string.IsNullOrEmpty(MonoSingleton<UserChatMgr>.instance.privateData.privateUserId) ? "聊天" : MonoSingleton<UserChatMgr>.instance.privateData.privateUserName;
            if (string.IsNullOrEmpty(MonoSingleton<UserChatMgr>.instance.privateData.privateUserId))
            {
                context.HavePrivateUser = false;
            }
            else
            {
                context.HavePrivateUser = true;
            }
        }
        else
        {
            context.Title = "聊天";
            context.HavePrivateUser = true;
        }
    }

    /// <summary>
    /// Returns null to let the tab be selected, or the localized message otherwise. The test is
    /// whether the user's stored guild name is non-empty.
    /// </summary>
    private string CanClickGuildTab()
    {
        bool ui = !string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName));
        if (!ui)
        {
            return DataSingleton<LocalizationMgr>.instance.GetValue("加入战队才能在此频道聊天");
        }
        return null;
    }

     /// <summary>
     /// Applies the same guild-name test as CanClickGuildTab to the channel 5 tab.
     /// </summary>
     private string CanClickWorldFightTab()
    {
        bool ui = !string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName));
        if (!ui)
        {
            return DataSingleton<LocalizationMgr>.instance.GetValue("加入战队才能在此频道聊天");
        }
        return null;
    }


    /// <summary>
    /// Clearing TabState makes RefreshChatData and DelayRefreshChatData ignore updates while the
    /// page is closed, because both act only when TabState equals their channel. Dropping the clip
    /// releases the last played voice.
    /// </summary>
    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        context.TabState = string.Empty;
        if (audioSource.clip)
        {
            audioSource.clip = null;
        }
    }


    public void OnClickShowFace()
    {
        context.IsShowFace = true;
    }

    public void OnClickCancelShowFace()
    {
        context.IsShowFace = false;
    }

    /// <summary>
    /// Appends '#' and str to the input text and closes the picker; AnalyzeChatContent later finds
    /// the face strings inside the text.
    /// </summary>
    public void OnClickFace(string str)
    {
        input.value += "#" + str;
        context.IsShowFace = false;
    }

    /// <summary>
    /// Builds a request for channel TabState with the sender's uid, name, head, time, recharge and
    /// experience, sends it as request 101, then starts the send cooldown.
    /// </summary>
    public void OnClickSend(bool isVoice = false, byte[] bys = null, string textType = "1")
    {
        // (int)pressTime truncates, so any recording under one second, such as 0.9 s, counts as 0
        // and is refused.
        if (isVoice && (int)pressTime == 0)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("录音时间太短！"));
            return;
        }
        //私聊选项时没有私聊对象
        if (context.TabState == "4" && string.IsNullOrEmpty(MonoSingleton<UserChatMgr>.instance.privateData.privateUserId))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("没有私聊对象！"));
            return;
        }
        //输入框内没有信息时
        if (bys == null && string.IsNullOrEmpty(input.value))
        {
            return;
        }
        // Reached only with non-empty input or with voice bytes. A voice send with empty input
        // passes, while text made only of spaces is refused.
        if (string.IsNullOrEmpty(input.value) || string.IsNullOrEmpty(input.value.Trim()))
        {
            if (bys == null)
            {
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("您发送的内容为空或者只有空格！"));
                return;
            }
        }
        var postParams = new Dictionary<object, object>();
        postParams.Add(UserChatKey.talker + string.Empty, DataSingleton<UserMgr>.instance.GetValue(UserKey.uid + string.Empty));
        postParams.Add(UserChatKey.talkerName + string.Empty, DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname + string.Empty));
        postParams.Add(UserChatKey.talkerHead + string.Empty, DataSingleton<UserMgr>.instance.GetValue(UserKey.head + string.Empty));
        postParams.Add(UserChatKey.channel + string.Empty, context.TabState);
        postParams.Add(UserChatKey.sayTime + string.Empty, GetTime());
        postParams.Add(UserChatKey.recharge + string.Empty, DataSingleton<UserMgr>.instance.GetValue(UserKey.recharge + string.Empty));
        postParams.Add(UserChatKey.exp + string.Empty, DataSingleton<UserMgr>.instance.GetValue(UserKey.exp + string.Empty));

        // Only the private channel carries a target uid.
        if (context.TabState == "4")
            postParams.Add("target", MonoSingleton<UserChatMgr>.instance.privateData.privateUserId);
        if (bys != null)
        {
            postParams.Add("msg", bys);
        }
        else
        {
            // Only the type is kept from the analysis. The raw input is sent, and the refresh
            // methods split it again when it is displayed.
            AnalyzeChatContent(input.value, ref textType);
            postParams.Add("msg", input.value);
        }
        postParams.Add(UserChatKey.textType + string.Empty, textType);
        // The voice length is capped at recordTime, so 10.3 seconds is sent as 10.
        postParams.Add(UserChatKey.voiceTime + string.Empty, Mathf.Min(pressTime, recordTime)
                      );
        input.value = string.Empty;

        // After sending, CanChat is false and Update counts chatTimeLimit seconds before it allows
        // the next message.
        MonoSingleton<SocketRequestControl>.instance.SendRequest(101, postParams);
        context.CanChat = false;
        sendChatTime = Time.realtimeSinceStartup;
        chatCountDown = 0;
        context.CountDown = chatTimeLimit + string.Empty;
    }

    /// <summary>
    /// Starts recording into myAudioClip at 44100 Hz for at most recordTime seconds, and mutes the
    /// background music. Calls are ignored while a recording is running, or while isStop is still
    /// set after an automatic stop or a cancel.
    /// </summary>
    public void OnPressSpeak()
    {
        if (context.IsPressVoice || isStop)
        {
            return;
        }
        context.IsPressVoice = true;
        myAudioClip = Microphone.Start("Built-in Microphone",false, recordTime, 44100);
		OpenBgMusic(false);
    }

    /// <summary>
    /// Called on button release and by Update at the time limit. If no recording is running, it
    /// only clears isStop; this is how the release after an automatic stop or a drag cancel makes
    /// recording possible again. Otherwise it ends the recording state, restores the music and
    /// starts the MP3 conversion and send.
    /// </summary>
    public void OnPressUpSpeak()
    {
        if (!context.IsPressVoice)
        {
            isStop = false;
            return;
        }
        context.IsPressVoice = false;
		OpenBgMusic(true);
		StartCoroutine(WavToMp3File("WavToMp3.wav"));
    }

	/// <summary>
	/// Broadcasts the music switch only when the stored SystemMusic preference is "1"; otherwise
	/// the call does nothing.
	/// </summary>
	private void OpenBgMusic(bool isOpen)
	{
		string strSysBg = PlayerPrefs.GetString("SystemMusic");
		if (strSysBg == "1")
		{
			Messenger<bool>.Broadcast("SetSystemMusic",isOpen);

		}
	}

    /// <summary>
    /// Runs the send cooldown, the recording time limit and any pending layout refreshes.
    /// </summary>
    void Update()
    {
        // Each time real time passes chatCountDown + 1 seconds after the send, the count rises by
        // one and the shown number falls. With a limit of 10, the display shows 9 at 1.01 s; just
        // after 10 s the count reaches 10, the display shows 0 and chatting is allowed again.
        if (!context.CanChat && (Time.realtimeSinceStartup - sendChatTime > chatCountDown + 1))
        {
            chatCountDown++;
            context.CountDown = (chatTimeLimit - chatCountDown) + string.Empty;
            if (chatCountDown == chatTimeLimit)
                context.CanChat = true;
        }

        if (context.IsPressVoice)
        {
            pressTime += Time.unscaledDeltaTime;
            //录音时间已达上限，则表示已经结束不可继续录音
            if (pressTime >= recordTime)
            {
                // isStop is set before the call, so the release that follows only clears it
                // instead of converting again.
                isStop = true;
                OnPressUpSpeak();
            }
        }

        if (isRefresh)
        {
            //立即更新面板，先设置面板内的数据，再调用Reposition
            Panel.SetDirty();
            // The flag is cleared before the scroll work, so an early return below still counts
            // the refresh as done.
            isRefresh = false;
            //重新排列Table内的对象
            table.Reposition();
            //获取最后一个Item
            Transform last = chatItems.Count > 0 ? table.transform.GetChild(chatItems.Count - 1) : null;
            // The last child is looked up by item count, which relies on the table's children
            // following chatItems in order. With no items, Update returns here and the summary
            // refresh waits for a later frame.
            if (!last)
            {
                return;
            }
            //获取最后一个Item和聊天界面的相对Bounds
            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(mPanel.transform, last);
            //获取panel当前的可视范围的边界
            float panelMin = mPanel.clipOffset.y - mPanel.baseClipRegion.w / 2f;
            // panelMin is the bottom edge of the visible clip area (the centre offset minus half
            // the clip height), and panelMax is the bottom of the last item, both relative to the
            // panel. Example: panelMin -100 and an item bottom of -160 give an offset of 60, which
            // moves the content up so the item's bottom meets the bottom of the visible area.
            float panelMax = bounds.center.y - bounds.extents.y;
            float offset = 0f;
            if (panelMin > panelMax)
            {
                offset = panelMin - panelMax;
            }
            else if (chatItems.Count == 10)
            {
                // At exactly 10 items the bottom is aligned even when the item already lies inside
                // the view, so the offset can be negative and move the content down.
                offset = panelMin - panelMax;
            }
            scroll.MoveRelative(new Vector3(0, offset, 0));
            // Restores the depth that DelayRefreshChatData lowered to -1 while the list was
            // rebuilt.
            chatViewDepth.offset = initDepth;
        }

        // Applies the same alignment to each summary table and its scroll view, which must sit at
        // matching indexes in allChatTables and allChatViewScrolls. The last child index comes
        // from the AllChatItemMin count for every table; each method here adds to both summary
        // lists together.
        if (allChatIsRefresh)
        {
            for (int i = 0; i < allChatTables.Length; i++)
            {
                allChatTables[i].Reposition();
                Transform last = context.AllChatItemMin.Count > 0 ? allChatTables[i].transform.GetChild(context.AllChatItemMin.Count - 1) : null;
                if (!last)
                {
                    // An empty summary list returns from Update with allChatIsRefresh still set,
                    // so this step runs again next frame.
                    return;
                }

                Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(allChatViewScrolls[i].transform, last);
                float panelMin = allChatViewScrolls[i].GetComponent<UIPanel>().clipOffset.y - allChatViewScrolls[i].GetComponent<UIPanel>().baseClipRegion.w / 2f;
                float panelMax = bounds.center.y - bounds.extents.y;
                float offset = 0f;
                if (panelMin > panelMax)
                {
                    offset += panelMin - panelMax;
                }
                else if (context.AllChatItemMin.Count == 10)
                {
                    offset += panelMin - panelMax;
                }
                else
                {
                    offset = 0;
                }
                allChatViewScrolls[i].MoveRelative(new Vector3(0, offset, 0));
            }

            allChatIsRefresh = false;
        }
    }

    /// <summary>
    /// Starts the indicator animation by name so that PressUpVoice can stop it by the same name,
    /// and resets pressTime for the new recording.
    /// </summary>
    public void PressVoice()
    {
        StartCoroutine("DelayShowVoiceEmit");
        pressTime = 0f;
    }

    public void PressUpVoice()
    {
        StopCoroutine("DelayShowVoiceEmit");
    }

    /// <summary>
    /// Hides every voice indicator.
    /// </summary>
    private void ResetVoiceEmitList()
    {
        for (int i = 0; i < context.VoiceEmitList.Count; ++i)
        {
            context.VoiceEmitList.GetItem(i).IsShow = false;
        }
    }

    /// <summary>
    /// Shows the indicators one after another every 0.2 seconds. After the last one it hides them
    /// all and sets i to -1 so the loop starts again; it runs until PressUpVoice stops it. With the
    /// eight entries from Awake, one cycle lasts 1.6 seconds.
    /// </summary>
    IEnumerator DelayShowVoiceEmit()
    {
        ResetVoiceEmitList();
        for (int i = 0; i < context.VoiceEmitList.Count; ++i)
        {
            BaseUnitContext buc = context.VoiceEmitList.GetItem(i);
            buc.IsShow = true;
            yield return new WaitForSeconds(0.2f);
            if (i == context.VoiceEmitList.Count - 1)
            {
                ResetVoiceEmitList();
                i = -1;
            }
        }
    }

    public void OnClickItem(ChatItem ci)
    {

    }
    //点击聊天Tab,在此修改显示信息
    public void OnClickTab(string tabIndex)
    {
        // Selects a channel. The system channel always sets IsSystem with a message that it cannot
        // be used for sending, and the world channel does the same below level 15. The method then
        // resets the scroll, handles the private partner and queues a rebuild of the channel list.
        context.IsShowFace = false;

        clickIndex = tabIndex;
        switch (tabIndex)
        {
            //系统频道无法发送聊天消息
            case "2":
                context.DontTalkResult = DataSingleton<LocalizationMgr>.instance.GetValue("this_channel_dont_talking");
                context.IsSystem = true;
                break;
            //世界频道低于15级无法聊天
            case "1":
                {
                    if (DataSingleton<UserMgr>.instance.GetLevel() >= 15)
                    {
                        context.IsSystem = false;
                    }
                    else
                    {
                        context.DontTalkResult = DataSingleton<LocalizationMgr>.instance.GetValue("need_level_15");
                        context.IsSystem = true;
                    }
                }
                break;
            default:
                context.IsSystem = false;
                break;
        }
        scroll.ResetPosition();
        // TabState must be set before AddChatData, which clears the red point of the channel in
        // TabState rather than of its argument.
        context.TabState = tabIndex;

        AddChatData(tabIndex);
        if (tabIndex == "4")
        {
            context.IsShowBeforeView = true;
            // onClickIndex is true when this opening came with a partner already chosen, and it is
            // used once and then cleared. Arriving on the tab any other way clears the partner, so
            // the contact list is shown.
            if (!onClickIndex)
            {
                MonoSingleton<UserChatMgr>.instance.privateData.privateUserId = string.Empty;
            }
            else
            {
                onClickIndex = false;
            }

            if (string.IsNullOrEmpty(MonoSingleton<UserChatMgr>.instance.privateData.privateUserId))
            {
                context.HavePrivateUser = false;
            }
            else
            {
                context.HavePrivateUser = true;
            }

            RefreshBeforeTalkData();
            context.Title = string.IsNullOrEmpty(MonoSingleton<UserChatMgr>.instance.privateData.privateUserId) ? "聊天" : MonoSingleton<UserChatMgr>.instance.privateData.privateUserName;
        }
        else
        {
            context.Title = "聊天";
            context.HavePrivateUser = true;
            context.IsShowBeforeView = false;
        }
        // The rebuild runs as a coroutine and does its work only if TabState still equals this
        // channel when it starts.
        StartCoroutine(DelayRefreshChatData(tabIndex));
    }

    /// <summary>
    /// Chooses a contact from the recent-contacts list: stores its data as the private partner,
    /// marks its messages as checked, hides the list and rebuilds the private channel for that
    /// partner.
    /// </summary>
    public void GoToTalk(BeforeTalkItem item)
    {
        context.HavePrivateUser = true;
        context.IsShowBeforeView = false;
        MonoSingleton<UserChatMgr>.instance.privateData.privateUserId = item.uid;
        MonoSingleton<UserChatMgr>.instance.privateData.privateUserIcon = item.Icon;
        MonoSingleton<UserChatMgr>.instance.privateData.privateUserLevel = item.Level;
        MonoSingleton<UserChatMgr>.instance.privateData.privateUserName = item.Name;
        onClickIndex = false;
        context.Title = MonoSingleton<UserChatMgr>.instance.privateData.privateUserName;
        MonoSingleton<UserChatMgr>.instance.SetIsCheck(item.uid);
        StartCoroutine(DelayRefreshChatData("4"));
    }

    /// <summary>
    /// While the page is shown, clears the red point of the selected channel. haveRedPoint is
    /// indexed by channel number minus one, so TabState "3" clears index 2. The channel is read
    /// from TabState, not from the argument.
    /// </summary>
    void AddChatData(string channel)
    {
        if (IsShow)
        {

            MonoSingleton<UserChatMgr>.instance.haveRedPoint[int.Parse(context.TabState) - 1] = 0;
            Messenger.Broadcast("RefreshRedPoints");
        }
    }

    /// <summary>
    /// Builds one contact entry per uid that has private messages. For each uid, messages are
    /// scanned until one names that uid as sender or as receiver. For a sender, the icon and level
    /// are derived from the message's head and experience; for a receiver, the stored receiver
    /// icon, level and name are copied as they are. Entries are sorted by GetMaxPraChatDataIndex,
    /// highest first, and copied into context.BeforeTalkItem.
    /// </summary>
    void RefreshBeforeTalkData()
    {
        var uids = MonoSingleton<UserChatMgr>.instance.GetChanelAllUid("4");
        List<BeforeTalkItem> list = new List<BeforeTalkItem>();
        for (int i = 0; i < uids.Count; i++)
        {
            List<Dictionary<object, object>> data = MonoSingleton<UserChatMgr>.instance.GetPriChatByUid(uids[i]);
            for (int j = 0; j < data.Count; j++)
            {
                //对方是信息发送者
                if (data[j][UserChatKey.talker + string.Empty].ToString() == uids[i])
                {
                    BeforeTalkItem bti = new BeforeTalkItem();
                    bti.IsShow = true;
                    bti.IsShowRedPoint = false;
                    bti.uid = data[j][UserChatKey.talker + string.Empty].ToString();
                    string head = data[j][UserChatKey.talkerHead + string.Empty].ToString();
                    bti.Icon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroIcon);
                    bti.Level = string.Format("LV{0}", DataSingleton<ExpMgr>.instance.GetUserLevel(int.Parse(data[j][UserChatKey.exp + string.Empty].ToString())));
                    bti.Name = data[j][UserChatKey.talkerName + string.Empty].ToString();
                    bti.index = MonoSingleton<UserChatMgr>.instance.GetMaxPraChatDataIndex(uids[i]);
                    //是否存在未检查的私聊记录
                    bti.IsShowRedPoint = MonoSingleton<UserChatMgr>.instance.HasNotCheckPriData(uids[i]);
                    list.Add(bti);
                    // Only the first matching message for each uid is used.
                    break;
                }
                //对方是信息的接收者
                else if (data[j][UserChatKey.reciverId + string.Empty].ToString() == uids[i])
                {
                    BeforeTalkItem bti = new BeforeTalkItem();
                    bti.IsShow = true;
                    bti.IsShowRedPoint = false;
                    bti.uid = data[j][UserChatKey.reciverId + string.Empty].ToString();
                    bti.Icon = data[j][UserChatKey.reciverIcon + string.Empty].ToString();
                    bti.Level = data[j][UserChatKey.reciverLevel + string.Empty].ToString();
                    bti.Name = data[j][UserChatKey.reciverName + string.Empty].ToString();
                    bti.index = MonoSingleton<UserChatMgr>.instance.GetMaxPraChatDataIndex(uids[i]);
                    //是否存在未检查的私聊记录
                    bti.IsShowRedPoint = MonoSingleton<UserChatMgr>.instance.HasNotCheckPriData(uids[i]);
                    list.Add(bti);
                    break;
                }
            }
        }
        list.Sort(BeforeTalkDataCompara);
        StartCoroutine(DelayCopyBeforeItem(list, context.BeforeTalkItem));
    }

    /// <summary>
    /// Descending order: an entry with index 7 sorts before one with index 3, and equal indexes
    /// compare as 0.
    /// </summary>
    int BeforeTalkDataCompara(BeforeTalkItem b1, BeforeTalkItem b2)
    {
        if (b1.index > b2.index)
        {
            return -1;
        }
        else if (b1.index < b2.index)
        {
            return 1;
        }
        return 0;
    }
    /// <summary>
    /// Reuses the bound items instead of replacing the collection: surplus items are hidden,
    /// existing ones take the new values through Copy, and extra entries are appended. Example: 5
    /// items and 3 entries hide items 4 and 3 and overwrite items 0 to 2. All work happens before
    /// the single yield.
    /// </summary>
    IEnumerator DelayCopyBeforeItem(List<BeforeTalkItem> list, Collection<BeforeTalkItem> sourse)
    {
        if (sourse.Count > list.Count)
        {
            for (int i = sourse.Count - 1; i > list.Count - 1; i--)
            {
                sourse.GetItem(i).IsShow = false;
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            list[i].IsShow = true;
            if (i > sourse.Count - 1)
            {
                sourse.Add(list[i]);
            }
            else
            {
                sourse.GetItem(i).Copy(list[i]);
            }
        }
        yield return null;
    }
    /// <summary>
    /// Rebuilds the selected channel's list from UserChatMgr over several frames and copies it into
    /// context.ChatItems. It then sets isRefresh for Update and sets the depth offset to -1 until
    /// Update restores it.
    /// </summary>
    IEnumerator DelayRefreshChatData(string tabIndex)
    {

        if (context.TabState == tabIndex)
        {
            var data = MonoSingleton<UserChatMgr>.instance.GetCurChannelDatas(tabIndex);
            chatItems.Clear();
            int count = 0;
            for (int i = 0; i < data.Count; i++)
            {
                // For the private channel, every record is skipped when there is no partner;
                // otherwise a record is kept only if the partner is its sender or receiver.
                if (tabIndex == "4")
                {
                    if (string.IsNullOrEmpty(MonoSingleton<UserChatMgr>.instance.privateData.privateUserId))
                    {
                        continue;
                    }
                    else
                    {
                        string talkerId = data[i][UserChatKey.talker + string.Empty].ToString();
                        string recId = data[i][UserChatKey.reciverId + string.Empty].ToString();
                        if (talkerId != MonoSingleton<UserChatMgr>.instance.privateData.privateUserId &&
                            recId != MonoSingleton<UserChatMgr>.instance.privateData.privateUserId)
                            continue;
                    }
                }

                ChatItem ci = new ChatItem();
                // Stage is an NGUI color-tagged channel label, used as the name of system
                // messages.
                if (tabIndex == "1")
                {
                    ci.Stage = "[4876FF][世 界][-]";
                }
                else if (tabIndex == "2")
                {
                    ci.Stage = "[FF7F00][系 统][-]";
                }
                else if (tabIndex == "4")
                {
                    ci.Stage = "[BF3EFF][私 聊][-]";
                }
                else if (tabIndex == "5")
                {
                    ci.Stage = "[7CCD7C][战 场][-]";
                }
                else if (tabIndex == "3")
                {
                    ci.Stage = "[32CD32][战 队][-]";
                }

                // A talker of "-1" marks a system message; any other value is treated as a player.
                ci.ID = data[i][UserChatKey.talker + string.Empty].ToString();
                //玩家发送的信息
                if (ci.ID != "-1")
                {
                    ci.FontColor = Color.white;
                    ci.Background = "chat_bubble1";
                    // Messages from anyone other than the logged-in user are shown on the left.
                    ci.IsLeft = ci.ID + string.Empty != DataSingleton<UserMgr>.instance.GetValue(UserKey.uid + string.Empty);
                    ci.SayTime = data[i][UserChatKey.sayTime + string.Empty].ToString();
                    int vipLevel = DataSingleton<VipMgr>.instance.VipLevel(data[i][UserChatKey.recharge + string.Empty].ToString());
                    if (vipLevel == 0)
                        ci.VipLevel = string.Empty;
                    else
                        ci.VipLevel = string.Format("V{0}", vipLevel);
                    var msg = data[i][UserChatKey.msg + string.Empty];
                    // textType 2 marks voice, whose msg holds the audio as a byte array.
                    ci.State = int.Parse(data[i][UserChatKey.textType + string.Empty].ToString());
                    if (ci.State == 2)
                        ci.VoiceData = msg as byte[];
                    else
                        ci.VoiceData = null;

                    string HeadIcon = data[i][UserChatKey.talkerHead + string.Empty].ToString();
                    ci.Icon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(HeadIcon, HeroIconInfor.HeroIcon);
                    ci.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(HeadIcon, HeroIconInfor.HeroBg);
                    ci.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(HeadIcon, HeroIconInfor.HeroBox);
                    // The level is derived from the experience value stored in the record.
                    ci.Level = string.Format("LV{0}", DataSingleton<ExpMgr>.instance.GetUserLevel(int.Parse(data[i][UserChatKey.exp + string.Empty].ToString())));
                    ci.Name = data[i][UserChatKey.talkerName + string.Empty].ToString();
                    if (data[i].ContainsKey(UserChatKey.allianceType + string.Empty))
                    {
                        ci.NameColor = new Color(1, 1, 1);
                        var type = data[i][UserChatKey.allianceType + string.Empty].ToString();
                        if (type == "1")
                        {
                            ci.Name = Tools.TargetColorText(Color.red, DataSingleton<LocalizationMgr>.instance.GetValue("[领主同盟]") + ci.Name);
                        }
                        else
                        {
                            ci.Name = Tools.TargetColorText(Constant.blue1, DataSingleton<LocalizationMgr>.instance.GetValue("[挑战同盟]") + ci.Name);
                        }
                    }
                    else
                    {
                        ci.NameColor = new Color(0.98039216f, 0.95686275f, 0.8156863f);
                    }
                    // After ShieldStr, text that contains '_' is treated as a localization key and
                    // replaced by its value.
                    string text = Tools.ShieldStr((data[i][UserChatKey.msg + string.Empty].ToString()));
                    if (text.Contains("_"))
                    {
                        text = DataSingleton<LocalizationMgr>.instance.GetValue(text);
                    }
                    string textType = string.Empty;
                    var textList = AnalyzeChatContent(text, ref textType);
                    // A "4" result is used as the piece list. Otherwise a stronghold id adds a
                    // clickable link piece after the text, and a single face ("3") is shown as
                    // SayText without its first character.
                    if (textType == "4")
                    {
                        Tools.CopyContextList(textList, ci.TextList);
                    }
                    else if (data[i].ContainsKey(UserChatKey.strongHoldId + string.Empty))
                    {
                        textList.Clear();
                        textList.Add(new ChatTextItem(1, text, "1"));
                        ChatTextItem cti = new ChatTextItem(3, DataSingleton<LocalizationMgr>.instance.GetValue("[f08824][u]点击进入据点[/u][-]"), "1");
                        cti.holdId = data[i][UserChatKey.strongHoldId + string.Empty].ToString();
                        textList.Add(cti);
                        Tools.CopyContextList(textList, ci.TextList);
                    }
                    else if (textType == "1")
                    {
                        ci.SayText = text;
                    }
                    else if (textType == "3")
                    {
                        ci.SayText = text.Substring(1);
                    }

                    ci.WightHeight = ci.State + string.Empty;
                    // Voice seconds are rounded up and capped at recordTime, then followed by the
                    // 〃 mark: 3.2 becomes 4 and 12 becomes 10.
                    ci.VoiceTime = float.Parse(data[i][UserChatKey.voiceTime + string.Empty].ToString());
                    ci.VoiceSec = Mathf.Min(Mathf.Ceil(ci.VoiceTime), recordTime) + "〃";
                    ci.IsListen = false;
                }
                //系统发送的信息
                else
                {
                    ci.IsLeft = true;
                    ci.FontColor = new Color(1, 1, 1);
                    ci.NameColor = new Color(0.98039216f, 0.95686275f, 0.8156863f);
                    ci.Background = "chat_bubble1";
                    // System timestamps are milliseconds and go through GetTime(long). Player
                    // records carry sayTime as the string GetTime() produced when they were sent.
                    ci.SayTime = GetTime(long.Parse(data[i][UserChatKey.sayTime + string.Empty].ToString()));
                    ci.VipLevel = string.Empty;
                    ci.State = 1;
                    ci.Icon = "npc00";
                    ci.HeroBg = "head_box01b";
                    ci.HeroBox = "head_box011a";
                    ci.Name = ci.Stage;
                    ci.SayText = Tools.ShieldStr(data[i][UserChatKey.msg + string.Empty].ToString());
                    ci.WightHeight = ci.State + string.Empty;
                    ci.VoiceTime = 0f;
                    ci.VoiceSec = Mathf.Min(Mathf.Ceil(ci.VoiceTime), recordTime) + "〃";
                    ci.IsListen = false;
                    ci.chatPos = chatPos;
                }

                chatItems.Add(ci);

                // Clears the channel's red point and broadcasts the refresh once for each added
                // item.
                if (int.Parse(tabIndex) < tabButtons.Count || context.TabState == tabIndex)
                {
                    MonoSingleton<UserChatMgr>.instance.haveRedPoint[int.Parse(tabIndex) - 1] = 0;
                    Messenger.Broadcast("RefreshRedPoints");
                }

                count++;
                // Yields each time count passes 10, that is after every 11 items: 25 messages
                // yield after the 11th and the 22nd.
                if (count > 10)
                {
                    count = 0;
                    yield return 0;
                }
            }

            Tools.CopyContextList(chatItems, context.ChatItems);
            isRefresh = true;
            //小界面聊天可见时刷新内容后Clip状态上移
            chatViewDepth.offset = -1;
        }
    }

    /// <summary>
    /// True only when the private tab is the last one clicked, its partner is uid, and a partner
    /// view is active.
    /// </summary>
    public bool IsTalkToThis(string uid)
    {
        if (clickIndex == "4" && MonoSingleton<UserChatMgr>.instance.privateData.privateUserId == uid)
        {
            if (context.HavePrivateUser)
            {
                Debug.Log("正在和当前对象聊天");
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Messenger handler that rebuilds the selected channel in a single frame, with the same
    /// mapping as DelayRefreshChatData; updates for other channels are ignored. It also localizes
    /// system text containing '_' and leaves the depth offset unchanged.
    /// </summary>
    void RefreshChatData(string tabIndex)
    {
        if (context.TabState != tabIndex)
            return;

        var data = MonoSingleton<UserChatMgr>.instance.GetCurChannelDatas(tabIndex);
        chatItems.Clear();
        for (int i = 0; i < data.Count; i++)
        {
            if (tabIndex == "4")
            {
                // With no private partner the method returns on the first record, before
                // context.ChatItems is updated.
                if (string.IsNullOrEmpty(MonoSingleton<UserChatMgr>.instance.privateData.privateUserId))
                {
                    return;
                }
                else
                {
                    string talkerId = data[i][UserChatKey.talker + string.Empty].ToString();
                    string recId = data[i][UserChatKey.reciverId + string.Empty].ToString();
                    if (talkerId != MonoSingleton<UserChatMgr>.instance.privateData.privateUserId &&
                        recId != MonoSingleton<UserChatMgr>.instance.privateData.privateUserId)
                        continue;
                }
            }

            ChatItem ci = new ChatItem();
            if (tabIndex == "1")
            {
                ci.Stage = "[4876FF][世 界][-]";
            }
            else if (tabIndex == "2")
            {
                ci.Stage = "[FF7F00][系 统][-]";
            }
            else if (tabIndex == "4")
            {
                ci.Stage = "[BF3EFF][私 聊][-]";
            }
            else if (tabIndex == "5")
            {
                ci.Stage = "[7CCD7C][战 场][-]";
            }
            else if (tabIndex == "3")
            {
                ci.Stage = "[32CD32][战 队][-]";
            }

            ci.ID = data[i][UserChatKey.talker + string.Empty].ToString();
            //玩家发送的信息
            if (ci.ID != "-1")
            {
                ci.FontColor = Color.white;
                ci.Background = "chat_bubble1";
                ci.IsLeft = ci.ID + string.Empty != DataSingleton<UserMgr>.instance.GetValue(UserKey.uid + string.Empty);
                ci.SayTime = data[i][UserChatKey.sayTime + string.Empty].ToString();
                Debug.Log(ci.SayTime);
                int vipLevel = DataSingleton<VipMgr>.instance.VipLevel(data[i][UserChatKey.recharge + string.Empty].ToString());
                if (vipLevel == 0)
                    ci.VipLevel = string.Empty;
                else
                    ci.VipLevel = string.Format("V{0}", vipLevel);
                var msg = data[i][UserChatKey.msg + string.Empty];
                ci.State = int.Parse(data[i][UserChatKey.textType + string.Empty].ToString());
                if (ci.State == 2)
                    ci.VoiceData = msg as byte[];
                else
                    ci.VoiceData = null;

                string HeadIcon = data[i][UserChatKey.talkerHead + string.Empty].ToString();
                ci.Icon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(HeadIcon, HeroIconInfor.HeroIcon);
                ci.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(HeadIcon, HeroIconInfor.HeroBg);
                ci.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(HeadIcon, HeroIconInfor.HeroBox);
                ci.Level = string.Format("LV{0}", DataSingleton<ExpMgr>.instance.GetUserLevel(int.Parse(data[i][UserChatKey.exp + string.Empty].ToString())));
                ci.Name = data[i][UserChatKey.talkerName + string.Empty].ToString();
                if (data[i].ContainsKey(UserChatKey.allianceType + string.Empty))
                {
                    ci.NameColor = new Color(1, 1, 1);
                    var type = data[i][UserChatKey.allianceType + string.Empty].ToString();
                    if (type == "1")
                    {
                        ci.Name = Tools.TargetColorText(Color.red, DataSingleton<LocalizationMgr>.instance.
                            GetValue("[领主同盟]") + ci.Name);
                    }
                    else
                    {
                        ci.Name = Tools.TargetColorText(Constant.blue1, DataSingleton<LocalizationMgr>.instance.GetValue("[挑战同盟]") + ci.Name);
                    }
                }
                else
                {
                    ci.NameColor = new Color(0.98039216f, 0.95686275f, 0.8156863f);
                }
                string text = Tools.ShieldStr((data[i][UserChatKey.msg + string.Empty].ToString()));
                if (text.Contains("_"))
                {
                    text = DataSingleton<LocalizationMgr>.instance.GetValue(text);
                }
                string textType = string.Empty;
                var textList = AnalyzeChatContent(text, ref textType);
                if (textType == "4")
                {
                    Tools.CopyContextList(textList, ci.TextList);
                }
                else if (data[i].ContainsKey(UserChatKey.strongHoldId + string.Empty))
                {
                    textList.Clear();
                    textList.Add(new ChatTextItem(1, text, "1"));
                    ChatTextItem cti = new ChatTextItem(3, DataSingleton<LocalizationMgr>.instance.GetValue("[f08824][u]点击进入据点[/u][-]"), "1");
                    cti.holdId = data[i][UserChatKey.strongHoldId + string.Empty].ToString();
                    textList.Add(cti);
                    Tools.CopyContextList(textList, ci.TextList);
                }
                else if (textType == "1")
                {
                    ci.SayText = text;
                }
                else if (textType == "3")
                {
                    ci.SayText = text.Substring(1);
                }

                ci.WightHeight = ci.State + string.Empty;
                ci.VoiceTime = float.Parse(data[i][UserChatKey.voiceTime + string.Empty].ToString());
                ci.VoiceSec = Mathf.Min(Mathf.Ceil(ci.VoiceTime), recordTime) + "〃";
                ci.IsListen = false;
            }
            //系统发送的信息
            else
            {
                ci.IsLeft = true;
                ci.FontColor = new Color(1, 1, 1);
                ci.NameColor = new Color(0.98039216f, 0.95686275f, 0.8156863f);
                ci.Background = "chat_bubble1";
                ci.SayTime = GetTime(long.Parse(data[i][UserChatKey.sayTime + string.Empty].ToString()));
                ci.VipLevel = string.Empty;
                ci.State = 1;
                ci.Icon = "npc00";
                ci.HeroBg = "head_box01b";
                ci.HeroBox = "head_box011a";
                ci.Name = ci.Stage;
                ci.SayText = Tools.ShieldStr(data[i][UserChatKey.msg + string.Empty].ToString());
                if (ci.SayText.Contains("_"))
                {
                    ci.SayText = DataSingleton<LocalizationMgr>.instance.GetValue(ci.SayText);
                }
                ci.WightHeight = ci.State + string.Empty;
                ci.VoiceTime = 0f;
                ci.VoiceSec = Mathf.Min(Mathf.Ceil(ci.VoiceTime), recordTime) + "〃";
                ci.IsListen = false;
                ci.chatPos = chatPos;
            }

            chatItems.Add(ci);

            if (int.Parse(tabIndex) < tabButtons.Count || context.TabState == tabIndex)
            {
                MonoSingleton<UserChatMgr>.instance.haveRedPoint[int.Parse(tabIndex) - 1] = 0;
                Messenger.Broadcast("RefreshRedPoints");
            }
        }

        Tools.CopyContextList(chatItems, context.ChatItems);
        isRefresh = true;
    }


    /// <summary>
    /// Messenger handler for newly received records of channel tabIndex. It appends them to the
    /// full summary list and the width-limited one, then lets Update realign both tables.
    /// </summary>
    void RefreshNewData(List<Dictionary<object, object>> newData, int tabIndex)
    {
        //大界面信息
        RefreshSigleChatInfo(newData, tabIndex, context.AllChatItemMax, false);
        //小页面信息
        RefreshSigleChatInfo(newData, tabIndex, context.AllChatItemMin, true);
        allChatIsRefresh = true;
    }

    /// <summary>
    /// Adds an opening system message only while GlobalStaticData.isSendStartChatText is false. Its
    /// text is the "chat.txt" config entry with '|' turned into line breaks, and it is stored
    /// through UserChatMgr.AddChatItem with the server time. Copies go to both summary lists: the
    /// large list gets the text prefixed with the colored sender name, and the small list gets the
    /// bare text.
    /// </summary>
    void SendStartChatText()
    {
        if (!GlobalStaticData.isSendStartChatText)
        {
            ChatItem ci = new ChatItem();
            ci.ID = "-1";
            ci.IsLeft = true;
            ci.FontColor = new Color(1, 1, 1);
            ci.NameColor = new Color(0.98039216f, 0.95686275f, 0.8156863f);
            ci.Background = "chat_bubble1";
            ci.SayTime = GetTime();
            ci.VipLevel = string.Empty;
            ci.State = 1;
            ci.Icon = "npc00";
            ci.HeroBg = "head_box01b";
            ci.HeroBox = "head_box011a";
            ci.Name = "[FF7F00][系 统][-]";
            string strSource = MonoSingleton<FirstInitData>.instance.ConfigDatas["chat.txt"].ToString().Replace('|', '\n');
            string str = strSource;
            strSource = "[06aaff]" + ci.Name + "[-]:" + strSource;
            string minStr = strSource;
            widthLabel.text = strSource;
            if (widthLabel.width > textViewTextLimit)
            {
                widthLabel.text = string.Empty;
                for (int i = 0; i < strSource.Length; ++i)
                {
                    widthLabel.text += strSource[i];
                    if (widthLabel.width >= textViewTextLimit)
                    {
                        strSource = widthLabel.text;
                        break;
                    }
                }
                for (int i = strSource.Length - 1; i >= strSource.Length - 8; --i)
                {
                    if (strSource[i] == '[')
                    {
                        strSource = strSource.Substring(0, i);
                        break;
                    }
                }
            }
                ci.WightHeight = ci.State + string.Empty;
                ci.VoiceTime = 0f;
                ci.VoiceSec = Mathf.Min(Mathf.Ceil(ci.VoiceTime), recordTime) + "〃";
                ci.IsListen = false;
                ci.chatPos = chatPos;
                ci.IsShow = true;
                Debug.Log(ci.IsLeft + "\t" + ci.IsShow + "\t" + ci.SayText + "\t" + ci.State);
            ci.SayText = str;
			//新的聊天记录存储
			MonoSingleton<UserChatMgr>.instance.AddChatItem(ci,string.Empty + MonoSingleton<ServerTimeMgr>.instance.ServerTime);
            ChatItem cic = new ChatItem();
            cic.Copy(ci);
            cic.SayText = minStr;
            cic.IsShow = true;
            context.AllChatItemMax.Add(cic);
            ChatItem cic1 = new ChatItem();
            cic1.Copy(ci);
            cic1.SayText = str;
            cic1.IsShow = true;
            context.AllChatItemMin.Add(cic1);
            Debug.Log(ci.IsLeft + "\t" + ci.IsShow + "\t" + ci.State);
            // Setting the flag stops later pages from adding the message again, and both refresh
            // flags make Update lay out the new entries.
            GlobalStaticData.isSendStartChatText = true;
            isRefresh = true;
            allChatIsRefresh = true;
        }
    }

    /// <summary>
    /// Turns each new record into a ChatItem appended to chatListItems. isLimit marks the small
    /// list, whose lines are cut to textViewTextLimit. Talkers "-2" and "-1" are two forms of
    /// system message, and every other talker is a player.
    /// </summary>
    private void RefreshSigleChatInfo(List<Dictionary<object, object>> newData, int tabIndex, Collection<ChatItem> chatListItems, bool isLimit)
    {
        if (newData == null || newData.Count == 0)
        {
            return;
        }
        for (int i = 0; i < newData.Count; i++)
        {
			string talk = newData[i][UserChatKey.talker + string.Empty].ToString();

			// A private message from someone else makes its sender the current private partner, so
			// the next private send from OnClickSend targets that sender.
			if (tabIndex == 4 && talk != DataSingleton<UserMgr>.instance.GetValue(UserKey.uid + string.Empty))
			{
				string head = newData[i][UserChatKey.talkerHead + string.Empty].ToString();
				MonoSingleton<UserChatMgr>.instance.privateData.privateUserId = talk;
				MonoSingleton<UserChatMgr>.instance.privateData.privateUserName = newData[i][UserChatKey.talkerName + string.Empty].ToString();
				MonoSingleton<UserChatMgr>.instance.privateData.privateUserIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroIcon);
				MonoSingleton<UserChatMgr>.instance.privateData.privateUserLevel = string.Format("LV{0}", DataSingleton<ExpMgr>.instance.GetUserLevel(int.Parse(newData[i][UserChatKey.exp + string.Empty].ToString())));
			}

            ChatItem newCI = new ChatItem();
            if (tabIndex == 1)
            {
                newCI.Stage = "[4876FF][世 界][-]";
            }
            else if (tabIndex == 2)
            {
                newCI.Stage = "[FF7F00][系 统][-]";
            }
            else if (tabIndex == 4)
            {
                newCI.Stage = "[BF3EFF][私 聊][-]";
            }
            else if (tabIndex == 5)
            {
                newCI.Stage = "[7CCD7C][战 场][-]";
            }
            else if (tabIndex == 3)
            {
                newCI.Stage = "[32CD32][战 队][-]";
            }

            newCI.ID = newData[i][UserChatKey.talker + string.Empty].ToString();
            //系统发送的信息
            if (newCI.ID == "-2")
            {
                // Talker "-2" is a system line with a fixed name, whose message is localized when
                // it contains '_'. It is never cut for the small list.
                newCI.IsLeft = true;
                newCI.FontColor = new Color(1, 1, 1);
                newCI.NameColor = new Color(0.98039216f, 0.95686275f, 0.8156863f);
                newCI.Background = "chat_bubble1";
				newCI.SayTime = GetTime(long.Parse(newData[i][UserChatKey.sayTime + string.Empty].ToString()));
                newCI.VipLevel = string.Empty;
                newCI.State = 1;
                newCI.Icon = "npc00";
                newCI.HeroBg = "head_box01b";
                newCI.HeroBox = "head_box011a";
                newCI.Name = "[系统]";
                string str = Tools.ShieldStr(newData[i][UserChatKey.msg + string.Empty].ToString());
                if (str.Contains("_"))
                {
                    str = DataSingleton<LocalizationMgr>.instance.GetValue(str);
                }
                newCI.SayText = str;
                newCI.WightHeight = newCI.State + string.Empty;
                newCI.VoiceTime = 0f;
                newCI.VoiceSec = Mathf.Min(Mathf.Ceil(newCI.VoiceTime), recordTime) + "〃";
                newCI.IsListen = false;
                newCI.chatPos = chatPos;
            }
            //玩家发送的信息
            else if (newCI.ID != "-1")
            {
                // The user's own private messages are left out of the summaries.
                if (newCI.ID == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid) && tabIndex == 4)
                {
                    continue;
                }
                newCI.FontColor = Color.white;
                newCI.Background = "chat_bubble1";
                newCI.IsLeft = newCI.ID + string.Empty != DataSingleton<UserMgr>.instance.GetValue(UserKey.uid + string.Empty);
                newCI.SayTime = newData[i][UserChatKey.sayTime + string.Empty].ToString();
                int vipLevel = DataSingleton<VipMgr>.instance.VipLevel(newData[i][UserChatKey.recharge + string.Empty].ToString());
                if (vipLevel == 0)
                    newCI.VipLevel = string.Empty;
                else
                    newCI.VipLevel = string.Format("V{0}", vipLevel);

                var msg = newData[i][UserChatKey.msg + string.Empty];
                newCI.State = int.Parse(newData[i][UserChatKey.textType + string.Empty].ToString());
                if (newCI.State == 2)
                    newCI.VoiceData = msg as byte[];
                else
                    newCI.VoiceData = null;

                #region 玩家发送的聊天

                string headID = newData[i][UserChatKey.talkerHead + string.Empty].ToString();

                newCI.Icon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headID, HeroIconInfor.HeroIcon);
                newCI.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headID, HeroIconInfor.HeroBg);
                newCI.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headID, HeroIconInfor.HeroBox);

                newCI.Level = string.Format("LV{0}", DataSingleton<ExpMgr>.instance.GetUserLevel(int.Parse(newData[i][UserChatKey.exp + string.Empty].ToString())));
                newCI.Name = newData[i][UserChatKey.talkerName + string.Empty].ToString();
                if (newData[i].ContainsKey(UserChatKey.allianceType + string.Empty))
                {
                    newCI.NameColor = new Color(1, 1, 1);
                    var type = newData[i][UserChatKey.allianceType + string.Empty].ToString();
                    if (type == "1")
                    {
                        newCI.Name = Tools.TargetColorText(Color.red, DataSingleton<LocalizationMgr>.instance.GetValue("[领主同盟]") + newCI.Name);
                    }
                    else
                    {
                        newCI.Name = Tools.TargetColorText(Constant.blue1, DataSingleton<LocalizationMgr>.instance.GetValue("[挑战同盟]") + newCI.Name);
                    }
                }
                else
                {
                    newCI.NameColor = new Color(0.98039216f, 0.95686275f, 0.8156863f);
                }
                string text = Tools.ShieldStr((newData[i][UserChatKey.msg + string.Empty].ToString()));
                if (text.Contains("_"))
                {
                    text = DataSingleton<LocalizationMgr>.instance.GetValue(text);
                }
                // Each summary line starts with the channel label and the sender's name in gold
                // markup. Voice is summarized by a fixed word instead of its bytes, and any type
                // other than 1 is switched to state 4.
                string textType = string.Empty;
                //判断信息类型,增加第一行显示状态
                if (newCI.State == 2)
                {
                    text = newCI.Stage + "[FFD700][" + newCI.Name + "]:[-]" + "语音";
                    newCI.State = 4;
                }
                else if (newCI.State != 1)
                {
                    text = newCI.Stage + "[FFD700][" + newCI.Name + "]:[-]" + text;
                    newCI.State = 4;
                }
                else
                {
                    text = newCI.Stage + "[FFD700][" + newCI.Name + "]:[-]" + text;
                }

                widthLabel.text = text;
                // Only the small list is cut. Characters are added until the label reaches
                // textViewTextLimit, and a '#' within the last five characters is cut off together
                // with everything after it, so a face string is not split. "..." is then appended;
                // for example, a cut ending in "ab#x" becomes "ab...".
                if (widthLabel.width > textViewTextLimit && isLimit)
                {
                    widthLabel.text = string.Empty;
                    for (int j = 0; j < text.Length; ++j)
                    {
                        widthLabel.text += text[j];
                        if (widthLabel.width >= textViewTextLimit)
                        {
                            text = widthLabel.text;
                            break;
                        }
                    }
                    for (int j = text.Length - 1; j >= text.Length - 5; --j)
                    {
                        if (text[j] == '#')
                        {
                            text = text.Substring(0, j);
                            break;
                        }
                    }
                    Debug.Log("text:" + text);
                    text += "...";
                }

                var textList = AnalyzeChatContent(text, ref textType);
                if (textType == "4")
                {
                    Tools.CopyContextList(textList, newCI.TextList);
                }
                else if (newData[i].ContainsKey(UserChatKey.strongHoldId + string.Empty))
                {
                    textList.Clear();
                    textList.Add(new ChatTextItem(1, text, "1"));
                    ChatTextItem cti = new ChatTextItem(3, DataSingleton<LocalizationMgr>.instance.GetValue("[f08824][u]点击进入据点[/u][-]"), "1");
                    cti.holdId = newData[i][UserChatKey.strongHoldId + string.Empty].ToString();
                    textList.Add(cti);
                    Tools.CopyContextList(textList, newCI.TextList);
                }
                else if (textType == "1")
                {
                    //文字消息，将state赋值为1则逻辑照旧调用SayLabel显示
                    newCI.State = 1;
                    newCI.SayText = text;
                }
                else if (textType == "3")
                {
                    newCI.SayText = text.Substring(1);
                }

                newCI.WightHeight = newCI.State + string.Empty;
                newCI.VoiceTime = float.Parse(newData[i][UserChatKey.voiceTime + string.Empty].ToString());
                newCI.VoiceSec = Mathf.Min(Mathf.Ceil(newCI.VoiceTime), recordTime) + "〃";
                newCI.IsListen = false;

                #endregion
            }
            else
            {
                // Talker "-1" is a system line named by its channel label. For the small list it
                // is cut like player text, but the cut goes back to a '[' within the last eight
                // characters so a color tag is not split, and no "..." is added.
                newCI.IsLeft = true;
                newCI.FontColor = new Color(1, 1, 1);
                newCI.NameColor = new Color(0.98039216f, 0.95686275f, 0.8156863f);
                newCI.Background = "chat_bubble1";
                newCI.SayTime = GetTime(long.Parse(newData[i][UserChatKey.sayTime + string.Empty].ToString()));
                newCI.VipLevel = string.Empty;
                newCI.State = 1;
                newCI.Icon = "npc00";
                newCI.HeroBg = "head_box01b";
                newCI.HeroBox = "head_box011a";
                newCI.Name = newCI.Stage;
                string str = Tools.ShieldStr(newData[i][UserChatKey.msg + string.Empty].ToString());
                str = newCI.Name + ":" + str;
                widthLabel.text = str;
                if (widthLabel.width > textViewTextLimit && isLimit)
                {
                    widthLabel.text = string.Empty;
                    for (int j = 0; j < str.Length; ++j)
                    {
                        widthLabel.text += str[j];
                        if (widthLabel.width >= textViewTextLimit)
                        {
                            str = widthLabel.text;
                            break;
                        }
                    }
                    for (int j = str.Length - 1; j >= str.Length - 8; --j)
                    {
                        if (str[j] == '[')
                        {
                            str = str.Substring(0, j);
                            break;
                        }
                    }
                }
                newCI.SayText = str;
                newCI.WightHeight = newCI.State + string.Empty;
                newCI.VoiceTime = 0f;
                newCI.VoiceSec = Mathf.Min(Mathf.Ceil(newCI.VoiceTime), recordTime) + "〃";
                newCI.IsListen = false;
                newCI.chatPos = chatPos;
            }
            // Every summary item is forced visible and onto the left, whoever sent it.
            newCI.IsShow = true;
            newCI.IsLeft = true;
            chatListItems.Add(newCI);
        }
    }

	/// <summary>
	/// Returns the current server time as hours, minutes and seconds followed by the 〃 mark, for
	/// example 14:05:09〃.
	/// </summary>
	private string GetTime()
	{
		return Tools.GetServerDateTime().ToString("HH:mm:ss〃");
	}

	/// <summary>
	/// Converts milliseconds since the Unix epoch to local time in the same format. For example,
	/// 3,600,000 is 01:00:00 UTC, shown shifted by the device's time zone.
	/// </summary>
	private string GetTime(long time)
	{
		DateTime dt = UnixEpoch.AddMilliseconds(time).ToLocalTime();
		return dt.ToString("HH:mm:ss〃");
	}


    /// <summary>
    /// Turns the last recording into MP3 bytes and sends them as a voice message with textType "2".
    /// After one frame the clip is saved with SavWav. After 0.1 s the native converter is called on
    /// persistentDataPath/filename. After a further 0.8 s the file at that path plus ".mp3" is
    /// loaded with WWW, and its bytes go to OnClickSend. The waits are fixed delays between the
    /// steps.
    /// </summary>
    public IEnumerator WavToMp3File(string filename)
    {
        string filepath = Application.persistentDataPath + "/" + filename;
		yield return null;
        SavWav.Save("WavToMp3", myAudioClip);
        yield return new WaitForSeconds(0.1f);
        Debug.Log(filename);
        beWavToMp3(filepath);
        yield return new WaitForSeconds(0.8f);
        
        WWW w = new WWW("file:///" + filepath + ".mp3");
        yield return w;
        OnClickSend(true, w.bytes, "2");
        
  }

    /// <summary>
    /// Dragging upward by more than one unit during a recording cancels it: isStop is set and the
    /// recording flag is cleared without converting, so the next release only clears isStop.
    /// </summary>
    public void OnDrag(Vector2 delta)
    {

        if (context.IsPressVoice && delta.y > 1)
        {
            isStop = true;
			context.IsPressVoice = false;
			OpenBgMusic(true);
        }
    }

    /// <summary>
    /// Clears the playing mark on every item in the channel list, so only one item shows as
    /// playing.
    /// </summary>
    private void ResetVoiceListen()
    {
        for (int i = 0; i < context.ChatItems.Count; ++i)
        {
            context.ChatItems.GetItem(i).IsListen = false;
        }
    }

    /// <summary>
    /// Toggles playback of a voice item. Starting playback marks only this item, mutes the
    /// background music and plays the stored bytes; pressing again stops playback and restores the
    /// music.
    /// </summary>
    public void OnClickListen(ChatItem ci)
    {
        if (ci.IsListen == false)
        {
            curChatItem = ci;
            ResetVoiceListen();
            ci.IsListen = true;
            OpenBgMusic(false);
            StartCoroutine(WriteMp3("WavToMp3.wav", ci));
        }
        else
        {
            ci.IsListen = false;
            OpenBgMusic(true);
            audio.Stop();
        }
    }

	/// <summary>
	/// Invoked when a clip's length has elapsed. It ends the playing mark of the last started item
	/// and restores the music.
	/// </summary>
	private void StopListen()
	{
		curChatItem.IsListen = false;
		OpenBgMusic(true);
		audio.Stop();
	}

    /// <summary>
    /// Writes the item's bytes to persistentDataPath/filename plus ".mp3", overwriting the previous
    /// file, loads it with WWW as an AudioClip and plays it once. Any pending StopListen is
    /// cancelled first so that an earlier clip's timer cannot end this one, and StopListen is then
    /// scheduled after VoiceTime seconds.
    /// </summary>
    public IEnumerator WriteMp3(string filename,ChatItem ci)
    {
        string filepath = Application.persistentDataPath + "/" + filename;
        File.WriteAllBytes(filepath + ".mp3", ci.VoiceData);
        WWW w = new WWW("file:///" + filepath + ".mp3");
        yield return w;
        AudioClip ac = w.audioClip;
        audioSource.loop = false;
        audioSource.clip = ac;
        audioSource.Play();
        CancelInvoke("StopListen");
        Invoke("StopListen", ci.VoiceTime);
    }
}
