/*
 * Drives the in-fight HUD of the trial-tower mode by binding a ClimbFightContest to the NGUI view
 * and refreshing reward counters and stamina text when Messenger events arrive. In tower mode,
 * Update runs three timed jobs each frame: it asks the server to recover stamina, sends buffered
 * loot in batches, and deducts stamina at a configured interval. When stamina runs short it opens
 * the buy page or ends the run. Listeners added in Awake are removed in OnDestroy, and a fight
 * clock shows accumulated unpaused time as mm:ss.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 試煉塔戰鬥內UI。
/// </summary>
public class ClimbFightUI : MonoSingleton<ClimbFightUI>
{
    public NguiRootContext View;
    /// <summary>
    /// Created in Awake before the view is bound, so every handler here assumes Awake has already
    /// run.
    /// </summary>
    private ClimbFightContest context;
    public GameObject PlayerEffect;
    private float reducePowerTime;

    /// <summary>
    /// Server time in milliseconds at which the current stamina-deduction interval began. It is set
    /// on the first live frame and again after each deduction request.
    /// </summary>
    private long baseTimes;
    private bool setBaseTime = true;

    /// <summary>
    /// Latches the out-of-stamina ending so the tip and the game-over flags are set only once.
    /// </summary>
    private bool LessPower = true;

    /// <summary>
    /// User level computed from experience when this HUD wakes. If the stored exp does not parse,
    /// TryParse leaves 0 and the level is looked up for 0 exp.
    /// </summary>
    public int OldUserLevel;

    void Awake()
    {
        context = new ClimbFightContest();
        View.SetContext(context);
        Messenger.AddListener("UpdateClimbRewards", UpdateClimbRewards);
		
        Messenger.AddListener("ClimbTowerUpdatePower", ClimbTowerUpdatePower);
        Messenger.AddListener("ClimbShowRewards", ClimbShowRewards);
        
        Messenger.AddListener("ClimbDropGoods", RoleDie);
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Climb_Tower)
        {
            initData();
            // A result of 0 keeps the scene's current fog colour; the other values pick one of the
            // fixed tints below.
            int NumberFog = Random.Range(0, 4);
            switch (NumberFog)
            {
                case 1:
                    RenderSettings.fogColor = new Color(0f, 160 / 255f, 255 / 255f, 1f);
                    break;
                case 2:
                    RenderSettings.fogColor = new Color(60 / 255f, 247 / 255f, 255 / 255f, 1f);
                    break;
                case 3:
                    RenderSettings.fogColor = new Color(244 / 255f, 202 / 255f, 165 / 255f, 1f);
                    break;
                case 4:
                    RenderSettings.fogColor = new Color(157 / 255f, 214 / 255f, 66 / 255f, 1f);
                    break;
            }
        }
        else
        {
            context.NeedShow = false;

        }
        int tempExp = 0;
        int.TryParse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp), out tempExp);
        OldUserLevel = DataSingleton<ExpMgr>.instance.GetLevelByExp(tempExp, ExpKey.userExp);
    }

    void OnDestroy()
    {

        // Removing the same four handlers keeps Messenger from calling into this destroyed
        // component.
        Messenger.RemoveListener("UpdateClimbRewards", UpdateClimbRewards);
        Messenger.RemoveListener("ClimbTowerUpdatePower", ClimbTowerUpdatePower);
        Messenger.RemoveListener("ClimbShowRewards", ClimbShowRewards);
        Messenger.RemoveListener("ClimbDropGoods", RoleDie);
    }

    /// <summary>
    /// 玩家或召喚獸死亡手
    /// </summary>
    void RoleDie()
    {
        // Bound to the ClimbDropGoods event, this formats the same four counters as
        // UpdateClimbRewards.
        context.GoldNumber = "x" + LevelManager.instance.CurrentClimbRewards.GoldCoinNumber;
        context.MagicNumber = "x" + LevelManager.instance.CurrentClimbRewards.MagicNumber;
        context.ChestNumber = "x" + LevelManager.instance.CurrentClimbRewards.GoodsNumber;
        context.KillMonster = "x" + LevelManager.instance.CurrentClimbRewards.KillMonsterNumber;
    }


    /// <summary>
    /// 顯示獎勵
    /// </summary>
    void ClimbShowRewards()
    {
        // Pauses the game through TimeManager before the reward page appears. The page is created
        // on first use and reused afterwards.
        TimeManager.instance.SetTimeScale(this, 0);
        if (!PageClimbShowRewards.IsExist())
        {
            Tools.CreateUIInFight("PageClimbShowRewards", true);
        }
        else
        {
            PageClimbShowRewards.instance.ShowRewards();
        }
    }

    /// <summary>
    /// 更新體力顯示
    /// </summary>
    void ClimbTowerUpdatePower()
    {
        context.CPower = "x" + DataSingleton<UserMgr>.instance.GetValue(UserKey.power);
    }

    /// <summary>
    /// 初始化數據
    /// </summary>
    void initData()
    {
        context.NeedShow = true;
        context.GoldNumber = "x0";
        context.MagicNumber = "x0";
        context.ChestNumber = "x0";
        context.KillMonster = "x0";
        context.GameTimes = "00:00";
        context.CPower = "x" + DataSingleton<UserMgr>.instance.GetValue(UserKey.power);
        // The config value is in milliseconds; for example, 60000 becomes a 60-second interval
        // that Update compares against server-time differences.
        reducePowerTime = DataSingleton<ConstantMgr>.instance.GetValue("climb_tower_update_range_time") / 1000f;
        context.LevelName = DataSingleton<LocalizationMgr>.instance.GetValue("第{0}层", MonoSingleton<GameControl>.instance.ClimbId);
    }

    /// <summary>
    /// 更新獎勵
    /// </summary>
    void UpdateClimbRewards()
    {
        context.GoldNumber = "x" + LevelManager.instance.CurrentClimbRewards.GoldCoinNumber;
        context.MagicNumber = "x" + LevelManager.instance.CurrentClimbRewards.MagicNumber;
        context.ChestNumber = "x" + LevelManager.instance.CurrentClimbRewards.GoodsNumber;
        context.KillMonster = "x" + LevelManager.instance.CurrentClimbRewards.KillMonsterNumber;
    }

    void Start()
    {
    }

        private string GetTimeString(string MaxTime)
        {
            string TimeString = string.Empty;
            // MaxTime is whole seconds as text, and % 3600 drops whole hours. For example, 3725
            // leaves 125 seconds, giving "02" minutes and "05" seconds, returned as "02:05".
            string M = (int.Parse(MaxTime) % 3600 / 60 < 10) ? "0" + (int.Parse(MaxTime) % 3600 / 60) : (int.Parse(MaxTime) % 3600 / 60).ToString();
            string S = (int.Parse(MaxTime) % 3600 % 60 < 10) ? "0" + int.Parse(MaxTime) % 3600 % 60 : (int.Parse(MaxTime) % 3600 % 60).ToString();
            TimeString = M + ":" + S;
            return TimeString;
        }

    public float TempTime;
    public float TempHtttp;
    public float backPowerTemTime;
        // Update is called once per frame
    void Update()
    {
      #region 自動回復體力
      if (MonoSingleton<GameControl>.instance.gameType == GameType.Climb_Tower)
            {
      #region 检查 体力回满 玩家购买全局
      long backPowerTime = 0;
      // The last recovery time is read as server milliseconds. An empty or non-numeric value
      // counts as 0, which makes the elapsed-time test pass at once.
      string tempBackPowerTime = !string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.powtims.ToString())) ? DataSingleton<UserMgr>.instance.GetValue(UserKey.powtims.ToString()) : "0";
      
      if (!long.TryParse(tempBackPowerTime, out backPowerTime))
      {
        backPowerTime = 0;
      }

      backPowerTemTime += Time.deltaTime;
      // Recovery is asked for once Constant.PowerBackTime seconds have passed and at least one
      // second of frame time has built up. The accumulator resets only when a request goes out, so
      // while stamina is full this check repeats every frame.
      if ((MonoSingleton<ServerTimeMgr>.instance.ServerTime - backPowerTime) / 1000f >= Constant.PowerBackTime && backPowerTemTime >= 1)
      {
        string sule = DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString());
        int userLevel = DataSingleton<ExpMgr>.instance.GetUserLevel(int.Parse(sule));
        // The stamina cap for the user's level comes from the manual column of the experience
        // table. Request "2012" is sent only while current stamina is below that cap.
        int upPawer = int.Parse(DataSingleton<ExpMgr>.instance._GetValueByPropertyName(userLevel.ToString(), ExpKey.manual.ToString()));

        int userPawer = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.power.ToString()));

        if (userPawer < upPawer)
        {
          MonoSingleton<HttpRequestControl>.instance.SendRequest("2012", null, false);
          backPowerTemTime = 0;
        }
      }
      #endregion




      // Everything below runs only while the fight is live and not paused; stamina recovery above
      // runs even before the fight starts, and the loot batch also once it is over.
      if (!LevelManager.instance.FightStart)
      {
        return;
      }
      if (TimeManager.instance.IsStopTime())
      {
        return;
      }
      // Loot collected in the fight is buffered in TempClimbRewardData and sent at most every 2.5
      // seconds of unpaused time. It goes as one "2174" request carrying the items, the tower
      // level and the validation token.
      TempHtttp += Time.deltaTime;
      if (TempHtttp >= 2.5f && LevelManager.instance.TempClimbRewardData != null && LevelManager.instance.TempClimbRewardData.Count >= 1)
      {

        int tempTempClimbRewardCount = 0;
        Dictionary<string, object> climbRewarddata = new Dictionary<string, object>();
        Dictionary<string, string> climbItemsdata = new Dictionary<string, string>();
        foreach (KeyValuePair<string, string> r in LevelManager.instance.TempClimbRewardData)
        {
          // Entries with an empty key are skipped. If only such entries exist, nothing is sent and
          // neither the timer nor the buffer is reset, so the check repeats next frame.
          if (!string.IsNullOrEmpty(r.Key))
          {
            climbItemsdata.Add(r.Key, r.Value);
            tempTempClimbRewardCount++;
          }
        }

        if (tempTempClimbRewardCount >= 1)
        {
          climbRewarddata.Add("items", climbItemsdata);
          climbRewarddata.Add("level", MonoSingleton<GameControl>.instance.ClimbId);
          climbRewarddata.Add("validateToken", climbTowerMgr.instance.validateToken);
          MonoSingleton<HttpRequestControl>.instance.SendRequest("2174", climbRewarddata, false);
          TempHtttp = 0;


          // Clearing after the send means each buffered item is reported only once.
          LevelManager.instance.TempClimbRewardData.Clear();

        }
      }
      // After game over the loot batch above still runs, but stamina deduction and the clock below
      // stop.
      if (LevelManager.instance.IsGameOvers)
      {
        return;
      }
      #endregion

      #region
      // The interval starts on the first live frame rather than in Awake, so time before the fight
      // begins is not charged.
      if (setBaseTime)
      {
        baseTimes = MonoSingleton<ServerTimeMgr>.instance.ServerTime;
        setBaseTime = false;
      }

      // Once reducePowerTime seconds of server time pass, stamina is deducted by a "2173" request
      // if the user holds at least climb_tower_update_cost_power. baseTimes restarts only on that
      // path.
      if ((MonoSingleton<ServerTimeMgr>.instance.ServerTime - baseTimes) / 1000f >= reducePowerTime)
      {
        int UserPower = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.power));
        if (UserPower >= DataSingleton<ConstantMgr>.instance.GetValue("climb_tower_update_cost_power"))
        {

          Dictionary<string, object> updatePowerData = new Dictionary<string, object>();
          updatePowerData.Add("lastUpdateTime", climbTowerMgr.instance.lastUpdateTime);
          MonoSingleton<HttpRequestControl>.instance.SendRequest("2173", updatePowerData, false);

          baseTimes = MonoSingleton<ServerTimeMgr>.instance.ServerTime;
        }
        else
        {
          // With too little stamina and buying allowed, the game pauses and the buy page opens.
          // baseTimes is not reset, so this branch is entered again each frame, but the IsExist
          // check stops a second page from opening.
          if (Tools.CanBuyPower())//检查这个试炼，是否能购买体力
          {

            if (!PageClimbBuyPower.IsExist())
            {
              TimeManager.instance.SetTimeScale(this, 0);
              Tools.CreateUIInFight("PageClimbBuyPower", true); //载入玩家体力
            }
          }

          else//失败
          {
            // With no way to buy stamina, the run ends as a loss and goes to settlement; LessPower
            // keeps this from happening twice.
            if (LessPower)
                        {
              MonoSingleton<CommonPageMgr>.instance.BringTextTip("您的体力不足！");
              LevelManager.instance.IsSettleDateBack = true;
              LevelManager.instance.IsGameOvers = true;
              PageClimbTowerOver.instance.isWin = false;
              LessPower = false;
            }   
          }
        }
      }

      if (LevelManager.instance.IsGameOvers)
      {
        return;
      }
      if (TimeManager.instance.IsStopTime())
      {
        return;
      }

      // The clock advances only on live, unpaused frames before game over, so pauses are not
      // counted. For example, a TempTime of 65.9 shows "01:05".
      TempTime += Time.deltaTime;

      context.GameTimes = GetTimeString(((int)TempTime).ToString());
      #endregion
    }
    }
}
