/*
 * Drives the forecast page's submit flow and defines the list row used to pick a guild for each
 * ranking slot. SendForecastData first checks the user's gold against CostGold. It then walks
 * every Guild_battle_rankMgr record, asks GuildBattleForecastMgr for the ranking chosen for that
 * gid, and collects the non-empty ones into Dics. Only when every record has a ranking does it
 * open a two-button alert, whose confirm callback SendForeCase posts Dics as request 7238;
 * otherwise a text tip is shown. SelectGuildInfor rows open the select page for their RankingID.
 */
using System.Collections.Generic;
using EZData;
using UnityEngine;

public class HugemoneyForecastContext : Context
{
    /// <summary>
    /// Maps guild gid to its chosen ranking string. SendForecastData rebuilds it, and SendForeCase
    /// reads it later when the alert is confirmed, so the send uses whatever the last check
    /// collected.
    /// </summary>
    private Dictionary<string, string> Dics = new Dictionary<string, string>();
    /// <summary>
    /// This is a plain field with no binding. It is only compared against the user's gold and is
    /// not deducted anywhere here.
    /// </summary>
    public int CostGold;
    // 预测列表
    private readonly Collection<SelectGuildInfor> _privateForecaseGuildList = new Collection<SelectGuildInfor>(false);
    public Collection<SelectGuildInfor> ForecaseGuildList
    {
        get
        {
            return this._privateForecaseGuildList;
        }
    }

  
    private readonly Property<string> _privateCostDiamondProperty = new Property<string>();
    public Property<string> CostDiamondProperty
    {
        get
        {
            return this._privateCostDiamondProperty;
        }
    }
    public string CostDiamond
    {
        get
        {
            return this.CostDiamondProperty.GetValue();
        }
        set
        {
            this.CostDiamondProperty.SetValue(value);
        }
    }

    private readonly Property<bool> _privateIsNoSendProperty = new Property<bool>();
    public Property<bool> IsNoSendProperty
    {
        get
        {
            return _privateIsNoSendProperty;
        }
    }
    public bool IsNoSend
    {
        get
        {
            return IsNoSendProperty.GetValue();
        }
        set
        {
            IsNoSendProperty.SetValue(value);
        }
    }

    private readonly Property<string> _privateForecaseGoldProperty = new Property<string>();
    public Property<string> ForecaseGoldProperty
    {
        get
        {
            return this._privateForecaseGoldProperty;
        }
    }
    public string ForecaseGold
    {
        get
        {
            return this.ForecaseGoldProperty.GetValue();
        }
        set
        {
            this.ForecaseGoldProperty.SetValue(value);
        }
    }
    public void SendForecastData()
    {
       // int.Parse throws FormatException if the stored gold text is not an integer. Example: gold
       // "80" with CostGold 100 shows the not-enough-gold tip and returns before Dics is touched.
       if (int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.gold.ToString())) < CostGold)
       {
           MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("你的金币不足！"));
           return;
       }
        // temp stays true only if every rank record has a forecast. A single empty ranking flips
        // it to false, but the loop continues and still adds the other pairs to Dics.
        var temp = true;
        // Clearing is required because Dictionary.Add throws ArgumentException for an existing
        // key. Without it, a second press would fail on the first gid already collected.
        Dics.Clear();
        foreach (var each in  DataSingleton<Guild_battle_rankMgr>.instance.IdDataDic)
        {
            if (string.IsNullOrEmpty(DataSingleton<GuildBattleForecastMgr>.instance.GetRankingNumber(each.Value[Guild_battle_rankKey.gid.ToString()])))
            {
                temp=false;
            }
            else
            {
                // Add throws if two rank records carry the same gid, so gids in
                // Guild_battle_rankMgr must be unique.
                Dics.Add(each.Value[Guild_battle_rankKey.gid.ToString()], DataSingleton<GuildBattleForecastMgr>.instance.GetRankingNumber(each.Value[Guild_battle_rankKey.gid.ToString()]));
            }
        }
        if (temp)
        {
            // Nothing is sent unless the player confirms. SendForeCase is passed as the callback
            // for the first button, and null for the second, so cancelling does nothing.
            MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("战队争霸提示"), DataSingleton<LocalizationMgr>.instance.GetValue("[ff0000]只能提交一次预测，提交完成将不能修改,[-]确定要修改吗？"), SendForeCase, "确定", null, "取消");
        }
        else
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请选择预测所有战队，再提交数据，谢谢！"));
        }
    }
    /// <summary>
    /// The dictionary added under "gids" is Dics itself, not a copy. Any change to Dics before the
    /// request serialises would therefore be sent as well.
    /// </summary>
    private void SendForeCase()
    {
        var dic = new Dictionary<string, object>();
        dic.Add("gids", Dics);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7238", dic, true);
    }

    public void OnClickRule()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageGuildForcastReward(true); 
    }
}

