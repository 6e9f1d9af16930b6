/// <summary>
/// Holds an event type string and a Hashtable of arguments; both can be read or replaced through
/// public properties.
/// </summary>
public class CustomEvent {
    
    private string _type;

    private System.Collections.Hashtable _arguments = new System.Collections.Hashtable();
    
    /// <summary>
    /// With no argument, the type is an empty string.
    /// </summary>
    public CustomEvent(string eventType = "") {
        _type = eventType;   
    }

    public string type {
        get { return _type; }
        set { _type = value; }
    }

    public System.Collections.Hashtable arguments {
        get { return _arguments; }
        set { _arguments = value; }
    }
}
