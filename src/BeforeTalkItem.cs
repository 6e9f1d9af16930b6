/// <summary>
/// Row model for one entry in the chat contact list. It holds an id and an index pair, plus
/// bindable Level and red-dot flags on top of the base item's Icon and Name. Copy overwrites this
/// row from another, and ToTalk hands the row to the chat manager's view.
/// </summary>
public class BeforeTalkItem : BaseItemContext{
    public string uid;
    public int index;
    public int checkIndex;
    
    public EZData.Property<string> LevelProperty {
        get {
            return _privateLevelProperty;
        }
    }
    private readonly EZData.Property<string> _privateLevelProperty = new EZData.Property<string>();
    
    public string Level {
        get {
            return LevelProperty.GetValue();
        }
        set {
            LevelProperty.SetValue(value);
        }
    }
    
    public EZData.Property<bool> IsShowRedPointProperty {
        get {
            return _privateIsShowRedPointProperty;
        }
    }
    private readonly EZData.Property<bool> _privateIsShowRedPointProperty = new EZData.Property<bool>();
    
    public bool IsShowRedPoint {
        get {
            return IsShowRedPointProperty.GetValue();
        }
        set {
            IsShowRedPointProperty.SetValue(value);
        }
    }
    
    /// <summary>
    /// Copies every field except checkIndex, which keeps its current value in the target.
    /// </summary>
    public void Copy(BeforeTalkItem item){
        Icon = item.Icon;
        uid = item.uid;
        Level = item.Level;
        index = item.index;
        uid = item.uid;
        Name = item.Name;
        IsShowRedPoint = item.IsShowRedPoint;
    }
    public void ToTalk(){
        MonoSingleton<UserChatMgr>.instance.chatView.GoToTalk(this);
    }
}