/// <summary>
/// One selectable row in ForecaseGuildList. Its Property members feed the view, while RankingID and
/// GuildID are plain fields that only code reads.
/// </summary>
public class SelectGuildInfor : BaseItemContext
{
    //排名图标
    private readonly Property<string> _privateOrderIconProperty = new Property<string>();
    public Property<string> OrderIconProperty
    {
        get
        {
            return this._privateOrderIconProperty;
        }
    }
    public string OrderIcon
    {
        get
        {
            return this.OrderIconProperty.GetValue();
        }
        set
        {
            this.OrderIconProperty.SetValue(value);
        }
    }

    //公会头像
    private readonly Property<string> _privateGuildIconProperty = new Property<string>();
    public Property<string> GuildIconProperty
    {
        get
        {
            return this._privateGuildIconProperty;
        }
    }
    public string GuildIcon
    {
        get
        {
            return this.GuildIconProperty.GetValue();
        }
        set
        {
            this.GuildIconProperty.SetValue(value);
        }
    }

    //公会名称
    private readonly Property<string> _privateGuildNameProperty = new Property<string>();
    public Property<string> GuildNameProperty
    {
        get
        {
            return this._privateGuildNameProperty;
        }
    }
    public string GuildName
    {
        get
        {
            return this.GuildNameProperty.GetValue();
        }
        set
        {
            this.GuildNameProperty.SetValue(value);
        }
    }

    //公会等级
    private readonly Property<string> _privateGuildLevelProperty = new Property<string>();
    public Property<string> GuildLevelProperty
    {
        get
        {
            return this._privateGuildLevelProperty;
        }
    }
    public string GuildLevel
    {
        get
        {
            return this.GuildLevelProperty.GetValue();
        }
        set
        {
            this.GuildLevelProperty.SetValue(value);
        }
    }

    //公会玩法
    private readonly Property<string> _privateGuildProtossProperty = new Property<string>();
    public Property<string> GuildProtossProperty
    {
        get
        {
            return this._privateGuildProtossProperty;
        }
    }
    public string GuildProtoss
    {
        get
        {
            return this.GuildProtossProperty.GetValue();
        }
        set
        {
            this.GuildProtossProperty.SetValue(value);
        }
    }

    //是否被选中
    private readonly Property<bool> _privateIsSelectedProperty = new Property<bool>();
    public Property<bool> IsSelectedProperty
    {
        get
        {
            return this._privateIsSelectedProperty;
        }
    }
    public bool IsSelected
    {
        get
        {
            return this.IsSelectedProperty.GetValue();
        }
        set
        {
            this.IsSelectedProperty.SetValue(value);
        }
    }

    //排名文字
    private readonly Property<string> _privateRankLableProperty = new Property<string>();
    public Property<string> RankLableProperty
    {
        get
        {
            return this._privateRankLableProperty;
        }
    }
    public string RankLable
    {
        get
        {
            return this.RankLableProperty.GetValue();
        }
        set
        {
            this.RankLableProperty.SetValue(value);
        }
    }


    //排名ID
    public string RankingID = string.Empty;

    //公会id
    public string GuildID = string.Empty;

    private readonly Property<bool> _privateIsNoSendProperty = new Property<bool>();
    public Property<bool> IsNoSendProperty
    {
        get
        {
            return _privateIsNoSendProperty;
        }
    }
    public bool IsNoSend
    {
        get
        {
            return IsNoSendProperty.GetValue();
        }
        set
        {
            IsNoSendProperty.SetValue(value);
        }
    }
    /// <summary>
    /// The cast throws InvalidCastException if source is some other BaseUnitContext type. Every
    /// bound property and both plain fields are copied before base.Copy runs, so any new field has
    /// to be added here too, or copies will drop it.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        var data = (SelectGuildInfor)source;
        this.OrderIcon = data.OrderIcon;
        this.GuildIcon = data.GuildIcon;
        this.GuildName = data.GuildName;
        this.GuildLevel = data.GuildLevel;
        this.GuildProtoss = data.GuildProtoss;
        this.IsSelected = data.IsSelected;
        this.RankLable = data.RankLable;
        this.IsNoSend = data.IsNoSend;
        this.RankingID = data.RankingID;
        this.GuildID = data.GuildID;
        base.Copy(source);
    }
    //选择本次预测战队
    public void OnClickSelectGuild()
    {
        // Passes this row's RankingID, which stays string.Empty unless it was assigned or copied
        // in.
        MonoSingleton<MainPageMgr>.instance.BringPageHugemoneySelect(true, RankingID);
    }


}
