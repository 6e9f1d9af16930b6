/*
 * Holds the display state of one red-bag entry as observable EZData properties and forwards button
 * clicks to other managers using the entry's RecordId. Each value has three parts: a private
 * Property<T> field, a public accessor that returns that Property object for binding, and a plain
 * property that reads and writes it through GetValue and SetValue. GeReward stores the id on the
 * ActivityRewardMgr singleton and sends request "8929". The two click handlers pass the id to
 * pageRedBagManage on MainPageMgr. Copy overwrites this entry's values from another CurrentRbInfor
 * and then runs the base copy.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;

public class CurrentRbInfor : BaseItemContext
{
	/// <summary>
	/// The backing Property objects are readonly and created once per instance, so a binding made
	/// through one of the ...Property accessors keeps seeing later SetValue calls for as long as
	/// this entry lives.
	/// </summary>
	private readonly EZData.Property<string> _privateItemIconProperty = new Property<string>();
	private readonly EZData.Property<string> _privateUserNameProperty = new Property<string>();
	private readonly EZData.Property<string> _privateRbIconProperty = new Property<string>();
	private readonly EZData.Property<string> _privateRbNameProperty = new Property<string>();
	private readonly EZData.Property<string> _privateStateNameProperty = new Property<string>();
	private readonly EZData.Property<string> _privateBtnIconProperty = new Property<string>();
	private readonly EZData.Property<string> _privateBtnNameProperty = new Property<string>();
	private readonly EZData.Property<UnityEngine.Color> _privateBtnNameColorProperty = new Property<UnityEngine.Color>();
	private readonly EZData.Property<string> _privateLeftNumberProperty = new Property<string>();
	private readonly EZData.Property<bool> _privateSelectBoxProperty = new Property<bool>();
	private readonly EZData.Property<bool> _privatecanReceiveProperty = new Property<bool>();
	
	/// <summary>
	/// RecordId is a plain field rather than a Property, so changing it notifies nothing. It
	/// defaults to an empty string and is the id used by GeReward and both click handlers.
	/// </summary>
	public string RecordId = "";
	
    /// <summary>
    /// Returns the Property object itself rather than its value; ItemIcon below is the value view
    /// over the same object.
    /// </summary>
    public EZData.Property<string> ItemIconProperty {
        get {
            return this._privateItemIconProperty;
        }
    }
        /// <summary>
    /// ItemIcon 的属性
    /// </summary>
    public string ItemIcon  {
        get
        {
            return this.ItemIconProperty.GetValue();
        }
        set
        {
            this.ItemIconProperty.SetValue(value);
        }
    }    
    public EZData.Property<string> UserNameProperty {
        get {
            return this._privateUserNameProperty;
        }
    }
        /// <summary>
    /// UserName 的属性
    /// </summary>
    public string UserName  {
        get
        {
            return this.UserNameProperty.GetValue();
        }
        set
        {
            this.UserNameProperty.SetValue(value);
        }
    }    
    public EZData.Property<string> RbIconProperty {
        get {
            return this._privateRbIconProperty;
        }
    }
        /// <summary>
    /// RbIcon 的属性
    /// </summary>
    public string RbIcon  {
        get
        {
            return this.RbIconProperty.GetValue();
        }
        set
        {
            this.RbIconProperty.SetValue(value);
        }
    }    
    public EZData.Property<string> RbNameProperty {
        get {
            return this._privateRbNameProperty;
        }
    }
        /// <summary>
    /// RbName 的属性
    /// </summary>
    public string RbName  {
        get
        {
            return this.RbNameProperty.GetValue();
        }
        set
        {
            this.RbNameProperty.SetValue(value);
        }
    }    
    public EZData.Property<string> StateNameProperty {
        get {
            return this._privateStateNameProperty;
        }
    }
        /// <summary>
    /// StateName 的属性
    /// </summary>
    public string StateName  {
        get
        {
            return this.StateNameProperty.GetValue();
        }
        set
        {
            this.StateNameProperty.SetValue(value);
        }
    }    
    public EZData.Property<string> BtnIconProperty {
        get {
            return this._privateBtnIconProperty;
        }
    }
        /// <summary>
    /// BtnIcon 的属性
    /// </summary>
    public string BtnIcon  {
        get
        {
            return this.BtnIconProperty.GetValue();
        }
        set
        {
            this.BtnIconProperty.SetValue(value);
        }
    }    
    public EZData.Property<string> BtnNameProperty {
        get {
            return this._privateBtnNameProperty;
        }
    }
        /// <summary>
    /// BtnName 的属性
    /// </summary>
    public string BtnName  {
        get
        {
            return this.BtnNameProperty.GetValue();
        }
        set
        {
            this.BtnNameProperty.SetValue(value);
        }
    }    
    /// <summary>
    /// Follows the same pattern as the string values but holds a UnityEngine.Color, a struct, so
    /// BtnNameColor hands back a copy of the stored color.
    /// </summary>
    public EZData.Property<UnityEngine.Color> BtnNameColorProperty {
        get {
            return this._privateBtnNameColorProperty;
        }
    }
        /// <summary>
    /// BtnNameColor 的属性
    /// </summary>
    public UnityEngine.Color BtnNameColor  {
        get
        {
            return this.BtnNameColorProperty.GetValue();
        }
        set
        {
            this.BtnNameColorProperty.SetValue(value);
        }
    }    
    public EZData.Property<string> LeftNumberProperty {
        get {
            return this._privateLeftNumberProperty;
        }
    }
        /// <summary>
    /// LeftNumber 的属性
    /// </summary>
    public string LeftNumber  {
        get
        {
            return this.LeftNumberProperty.GetValue();
        }
        set
        {
            this.LeftNumberProperty.SetValue(value);
        }
    }    
    public EZData.Property<bool> SelectBoxProperty {
        get {
            return this._privateSelectBoxProperty;
        }
    }
        /// <summary>
    /// SelectBox 的属性
    /// </summary>
    public bool SelectBox  {
        get
        {
            return this.SelectBoxProperty.GetValue();
        }
        set
        {
            this.SelectBoxProperty.SetValue(value);
        }
    }    
    /// <summary>
    /// The lower-case name is kept as declared, so bindings must use canReceiveProperty with
    /// exactly this casing.
    /// </summary>
    public EZData.Property<bool> canReceiveProperty {
        get {
            return this._privatecanReceiveProperty;
        }
    }
        /// <summary>
    /// canReceive 的属性
    /// </summary>
    public bool canReceive  {
        get
        {
            return this.canReceiveProperty.GetValue();
        }
        set
        {
            this.canReceiveProperty.SetValue(value);
        }
    }    
	/// <summary>
	/// Sends the reward request for this entry. If RecordId is still empty, both the manager field
	/// and the "redBagId" entry receive the empty string.
	/// </summary>
	public void GeReward()
	{
		// The id is written to the ActivityRewardMgr singleton before SendRequest is called, so it
		// is already in place when the request goes out.
		DataSingleton<ActivityRewardMgr>.instance.redBagId = RecordId;
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		// Dictionary.Add throws on a duplicate key, but this dictionary is new and holds only this
		// one entry.
		dictionary.Add("redBagId", RecordId);
		// The request code "8929" and the true flag are passed as they are; the dictionary carries
		// the id under the key "redBagId".
		MonoSingleton<HttpRequestControl>.instance.SendRequest ("8929", dictionary, true);
	}
    public void OnClickBanner()
    {
        // Passes only RecordId, not the displayed values, to BindQHBInforData on the red-bag page
        // reached through MainPageMgr's Context.
        MonoSingleton<MainPageMgr>.instance.Context.pageRedBagManage.BindQHBInforData(RecordId);            
    }
	
	public void OnClickMyRBDetail(){
        // Takes the same route as OnClickBanner but calls BindMyRBDetail with the id.
        MonoSingleton<MainPageMgr> .instance.Context.pageRedBagManage.BindMyRBDetail (RecordId);
	}
	/// <summary>
	/// Writes the source's values into this entry through the setters, so each goes through
	/// SetValue on this entry's own Property objects, and calls the base Copy last.
	/// </summary>
	public override void Copy(BaseUnitContext source)
	{
		// A source that is not a CurrentRbInfor makes this cast throw InvalidCastException. A null
		// source passes the cast and fails at the first member read.
		CurrentRbInfor currentRbInfor = (CurrentRbInfor)(object)source;
		canReceive = currentRbInfor.canReceive;
		ItemIcon = currentRbInfor.ItemIcon;
		RecordId = currentRbInfor.RecordId;
		UserName = currentRbInfor.UserName;
		RbIcon = currentRbInfor.RbIcon;
		RbName = currentRbInfor.RbName;
		StateName = currentRbInfor.StateName;
		BtnIcon = currentRbInfor.BtnIcon;
		BtnName = currentRbInfor.BtnName;
		BtnNameColor = currentRbInfor.BtnNameColor;
		LeftNumber = currentRbInfor.LeftNumber;
		// This runs after the assignments above, so base Copy sees this entry already holding the
		// source's values.
		base.Copy(source);
	}
}
