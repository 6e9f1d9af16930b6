/*
 * Represents one bindable row of the battle-record list, built by
 * PageGuildProtossFightRecord.BrushFightRecord. Title, time, content and button visibility are
 * EZData properties the UI binds to. Uid and logId are plain fields, used only when the row's
 * revenge button is clicked.
 */
using System.Collections.Generic;
using EZData;

public class ProtossFightRecordInfor : Context
{
    /// <summary>
    /// Filled from the log's rtype. OnClickFight compares it with 6 and sends it as tuid.
    /// </summary>
    public string Uid = string.Empty;
    /// <summary>
    /// The log's id; it is sent with the revenge request and stored on GameControl.
    /// </summary>
    public string logId = string.Empty;

    #region Properties
    private readonly Property<string> _privatePTitleProperty = new Property<string>();
    private readonly Property<string> _privatePTimeProperty = new Property<string>();
    private readonly Property<string> _privatePContentProperty = new Property<string>();
    private readonly Property<bool> _privateIsShowBtnProperty = new Property<bool>();
    public Property<string> PTitleProperty
    {
        get
        {
            return _privatePTitleProperty;
        }
    }
    public string PTitle
    {
        get
        {
            return PTitleProperty.GetValue();
        }
        set
        {
            PTitleProperty.SetValue(value);
        }
    }
    public Property<string> PTimeProperty
    {
        get
        {
            return _privatePTimeProperty;
        }
    }
    public string PTime
    {
        get
        {
            return PTimeProperty.GetValue();
        }
        set
        {
            PTimeProperty.SetValue(value);
        }
    }
    public Property<string> PContentProperty
    {
        get
        {
            return _privatePContentProperty;
        }
    }
    public string PContent
    {
        get
        {
            return PContentProperty.GetValue();
        }
        set
        {
            PContentProperty.SetValue(value);
        }
    }
    public Property<bool> IsShowBtnProperty
    {
        get
        {
            return _privateIsShowBtnProperty;
        }
    }
    public bool IsShowBtn
    {
        get
        {
            return IsShowBtnProperty.GetValue();
        }
        set
        {
            IsShowBtnProperty.SetValue(value);
        }
    }
    #endregion

    //复仇功能
    public void OnClickFight()
    {
        // The same rtype > 6 rule as IsShowBtn gates revenge. An empty or lower value falls
        // through to the error tip, which shows the value.
        if (string.IsNullOrEmpty(Uid) == false && int.Parse(Uid) > 6)
        {
            //tuid表示玩家的id
            if (int.Parse(MonoSingleton<MainPageMgr>.instance.Context.guildProtossFightRecordContext.lootRevengeCount) > 0)
            {
                // Reached only when the shared context's lootRevengeCount, parsed as an integer,
                // is above 0. The page's uid is set after the request is sent, so
                // ComeInRevengePage can open the fight for this row.
                MonoSingleton<GameControl>.instance.logId = logId;
                Dictionary<string, object>  temp = new Dictionary<string,object>();
                temp.Add("tuid",Uid);
                temp.Add("logId", logId);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("7232", temp, true);
                MonoSingleton<MainPageMgr>.instance.Context.pageGuildProtossFightRecord.uid = Uid;
            }
            else
            {
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("复仇剩余次数不足！"));
            }
            return;
        }
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("服务端返回类别错误 rtype=" + Uid));
    }
}
