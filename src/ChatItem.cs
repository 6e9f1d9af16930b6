/*
 * Holds one chat message as a bindable EZData context. Most displayed values are Property objects,
 * each reached through an XxxProperty getter for binding and a plain Xxx accessor that reads and
 * writes through GetValue and SetValue. The voice bytes, voice time and chat position are plain
 * fields. Copy makes this item take on all of another ChatItem's values, including its nested text
 * list. The two click handlers turn UI clicks into actions: one asks the server for the sender's
 * info, the other passes the item to the chat view chosen by chatPos.
 */
using EZData;
using System.Collections.Generic;
using UnityEngine;

public class ChatItem : BaseUnitContext
{
    /// <summary>
    /// Child text contexts of the message. The field is readonly, so Copy refills this same
    /// collection from the source's list instead of replacing it.
    /// </summary>
    private readonly Collection<ChatTextItem> _privateTextList = new Collection<ChatTextItem>(false);
    /// <summary>
    /// Each readonly Property field from here on backs one public pair: XxxProperty returns the
    /// Property object itself, and Xxx reads or writes its value.
    /// </summary>
    private readonly Property<bool> _privateIsLeftProperty = new Property<bool>();
    private readonly Property<int> _privateStateProperty = new Property<int>();
    private readonly Property<string> _privateIconProperty = new Property<string>();
    private readonly Property<string> _privateHeroBgProperty = new Property<string>();
    private readonly Property<string> _privateHeroBoxProperty = new Property<string>();
    private readonly Property<string> _privateLevelProperty = new Property<string>();
    private readonly Property<string> _privateNameProperty = new Property<string>();
    private readonly Property<string> _privateVipLevelProperty = new Property<string>();
    private readonly Property<string> _privateSocietyProperty = new Property<string>();
    private readonly Property<string> _privateSayTimeProperty = new Property<string>();
    private readonly Property<string> _privateSayTextProperty = new Property<string>();
    private readonly Property<string> _privateVoiceSecProperty = new Property<string>();
    private readonly Property<Color> _privateFontColorProperty = new Property<Color>();
    private readonly Property<Color> _privateNameColorProperty = new Property<Color>();
    private readonly Property<string> _privateBackgroundProperty = new Property<string>();
    private readonly Property<string> _privateWightHeightProperty = new Property<string>();
    /// <summary>
    /// Voice bytes are kept outside the Property system. Copy assigns the array reference, so after
    /// a copy both items point to the same array.
    /// </summary>
    public byte[] VoiceData;
    private readonly Property<bool> _privateIsListenProperty = new Property<bool>();
    /// <summary>
    /// Selects which chat view OnClickListen forwards to through UserChatMgr.getChatView.
    /// </summary>
    public ChatPostion chatPos;
    public float VoiceTime;
    private readonly Property<string> _privateStageProperty = new Property<string>();
    
    /// <summary>
    /// Returns the collection itself, so callers change its contents in place. There is no setter
    /// because the backing field is readonly.
    /// </summary>
    public Collection<ChatTextItem> TextList
    {
        get
        {
            return this._privateTextList;
        }
    }

    public Property<bool> IsLeftProperty
    {
        get
        {
            return this._privateIsLeftProperty;
        }
    }

    public bool IsLeft
    {
        get
        {
            return this.IsLeftProperty.GetValue();
        }
        set
        {
            this.IsLeftProperty.SetValue(value);
        }
    }

    public Property<int> StateProperty
    {
        get
        {
            return this._privateStateProperty;
        }
    }

    public int State
    {
        get
        {
            return this.StateProperty.GetValue();
        }
        set
        {
            this.StateProperty.SetValue(value);
        }
    }

    public Property<string> IconProperty
    {
        get
        {
            return this._privateIconProperty;
        }
    }

    public string Icon
    {
        get
        {
            return this.IconProperty.GetValue();
        }
        set
        {
            this.IconProperty.SetValue(value);
        }
    }

    public Property<string> HeroBgProperty
    {
        get
        {
            return this._privateHeroBgProperty;
        }
    }

    public string HeroBg
    {
        get
        {
            return this.HeroBgProperty.GetValue();
        }
        set
        {
            this.HeroBgProperty.SetValue(value);
        }
    }

    public Property<string> HeroBoxProperty
    {
        get
        {
            return this._privateHeroBoxProperty;
        }
    }

    public string HeroBox
    {
        get
        {
            return this.HeroBoxProperty.GetValue();
        }
        set
        {
            this.HeroBoxProperty.SetValue(value);
        }
    }

    public Property<string> LevelProperty
    {
        get
        {
            return this._privateLevelProperty;
        }
    }

    public string Level
    {
        get
        {
            return this.LevelProperty.GetValue();
        }
        set
        {
            this.LevelProperty.SetValue(value);
        }
    }

    public Property<string> NameProperty
    {
        get
        {
            return this._privateNameProperty;
        }
    }

    public string Name
    {
        get
        {
            return this.NameProperty.GetValue();
        }
        set
        {
            this.NameProperty.SetValue(value);
        }
    }

    public Property<string> VipLevelProperty
    {
        get
        {
            return this._privateVipLevelProperty;
        }
    }

    public string VipLevel
    {
        get
        {
            return this.VipLevelProperty.GetValue();
        }
        set
        {
            this.VipLevelProperty.SetValue(value);
        }
    }

    public Property<string> SocietyProperty
    {
        get
        {
            return this._privateSocietyProperty;
        }
    }

    public string Society
    {
        get
        {
            return this.SocietyProperty.GetValue();
        }
        set
        {
            this.SocietyProperty.SetValue(value);
        }
    }

