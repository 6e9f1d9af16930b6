/*
 * Shows the PvP result page. A "PvpOver" broadcast hands a PvpCallBackData to Init. Init fills the
 * bound context with ranks, names, fight values, rewards and any diamond reward. After two seconds
 * it brings the page in, which asks TimeManager for a time scale of zero. Mask clicks either play
 * the rank-up tweens or load the main GUI scene with the chosen main page.
 */
using EZData;
using System.Collections.Generic;
using UnityEngine;

public class PvpCallBackData
{
    public bool isWin;
    public int oldRank;
    public int newRank;
    public int addDiam;
    public int oldMaxRank;
    public List<BaseItemContext> rewards = new List<BaseItemContext>();
}

public class PagePvpWin : TweenPage
{
    public NguiRootContext View;
    public PagePvpWinContext Context;
    private bool isNewRank = false;
    public UIPlayTween newRankPage;
    public UIPlayTween winPage;

    protected override void Awake()
    {
        base.Awake();
        Context = new PagePvpWinContext(this);
        View.SetContext(Context);
        // The listener is added here and removed in OnDestroy, so broadcasts only reach a live
        // page.
        Messenger<PvpCallBackData>.AddListener("PvpOver", Init);
    }

    void OnDestroy()
    {
        Messenger<PvpCallBackData>.RemoveListener("PvpOver", Init);
    }

    void Init(PvpCallBackData data)
    {
        int oldRank = data.oldRank;
        int newRank = data.newRank;
        int addDiam = data.addDiam;
        int oldMaxRank = data.oldMaxRank;
        // A second result that arrives while the page is already shown is ignored.
        if (IsShow)
        {
            return;
        }
        Context.IsWin = data.isWin;
        // The larger number always goes to OldRank and the smaller to NewRank: old 120 with new
        // 85, and old 85 with new 120, both show 120 then 85.
        if (oldRank > newRank)
        {
            Context.OldRank = oldRank + string.Empty;
            Context.NewRank = newRank + string.Empty;
        }
        else
        {
            Context.OldRank = newRank + string.Empty;
            Context.NewRank = oldRank + string.Empty;
        }
        Context.PlayerName = DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname + string.Empty);
        string enemyId = MonoSingleton<GameControl>.instance.pvpUserId;
        Context.EnemyName = DataSingleton<PvpUserMgr>.instance._GetValueByPropertyName(enemyId, UserKey.nickname + string.Empty);

        Context.PlayerFightVal = DataSingleton<RoleMgr>.instance.GetUserFightVal(PosType.defpos) + string.Empty;
        Context.EnemyFightVal = DataSingleton<RoleMgr>.instance.GetPvpFightVal(enemyId) + string.Empty;

        Tools.CopyContextList(data.rewards, Context.Rewards);
        // A positive diamond count turns on the rank-up view. The shown gain is oldMaxRank minus
        // newRank, so oldMaxRank 100 and newRank 85 show "(     15)".
        if (addDiam > 0)
        {
            Context.IsShowReward = true;
            Context.RewardCtn = "X" + addDiam;
            isNewRank = true;
            int upRk = -newRank + oldMaxRank;
            Context.OldMaxRank = oldMaxRank + string.Empty;
            Context.NewMaxRank = newRank + string.Empty;
            Context.UpMaxRank = "(     " + upRk + ")";
        }
        else
        {
            Context.IsShowReward = false;
            isNewRank = false;
        }
        Context.ShowArrow = isNewRank;
        StartCoroutine("YieldBring");
    }

    protected override void OnBringIn()
    {
        base.OnBringIn();
        MonoSingleton<TimeManager>.instance.SetTimeScale(this, 0.0F);
    }

    System.Collections.IEnumerator YieldBring()
    {
        yield return new WaitForSeconds(2.0f);
        Bring(true);
    }

    /// <summary>
    /// With the rank-up view on, this click plays both tweens instead of leaving; otherwise it
    /// returns to the main GUI on the PvP page.
    /// </summary>
    public void OnClickMask()
    {
        if (isNewRank)
        {
            newRankPage.Play(true);
            winPage.Play(true);
        }
        else
        {
            MonoSingleton<GameControl>.instance.mainPageKey = MainPageKey.Pvp;
            MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("MainGUI");
        }
    }

    public void OnClickRankUpMask()
    {
        MonoSingleton<GameControl>.instance.mainPageKey = MainPageKey.Pvp;
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("MainGUI");
    }

    public void OnClickPageIcon(MainPageKey mainPageKey)
    {
        MonoSingleton<GameControl>.instance.mainPageKey = mainPageKey;
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("MainGUI");
    }
}
