/*
 * Binding context for the gold egg reward page. Text and flag properties drive labels and button
 * visibility, two collections hold icon and egg entries, and the methods turn clicks into page
 * navigation or server requests. Each property pairs a private EZData field with an accessor for
 * binding and a plain getter and setter. Smashing depends on the free count in
 * StoreMgr.SmashGoldEggNumber: a positive count sends a request with isGet "3", and anything else
 * falls through to PurchaseSmashEggNumber. That method sends the same request code with isGet 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetGoldEggRewardContext : EZData.Context 
{
    EZData.Property<string> _BtName = new EZData.Property<string>();//按钮名字
    public EZData.Property<string> BtnNameProperty
    {
        get { return _BtName; }
    }
    public string BtnName
    {
        get { return _BtName.GetValue(); }
        set { _BtName.SetValue(value); }
    }
    EZData.Property<string> _tipTimes = new EZData.Property<string>();
    public EZData.Property<string> TipTimesProperty
    {
        get { return _tipTimes; }
    }
    public string TipTimes
    {
        get { return _tipTimes.GetValue(); }
        set { _tipTimes.SetValue(value); }
    }
    EZData.Property<string> _leaveTurnTimes = new EZData.Property<string>();
    public EZData.Property<string> LeaveTurnTimesProperty
    {
        get { return _leaveTurnTimes; }
    }
    public string LeaveTurnTimes
    {
        get { return _leaveTurnTimes.GetValue(); }
        set { _leaveTurnTimes.SetValue(value); }
    }
    /// <summary>
    /// IsShowSigleBtn, ShowBack, IsShowTurn and ShowDiamous are plain bool bindings. Nothing in
    /// this class reads or sets them, so whoever fills the context decides what is visible.
    /// </summary>
    EZData.Property<bool> _IsShowSigleBtn = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowSigleBtnProperty
    {
        get { return _IsShowSigleBtn; }
    }
    public bool IsShowSigleBtn
    {
        get { return _IsShowSigleBtn.GetValue(); }
        set { _IsShowSigleBtn.SetValue(value); }
    }

    EZData.Property<bool> _showBack = new EZData.Property<bool>();
    public EZData.Property<bool> ShowBackProperty
    {
        get { return _showBack; }
    }
    public bool ShowBack
    {
        get { return _showBack.GetValue(); }
        set { _showBack.SetValue(value); }
    }
    EZData.Property<bool> _IsShowTurn = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowTurnProperty
    {
        get { return _IsShowTurn; }
    }
    public bool IsShowTurn
    {
        get { return _IsShowTurn.GetValue(); }
        set { _IsShowTurn.SetValue(value); }
    }

    /// <summary>
    /// TrunDiam is text, so any number shown there has to be formatted by whoever sets it.
    /// </summary>
    EZData.Property<string> _trunDiam = new EZData.Property<string>();
    public EZData.Property<string> TrunDiamProperty
    {
        get { return _trunDiam; }
    }
    public string TrunDiam
    {
        get { return _trunDiam.GetValue(); }
        set { _trunDiam.SetValue(value); }
    }

    EZData.Property<bool> _showDiamous = new EZData.Property<bool>();
    public EZData.Property<bool> ShowDiamousProperty
    {
        get { return _showDiamous; }
    }
    public bool ShowDiamous
    {
        get { return _showDiamous.GetValue(); }
        set { _showDiamous.SetValue(value); }
    }



    /// <summary>
    /// Both collections are created once and have no setter, so their contents must be changed in
    /// place. Views stay bound to the same instances for the context's lifetime.
    /// </summary>
    EZData.Collection<SmashEggIconInfor> _iconList = new EZData.Collection<SmashEggIconInfor>(false);//图标列表
    public EZData.Collection<SmashEggIconInfor> IconList
    {
        get
        {
            return _iconList;
        }
    }
    EZData.Collection<SmashEggInfor> _eggList = new EZData.Collection<SmashEggInfor>(false);//蛋列表
    public EZData.Collection<SmashEggInfor> EggList
    {
        get
        {
            return _eggList;
        }
    }
    EZData.Property<string> _effectPath = new EZData.Property<string>();//特效路径
    public EZData.Property<string> EffectProperty
    {
        get { return _effectPath; }
    }
    public string Effect
    {
        get { return _effectPath.GetValue(); }
        set { _effectPath.SetValue(value); }
    }

    EZData.Property<bool> _isHero = new EZData.Property<bool>();
    public EZData.Property<bool> IsHeroProperty
    {
        get { return _isHero; }
    }
    public bool IsHero
    {
        get { return _isHero.GetValue(); }
        set { _isHero.SetValue(value); }
    }
    EZData.Property<string> _heroBg = new EZData.Property<string>();//英雄头像背景图
    public EZData.Property<string> HeroBgProperty
    {
        get { return _heroBg; }
    }
    public string HeroBg
    {
        get { return _heroBg.GetValue(); }
        set { _heroBg.SetValue(value); }
    }
    EZData.Property<string> _heroBox = new EZData.Property<string>();//英雄头像框
    public EZData.Property<string> HeroBoxProperty
    {
        get { return _heroBox; }
    }
    public string HeroBox
    {
        get { return _heroBox.GetValue(); }
        set { _heroBox.SetValue(value); }
    }

    /// <summary>
    /// Both the back click and the finish click end in ToBack on pageGetGoldEggReward, found
    /// through MainPageMgr's context.
    /// </summary>
    public void OnClickBackOrOver()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageGetGoldEggReward.ToBack();
    }

    ////购买金蛋次数
    public void PurchaseSmashEggNumber()
    {
        // The constant is read through ToString and int.Parse. A value that is not an integer
        // string makes int.Parse throw here, and the request below is then not sent.
        int needdiam = int.Parse(DataSingleton<ConstantMgr>.instance.GetValue("poundsEgg_expend_diam").ToString());
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("isGet", 1);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8904", data, true);
    }

    /// <summary>
    /// The choice rests only on the client's copy of the count. A non-empty, non-numeric value
    /// makes int.Parse throw, so neither the smash request nor the purchase request goes out.
    /// </summary>
    public void GotoSmashGoldEgg()
    {
        // An empty SmashGoldEggNumber counts as no free attempt, as on the egg page. At zero or
        // below, a purchase request is sent instead of a smash request.
        if (!string.IsNullOrEmpty(DataSingleton<StoreMgr>.instance.SmashGoldEggNumber) && int.Parse(DataSingleton<StoreMgr>.instance.SmashGoldEggNumber) > 0)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("isGet", "3");
            MonoSingleton<HttpRequestControl>.instance.SendRequest("8904", data, true);
        }
        else
        {
            PurchaseSmashEggNumber();
        }
    }
}
