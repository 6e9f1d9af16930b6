/*
 * Shows the climb-tower buff choice. PageAddBuff reads the buff list for the current climb level,
 * fills three SimpleBuffContext slots with an icon texture, a name, a description and a label
 * colour, and counts down ten seconds in HoldTime. Choosing a buff through OnClickSelectBuff, or
 * reaching the end of the countdown, loads that buff's effect prefab into
 * ClimbFightUI.PlayerEffect and sends request "2172" with the climb level and buff ID; on timeout
 * the first slot's buff is used. A "ClimbAddBuffs" message stops the countdown and destroys the
 * page.
 */
using System;
using System.Collections.Generic;
using EZData;
using UnityEngine;

public class SimpleBuffContext : Context
{
    private readonly Property<string> _privateBuffTitleProperty = new Property<string>();
    private readonly Property<string> _privateBuffDesProperty = new Property<string>();
    private readonly Property<string> _privateBuffBgProperty = new Property<string>();
    private readonly Property<Texture2D> _privateAddBuffBgProperty = new Property<Texture2D>();
    #region Context Accessors
    /// <summary>
    /// A plain field, not a bound property, so the view does not see it. It holds the buff ID taken
    /// from the '&amp;'-separated list, which serves as the HaloMgr key and is sent as buffId.
    /// </summary>
    public string buffValue = string.Empty;

    // Title
    public Property<string> BuffTitleProperty { get { return _privateBuffTitleProperty; } }
    public string BuffTitle
    {
        get { return BuffTitleProperty.GetValue(); }
        set { BuffTitleProperty.SetValue(value); }
    }

    // Des
    public Property<string> BuffDesProperty { get { return _privateBuffDesProperty; } }
    public string BuffDes
    {
        get { return BuffDesProperty.GetValue(); }
        set { BuffDesProperty.SetValue(value); }
    }
    // Bg
    public Property<string> BuffBgProperty { get { return _privateBuffBgProperty; } }
    public string BuffBg
    {
        get { return BuffBgProperty.GetValue(); }
        set { BuffBgProperty.SetValue(value); }
    }
    public Property<Texture2D> AddBuffBgProperty { get { return _privateAddBuffBgProperty; } }
    public Texture2D AddBuffBg
    {
        get { return AddBuffBgProperty.GetValue(); }
        set { AddBuffBgProperty.SetValue(value); }
    }
    #endregion
    #region Client code
    /// <summary>
    /// The buff's icon value serves as both the texture name in BindBuffData and the prefab path
    /// here. The request matches the one Update sends on timeout.
    /// </summary>
    public void OnClickSelectBuff()
    {
        string effPath = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(buffValue, HaloKey.icon);
       

        MonoSingleton<ClimbFightUI>.instance.PlayerEffect = MonoSingleton<ResourceManager>.instance.Load("Prefabs/"+effPath, typeof(GameObject), false, false) as GameObject;
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("level", MonoSingleton<GameControl>.instance.ClimbId);
        dic.Add("buffId", buffValue);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2172", dic, true);
    }

    #endregion Client code

}




public class  AddBuffContext :Context
{
    private readonly Property<string> _privateHoldTimeProperty = new Property<string>();
    /// <summary>
    /// The three child contexts are created here so they exist before PageAddBuff.Awake binds the
    /// view.
    /// </summary>
    public AddBuffContext()
    {
        Buff01 = new SimpleBuffContext();
        Buff02 = new SimpleBuffContext();
        Buff03 = new SimpleBuffContext();
    }
	#region Context Accessors
	public Property<string> HoldTimeProperty { get { return _privateHoldTimeProperty; } }
    public string HoldTime
    {
        get { return HoldTimeProperty.GetValue(); }
        set { HoldTimeProperty.SetValue(value); }
    }

    public SimpleBuffContext Buff01 { get; private set; }

    public SimpleBuffContext Buff02 { get; private set; }

    public SimpleBuffContext Buff03 { get; private set; }
    #endregion
}



public class PageAddBuff : MonoSingleton<PageAddBuff>
{


    public NguiRootContext View;

    public UILabel Label1;

    public UILabel Label2;

    public UILabel Label3;

    public UIPlayTween pt;

    private AddBuffContext context;

