/*
 * Child page showing the top four guilds of the last ranking and a time string. On opening it
 * rebuilds four row contexts from Guild_battle_rankMgr, filling any gaps with defaults. It also
 * sets the title, the time and the button visibility on the context bound in OnAwake. Update
 * rewrites the time each frame; once per component life for each of two Tools conditions, it
 * blanks the time and starts a delayed request 7236. After either condition has fired, the time
 * stays blank.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 所有的荣誉排名
/// </summary>
public class PageHugemonyRanking : ChildTweenPage
{
    private HugemonyRankingContext hugemonyRankingContext;
    /// <summary>
    /// IsBrush and MonDayTree both start true and are only ever set false here, so each request
    /// fires at most once per component life.
    /// </summary>
    private bool IsBrush = true;
    bool MonDayTree = true;

    /// <summary>
    /// 在Awake時被呼叫
    /// </summary>
    public override void OnAwake()
    {
        base.OnAwake();

        hugemonyRankingContext = new HugemonyRankingContext();
        // The context is bound once in OnAwake and reused on every opening.
        itemData.SetContext(hugemonyRankingContext);
    }

    /// <summary>
    /// 打開頁面
    /// </summary>
    public override void OnPreBringIn()
    {
        base.OnPreBringIn();
        BrushHugemoneyRankingData();
    }

    void BrushHugemoneyRankingData()
    {
        // Clearing before the refill keeps the list at exactly four rows across repeated openings.
        if (hugemonyRankingContext.GuildList != null && hugemonyRankingContext.GuildList.Count >= 1)
        {
            hugemonyRankingContext.GuildList.Clear();
        }

        // j+1 maps the zero-based loop index to ranks 1 to 4.
        for (int j = 0; j < 4; j++)
        {
            PageHugemonyRankingInfor p = new PageHugemonyRankingInfor();
            SetGuildValue(j+1,p);
            hugemonyRankingContext.GuildList.Add(p);
        }

        hugemonyRankingContext.PlaneName = DataSingleton<LocalizationMgr>.instance.GetValue("上次争霸排名");
        hugemonyRankingContext.HugemoneyTime = Tools.GetProtossTime();

        // The button shows only when the rank data holds two or more entries; with a single entry
        // it is hidden.
        if (DataSingleton<Guild_battle_rankMgr>.instance.IdDataDic != null && DataSingleton<Guild_battle_rankMgr>.instance.IdDataDic.Count > 1)
        {
            hugemonyRankingContext.IsShowBtn = true;
        }
        else
        {
            hugemonyRankingContext.IsShowBtn = false;
        }
    }
    void SetGuildValue(int Rank,PageHugemonyRankingInfor pri1)
    {
        string tempIcon = DataSingleton<Guild_battle_rankMgr>.instance.GetValue(Rank, Guild_battle_rankKey.gicon);
        // Each field falls back on its own when missing: the icon to a default sprite name, the
        // name to a localized placeholder and the total to "0", so an empty rank still yields a
        // full row.
        pri1.HeadIcon = string.IsNullOrEmpty(tempIcon) ? "AAAACCCC" : tempIcon;

        string tempName = DataSingleton<Guild_battle_rankMgr>.instance.GetValue(Rank, Guild_battle_rankKey.gname);
        pri1.GuildName = string.IsNullOrEmpty(tempName) ? DataSingleton<LocalizationMgr>.instance.GetValue("暂缺") : tempName;

        string tempProtoss = DataSingleton<Guild_battle_rankMgr>.instance.GetValue(Rank, Guild_battle_rankKey.gprotoss);
        pri1.ProtossTotal = string.IsNullOrEmpty(tempProtoss) ? "0" : tempProtoss;
    }

    void Start()
    {

    }

    IEnumerator GetNewData()
    {
        yield return new WaitForSeconds(2);

        Dictionary<string, object> SendValue = new Dictionary<string, object>();
        SendValue.Add("type", "1");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7236", SendValue, true);
    }

    IEnumerator GetJeepGuild()
    {
        yield return new WaitForSeconds(2);

        Dictionary<string, object> SendValue = new Dictionary<string, object>();
        SendValue.Add("type", "1");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7236", SendValue, true);
    }

    void Update()
    {

        // This branch runs once; on every other frame the time is refreshed from
        // Tools.GetProtossTime, though later checks in the same frame can blank it again.
        if (Tools.IsBrushPage() && IsBrush)
        {
            hugemonyRankingContext.HugemoneyTime = string.Empty;
            StartCoroutine(GetNewData());
            IsBrush = false;
        }
        else
        {
            hugemonyRankingContext.HugemoneyTime = Tools.GetProtossTime();
        }

        //开始星期一倒计时
        if (Tools.IsMonDayThree() && MonDayTree)
        {
            hugemonyRankingContext.HugemoneyTime = string.Empty;
            StartCoroutine(GetJeepGuild());
            MonDayTree = false;
        }

        // Once either flag is false, these checks overwrite the time set above on every frame, so
        // the label stays empty for the rest of the component life.
        if (!MonDayTree)
        {
            hugemonyRankingContext.HugemoneyTime = string.Empty;
        }

        if (!IsBrush)
        {
            hugemonyRankingContext.HugemoneyTime = string.Empty; ;
        }
    }
}
