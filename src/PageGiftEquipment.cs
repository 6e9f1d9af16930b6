/*
 * Shows a one-off equipment gift. Awake creates the page's own context, binds it to the View, and
 * fills the icon, name and description from tables. Start plays the slide-in tween, and Confirm
 * closes the page through CommonPageMgr. Each context property wraps an EZData Property, so
 * setting the plain string updates what the view shows.
 */
using EZData;
using UnityEngine;

public class PageGiftEquipmentContext:Context
{
    readonly Property<string> _privateEquipmentNameProperty = new Property<string>();

    public Property<string> EquipmentNameProperty
    {
        get
        {
            return _privateEquipmentNameProperty;
        }
    }

    public string EquipmentName
    {
        get
        {
            return EquipmentNameProperty.GetValue();
        }
        set
        {
            EquipmentNameProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateEquipmentIconProperty = new Property<string>();

    public Property<string> EquipmentIconProperty
    {
        get
        {
            return _privateEquipmentIconProperty;
        }
    }

    public string EquipmentIcon
    {
        get
        {
            return EquipmentIconProperty.GetValue();
        }
        set
        {
            EquipmentIconProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateDescriptProperty = new Property<string>();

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

    public void OnClickConfirm()
    {
        Debuger.Log("点击确认!");
        MonoSingleton<CommonPageMgr>.instance.BringPageGiftEquipment(false);
    }

}

public class PageGiftEquipment : TweenPage
{
    public NguiRootContext View;
    public PageGiftEquipmentContext Context;

    UIPlayTween ut;
    TweenPosition tp;

    void Awake()
    {
        base.Awake();
        Context = new PageGiftEquipmentContext();
        // View must be assigned in the scene; if it is null, this call throws.
        View.SetContext(Context);

        // Start plays this tween, so the TweenPosition must sit on the same object.
        tp = this.GetComponent<TweenPosition>();
        InitDataBanding();
    }

    void InitDataBanding()
    {
		string resultStr =  DataSingleton<SceneTypeTeachMgr>. instance._GetValueByPropertyName("10212",SceneTypeKey.dropItem4);//读取表格

		// The first '&'-separated part is the equipment id. It serves both as the icon name and as
		// the key for the equipment's name in EquipMgr. With no '&', it is the whole string.
		string[] splitStr = resultStr.Split ('&');
		Debuger.Log ("equipments : "+splitStr[0]);
		Context.EquipmentIcon = splitStr[0];  //将读取的string 赋值给  icon

		string equipmentName =	DataSingleton<EquipMgr>.instance._GetValueByPropertyName(splitStr[0],EquipKey.name);
		Debuger.Log ("equipments name : "+ equipmentName);
		Context.EquipmentName = equipmentName;

		Context.Descript = DataSingleton<LocalizationMgr>.instance.GetValue ("PageGiftEquipment_Descript");  
    }

    void Start()
    {
		tp.PlayForward();  //播放一次
    }


}