    void Awake()
    {
        // The context is built and bound before BindBuffData writes the slot data into it.
        context = new AddBuffContext();
        View.SetContext(context);
        BindBuffData();
        // Added in Awake and removed in OnDestroy, so a destroyed page no longer receives the
        // broadcast.
        Messenger.AddListener("ClimbAddBuffs", ClimbAddBuffs);
    }
    void OnDestroy()
    {
        Messenger.RemoveListener("ClimbAddBuffs", ClimbAddBuffs);
    }
    void ClimbAddBuffs()
    {
        // Clearing the flag first stops Update's countdown, since Unity only destroys the object
        // at the end of the frame.
        AuClickBuff = false;
        Destroy(gameObject);
    }



    private float tempTime = 0;

    bool AuClickBuff = true;
    
                             
    private void BindBuffData()
    {

        // Unity objects convert to bool, so this is true when pt is assigned; the tween then plays
        // forward.
        if (!pt == false)
        {
            pt.Play(true);
        }
        // The buffs value is split on '&' and its first three entries fill the slots in order;
        // fewer than three entries makes the indexing throw.
        string buffList = DataSingleton<climbTowerMgr>.instance._GetValueByPropertyName(MonoSingleton<GameControl>.instance.ClimbId, climbTowerKey.buffs);
        string tempBuff01 = buffList.Split('&')[0];
        string temp01 = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(tempBuff01, HaloKey.icon);
        context.Buff01.AddBuffBg = MonoSingleton<ResourceManager>.instance.Load("Textures/"+temp01, typeof(Texture2D), false, true) as Texture2D;
        context.Buff01.BuffTitle = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(tempBuff01, HaloKey.name);
        context.Buff01.BuffDes = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(tempBuff01, HaloKey.descript);
        context.Buff01.buffValue = tempBuff01;
        Label1.gradientBottom = GetLabelColor(temp01);

        string tempBuff02 = buffList.Split('&')[1];
        string temp02 = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(tempBuff02, HaloKey.icon);
        context.Buff02.AddBuffBg = MonoSingleton<ResourceManager>.instance.Load("Textures/" + temp02, typeof(Texture2D), false, true) as Texture2D;
        context.Buff02.BuffTitle = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(tempBuff02, HaloKey.name);
        context.Buff02.BuffDes = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(tempBuff02, HaloKey.descript);
        context.Buff02.buffValue = tempBuff02;
        Label2.gradientBottom = GetLabelColor(temp02);

        string tempBuff03 = buffList.Split('&')[2];
        string temp03 = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(tempBuff03, HaloKey.icon);
        context.Buff03.AddBuffBg = MonoSingleton<ResourceManager>.instance.Load("Textures/" + temp03, typeof(Texture2D), false, true) as Texture2D;
        context.Buff03.BuffTitle = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(tempBuff03, HaloKey.name);
        context.Buff03.BuffDes = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(tempBuff03, HaloKey.descript);
        context.Buff03.buffValue = tempBuff03;
        Label3.gradientBottom = GetLabelColor(temp03);

    }
    Color GetLabelColor(string bgName)
    {
        Color newColor = Color.white;
        // The last character of the icon name selects one of five fixed colours; other digits keep
        // white, and a non-digit makes int.Parse throw.
        int bgLength = int.Parse(bgName.Substring(bgName.Length - 1, 1));
        switch (bgLength)
        {
            case 1:
                newColor = new Color(1f,0.5294118f, 0.5294118f );
                break;
            
            case 2:
                newColor = new Color(0.30980393f, 0.827451f, 0.5294118f);
                break;

            case 3:
                newColor = new Color(0.17254902f, 0.90588236f, 0.20784314f );
                break;
            case 4:
                newColor = new Color(1f, 0.92941177f , 0f );
                break;
            case 5:
                newColor = new Color(1f, 0.30980393f, 0.9529412f );
                break;
        }
        return newColor;
        
    }
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (AuClickBuff)
        {
            tempTime += Time.deltaTime;
            // Truncating 11 minus elapsed time shows 10 at 0.2 s and 1 at 9.5 s.
            context.HoldTime = ((int)(10 - tempTime + 1)).ToString();
            // After 10 seconds the first slot's buff is chosen, and the flag is cleared so the
            // request is sent only once.
            if (tempTime >= 10)
            {
                string effPath = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(context.Buff01.buffValue, HaloKey.icon);
                

                MonoSingleton<ClimbFightUI>.instance.PlayerEffect = MonoSingleton<ResourceManager>.instance.Load("Prefabs/" + effPath, typeof(GameObject), false, false) as GameObject;
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("level", MonoSingleton<GameControl>.instance.ClimbId);
                dic.Add("buffId", context.Buff01.buffValue);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("2172", dic, true);
                AuClickBuff = false;
            }
        }
	}



}
