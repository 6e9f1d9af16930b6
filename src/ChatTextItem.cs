/*
 * Bindable model for one chat message line: a state code, its text, a table-control tag, and an id
 * sent when the line is clicked. The state code fixes the face and click flags when the line is
 * constructed. Copy clones another line field by field, and OnClickItem posts the id to the server
 * as request 7314.
 */
using System.Collections.Generic;

public class ChatTextItem : BaseUnitContext {
    
    public ChatTextItem () {
        
    }
    
    /// <summary>
    /// State 2 marks the line as a face and state 3 marks it as clickable. For example, state 3
    /// gives CanClick true and IsFace false, and any other value leaves both false. holdId is not
    /// set here.
    /// </summary>
    public ChatTextItem (int state, string content, string tableControl = "1") {
        IsShow = true;
        State = state;
        IsFace = State == 2;
        CanClick = State == 3;
        Content = content;
        TableControl = tableControl;
    }
    
    public string holdId;
    
    public EZData.Property<int> StateProperty {
        get {
            return _privateStateProperty;
        }
    }
    private readonly EZData.Property<int> _privateStateProperty = new EZData.Property<int>();
    
    public int State {
        get {
            return StateProperty.GetValue();
        }
        set {
            StateProperty.SetValue(value);
        }
    }
    
    public EZData.Property<bool> CanClickProperty {
        get {
            return _privateCanClickProperty;
        }
    }
    private readonly EZData.Property<bool> _privateCanClickProperty = new EZData.Property<bool>();
    
    public bool CanClick {
        get {
            return CanClickProperty.GetValue();
        }
        set {
            CanClickProperty.SetValue(value);
        }
    }
    
    public EZData.Property<bool> IsFaceProperty {
        get {
            return _privateIsFaceProperty;
        }
    }
    private readonly EZData.Property<bool> _privateIsFaceProperty = new EZData.Property<bool>();
    
    public bool IsFace {
        get {
            return IsFaceProperty.GetValue();
        }
        set {
            IsFaceProperty.SetValue(value);
        }
    }
    
    public EZData.Property<string> ContentProperty {
        get {
            return _privateContentProperty;
        }
    }
    private readonly EZData.Property<string> _privateContentProperty = new EZData.Property<string>();
    
    public string Content {
        get {
            return ContentProperty.GetValue();
        }
        set {
            ContentProperty.SetValue(value);
        }
    }
    
    public EZData.Property<string> TableControlProperty {
        get {
            return _privateTableControlProperty;
        }
    }
    private readonly EZData.Property<string> _privateTableControlProperty = new EZData.Property<string>();
    
    public string TableControl {
        get {
            return TableControlProperty.GetValue();
        }
        set {
            TableControlProperty.SetValue(value);
            // SetValue is followed by an explicit OnValueChanged call, so this property raises its
            // change notification on every assignment, including the one made by Copy.
            TableControlProperty.OnValueChanged();
        }
    }

    public override void Copy(BaseUnitContext source) {
        base.Copy(source);
        // The cast throws InvalidCastException unless source is a ChatTextItem; base.Copy has
        // already run by that point.
        ChatTextItem item = (ChatTextItem)source;
        Content = item.Content;
        State = item.State;
        IsFace = item.IsFace;
        CanClick = item.CanClick;
        this.holdId = item.holdId;
        TableControl = item.TableControl;
    }
    
    
    public void OnClickItem() {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // The request carries only holdId, which must be assigned before a click because both
        // constructors leave it null.
        dic.Add("id", holdId);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7314", dic, true);
    }
}
