/*
 * Holds a bindable career and name for one profession entry and forwards clicks on it to handlers
 * on the main page's picture or blacksmith page, each handler receiving the stored Career value.
 */
using System;
using UnityEngine;
using System.Runtime.Remoting.Messaging;
using EZData;
using Debug = Debuger;

public class HeroProCtx : BaseUnitContext
{
	private readonly Property<int> _privateCareerProperty = new Property<int>();

	/// <summary>
	/// 职业
	/// </summary>
	public Property<int> CareerProperty
	{
		get{ return _privateCareerProperty; }
	}

	/// <summary>
	/// 职业
	/// </summary>
	public Int32 Career
	{
		get{ return this.CareerProperty.GetValue(); }
		set{ this.CareerProperty.SetValue(value); }
	}

    private readonly Property<string> _privateNameProperty = new Property<string>();

    /// <summary>
    /// 名称
    /// </summary>
    public Property<string> NameProperty
    {
        get { return _privateNameProperty; }
    }

    /// <summary>
    /// 名称
    /// </summary>
    public String Name
    {
        get { return this.NameProperty.GetValue(); }
        set { this.NameProperty.SetValue(value); }
    }

    /// <summary>
    /// Each handler reads Career at click time, so the page gets the value that was last set or
    /// copied in.
    /// </summary>
    public void OnClickSelectPro()
    {
        MainPageMgr.instance.Context.pagePicture.OnClickSelectPro(Career);
    }

    public void OnClickSelectEquipType()
    {
        MainPageMgr.instance.Context.pagePicture.OnClickSelectEquipType(Career);
    }

    public void OnClickSelectEquipColor()
    {
        MainPageMgr.instance.Context.pageBlacksmith.OnClickSelectEquipColor(Career);
    }

    public void OnClickSuitFilter()
    {
        // The only handler that passes an extra argument, true, along with Career.
        MainPageMgr.instance.Context.pageBlacksmith.RefreshSuitTickets(Career,true);
    }

    public override void Copy(BaseUnitContext source)
    {
        // The cast throws InvalidCastException if the source is not a HeroProCtx, before anything
        // is copied. Career and Name are set first, then base.Copy runs on the same source.
        var item = (HeroProCtx) source;
        Career = item.Career;
        Name = item.Name;
        base.Copy(source);
    }
}
