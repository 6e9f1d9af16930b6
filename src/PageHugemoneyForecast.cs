/*
 * Fills and refreshes a forecast screen with four rank slots. OnAwake creates the
 * HugemoneyForecastContext, binds it to itemData and subscribes to two Messenger events, and
 * OnDestroy removes those subscriptions. The context must exist before BrushForeData runs.
 * BrushForeData reads a cost constant and builds one SelectGuildInfor per rank from
 * GuildBattleForecastMgr and Guild_battle_rankMgr. It then hands the list to a coroutine that
 * copies it into the bound list and sets the screen-wide IsNoSend flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


public class PageHugemoneyForecast : ChildTweenPage
{

    HugemoneyForecastContext hugemoneyForecastContext;
    public PageHugemoneyForecast()
    {

    }

    public override void OnAwake()
    {

        base.OnAwake();
        hugemoneyForecastContext = new HugemoneyForecastContext();
        itemData.SetContext(hugemoneyForecastContext);
        Messenger.AddListener("BrushForecaseData", BrushForeData);
        Messenger.AddListener("SendForecaseData", SendForecaseData);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("BrushForecaseData", BrushForeData);
        Messenger.RemoveListener("SendForecaseData", SendForecaseData);
    }

    /// <summary>
    /// Handler for the submit event: shows a localized confirmation tip, then rebuilds the slots so
    /// the send flags follow the current IsSendForecase value.
    /// </summary>
    void SendForecaseData()
    {
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("战队预测提交成功！"));
        BrushForeData();
    }

    public override void OnPreBringIn()
    {

        base.OnPreBringIn();
        BrushForeData();
    }

    public void BrushForeData()
    {
        List<SelectGuildInfor> SelectGuildList = new List<SelectGuildInfor>();
        // The same constant feeds both fields: ForecaseGold gets it formatted by
        // Tools.ExchangeNumberWWW for display, while CostGold keeps the raw int.
        hugemoneyForecastContext.ForecaseGold = Tools.ExchangeNumberWWW((int)DataSingleton<ConstantMgr>.instance.GetValue("forecast_gold"));
        hugemoneyForecastContext.CostGold = (int)DataSingleton<ConstantMgr>.instance.GetValue("forecast_gold");
        for (int i = 1; i <= 4; i++)
        {

            SelectGuildInfor _SelectGuildInfor = new SelectGuildInfor();
            // Rank i becomes the icon name number0 + i, so ranks 1 to 4 give number01 to number04;
            // only rank 4 also gets a RankLable, of 4.
            if (i <= 3)
            {
                _SelectGuildInfor.OrderIcon = "number0" + i.ToString();
                _SelectGuildInfor.RankLable = string.Empty;
            }
            else
            {
                _SelectGuildInfor.OrderIcon = "number0" + i.ToString();
                _SelectGuildInfor.RankLable = "4";
            }

            if (MonoSingleton<GameControl>.instance.IsSendForecase == "0")
            {
                if (Tools.GetTimeInfor("1", "0") == "1")
                {
                    _SelectGuildInfor.IsNoSend = true;
                }

            }
            else
            {
                _SelectGuildInfor.IsNoSend = false;
            }

            // An empty tgid for rank i leaves the slot unselected. Otherwise the name, protoss,
            // icon and contribution-based level are looked up in Guild_battle_rankMgr by that id.
            string GuildID = DataSingleton<GuildBattleForecastMgr>.instance.GetValue(i, GuildBattleForecastKey.tgid);
            _SelectGuildInfor.RankingID = i.ToString();
            if (string.IsNullOrEmpty(GuildID))
            {
                _SelectGuildInfor.IsSelected = false;
            }
            else
            {
                _SelectGuildInfor.IsSelected = true;
                _SelectGuildInfor.GuildID = GuildID;
                _SelectGuildInfor.GuildName = DataSingleton<Guild_battle_rankMgr>.instance.GetValueByGuildID(GuildID, Guild_battle_rankKey.gname);
                string GuildContribution = DataSingleton<Guild_battle_rankMgr>.instance.GetValueByGuildID(GuildID, Guild_battle_rankKey.gcontribution);
                // int.Parse throws if the stored contribution is empty or not an integer, which
                // aborts the whole refresh.
                _SelectGuildInfor.GuildLevel = "Lv " + DataSingleton<TypeGuildMgr>.instance.GuildLevelByContribution(int.Parse(GuildContribution));
                _SelectGuildInfor.GuildProtoss = DataSingleton<Guild_battle_rankMgr>.instance.GetValueByGuildID(GuildID, Guild_battle_rankKey.gprotoss);
                _SelectGuildInfor.GuildIcon = DataSingleton<Guild_battle_rankMgr>.instance.GetValueByGuildID(GuildID, Guild_battle_rankKey.gicon);
            }
            SelectGuildList.Add(_SelectGuildInfor);
        }
        StartCoroutine(Tools.DelayCopyContextList<SelectGuildInfor>(SelectGuildList, hugemoneyForecastContext.ForecaseGuildList));
        // Sending is blocked only when IsSendForecase is "0" and Tools.GetTimeInfor("1", "0")
        // returns "1"; every other combination clears the screen-wide flag.
        if (MonoSingleton<GameControl>.instance.IsSendForecase == "0")
        {
            if (Tools.GetTimeInfor("1", "0") == "1")
            {
                hugemoneyForecastContext.IsNoSend = true;
            }
            else
            {
                hugemoneyForecastContext.IsNoSend = false;
            }

        }
        else
        {
            hugemoneyForecastContext.IsNoSend = false;
        }

    }

    void Start()
    {

    }

    void Update()
    {

    }

}
