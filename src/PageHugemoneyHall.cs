/*
 * Fills a bound HugemoneyHallContext for a bracket-style hall page from several data singletons.
 * OnAwake creates and binds the context and subscribes to two Messenger events. BrushHallData
 * reloads the four corner names and the send-hero control, then calls UpdateHallData.
 * UpdateHallData also runs every Update frame: it checks six timed stages through
 * Tools.GetTimeInfor, writes the countdown, tips and centre names, and calls ShowLineAndFrame to
 * recolour lines and swap ring sprites. Once Tools.WeekingBrushPage reports true, a coroutine
 * sends one data request, and from then on the countdown text stays blank.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using EZData;

/// <summary>
/// Overrides the ChildTweenPage hooks OnAwake and OnPreBringIn, calling the base version first in
/// each before touching the context.
/// </summary>
public class PageHugemoneyHall : ChildTweenPage
{
    /// <summary>
    /// Every method here writes into this object and assumes OnAwake has already created it.
    /// </summary>
    private HugemoneyHallContext hugemoneyHallContext;
    /// <summary>
    /// Line colour for paths that are not highlighted, about (0.54, 0.65, 1.0) from 137/255 and
    /// 167/255; ShowLineAndFrame pairs it with the ring_02 sprite.
    /// </summary>
    private Color GrayColor = new Color(137 / 255f, 167 / 255f, 1, 1);
    /// <summary>
    /// Highlight colour, about (1.0, 0.97, 0.0) from 248/255; ShowLineAndFrame pairs it with
    /// ring_01 on the chosen ring.
    /// </summary>
    private Color YellowColor = new Color(1, 248 / 255f, 0, 1);
    /// <summary>
    /// Guards the one-time request in UpdateHallData: true until Tools.WeekingBrushPage first
    /// returns true, then false. Nothing in this class sets it back, so the request fires at most
    /// once per page instance and FightTime stays empty afterwards.
    /// </summary>
    private bool IsReachTime = true;
    public PageHugemoneyHall()
    {

    }

    /// <summary>
    /// The context is created before the listeners are added because both handlers write into it as
    /// soon as their event is broadcast.
    /// </summary>
    public override void OnAwake()
    {
        base.OnAwake();
        hugemoneyHallContext = new HugemoneyHallContext();
        // Binds the same context instance that every later assignment in this class writes to, so
        // it is never replaced after this point.
        this.itemData.SetContext(hugemoneyHallContext);
        // Each event added here has a matching RemoveListener in OnDestroy with the same name and
        // method; keep the two lists in step when adding an event.
        Messenger.AddListener("BrushHugemoneyHall", BrushHallData);
        Messenger.AddListener("SendHugemoneyHeroDataSuccess", SendHugemoneyHeroDataSuccess);
    }

    /// <summary>
    /// Unity calls this when the object is destroyed; it removes exactly the two handlers OnAwake
    /// registered.
    /// </summary>
    private void OnDestroy()
    {
        Messenger.RemoveListener("BrushHugemoneyHall", BrushHallData);
        Messenger.RemoveListener("SendHugemoneyHeroDataSuccess", SendHugemoneyHeroDataSuccess);
    }

    /// <summary>
    /// Refreshes all hall data first, then broadcasts RefreshRedPoints, so listeners of that event
    /// run after this page's data is current.
    /// </summary>
    public override void OnPreBringIn()
    {
        base.OnPreBringIn();
        BrushHallData();
        Messenger.Broadcast("RefreshRedPoints");      
    }

    /// <summary>
    /// Switches the button label to the same localization key BrushHallData uses when
    /// Guild_req_battleMgr already holds a uid, without waiting for the next BrushHallData call.
    /// </summary>
    private void SendHugemoneyHeroDataSuccess()
    {
        hugemoneyHallContext.SendTeamName = DataSingleton<LocalizationMgr>.instance.GetValue("查看上阵");
    }

    /// <summary>
    /// Also runs on the BrushHugemoneyHall event. It loads the corner names, decides whether the
    /// send-hero control is shown, and ends with UpdateHallData so the stage checks compare against
    /// the fresh names.
    /// </summary>
    public void BrushHallData()
    {

        // Corners are not mapped in order: TopLeft takes Protoss2, BottomLeft Protoss4, TopRight
        // Protoss1, BottomRight Protoss3. UpdateHallData compares Guild_winMgr values against
        // these exact strings, so changing a mapping changes which ring and lines light up.
        hugemoneyHallContext.TopLeftName = DataSingleton<Guild_battle_rankMgr>.instance.GetValueByProtossOrder(Protoss.ProtossOrder.Protoss2,Guild_battle_rankKey.gname);
        hugemoneyHallContext.BottomLeftName = DataSingleton<Guild_battle_rankMgr>.instance.GetValueByProtossOrder(Protoss.ProtossOrder.Protoss4, Guild_battle_rankKey.gname);
        hugemoneyHallContext.TopRightName = DataSingleton<Guild_battle_rankMgr>.instance.GetValueByProtossOrder(Protoss.ProtossOrder.Protoss1, Guild_battle_rankKey.gname);
        hugemoneyHallContext.BottomRightName = DataSingleton<Guild_battle_rankMgr>.instance.GetValueByProtossOrder(Protoss.ProtossOrder.Protoss3, Guild_battle_rankKey.gname);

        // Non-members always get ContollerSendHero false, and their SendTeamName keeps whatever
        // value it had before.
        if (DataSingleton<GuildMemberMgr>.instance.IsGuildFightMember())
        {
            // A null or empty uid selects the first label key; any stored uid selects the key that
            // SendHugemoneyHeroDataSuccess also sets.
            if (string.IsNullOrEmpty(DataSingleton<Guild_req_battleMgr>.instance.GetUserData(Guild_req_battleKey.uid)))
            {
                // In both uid branches the control is enabled only when GetTimeInfor("1", "0")
                // returns exactly "1", the same test that opens UpdateHallData's first stage
                // block. When it is disabled, SendTeamName is left unchanged.
                if (Tools.GetTimeInfor("1", "0") != "1")
                {
                    hugemoneyHallContext.ContollerSendHero = false;
                }
                else
                {
                    hugemoneyHallContext.ContollerSendHero = true;
                    hugemoneyHallContext.SendTeamName = DataSingleton<LocalizationMgr>.instance.GetValue("申请上阵");
                }
            }
            else
            {
                if (Tools.GetTimeInfor("1", "0") != "1")
                {
                    hugemoneyHallContext.ContollerSendHero = false;
                }
                else
                {
                    hugemoneyHallContext.ContollerSendHero = true;
                    hugemoneyHallContext.SendTeamName = DataSingleton<LocalizationMgr>.instance.GetValue("查看上阵");
                }
            }
        }
        else
        {
            hugemoneyHallContext.ContollerSendHero = false;
        }
        // Called last so the stage display is built on the corner names just loaded.
        UpdateHallData();
    }

    /// <summary>
    /// Runs six stage checks in sequence. Each is an independent if, not else-if, so if more than
    /// one GetTimeInfor(n, "0") returned "1", the later block's values win. When none match, the
    /// context keeps the values from the previous call, since nothing here resets them.
    /// </summary>
    public void UpdateHallData()
    {

        // In every block n, FightTime is read from the same index as the test, GetTimeInfor(n,
        // "1").
        if (Tools.GetTimeInfor("1", "0") == "1")
        {
            hugemoneyHallContext.FightStateTip = DataSingleton<LocalizationMgr>.instance.GetValue("准备阶段结束倒计时");
            hugemoneyHallContext.FightTime = Tools.GetTimeInfor("1", "1");
            ShowLineAndFrame("0", "0", "0");
            hugemoneyHallContext.LeftTip = DataSingleton<LocalizationMgr>.instance.GetValue("B组比赛准备中");
            hugemoneyHallContext.LeftTipColor = Color.white;
            hugemoneyHallContext.RightTip = DataSingleton<LocalizationMgr>.instance.GetValue("A组比赛准备中");
            hugemoneyHallContext.RightTipColor = Color.white;
            hugemoneyHallContext.CenterTip = DataSingleton<LocalizationMgr>.instance.GetValue("季军赛准备中");
            hugemoneyHallContext.CenterTipColor = Color.white;
            hugemoneyHallContext.TopTip =DataSingleton<LocalizationMgr>.instance.GetValue("冠军赛准备中");
            hugemoneyHallContext.TopTipColor = Color.white;

            // Both centre names are set to a placeholder key here and in the next block; the later
            // blocks fill them from Guild_winMgr.
            hugemoneyHallContext.LCName = DataSingleton<LocalizationMgr>.instance.GetValue("暂无");
            hugemoneyHallContext.RCName = DataSingleton<LocalizationMgr>.instance.GetValue("暂无");
        }

        // Same layout as the block above except for the stage tip, the left tip key and the
        // countdown source; lines stay unhighlighted.
        if (Tools.GetTimeInfor("2", "0") == "1")
        {
            hugemoneyHallContext.FightStateTip = DataSingleton<LocalizationMgr>.instance.GetValue("B组比赛结束倒计时");
            hugemoneyHallContext.FightTime = Tools.GetTimeInfor("2", "1");
            ShowLineAndFrame("0", "0", "0");
            hugemoneyHallContext.LeftTip = DataSingleton<LocalizationMgr>.instance.GetValue("B组比赛进行中");
            hugemoneyHallContext.LeftTipColor = Color.white;
            hugemoneyHallContext.RightTip = DataSingleton<LocalizationMgr>.instance.GetValue("A组比赛准备中");
            hugemoneyHallContext.RightTipColor = Color.white;
            hugemoneyHallContext.CenterTip = DataSingleton<LocalizationMgr>.instance.GetValue("季军赛准备中");
            hugemoneyHallContext.CenterTipColor = Color.white;
            hugemoneyHallContext.TopTip = DataSingleton<LocalizationMgr>.instance.GetValue("冠军赛准备中");
            hugemoneyHallContext.TopTipColor = Color.white;

            hugemoneyHallContext.LCName = DataSingleton<LocalizationMgr>.instance.GetValue("暂无");
            hugemoneyHallContext.RCName = DataSingleton<LocalizationMgr>.instance.GetValue("暂无");
        }

        // This block and the later ones read Guild_winMgr in two ways: GetGuildInfor(index, "0")
        // supplies the names written to LCName/RCName, and GetGuildInfor(index, "1") supplies the
        // values compared with the corner names.
        if (Tools.GetTimeInfor("3", "0") == "1")
        {
            hugemoneyHallContext.FightStateTip = DataSingleton<LocalizationMgr>.instance.GetValue("A组比赛结束倒计时");

            hugemoneyHallContext.FightTime = Tools.GetTimeInfor("3", "1");
            // Only LCName is written in this block; RCName keeps its previous value, which is the
            // placeholder if an earlier stage block ran on a previous call.
            hugemoneyHallContext.LCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0");

            // Picks the left type: a match with TopLeftName gives 1, a match with BottomLeftName
            // gives 2, no match gives 0. For example, if GetGuildInfor("4", "1") equals
            // BottomLeftName, the call is ShowLineAndFrame("2", "0", "0"), which lights the
            // bottom-left ring and left lines.
            if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "1") == hugemoneyHallContext.TopLeftName)
            {
                ShowLineAndFrame("1", "0", "0");
            }
            else if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "1") == hugemoneyHallContext.BottomLeftName)
            {
                ShowLineAndFrame("2", "0", "0");
            }
            else
            {
                ShowLineAndFrame("0", "0", "0");
            }
            hugemoneyHallContext.LeftTip = DataSingleton<LocalizationMgr>.instance.GetValue("B组比赛结束");
            hugemoneyHallContext.LeftTipColor = Color.white;
            hugemoneyHallContext.RightTip = DataSingleton<LocalizationMgr>.instance.GetValue("A组比赛进行中");
            // Only the right tip is red here. The later blocks move the red to the centre tip and
            // then to the top tip, so from this block on exactly one tip is red.
            hugemoneyHallContext.RightTipColor = Color.red;
            hugemoneyHallContext.CenterTip = DataSingleton<LocalizationMgr>.instance.GetValue("季军赛准备中");
            hugemoneyHallContext.CenterTipColor = Color.white;
            hugemoneyHallContext.TopTip = DataSingleton<LocalizationMgr>.instance.GetValue("冠军赛准备中");
            hugemoneyHallContext.TopTipColor = Color.white;

        }

        // Nested comparisons pick both side types. The left type comes from GetGuildInfor("4",
        // "1") against TopLeftName/BottomLeftName. The right type comes from GetGuildInfor("3",
        // "1") against TopRightName/BottomRightName and is only checked after a left match.
        if (Tools.GetTimeInfor("4", "0") == "1")
        {
            hugemoneyHallContext.FightStateTip = DataSingleton<LocalizationMgr>.instance.GetValue("季军比赛结束倒计时");
            hugemoneyHallContext.FightTime = Tools.GetTimeInfor("4", "1");
            if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "1") == hugemoneyHallContext.TopLeftName)
            {
                if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "1") == hugemoneyHallContext.TopRightName)
                {
                    hugemoneyHallContext.LCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0");
                    hugemoneyHallContext.RCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0");
                    // Example: if the left value equals TopLeftName and the right value equals
                    // TopRightName, the call is ShowLineAndFrame("1", "1", "0"). The top-left and
                    // top-right rings get ring_01, and both centre rings stay ring_02.
                    ShowLineAndFrame("1", "1", "0");
                }
                else if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "1") == hugemoneyHallContext.BottomRightName)
                {
                    hugemoneyHallContext.LCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0");
                    hugemoneyHallContext.RCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0");
                    ShowLineAndFrame("1", "2", "0");
                }
                else
                {
                    // This branch does not write LCName or RCName, so they keep their previous
                    // values. The bottom-left counterpart below does write them.
                    ShowLineAndFrame("1", "0", "0");
                }
            }
            else if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "1") == hugemoneyHallContext.BottomLeftName)
            {
                if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "1") == hugemoneyHallContext.TopRightName)
                {
                    hugemoneyHallContext.LCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0");
                    hugemoneyHallContext.RCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0");
                    ShowLineAndFrame("2", "1", "0");
                }
                else if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "1") == hugemoneyHallContext.BottomRightName)
                {
                    hugemoneyHallContext.LCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0");
                    hugemoneyHallContext.RCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0");
                    ShowLineAndFrame("2", "2", "0");
                }
                else
                {
                    hugemoneyHallContext.LCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0");
                    hugemoneyHallContext.RCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0");
                    ShowLineAndFrame("2", "0", "0");
                }
            }
            else
            {
                // The left value matches neither left corner, so every line and ring goes back to
                // the unhighlighted state and the centre names are not written.
                ShowLineAndFrame("0", "0", "0");
            }
            hugemoneyHallContext.LeftTip = DataSingleton<LocalizationMgr>.instance.GetValue("B组比赛结束");
            hugemoneyHallContext.LeftTipColor = Color.white;
            hugemoneyHallContext.RightTip = DataSingleton<LocalizationMgr>.instance.GetValue("A组比赛结束");
            hugemoneyHallContext.RightTipColor = Color.white;
            hugemoneyHallContext.CenterTip = DataSingleton<LocalizationMgr>.instance.GetValue("季军赛进行中");
            hugemoneyHallContext.CenterTipColor = Color.red;
            hugemoneyHallContext.TopTip =DataSingleton<LocalizationMgr>.instance.GetValue("冠军赛准备中");
            hugemoneyHallContext.TopTipColor = Color.white;
        }

        // Adds a third level: GetGuildInfor("2", "1") is compared with the current LCName and
        // RCName to pick the centre type. Those names persist between calls. On a frame with no
        // match, the else branch loads them from indices 4 and 3, and a later frame can then match
        // if the loaded value equals GetGuildInfor("2", "1").
        if (Tools.GetTimeInfor("5", "0") == "1")
        {
            hugemoneyHallContext.FightStateTip = DataSingleton<LocalizationMgr>.instance.GetValue("冠军比赛结束倒计时");
            hugemoneyHallContext.FightTime = Tools.GetTimeInfor("5", "1");
            if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "1") == hugemoneyHallContext.TopLeftName)
            {
                if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "1") == hugemoneyHallContext.TopRightName)
                {
                    if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "1") == hugemoneyHallContext.LCName)
                    {
                        // With centre type 1 or 2, ShowLineAndFrame also reloads LCName and RCName
                        // from GetGuildInfor("4", "0") and ("3", "0") after highlighting the
                        // chosen centre ring.
                        ShowLineAndFrame("1", "1", "1");
                    }
                    else if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "1") == hugemoneyHallContext.RCName)
                    {
                        ShowLineAndFrame("1", "1", "2");
                    }
                    else
                    {
                        hugemoneyHallContext.LCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0");
                        hugemoneyHallContext.RCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0");
                        ShowLineAndFrame("1", "1", "0");
                    }
                }
                else if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "1") == hugemoneyHallContext.BottomRightName)
                {
                    if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "1") == hugemoneyHallContext.LCName)
                    {
                        ShowLineAndFrame("1", "2", "1");
                    }
                    else if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "1") == hugemoneyHallContext.RCName)
                    {
                        ShowLineAndFrame("1", "2", "2");
                    }
                    else
                    {
                        hugemoneyHallContext.LCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0");
                        hugemoneyHallContext.RCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0");
                        ShowLineAndFrame("1", "2", "0");
                    }
                }
                else
                {
                    // A top-left match with no right match leaves the centre untouched, so LCName
                    // and RCName keep their earlier values.
                    ShowLineAndFrame("1", "0", "0");
                }
            }
            else if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "1") == hugemoneyHallContext.BottomLeftName)
            {
                if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "1") == hugemoneyHallContext.TopRightName)
                {
                    if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "1") == hugemoneyHallContext.LCName)
                    {
                        ShowLineAndFrame("2", "1", "1");
                    }
                    else if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "1") == hugemoneyHallContext.RCName)
                    {
                        ShowLineAndFrame("2", "1", "2");
                    }
                    else
                    {
                        hugemoneyHallContext.LCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0");
                        hugemoneyHallContext.RCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0");
                        ShowLineAndFrame("2", "1", "0");
                    }
                }
                else if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "1") == hugemoneyHallContext.BottomRightName)
                {
                    if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "1") == hugemoneyHallContext.LCName)
                    {
                        ShowLineAndFrame("2", "2", "1");
                    }
                    else if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "1") == hugemoneyHallContext.RCName)
                    {
                        ShowLineAndFrame("2", "2", "2");
                    }
                    else
                    {
                        hugemoneyHallContext.LCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0");
                        hugemoneyHallContext.RCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0");
                        ShowLineAndFrame("2", "2", "0");
                    }
                }
                else
                {
                    ShowLineAndFrame("2", "0", "0");
                }
            }
            else
            {
                ShowLineAndFrame("0", "0", "0");
            }
            // The tip texts are the same for every branch of this block; only the ShowLineAndFrame
            // arguments differ.
            hugemoneyHallContext.LeftTip = DataSingleton<LocalizationMgr>.instance.GetValue("B组比赛结束");
            hugemoneyHallContext.LeftTipColor = Color.white;
            hugemoneyHallContext.RightTip = DataSingleton<LocalizationMgr>.instance.GetValue("A组比赛结束");
            hugemoneyHallContext.RightTipColor = Color.white;
            hugemoneyHallContext.CenterTip = DataSingleton<LocalizationMgr>.instance.GetValue("季军赛结束");
            hugemoneyHallContext.CenterTipColor = Color.white;
            hugemoneyHallContext.TopTip = DataSingleton<LocalizationMgr>.instance.GetValue("冠军赛进行中"); 
            hugemoneyHallContext.TopTipColor = Color.red;
        }

        // Same branch tree as the previous block. It differs only in the stage tip, the FightTime
        // source and the top tip written at the end.
        if (Tools.GetTimeInfor("6", "0") == "1")
        {
            hugemoneyHallContext.FightStateTip = DataSingleton<LocalizationMgr>.instance.GetValue("战队战结算展示");
            hugemoneyHallContext.FightTime = Tools.GetTimeInfor("6", "1");
            if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "1") == hugemoneyHallContext.TopLeftName)
            {
                if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "1") == hugemoneyHallContext.TopRightName)
                {
                    if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "1") == hugemoneyHallContext.LCName)
                    {
                        ShowLineAndFrame("1", "1", "1");
                    }
                    else if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "1") == hugemoneyHallContext.RCName)
                    {
                        ShowLineAndFrame("1", "1", "2");
                    }
                    else
                    {
                        hugemoneyHallContext.LCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0");
                        hugemoneyHallContext.RCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0");
                        ShowLineAndFrame("1", "1", "0");
                    }
                }
                else if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "1") == hugemoneyHallContext.BottomRightName)
                {
                    if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "1") == hugemoneyHallContext.LCName)
                    {
                        ShowLineAndFrame("1", "2", "1");
                    }
                    else if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "1") == hugemoneyHallContext.RCName)
                    {
                        ShowLineAndFrame("1", "2", "2");
                    }
                    else
                    {
                        hugemoneyHallContext.LCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0");
                        hugemoneyHallContext.RCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0");
                        ShowLineAndFrame("1", "2", "0");
                    }
                }
                else
                {
                    ShowLineAndFrame("1", "0", "0");
                }
            }
            else if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "1") == hugemoneyHallContext.BottomLeftName)
            {
                if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "1") == hugemoneyHallContext.TopRightName)
                {
                    if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "1") == hugemoneyHallContext.LCName)
                    {
                        ShowLineAndFrame("2", "1", "1");
                    }
                    else if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "1") == hugemoneyHallContext.RCName)
                    {
                        ShowLineAndFrame("2", "1", "2");
                    }
                    else
                    {
                        hugemoneyHallContext.LCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0");
                        hugemoneyHallContext.RCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0");
                        ShowLineAndFrame("2", "1", "0");
                    }
                }
                else if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "1") == hugemoneyHallContext.BottomRightName)
                {
                    if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "1") == hugemoneyHallContext.LCName)
                    {
                        ShowLineAndFrame("2", "2", "1");
                    }
                    else if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "1") == hugemoneyHallContext.RCName)
                    {
                        ShowLineAndFrame("2", "2", "2");
                    }
                    else
                    {
                        hugemoneyHallContext.LCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0");
                        hugemoneyHallContext.RCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0");
                        ShowLineAndFrame("2", "2", "0");
                    }
                }
                else
                {
                    ShowLineAndFrame("2", "0", "0");
                }
            }
            else
            {
                ShowLineAndFrame("0", "0", "0");
            }
            hugemoneyHallContext.LeftTip = DataSingleton<LocalizationMgr>.instance.GetValue("B组比赛结束");
            hugemoneyHallContext.LeftTipColor = Color.white;
            hugemoneyHallContext.RightTip = DataSingleton<LocalizationMgr>.instance.GetValue("A组比赛结束");
            hugemoneyHallContext.RightTipColor = Color.white;
            hugemoneyHallContext.CenterTip = DataSingleton<LocalizationMgr>.instance.GetValue("季军赛结束");
            hugemoneyHallContext.CenterTipColor = Color.white;
			// Unlike the other blocks, the top tip here is not a localization lookup: it shows
			// GetGuildInfor("1", "1") as-is, still in red.
			hugemoneyHallContext.TopTip = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("1", "1");
            hugemoneyHallContext.TopTipColor = Color.red;
        }

        // Checked after the stage blocks so it overrides their FightTime. On the first frame where
        // WeekingBrushPage is true, FightTime is cleared, GetNewData starts and IsReachTime turns
        // false. This way the coroutine starts once rather than on every frame.
        if (Tools.WeekingBrushPage() && IsReachTime)
        {
            hugemoneyHallContext.FightTime = string.Empty;
            StartCoroutine(GetNewData());
            IsReachTime = false;
        }

        // On every later call, FightTime is cleared again, overwriting whatever the active stage
        // block wrote above.
        if (!IsReachTime)
        {
            hugemoneyHallContext.FightTime = string.Empty;
        }
    }

    /// <summary>
    /// Waits two seconds, then sends request "7236" through HttpRequestControl with a single field,
    /// type = "1". This method does not read any reply.
    /// </summary>
    IEnumerator GetNewData() 
    {
        // WaitForSeconds follows Time.timeScale, and the coroutine stops if this component's
        // GameObject is disabled or destroyed. In either case the request may never be sent, and
        // IsReachTime is already false.
        yield return new WaitForSeconds(2.0f);
        Dictionary<string, object> SendValue = new Dictionary<string, object>();
        SendValue.Add("type", "1");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7236", SendValue);
    }

    /// <summary>
    /// Each argument is "0", "1" or "2". Type 0 greys that side. On the left and right, 1
    /// highlights the top corner and 2 the bottom one, and the middle line turns yellow for either.
    /// In the centre, 1 highlights the left ring and 2 the right one. With no default case, any
    /// other value leaves that side's colours from the previous call.
    /// </summary>
    public void ShowLineAndFrame(string TLTypes, string TRTypes, string CTypes)
    {
        // All six rings start at ring_02, so only the cases below that choose ring_01 change a
        // ring. The ring_02 assignments inside the cases repeat this reset.
        hugemoneyHallContext.TopLeftK = "ring_02";
        hugemoneyHallContext.TopRightK = "ring_02";
        hugemoneyHallContext.BottomRightK = "ring_02";
        hugemoneyHallContext.BottomLeftK = "ring_02";
        hugemoneyHallContext.LCK = "ring_02";
        hugemoneyHallContext.RCK = "ring_02";
        switch (TLTypes)
        {
            case "0":
                hugemoneyHallContext.LeftTopColor = GrayColor;
                hugemoneyHallContext.LeftColor = GrayColor;
                hugemoneyHallContext.LeftBottomColor = GrayColor;
                hugemoneyHallContext.TopLeftK = "ring_02";
                hugemoneyHallContext.BottomLeftK = "ring_02";
                break;
            case "1":
                hugemoneyHallContext.LeftTopColor = YellowColor;
                hugemoneyHallContext.LeftColor = YellowColor;
                hugemoneyHallContext.LeftBottomColor = GrayColor;
                hugemoneyHallContext.TopLeftK = "ring_01";
                hugemoneyHallContext.BottomLeftK = "ring_02";
                break;
            case "2":
                hugemoneyHallContext.LeftTopColor = GrayColor;
                hugemoneyHallContext.LeftColor = YellowColor;
                hugemoneyHallContext.LeftBottomColor = YellowColor;
                hugemoneyHallContext.TopLeftK = "ring_02";
                hugemoneyHallContext.BottomLeftK = "ring_01";
                break;
        }
        switch (TRTypes)
        {
            case "0":
                hugemoneyHallContext.RightTopColor = GrayColor;
                hugemoneyHallContext.RightColor = GrayColor;
                hugemoneyHallContext.RightBottomColor = GrayColor;
                hugemoneyHallContext.BottomRightK = "ring_02";
                hugemoneyHallContext.TopRightK = "ring_02";
                break;
            case "1":
                hugemoneyHallContext.RightTopColor = YellowColor;
                hugemoneyHallContext.RightColor = YellowColor;
                hugemoneyHallContext.RightBottomColor = GrayColor;
                hugemoneyHallContext.BottomRightK = "ring_02";
                hugemoneyHallContext.TopRightK = "ring_01";
                break;
            case "2":
                hugemoneyHallContext.RightTopColor = GrayColor;
                hugemoneyHallContext.RightColor = YellowColor;
                hugemoneyHallContext.RightBottomColor = YellowColor;
                hugemoneyHallContext.BottomRightK = "ring_01";
                hugemoneyHallContext.TopRightK = "ring_02";
                break;
        }
        // The centre only recolours LCColor/RCColor and their rings; the side lines set above are
        // not affected.
        switch (CTypes)
        {
            case "0":
                hugemoneyHallContext.LCColor = GrayColor;
                hugemoneyHallContext.RCColor = GrayColor;
                hugemoneyHallContext.RCK = "ring_02";
                hugemoneyHallContext.LCK = "ring_02";
                break;
            case "1":
                hugemoneyHallContext.LCColor = YellowColor;
                hugemoneyHallContext.RCColor = GrayColor;
                hugemoneyHallContext.RCK = "ring_02";
                hugemoneyHallContext.LCK = "ring_01";
                // Centre types 1 and 2 also overwrite both centre names with GetGuildInfor("4",
                // "0") and ("3", "0"), replacing whatever UpdateHallData wrote before the call.
                hugemoneyHallContext.LCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0");
                hugemoneyHallContext.RCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0");
                break;
            case "2":
                hugemoneyHallContext.LCColor = GrayColor;
                hugemoneyHallContext.RCColor = YellowColor;
                hugemoneyHallContext.RCK = "ring_01";
                hugemoneyHallContext.LCK = "ring_02";
                hugemoneyHallContext.LCName =  DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0");
                hugemoneyHallContext.RCName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0");
                break;
        }
    }

    /// <summary>
    /// Empty; all setup is done in OnAwake.
    /// </summary>
    void Start()
    {

    }

    /// <summary>
    /// Refreshes the stage display every frame, so stage changes, countdown text and the one-time
    /// request follow the clock without needing an event. Each frame repeats all of the singleton
    /// lookups in UpdateHallData.
    /// </summary>
    void Update()
    {
        UpdateHallData();
    }
}
