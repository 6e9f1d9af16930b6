/// <summary>
/// View-model bound to a chat panel. It holds the contact list, three chat item lists, the face and
/// voice lists, and the flags and texts for the panel's layout and chat state. chatPos picks which
/// view from UserChatMgr.getChatView serves this context, and that lookup is repeated on every
/// call. Changing chatPos therefore retargets all later forwarding, and it must be set before the
/// bound UI fires any handler. Most handlers forward to that view; only the voice and text toggles,
/// back and drag-down act on this context itself. Assigning IsPressVoice also drives the view's
/// voice press and release.
/// </summary>
public class PageChatContext : EZData.Context {
    public PageChatContext () {
    }
    /// <summary>
    /// ChatPostion.None means the standalone chat page, which OnClickBack closes through
    /// MainPageMgr. Any other value is an embedded view that back only hides.
    /// </summary>
    public ChatPostion chatPos;

    /// <summary>
    /// Contact rows. A row's ToTalk goes to UserChatMgr.chatView directly rather than through
    /// chatPos.
    /// </summary>
    private readonly EZData.Collection<BeforeTalkItem> _privateBeforeTalkItem = new EZData.Collection<BeforeTalkItem>(false);
    public EZData.Collection<BeforeTalkItem> BeforeTalkItem {
        get {
            return _privateBeforeTalkItem;
        }
    }
    
    public EZData.Property<string> TitleProperty {
        get {
            return _privateTitleProperty;
        }
    }
    private readonly EZData.Property<string> _privateTitleProperty = new EZData.Property<string>();
    
    public string Title {
        get {
            return TitleProperty.GetValue();
        }
        set {
            TitleProperty.SetValue(value);
        }
    }
    
    /// <summary>
    /// OnDragDown sets this to 1500 by 1500. Nothing in this class sets it back; the release is
    /// passed to the view's DragUp.
    /// </summary>
    public EZData.Property<UnityEngine.Vector2> MinChatViewDragViewSizeProperty {
        get {
            return _privateMinChatViewDragViewSizeProperty;
        }
    }
    private readonly EZData.Property<UnityEngine.Vector2> _privateMinChatViewDragViewSizeProperty = new EZData.Property<UnityEngine.Vector2>();
    
    public UnityEngine.Vector2 MinChatViewDragViewSize {
        get {
            return MinChatViewDragViewSizeProperty.GetValue();
        }
        set {
            MinChatViewDragViewSizeProperty.SetValue(value);
        }
    }
    
    public EZData.Property<bool> IsShowLeftChatViewProperty {
        get {
            return _privateIsShowLeftChatViewProperty;
        }
    }
    private readonly EZData.Property<bool> _privateIsShowLeftChatViewProperty = new EZData.Property<bool>();
    
    public bool IsShowLeftChatView {
        get {
            return IsShowLeftChatViewProperty.GetValue();
        }
        set {
            IsShowLeftChatViewProperty.SetValue(value);
        }
    }
    
    public EZData.Property<bool> IsShowChatViewProperty {
        get {
            return _privateIsShowChatViewProperty;
        }
    }
    private readonly EZData.Property<bool> _privateIsShowChatViewProperty = new EZData.Property<bool>();
    
    public bool IsShowChatView {
        get {
            return IsShowChatViewProperty.GetValue();
        }
        set {
            IsShowChatViewProperty.SetValue(value);
        }
    }

    public EZData.Property<string> TabStateProperty {
        get {
            return _privateTabStateProperty;
        }
    }
    private readonly EZData.Property<string> _privateTabStateProperty = new EZData.Property<string>();
    
    public string TabState {
        get {
            return TabStateProperty.GetValue();
        }
        set {
            TabStateProperty.SetValue(value);
        }
    }
    
    /// <summary>
    /// OnClickVoice clears this flag and OnClickTex sets it, so true is the state reached from the
    /// text button.
    /// </summary>
    public EZData.Property<bool> IsVoiceProperty {
        get {
            return _privateIsVoiceProperty;
        }
    }
    private readonly EZData.Property<bool> _privateIsVoiceProperty = new EZData.Property<bool>();
    
    public bool IsVoice {
        get {
            return IsVoiceProperty.GetValue();
        }
        set {
            IsVoiceProperty.SetValue(value);
        }
    }
    
    public EZData.Property<bool> HavePrivateUserProperty {
        get {
            return _privateHavePrivateUserProperty;
        }
    }
    private readonly EZData.Property<bool> _privateHavePrivateUserProperty = new EZData.Property<bool>();
    
