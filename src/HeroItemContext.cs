/*
 * Holds the bindable display state for one hero entry. Each value lives in an EZData Property so
 * that bound UI can observe it, and a plain accessor beside each one reads and writes through that
 * same Property. A click on the entry is routed by State: any value other than 1 passes this
 * context to the main page's picture page, while 1 sends a request carrying the Hcid value. The
 * skill list is kept in a Collection alongside the scalar values.
 */
using System;
using System.Collections.Generic;
using EZData;
using UnityEngine;
using Debug = Debuger;

public class HeroItemContext : HeroBottomCtx
{
    /// <summary>
    /// Plain field, not wrapped in a Property, so changing it notifies no binding.
    /// </summary>
    public bool IsAwakeState;

    /// <summary>
    /// Each Property field is created once and is readonly, so bindings attached to the exposed
    /// Property object stay valid for the life of the context, and only the held value changes.
    /// </summary>
    private readonly Property<bool> _privateIsShowProperty = new Property<bool>();

    /// <summary>
    /// 是否显示 
    /// </summary>
    public Property<bool> IsShowProperty
    {
        get { return _privateIsShowProperty; }
    }

    /// <summary>
    /// 是否显示 
    /// </summary>
    public Boolean IsShow
    {
        get { return this.IsShowProperty.GetValue(); }
        // The setter goes through SetValue on IsShowProperty, so assigning IsShow is the same as
        // setting the Property, and any binding sees the change.
        set { this.IsShowProperty.SetValue(value); }
    }

    private readonly Property<string> _privateHeroNameProperty = new Property<string>();

    /// <summary>
    /// 英雄名称
    /// </summary>
    public Property<string> HeroNameProperty
    {
        get { return _privateHeroNameProperty; }
    }

    /// <summary>
    /// 英雄名称
    /// </summary>
    public String HeroName
    {
        get { return this.HeroNameProperty.GetValue(); }
        set { this.HeroNameProperty.SetValue(value); }
    }

    private readonly Property<int> _privateStateProperty = new Property<int>();

    /// <summary>
    /// 状态
    /// </summary>
    public Property<int> StateProperty
    {
        get { return _privateStateProperty; }
    }

    /// <summary>
    /// 状态
    /// </summary>
    public Int32 State
    {
        get { return this.StateProperty.GetValue(); }
        set { this.StateProperty.SetValue(value); }
    }

    private readonly Property<string> _privateStoneTexProperty = new Property<string>();

    /// <summary>
    /// 图片显示
    /// </summary>
    public Property<string> StoneTexProperty
    {
        get { return _privateStoneTexProperty; }
    }

    /// <summary>
    /// 图片显示
    /// </summary>
    public System.String StoneTex
    {
        get { return this.StoneTexProperty.GetValue(); }
        set { this.StoneTexProperty.SetValue(value); }
    }

    private readonly Property<int> _privateHaveStoneProperty = new Property<int>();

    /// <summary>
    /// 剩余石头
    /// </summary>
    public Property<int> HaveStoneProperty
    {
        get { return _privateHaveStoneProperty; }
    }

    /// <summary>
    /// 剩余石头
    /// </summary>
    public Int32 HaveStone
    {
        get { return this.HaveStoneProperty.GetValue(); }
        set { this.HaveStoneProperty.SetValue(value); }
    }

    private readonly Property<int> _privateWeightProperty = new Property<int>();

    /// <summary>
    /// 稀有度
    /// </summary>
    public Property<int> WeightProperty
    {
        get { return _privateWeightProperty; }
    }

    /// <summary>
    /// 稀有度
    /// </summary>
    public Int32 Weight
    {
        get { return this.WeightProperty.GetValue(); }
        set { this.WeightProperty.SetValue(value); }
    }

    private readonly Property<string> _privateStarLvProperty = new Property<string>();

    /// <summary>
    /// 星级
    /// </summary>
    public Property<string> StarLvProperty
    {
        get { return _privateStarLvProperty; }
    }

    /// <summary>
    /// 星级
    /// </summary>
    public String StarLv
    {
        get { return this.StarLvProperty.GetValue(); }
        set { this.StarLvProperty.SetValue(value); }
    }

    private readonly Property<float> _privateStoneProgressProperty = new Property<float>();

    /// <summary>
    /// 石头进度
    /// </summary>
    public Property<float> StoneProgressProperty
    {
        get { return _privateStoneProgressProperty; }
    }

    /// <summary>
    /// 石头进度
    /// </summary>
    public Single StoneProgress
    {
        // Unlike the other numeric values, which are int, the progress is stored as a float.
        get { return this.StoneProgressProperty.GetValue(); }
        set { this.StoneProgressProperty.SetValue(value); }
    }

    private readonly Property<int> _privateCareerProperty = new Property<int>();

    /// <summary>
    /// 职业
    /// </summary>
    public Property<int> CareerProperty
    {
        get { return _privateCareerProperty; }
    }

    /// <summary>
    /// 职业
    /// </summary>
    public Int32 Career
    {
        get { return this.CareerProperty.GetValue(); }
        set { this.CareerProperty.SetValue(value); }
    }

    private readonly Property<string> _privateStoneNameProperty = new Property<string>();

    /// <summary>
    /// StoneName and StoneIcon follow the same Property-plus-accessor pattern as the values above.
    /// </summary>
    public Property<string> StoneNameProperty
    {
        get { return _privateStoneNameProperty; }
    }

    public String StoneName
    {
        get { return this.StoneNameProperty.GetValue(); }
        set { this.StoneNameProperty.SetValue(value); }
    }

    private readonly Property<string> _privateStoneIconProperty = new Property<string>();

    public Property<string> StoneIconProperty
    {
        get { return _privateStoneIconProperty; }
    }

    public String StoneIcon
    {
        get { return this.StoneIconProperty.GetValue(); }
        set { this.StoneIconProperty.SetValue(value); }
    }

    /// <summary>
    /// Readonly, so the same Collection instance is always exposed, and its contents are changed
    /// rather than replaced.
    /// </summary>
    private readonly Collection<SkillItem> _privateSkillCollection = new Collection<SkillItem>(false);

    /// <summary>
    /// Hero技能集合
    /// </summary>
    public Collection<SkillItem> SkillCollection
    {
        get { return _privateSkillCollection; }
    }

    /// <summary>
    /// GetNewHero sends this value under the key "cid".
    /// </summary>
    private readonly Property<string> _privateHcidProperty = new Property<string>();

    /// <summary>
    /// cid
    /// </summary>
    public Property<string> HcidProperty
    {
        get { return _privateHcidProperty; }
    }

    /// <summary>
    /// cid
    /// </summary>
    public String Hcid
    {
        get { return this.HcidProperty.GetValue(); }
        set { this.HcidProperty.SetValue(value); }
    }

    /// <summary>
    /// Branches on State. For example, with State 0 or 2 the click goes to the picture page
    /// together with this context, and only State 1 triggers GetNewHero.
    /// </summary>
    public void OnClickHero()
    {
        if (State != 1)
        {
            MainPageMgr.instance.Context.pagePicture.OnClickHero(this);
        }
        else
        {
            GetNewHero();
        }
    }

    private void GetNewHero()
    {
        // Builds a one-entry request keyed "cid" from the current Hcid and sends it under the code
        // "6000" with the flag true. Nothing here reads a reply or changes State afterwards.
        Dictionary<string, object> req = new Dictionary<string, object>();
        req.Add("cid", Hcid);
        HttpRequestControl.instance.SendRequest("6000", req, true);
    }
}
