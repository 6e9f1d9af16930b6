/*
 * Holds the bindable data of a combine exchange page. It keeps a state number, a resource icon and
 * amount, countdown text, a description and a background texture, each as an EZData Property with
 * a plain accessor. It also keeps two collections, one of store items and one of task rows, which
 * are filled in place and have no setters.
 */
using UnityEngine;
using EZData;

public class PageCombineExchangeContext : Context
{
    /// <summary>
    /// Every accessor here reads and writes through its Property, so bindings see each assignment.
    /// </summary>
    Property<int> _privateStateProperty = new Property<int>();
    public Property<int> StateProperty
    {
        get
        {
            return _privateStateProperty;
        }
    }

    public int State
    {
        get
        {
            return StateProperty.GetValue();
        }
        set
        {
            StateProperty.SetValue(value);
        }
    }
    Property<string> _privateResIconProperty = new Property<string>();
    public Property<string> ResIconProperty
    {
        get
        {
            return _privateResIconProperty;
        }
    }

    public string ResIcon
    {
        get
        {
            return ResIconProperty.GetValue();
        }
        set
        {
            ResIconProperty.SetValue(value);
        }
    }
    Property<string> _privateResNumProperty = new Property<string>();
    public Property<string> ResNumProperty
    {
        get
        {
            return _privateResNumProperty;
        }
    }

    public string ResNum
    {
        get
        {
            return ResNumProperty.GetValue();
        }
        set
        {
            ResNumProperty.SetValue(value);
        }
    }
    Property<string> _privateTimeDownProperty = new Property<string>();
    public Property<string> TimeDownProperty
    {
        get
        {
            return _privateTimeDownProperty;
        }
    }

    public string TimeDown
    {
        get
        {
            return TimeDownProperty.GetValue();
        }
        set
        {
            TimeDownProperty.SetValue(value);
        }
    }
    Property<string> _privateDescriptProperty = new Property<string>();
    public Property<string> DescriptProperty
    {
        get
        {
            return _privateDescriptProperty;
        }
    }

    public string Descript
    {
        get
        {
            return DescriptProperty.GetValue();
        }
        set
        {
            DescriptProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Holds the exchange store entries. Each entry carries its own buy and info click handlers.
    /// </summary>
    Collection<CombineExchangeStoreItem> _privateItems = new Collection<CombineExchangeStoreItem>(false);
    public Collection<CombineExchangeStoreItem> Items
    {
        get
        {
            return _privateItems;
        }
    }
    /// <summary>
    /// Holds the task rows. Each row carries its own go-to and claim click handlers.
    /// </summary>
    Collection<CombineExchangeTaskItem> _privateTasks = new Collection<CombineExchangeTaskItem>(false);
    public Collection<CombineExchangeTaskItem> Tasks
    {
        get
        {
            return _privateTasks;
        }
    }

    /// <summary>
    /// Holds the page background as a loaded Texture2D rather than a name, so a binding can show it
    /// directly.
    /// </summary>
    Property<Texture2D> _privateBgTextureProperty = new Property<Texture2D>();
    public Property<Texture2D> BgTextureProperty
    {
        get
        {
            return _privateBgTextureProperty;
        }
    }

    public Texture2D BgTexture
    {
        get
        {
            return BgTextureProperty.GetValue();
        }
        set
        {
            BgTextureProperty.SetValue(value);
        }
    }
}