    public Property<string> SayTimeProperty
    {
        get
        {
            return this._privateSayTimeProperty;
        }
    }

    public string SayTime
    {
        get
        {
            return this.SayTimeProperty.GetValue();
        }
        set
        {
            this.SayTimeProperty.SetValue(value);
        }
    }

    public Property<string> SayTextProperty
    {
        get
        {
            return this._privateSayTextProperty;
        }
    }

    public string SayText
    {
        get
        {
            return this.SayTextProperty.GetValue();
        }
        set
        {
            this.SayTextProperty.SetValue(value);
        }
    }

    public Property<string> VoiceSecProperty
    {
        get
        {
            return this._privateVoiceSecProperty;
        }
    }

    public string VoiceSec
    {
        get
        {
            return this.VoiceSecProperty.GetValue();
        }
        set
        {
            this.VoiceSecProperty.SetValue(value);
        }
    }

    public Property<Color> FontColorProperty
    {
        get
        {
            return this._privateFontColorProperty;
        }
    }

    public Color FontColor
    {
        get
        {
            return this.FontColorProperty.GetValue();
        }
        set
        {
            this.FontColorProperty.SetValue(value);
        }
    }

    public Property<Color> NameColorProperty
    {
        get
        {
            return this._privateNameColorProperty;
        }
    }

    public Color NameColor
    {
        get
        {
            return this.NameColorProperty.GetValue();
        }
        set
        {
            this.NameColorProperty.SetValue(value);
        }
    }

    public Property<string> BackgroundProperty
    {
        get
        {
            return this._privateBackgroundProperty;
        }
    }

    public string Background
    {
        get
        {
            return this.BackgroundProperty.GetValue();
        }
        set
        {
            this.BackgroundProperty.SetValue(value);
        }
    }

    public Property<string> WightHeightProperty
    {
        get
        {
            return this._privateWightHeightProperty;
        }
    }

    public string WightHeight
    {
        get
        {
            return this.WightHeightProperty.GetValue();
        }
        set
        {
            this.WightHeightProperty.SetValue(value);
            // Unlike every other setter in this class, this one also calls OnValueChanged
            // explicitly after SetValue.
            this.WightHeightProperty.OnValueChanged();
        }
    }

    public Property<bool> IsListenProperty
    {
        get
        {
            return this._privateIsListenProperty;
        }
    }

    public bool IsListen
    {
        get
        {
            return this.IsListenProperty.GetValue();
        }
        set
        {
            this.IsListenProperty.SetValue(value);
        }
    }

    public Property<string> StageProperty
    {
        get
        {
            return this._privateStageProperty;
        }
    }

    public string Stage
    {
        get
        {
            return this.StageProperty.GetValue();
        }
        set
        {
            this.StageProperty.SetValue(value);
        }
    }
    
    /// <summary>
    /// Calls base.Copy first for the inherited values. The direct cast then throws
    /// InvalidCastException when source is not a ChatItem. Values go through the public setters, so
    /// assigning WightHeight here also fires its explicit OnValueChanged call.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        base.Copy(source);
        ChatItem chatItem = (ChatItem) source;
        this.Stage = chatItem.Stage;
        this.IsLeft = chatItem.IsLeft;
        this.VoiceSec = chatItem.VoiceSec;
        this.SayText = chatItem.SayText;
        this.SayTime = chatItem.SayTime;
        this.Society = chatItem.Society;
        this.VipLevel = chatItem.VipLevel;
        this.Name = chatItem.Name;
        this.Level = chatItem.Level;
        this.Icon = chatItem.Icon;
        this.HeroBg = chatItem.HeroBg;
        this.HeroBox = chatItem.HeroBox;
        this.State = chatItem.State;
        this.Level = chatItem.Level;
        this.VoiceSec = chatItem.VoiceSec;
        // Shares the source's array reference rather than duplicating the bytes, so later changes
        // to the array's contents show in both items.
        this.VoiceData = chatItem.VoiceData;
        this.IsListen = chatItem.IsListen;
        this.VoiceTime = chatItem.VoiceTime;
        this.WightHeight = chatItem.WightHeight;
        this.FontColor = chatItem.FontColor;
        this.Background = chatItem.Background;
        this.NameColor = chatItem.NameColor;
        this.chatPos = chatItem.chatPos;
        // Copying goes through Tools.CopyContextList into this item's own readonly collection, so
        // the two items keep separate lists.
        Tools.CopyContextList<ChatTextItem>(chatItem.TextList, this.TextList);
    }

    /// <summary>
    /// Sends a lookup only when IsLeft is true and ID is neither "0" nor "-1". For example, IsLeft
    /// true with ID "1234" sends the request, while IsLeft true with ID "-1" or IsLeft false
    /// returns without doing anything.
    /// </summary>
    public void OnClickLookInfo()
    {
        if (!this.IsLeft ||( this.ID == "0" || this.ID == "-1"))
            return;
        // The target is this item's ID (inherited from BaseUnitContext). The title text comes from
        // LocalizationMgr by key, so it follows the current language.
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("targetUid", this.ID);
        parameters.Add("title", DataSingleton<LocalizationMgr>.instance.GetValue("人物信息"));
        // Passes the request code as the string "7108", together with the parameter dictionary and
        // true, to HttpRequestControl.SendRequest.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7108", parameters, true);
    }

    public void OnClickListen()
    {
        // Resolves the chat view for this item's chatPos and hands it the whole item, so the view
        // can read VoiceData and the other values it needs.
        MonoSingleton<UserChatMgr>.instance.getChatView(this.chatPos).OnClickListen(this);
    }
}
