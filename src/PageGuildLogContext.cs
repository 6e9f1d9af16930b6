/*
 * Defines the binding model for a guild log list. GuildLogContext holds a collection of LogInfor
 * entries, and each entry carries a title, a time and content as strings in EZData properties.
 */
using UnityEngine;
using EZData;

public class GuildLogContext : Context
{
    /// <summary>
    /// Starts empty and has no methods of its own, so entries are added directly through the
    /// collection.
    /// </summary>
    private readonly Collection<LogInfor> _privateLogList = new Collection<LogInfor> (false);

    public Collection<LogInfor> LogList {
        get {
            return _privateLogList;
        }
    }
}

public class LogInfor : Context
{
    
    private readonly Property<string> _privateLTitleProperty = new Property<string> ();

    public Property<string> LTitleProperty {
        get {
            return _privateLTitleProperty;
        }
    }

    public string LTitle {
        get {
            return LTitleProperty.GetValue ();
        }
        set {
            LTitleProperty.SetValue (value);
        }
    }

    /// <summary>
    /// The time is kept as display text, so any formatting must happen before it is set.
    /// </summary>
    private readonly Property<string> _privateLTimeProperty = new Property<string> ();

    public Property<string> LTimeProperty {
        get {
            return _privateLTimeProperty;
        }
    }

    public string LTime {
        get {
            return LTimeProperty.GetValue ();
        }
        set {
            LTimeProperty.SetValue (value);
        }
    }

    private readonly Property<string> _privateLContentProperty = new Property<string> ();

    public Property<string> LContentProperty {
        get {
            return _privateLContentProperty;
        }
    }

    public string LContent {
        get {
            return LContentProperty.GetValue ();
        }
        set {
            LContentProperty.SetValue (value);
        }
    }
}