    public bool HavePrivateUser {
        get {
            return HavePrivateUserProperty.GetValue();
        }
        set {
            HavePrivateUserProperty.SetValue(value);
        }
    }
    
    public EZData.Property<bool> IsShowBeforeViewProperty {
        get {
            return _privateIsShowBeforeViewProperty;
        }
    }
    private readonly EZData.Property<bool> _privateIsShowBeforeViewProperty = new EZData.Property<bool>();
    
    public bool IsShowBeforeView {
        get {
            return IsShowBeforeViewProperty.GetValue();
        }
        set {
            IsShowBeforeViewProperty.SetValue(value);
        }
    }
    
    public EZData.Property<string> PrivateUserNameProperty {
        get {
            return _privatePrivateUserNameProperty;
        }
    }
    private readonly EZData.Property<string> _privatePrivateUserNameProperty = new EZData.Property<string>();
    
    public string PrivateUserName {
        get {
            return PrivateUserNameProperty.GetValue();
        }
        set {
            PrivateUserNameProperty.SetValue(value);
        }
    }
    
    public EZData.Collection<ChatItem> ChatItems {
        get {
            return _privateChatItems;
        }
    }
    private readonly EZData.Collection<ChatItem> _privateChatItems = new EZData.Collection<ChatItem>(false);
    
    /// <summary>
    /// ChatItems, AllChatItemMin and AllChatItemMax are separate collections, and nothing in this
    /// class copies items between them.
    /// </summary>
    public EZData.Collection<ChatItem> AllChatItemMin {
        get {
            return _privateAllChatItemMin;
        }
    }
    private readonly EZData.Collection<ChatItem> _privateAllChatItemMin = new EZData.Collection<ChatItem>(false);
    
    public EZData.Property<UnityEngine.Vector3> MaxChatViewScaleProperty {
        get {
            return _privateMaxChatViewScaleProperty;
        }
    }
    private readonly EZData.Property<UnityEngine.Vector3> _privateMaxChatViewScaleProperty = new EZData.Property<UnityEngine.Vector3>();
    
    public UnityEngine.Vector3 MaxChatViewScale {
        get {
            return MaxChatViewScaleProperty.GetValue();
        }
        set {
            MaxChatViewScaleProperty.SetValue(value);
        }
    }
    
    public EZData.Property<UnityEngine.Vector3> MinChatViewScaleProperty {
        get {
            return _privateMinChatViewScaleProperty;
        }
    }
    private readonly EZData.Property<UnityEngine.Vector3> _privateMinChatViewScaleProperty = new EZData.Property<UnityEngine.Vector3>();
    
    public UnityEngine.Vector3 MinChatViewScale {
        get {
            return MinChatViewScaleProperty.GetValue();
        }
        set {
            MinChatViewScaleProperty.SetValue(value);
        }
    }
    
    public EZData.Collection<ChatItem> AllChatItemMax {
        get {
            return _privateAllChatItemMax;
        }
    }
    private readonly EZData.Collection<ChatItem> _privateAllChatItemMax = new EZData.Collection<ChatItem>(false);
    
    public EZData.Property<bool> IsPressVoiceProperty {
        get {
            return _privateIsPressVoiceProperty;
        }
    }
    private readonly EZData.Property<bool> _privateIsPressVoiceProperty = new EZData.Property<bool>();
    
    /// <summary>
    /// The setter stores the value first and then calls PressVoice for true or PressUpVoice for
    /// false. It does this on every assignment, even when the value does not change, so writing
    /// false just to reset the flag also runs the release path on the view.
    /// </summary>
    public bool IsPressVoice {
        get {
            return IsPressVoiceProperty.GetValue();
        }
        set {
            IsPressVoiceProperty.SetValue(value);
            if(value){
                MonoSingleton<UserChatMgr>.instance.getChatView(chatPos).PressVoice();
            }else{
                MonoSingleton<UserChatMgr>.instance.getChatView(chatPos).PressUpVoice();
            }
        }
    }
    
    /// <summary>
    /// Typed as BaseUnitContext, so it can hold ChatTextItem entries alongside other unit contexts.
    /// </summary>
    public EZData.Collection<BaseUnitContext> VoiceEmitList {
        get {
            return _privateVoiceEmitList;
        }
    }
    private readonly EZData.Collection<BaseUnitContext> _privateVoiceEmitList = new EZData.Collection<BaseUnitContext>(false);
    
    public EZData.Property<bool> IsShowFaceProperty {
        get {
            return _privateIsShowFaceProperty;
        }
    }
    private readonly EZData.Property<bool> _privateIsShowFaceProperty = new EZData.Property<bool>();
    
