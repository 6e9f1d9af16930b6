/*
 * Builds the god PvP result screen from a server result dictionary. Awake creates and binds
 * PageGodPvpResultContext and collects the team slot widgets under leftTeam and rightTeam. Init
 * must be called afterwards. It sets the win and level-up flags, resets both team displays and
 * fills them from GameControl and UserDailyTaskMgr.godPvpMatchData. It then fills each player's
 * result rows and the per-round icons, applies the "rewards" values to UserMgr, lays out up to
 * three reward slots, and plays the rise-up tween on a level-up.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageGodPvpResult : MonoBehaviour
{
    [HideInInspector]
    public List<GodPvpSelectTeamItem> leftTeamItem = new List<GodPvpSelectTeamItem>();
    [HideInInspector]
    public List<GodPvpSelectTeamItem> rightTeamItem = new List<GodPvpSelectTeamItem>();
    PageGodPvpResultContext context;
    public NguiRootContext view;
    public UIPlayTween riseUp;
    public GameObject leftTeam;
    public GameObject rightTeam;

    /// <summary>
    /// Counts rounds won while the round icons are filled. It is a field, so its value carries
    /// across calls on the same page.
    /// </summary>
    int winRounds;
    void Awake()
    {
        context = new PageGodPvpResultContext(this);
        view.SetContext(context);
        // GetComponentsInChildren returns the widgets in hierarchy order, and that order defines
        // the slot indices used below.
        leftTeamItem.AddRange(leftTeam.GetComponentsInChildren<GodPvpSelectTeamItem>());
        rightTeamItem.AddRange(rightTeam.GetComponentsInChildren<GodPvpSelectTeamItem>());
    }

    public void Init(Dictionary<string, object> data)
    {
        // Flags are "1" for true; any other value is false. IsWin must be set before SetLeftResult
        // and SetRightResult, which read it to pick colours.
        context.IsRiseUp = data["isLvUp"].ToString() == "1";
        context.IsWin = data["result"].ToString() == "1";
        InitMainTeam();
        Dictionary<string, object> me = data["me"] as Dictionary<string, object>;
        Dictionary<string, object> other = data["opponent"] as Dictionary<string, object>;
        Dictionary<string, object> reward = data["reward"] as Dictionary<string, object>;
        Dictionary<string, object> rewards = data["rewards"] as Dictionary<string, object>;
        string divisionName = me["topDivision"].ToString();
        SetLeftResult(me, context.left);
        SetRightResult(other, context.right);
        // "rewards" is handed to UserMgr to update the player's stored values. "reward" is only
        // displayed, by SetGodPvpRoundRewards.
        DataSingleton<UserMgr>.instance.UpdateUserProperty(rewards);
        SetGodPvpRoundRewards(reward);
        if (context.IsRiseUp)
        {
            riseUp.Play(true);
        }
    }

    /// <summary>
    /// Creates three reward slots, all with IsShow false. It then fills them in order: first every
    /// top-level key other than "res", then every entry of the "res" dictionary. Together these
    /// must fit the three slots. For example, {"gold":"1","res":{"x":"5"}} gives slot 0 CID "gold"
    /// with a blank amount and slot 1 CID "x" with amount "5".
    /// </summary>
    void SetGodPvpRoundRewards(Dictionary<string, object> dic)
    {
        context.IsShowRewards = true;
        for (int i = 0; i < 3; i++)
        {
            BaseItemContext itemContext = new BaseItemContext();
            context.Rewards.Add(itemContext);
            context.Rewards.GetItem(i).IsShow = false;
        }
        int count = 0;
        foreach (KeyValuePair<string, object> item in dic)
        {
            if (item.Key != "res")
            {
                BaseItemContext itemContext = context.Rewards.GetItem(count);
                itemContext.CID = item.Key;
                int amount = int.Parse(item.Value.ToString());
                Debuger.Log("key : " + item.Key + "  value : " + item.Value);
                // A top-level amount of exactly 1 is shown blank. Any other value, including 0, is
                // shown as its number.
                if (amount == 1)
                {
                    itemContext.Amount = string.Empty;
                }
                else
                {
                    itemContext.Amount = amount + string.Empty;
                }
                itemContext.press = OnPressItem;
                // press is replaced, but pressUp is appended to with +=, so it gains one more
                // handler each time the same slot is filled.
                itemContext.pressUp += OnPressItemUp;
                count++;
            }
        }
        if (dic.ContainsKey("res"))
        {
            Dictionary<string, object> items = dic["res"] as Dictionary<string, object>;
            foreach (KeyValuePair<string, object> item in items)
            {
                BaseItemContext itemContext = context.Rewards.GetItem(count);
                itemContext.CID = item.Key;
                int amount = int.Parse(item.Value.ToString());
                itemContext.press = OnPressItem;
                itemContext.pressUp += OnPressItemUp;
                // Inside "res" the rule differs: zero or negative amounts are blank, and 1 is
                // shown as "1".
                if (amount <= 0)
                {
                    itemContext.Amount = string.Empty;
                }
                else
                {

                    itemContext.Amount = amount + string.Empty;
                }
                count++;
            }
        }
    }

    /// <summary>
    /// Shows a tip above the pressed item for its CID. OnPressItemUp hides it with an empty id.
    /// </summary>
    void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom);
    }

    void OnPressItemUp()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom);
    }

    /// <summary>
    /// Resets both bound team collections to nine empty slots, then clears every slot widget. It
    /// places the opponent's three teams from godPvpMatchData into the right widgets at offsets 0,
    /// 3 and 6, with null entries left blank. It fills the left side through initBothTeam. Finally
    /// it maps godPvpRoundResult to the round icons.
    /// </summary>
    void InitMainTeam()
    {
        List<GodPvpBanHero> emptySlots = new List<GodPvpBanHero>();
        for (int i = 0; i < 9; i++)
        {
            GodPvpBanHero hero = new GodPvpBanHero();
            hero.IsEmpty = true;
            hero.IsShow = true;
            emptySlots.Add(hero);
        }
        // The same emptySlots list is passed to both collections. What CopyContextList copies is
        // decided by Tools.
        Tools.CopyContextList(emptySlots, context.right.EnemyTeam);
        Tools.CopyContextList(emptySlots, context.left.MyTeam);

        Dictionary<string, object> dic = DataSingleton<UserDailyTaskMgr>.instance.godPvpMatchData;
        List<object> team_1 = dic["team1"] as List<object>;
        List<object> team_2 = dic["team2"] as List<object>;
        List<object> team_3 = dic["team3"] as List<object>;
        for (int i = 0; i < rightTeamItem.Count; i++)
        {
            rightTeamItem[i].SetHeroIcon(string.Empty, false);
        }
        for (int i = 0; i < leftTeamItem.Count; i++)
        {
            leftTeamItem[i].SetHeroIcon(string.Empty, false);
        }
        // Team k goes to widgets 3(k−1)+i, so each of team1–team3 may hold at most three entries.
        for (int i = 0; i < team_1.Count; i++)
        {
            GodPvpSelectTeamItem item = rightTeamItem[i];
            if (team_1[i] != null)
            {
                Dictionary<string, object> teamHero = team_1[i] as Dictionary<string, object>;
                item.SetHeroIcon(teamHero[UserRolesKey.id + string.Empty].ToString(), true);
            }
            else
            {
                item.SetHeroIcon(string.Empty, false);
            }
        }
        for (int i = 0; i < team_2.Count; i++)
        {
            GodPvpSelectTeamItem item = rightTeamItem[i + 3];
            if (team_2[i] != null)
            {
                Dictionary<string, object> teamHero = team_2[i] as Dictionary<string, object>;
                item.SetHeroIcon(teamHero[UserRolesKey.id + string.Empty].ToString(), true);
            }
            else
            {
                item.SetHeroIcon(string.Empty, false);
            }
        }
        for (int i = 0; i < team_3.Count; i++)
        {
            GodPvpSelectTeamItem item = rightTeamItem[i + 6];
            if (team_3[i] != null)
            {
                Dictionary<string, object> teamHero = team_3[i] as Dictionary<string, object>;
                item.SetHeroIcon(teamHero[UserRolesKey.id + string.Empty].ToString(), true);
            }
            else
            {
                item.SetHeroIcon(string.Empty, false);
            }
        }
        initBothTeam(1);
        // Only the first three results are used; any later entries are ignored. For example,
        // [true, false, true] gives win, lose, win and adds 2 to winRounds.
        for (int i = 0; i < MonoSingleton<LevelManager>.instance.godPvpRoundResult.Count; i++)
        {
            if (i == 0)
            {
                if (MonoSingleton<LevelManager>.instance.godPvpRoundResult[i])
                {
                    context.Round1 = "icon_win";
                    winRounds++;
                }
                else
                {
                    context.Round1 = "icon_lose";
                }
            }
            if (i == 1)
            {
                if (MonoSingleton<LevelManager>.instance.godPvpRoundResult[i])
                {
                    context.Round2 = "icon_win";
                    winRounds++;
                }
                else
                {
                    context.Round2 = "icon_lose";
                }
            }
            if (i == 2)
            {
                if (MonoSingleton<LevelManager>.instance.godPvpRoundResult[i])
                {
                    context.Round3 = "icon_win";
                    winRounds++;
                }
                else
                {

                    context.Round3 = "icon_lose";
                }
            }
        }
    }
    /// <summary>
    /// Places the local player's hero ids from GameControl.godPvpPlayerTeam1–3 into left widgets at
    /// offsets 0, 3 and 6. Null or empty ids clear the slot. The second SetHeroIcon argument is
    /// false in both branches here, while the right side passes true for filled slots.
    /// </summary>
    void initBothTeam(int team)
    {
        List<string> team_1 = MonoSingleton<GameControl>.instance.godPvpPlayerTeam1;
        List<string> team_2 = MonoSingleton<GameControl>.instance.godPvpPlayerTeam2;
        List<string> team_3 = MonoSingleton<GameControl>.instance.godPvpPlayerTeam3;

        for (int i = 0; i < team_1.Count; i++)
        {
            GodPvpSelectTeamItem item = leftTeamItem[i];
            if (!string.IsNullOrEmpty(team_1[i]))
            {
                item.SetHeroIcon(team_1[i], false);
            }
            else
            {
                item.SetHeroIcon(string.Empty, false);
            }
        }
        for (int i = 0; i < team_2.Count; i++)
        {
            GodPvpSelectTeamItem item = leftTeamItem[i + 3];
            if (!string.IsNullOrEmpty(team_2[i]))
            {
                item.SetHeroIcon(team_2[i], false);
            }
            else
            {
                item.SetHeroIcon(string.Empty, false);
            }
        }
        for (int i = 0; i < team_3.Count; i++)
        {
            GodPvpSelectTeamItem item = leftTeamItem[i + 6];
            if (!string.IsNullOrEmpty(team_3[i]))
            {
                item.SetHeroIcon(team_3[i], false);
            }
            else
            {
                item.SetHeroIcon(string.Empty, false);
            }
        }
    }

    /// <summary>
    /// Fills the local player's row. The level comes from the exp stored in UserMgr, not from data.
    /// battleCoin from the message is written into UserMgr. The division name and RiseLogo are
    /// looked up by topDivision. The four numeric fields are wrapped in a win or lose colour.
    /// </summary>
    void SetLeftResult(Dictionary<string, object> data, GodPvpLeftResultItem item)
    {
        item.Name = data["nickname"].ToString();
        int myExp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp));
        int lv = DataSingleton<ExpMgr>.instance.GetLevelByExp(myExp, ExpKey.userExp);
        item.Level = "LV" + lv;
        string divisionKey = data["topDivision"].ToString();
        string battleCoin = data["battleCoin"].ToString();
        DataSingleton<UserMgr>.instance.SetValue(UserKey.battleCoin, battleCoin);
        Debuger.Log("battleCoin : " + battleCoin);
        item.Division = DataSingleton<DivisionMgr>.instance._GetValueByPropertyName(divisionKey, DivisionKey.name);
        context.RiseLogo = DataSingleton<DivisionMgr>.instance._GetValueByPropertyName(divisionKey, DivisionKey.icon);
        // The left item gets the match result as-is, and any other item gets its inverse. Both
        // change flags follow the same outcome.
        if (item == context.left)
        {
            item.isWin = context.IsWin;
        }
        else
        {
            item.isWin = !context.IsWin;
        }
        string colorStr = string.Empty;
        if (item.isWin)
        {
            colorStr = Constant.green2;
            item.RankChangeVar = true;
            item.PotChangeVar = true;
        }
        else
        {
            colorStr = Constant.gray3;
            item.RankChangeVar = false;
            item.PotChangeVar = false;
        }
        // string.Format with "{0}" only returns the value's text. The colour wrapper is what
        // changes the output.
        item.WinPoint = Tools.TargetColorText(colorStr, string.Format("{0}", data["pot"].ToString()));
        item.WinPointChange = Tools.TargetColorText(colorStr, string.Format("{0}", data["vpot"].ToString()));
        item.Rank = Tools.TargetColorText(colorStr, string.Format("{0}", data["newRank"].ToString()));
        item.RankChange = Tools.TargetColorText(colorStr, string.Format("{0}", data["vRank"].ToString()));
    }
    /// <summary>
    /// Fills the opponent's row. Its level comes from the "exp" in data, and its win flag is the
    /// inverse of IsWin, so the colours are opposite to the left side.
    /// </summary>
    void SetRightResult(Dictionary<string, object> data, GodPvpRightResultItem item)
    {
        item.Name = data["nickname"].ToString();
        int otherExp = int.Parse(data["exp"].ToString());
        int lv = DataSingleton<ExpMgr>.instance.GetLevelByExp(otherExp, ExpKey.userExp);
        item.Level = "LV" + lv;
        if (item == context.right)
        {
            item.isWin = !context.IsWin;
        }
        else
        {
            item.isWin = context.IsWin;
        }
        string colorStr = string.Empty;
        if (item.isWin)
        {
            colorStr = Constant.green2;
        }
        else
        {
            colorStr = Constant.gray3;
        }
        item.WinPoint = Tools.TargetColorText(colorStr, string.Format("{0}（{1}）", data["pot"].ToString(), data["vpot"].ToString()));
    }

    /// <summary>
    /// Reverses the rise-up tween. PageGodPvpResultContext.OnClickBackRiseUp forwards to this.
    /// </summary>
    public void OnClickBackRiseUp()
    {
        riseUp.Play(false);
    }
}