    public bool IsShowFace {
        get {
            return IsShowFaceProperty.GetValue();
        }
        set {
            IsShowFaceProperty.SetValue(value);
        }
    }
    
    public EZData.Collection<FaceItem> FaceList {
        get {
            return _privateFaceList;
        }
    }
    private readonly EZData.Collection<FaceItem> _privateFaceList = new EZData.Collection<FaceItem>(false);
    
    public EZData.Property<bool> CanChatProperty {
        get {
            return _privateCanChatProperty;
        }
    }
    private readonly EZData.Property<bool> _privateCanChatProperty = new EZData.Property<bool>();
    
    public bool CanChat {
        get {
            return CanChatProperty.GetValue();
        }
        set {
            CanChatProperty.SetValue(value);
        }
    }
    
    public EZData.Property<string> CountDownProperty {
        get {
            return _privateCountDownProperty;
        }
    }
    private readonly EZData.Property<string> _privateCountDownProperty = new EZData.Property<string>();
    
    public string CountDown {
        get {
            return CountDownProperty.GetValue();
        }
        set {
            CountDownProperty.SetValue(value);
        }
    }
    
    public EZData.Property<bool> IsSystemProperty {
        get {
            return _privateIsSystemProperty;
        }
    }
    private readonly EZData.Property<bool> _privateIsSystemProperty = new EZData.Property<bool>();
    
    public bool IsSystem {
        get {
            return IsSystemProperty.GetValue();
        }
        set {
            IsSystemProperty.SetValue(value);
        }
    }
    
    public EZData.Property<string> DontTalkResultProperty {
        get {
            return _privateDontTalkResultProperty;
        }
    }
    private readonly EZData.Property<string> _privateDontTalkResultProperty = new EZData.Property<string>();
    
    public string DontTalkResult {
        get {
            return DontTalkResultProperty.GetValue();
        }
        set {
            DontTalkResultProperty.SetValue(value);
        }
    }
    
    /// <summary>
    /// The view decides how the face panel opens and closes; this context never writes IsShowFace
    /// itself.
    /// </summary>
    public void OnClickShowFace() {
        MonoSingleton<UserChatMgr>.instance.getChatView(chatPos).OnClickShowFace();
    }
    
    public void OnClickCancelShowFace() {
        MonoSingleton<UserChatMgr>.instance.getChatView(chatPos).OnClickCancelShowFace();
    }

    
    /// <summary>
    /// The view's send is called with false, null and "1", the same "1" that ChatTextItem uses as
    /// its default tableControl.
    /// </summary>
    public void OnClickSend() {
        MonoSingleton<UserChatMgr>.instance.getChatView(chatPos).OnClickSend(false, null, "1");
    }
    
    /// <summary>
    /// Speak press and release go straight to the view, separately from the calls the IsPressVoice
    /// setter makes.
    /// </summary>
    public void OnPressSpeak() {
        MonoSingleton<UserChatMgr>.instance.getChatView(chatPos).OnPressSpeak();
    }
    
    public void OnPressUpSpeak() {
        MonoSingleton<UserChatMgr>.instance.getChatView(chatPos).OnPressUpSpeak();
    }
    
    public void OnClickVoice() {
        IsVoice = false;
    }
    
    public void OnClickTex() {
        IsVoice = true;
    }
    
    /// <summary>
    /// With no position, the whole page is closed through BringPageChat with "2" and empty strings.
    /// Otherwise only IsShowChatView is cleared and the page stays open.
    /// </summary>
    public void OnClickBack() {
        if(chatPos == ChatPostion.None){
            MonoSingleton<MainPageMgr>.instance.BringPageChat(false, "2", string.Empty, string.Empty, string.Empty, string.Empty);
        }
        else{
            IsShowChatView = false;
        }
    }
    
    /// <summary>
    /// Opening the chat window is left to the view, like the open button handled by OpenView below.
    /// </summary>
    public void OpenChatWindow() {
        MonoSingleton<UserChatMgr>.instance.getChatView(chatPos).OpenChatWindow();
    }
    
    public void OpenView() {
        MonoSingleton<UserChatMgr>.instance.getChatView(chatPos).OnClickOpenBtn();
    }
    
    /// <summary>
    /// Enlarges the drag area to a fixed 1500 by 1500 when the press starts.
    /// </summary>
    public void OnDragDown() {
        MinChatViewDragViewSize = new UnityEngine.Vector2(1500, 1500);
    }
    
    /// <summary>
    /// The release is left entirely to the view; this context does not shrink the drag area back.
    /// </summary>
    public void OnDragUp() {
        MonoSingleton<UserChatMgr>.instance.getChatView(chatPos).DragUp();
    }
}
