/*
 * Drives the automatic release of team skills in PvP for both sides and keeps their slot icons up
 * to date. RefreshTeamSkillIcon, called on Start and on the "RefreshTeamSkillIcon" message, builds
 * a list of up to three slots per side from UserMgr's team talent data, hides slots or whole
 * panels that have nothing to show, and picks a random side to start. Once four seconds have
 * passed, Update releases one random slot for the side whose turn it is through
 * Tools.RTeamSkillAndChangeIcon, swaps its icon, broadcasts "WRTeamSkillAndChangeIcon" and hands
 * the turn to the other side. TeamSkillIconMove separately plays a side's panel tween when asked.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TeamSkillInPvpModer
{
    public GameObject SkillIconGo;//技能图标
    public string IconName;
    public int TSkillIndex;//技能All_soulencourageskill(id)
    public UISprite us;
}
public class ReleaseTeamInPvp : MonoBehaviour {
    /// <summary>
    /// The left panel holds the player side's slots and the right panel the monster side's. Either
    /// may be unassigned, and each use is checked first.
    /// </summary>
    public GameObject LeftGo;
    public GameObject RightGo;
    List<TeamSkillInPvpModer> PlayerTeamData = new List<TeamSkillInPvpModer>();
    List<TeamSkillInPvpModer> MonsterTeamData = new List<TeamSkillInPvpModer>();
    /// <summary>
    /// 0 means it is the player side's turn. Update treats any other value as the monster side's
    /// turn.
    /// </summary>
    private int IsPlayer;
    /// <summary>
    /// Total number of filled slots on both sides, counted during a refresh.
    /// </summary>
    private int SkillTotalNumber;
    private float TempTime;
    void Awake()
    {
        Messenger<bool>.AddListener("TeamSkillIconMove", TeamSkillIconMove);
        Messenger.AddListener("RefreshTeamSkillIcon", RefreshTeamSkillIcon);
    }
    void OnDestroy()
    {
        Messenger<bool>.RemoveListener("TeamSkillIconMove", TeamSkillIconMove);
        Messenger.RemoveListener("RefreshTeamSkillIcon", RefreshTeamSkillIcon);
    }

    /// <summary>
    /// Does nothing in New_Pvp games. Otherwise it enables the side's TweenPosition and plays it
    /// forward. A missing panel or tween is skipped.
    /// </summary>
    void TeamSkillIconMove(bool IsPlayer)
    {
        if(GameControl.instance.gameType == GameType.New_Pvp)
        {
            return;
        }
        if (IsPlayer)
        {
            if (LeftGo)
            {
                TweenPosition TP = LeftGo.GetComponent<TweenPosition>();
                if (TP)
                {
                    TP.enabled = true;
                    TP.Play(true);
                }
            }
        }
        else
        {
            if (RightGo)
            {
                TweenPosition TP = RightGo.GetComponent<TweenPosition>();
                if (TP)
                {
                    TP.enabled = true;
                    TP.Play(true);
                }
            }
        }
        
    }
	void Start () {
        RefreshTeamSkillIcon();
	}
    void RefreshTeamSkillIcon()
    {
        TempTime = 0;
        PlayerTeamData.Clear();
        MonsterTeamData.Clear();
        SkillTotalNumber = 0;
        Debuger.Log("RefreshTeamSkillIcon");
        // Either 0 or 1, because the int overload excludes the upper bound.
        IsPlayer = Random.Range(0, 2);
        if (LeftGo)
        {
            // The panel is filled only when the side has at least one ready summoner skill;
            // otherwise the whole panel is hidden.
            if (ReleaseSummonSkill.instance.ReadyPlayerSummonerSkill.Count >= 1)
            {
                GameObject SkillIconBg1 = LeftGo.transform.Find("SkillIconBg1").gameObject;
                UISprite SkillIcon1 = LeftGo.transform.Find("SkillIconBg1/SkillIcon").gameObject.GetComponent<UISprite>();
                // Called with 2, GetTeamTalentInfor gives the string used as this slot's skill
                // index. That index, passed back with 1, gives the sprite name. int.Parse throws
                // if the string is not an integer.
                string PlayerTalentIndex = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(1, true, 2);
                SkillIcon1.spriteName = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(int.Parse(PlayerTalentIndex), true, 1);
                TeamSkillInPvpModer TS1 = new TeamSkillInPvpModer();
                TS1.SkillIconGo = SkillIconBg1;
                // The released icon name replaces the last character of the sprite name with "b".
                // For example, "skill04a" becomes "skill04b". An empty sprite name would make
                // Substring throw.
                TS1.IconName = SkillIcon1.spriteName.Substring(0, SkillIcon1.spriteName.Length - 1) + "b";
                TS1.TSkillIndex = int.Parse(PlayerTalentIndex);
                TS1.us = SkillIcon1;
                PlayerTeamData.Add(TS1);
                GameObject SkillIconBg2 = LeftGo.transform.Find("SkillIconBg2").gameObject;
                // Slot 1 is always filled when the panel is. Slots 2 and 3 are filled only when
                // the call with 0 returns "1"; otherwise their background is hidden.
                if (SkillIconBg2 && DataSingleton<UserMgr>.instance.GetTeamTalentInfor(2,true,0) == "1")
                {
                    UISprite SkillIcon2 = LeftGo.transform.Find("SkillIconBg2/SkillIcon").gameObject.GetComponent<UISprite>();
                    string PlayerTalentIndex2 = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(2, true, 2);
                    SkillIcon2.spriteName = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(int.Parse(PlayerTalentIndex2), true, 1);
                    TeamSkillInPvpModer TS2 = new TeamSkillInPvpModer();
                    TS2.SkillIconGo = SkillIconBg2;
                    TS2.IconName = SkillIcon2.spriteName.Substring(0, SkillIcon2.spriteName.Length - 1) + "b";
                    TS2.TSkillIndex = int.Parse(PlayerTalentIndex2);
                    TS2.us = SkillIcon2;
                    PlayerTeamData.Add(TS2);
                }else if (SkillIconBg2)
                {
                    SkillIconBg2.SetActive(false);
                }
                GameObject SkillIconBg3 = LeftGo.transform.Find("SkillIconBg3").gameObject;
                if (SkillIconBg3 && DataSingleton<UserMgr>.instance.GetTeamTalentInfor(3, true, 0) == "1")
                {
                    UISprite SkillIcon3 = LeftGo.transform.Find("SkillIconBg3/SkillIcon").gameObject.GetComponent<UISprite>();
                    SkillIcon3.spriteName = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(3, true, 1);
                    string PlayerTalentIndex3 = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(3, true, 2);
                    SkillIcon3.spriteName = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(int.Parse(PlayerTalentIndex3), true, 1);
                    TeamSkillInPvpModer TS3 = new TeamSkillInPvpModer();
                    TS3.SkillIconGo = SkillIconBg3;
                    TS3.IconName = SkillIcon3.spriteName.Substring(0, SkillIcon3.spriteName.Length - 1) + "b";
                    TS3.TSkillIndex = int.Parse(PlayerTalentIndex3);
                    TS3.us = SkillIcon3;
                    PlayerTeamData.Add(TS3);
                }
                else if (SkillIconBg3)
                {
                    SkillIconBg3.SetActive(false);
                }
                // Accumulates with +=; the slot lists and the total are cleared at the start of
                // each refresh.
                SkillTotalNumber += PlayerTeamData.Count;
            }
            else
            {
                LeftGo.SetActive(false);
            }
        }

        // Mirrors the left panel for the monster side, passing false instead of true.
        if(RightGo)
        {
            if (ReleaseSummonSkill.instance.ReadyMonsterSummonerSkill.Count >= 1)
            {
                GameObject SkillIconBg1 = RightGo.transform.Find("SkillIconBg1").gameObject;
                UISprite SkillIcon1 = RightGo.transform.Find("SkillIconBg1/SkillIcon").gameObject.GetComponent<UISprite>();
                string MonsterTalentIndex = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(1, false, 2);
                SkillIcon1.spriteName = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(int.Parse(MonsterTalentIndex), false, 1);
                TeamSkillInPvpModer TS1 = new TeamSkillInPvpModer();
                TS1.SkillIconGo = SkillIconBg1;
                TS1.IconName = SkillIcon1.spriteName.Substring(0, SkillIcon1.spriteName.Length - 1) + "b";
                TS1.TSkillIndex = int.Parse(MonsterTalentIndex);
                TS1.us = SkillIcon1;
                MonsterTeamData.Add(TS1);
                GameObject SkillIconBg2 = RightGo.transform.Find("SkillIconBg2").gameObject;
                if (SkillIconBg2 && DataSingleton<UserMgr>.instance.GetTeamTalentInfor(2, false, 0) == "1")
                {
                    UISprite SkillIcon2 = RightGo.transform.Find("SkillIconBg2/SkillIcon").gameObject.GetComponent<UISprite>();
                    string MonsterTalentIndex2 = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(2, false, 2);
                    SkillIcon2.spriteName = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(int.Parse(MonsterTalentIndex2), false, 1);
                    TeamSkillInPvpModer TS2 = new TeamSkillInPvpModer();
                    TS2.SkillIconGo = SkillIconBg2;
                    TS2.IconName = SkillIcon2.spriteName.Substring(0, SkillIcon2.spriteName.Length - 1) + "b";
                    TS2.TSkillIndex = int.Parse(MonsterTalentIndex2);
                    TS2.us = SkillIcon2;
                    MonsterTeamData.Add(TS2);
                }
                else if (SkillIconBg2)
                {
                    SkillIconBg2.SetActive(false);
                }
                GameObject SkillIconBg3 = RightGo.transform.Find("SkillIconBg3").gameObject;
                if (SkillIconBg3 && DataSingleton<UserMgr>.instance.GetTeamTalentInfor(3, false, 0) == "1")
                {
                    UISprite SkillIcon3 = RightGo.transform.Find("SkillIconBg3/SkillIcon").gameObject.GetComponent<UISprite>();
                    string MonsterTalentIndex3 = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(3, false, 2);
                    SkillIcon3.spriteName = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(int.Parse(MonsterTalentIndex3), false, 1);
                    TeamSkillInPvpModer TS3 = new TeamSkillInPvpModer();
                    TS3.SkillIconGo = SkillIconBg3;
                    TS3.IconName = SkillIcon3.spriteName.Substring(0, SkillIcon3.spriteName.Length - 1) + "b";
                    TS3.TSkillIndex = int.Parse(MonsterTalentIndex3);
                    TS3.us = SkillIcon3;
                    MonsterTeamData.Add(TS3);
                }
                else if (SkillIconBg3)
                {
                    SkillIconBg3.SetActive(false);
                }
                SkillTotalNumber += MonsterTeamData.Count;
            }
            else
            {
                RightGo.SetActive(false);
            }
        }
        // Moves the first turn to the other side when the chosen side has no slots. If neither
        // side has slots, Update simply keeps passing the turn back and forth.
        if (IsPlayer == 0 && PlayerTeamData.Count == 0 && MonsterTeamData.Count >= 1)
        {
            IsPlayer = 1;
        }

        if (IsPlayer == 1 && MonsterTeamData.Count == 0 && PlayerTeamData.Count >= 1)
        {
            IsPlayer = 0;
        }
    }
    void Update () {
        if (!LevelManager.instance.FightStart)
        {
            return;
        }
        if (LevelManager.instance.IsGameOvers)
        {
            return;
        }
        TempTime += Time.deltaTime;
        // TempTime is reset only on a release. While a slot is held or a side is empty, a new pick
        // is made every frame once four seconds have passed.
        if (TempTime >= 4)
        {
            if (IsPlayer == 0)
            {
                if (PlayerTeamData.Count >= 1)
                {
                    int RandomIndex = Random.Range(0, PlayerTeamData.Count);
                    int TSkillIndex = PlayerTeamData[RandomIndex].TSkillIndex;//技能index
                    // Index 1 is held until OnlyRoleHpLow is true for this side. When it is the
                    // side's only slot, the turn is passed meanwhile.
                    if (TSkillIndex == 1)
                    {
                        if (LevelManager.instance.OnlyRoleHpLow(true))
                        {
                            // Release order: show the used icon, run the skill, restart the timer,
                            // pass the turn, drop the slot, then tell listeners which index fired
                            // on which side.
                            PlayerTeamData[RandomIndex].us.spriteName = PlayerTeamData[RandomIndex].IconName;
                            Tools.RTeamSkillAndChangeIcon(TSkillIndex, true);
                            TempTime = 0;
                            IsPlayer = 1;
                            // Removing the slot means it cannot be picked again until the next
                            // refresh.
                            PlayerTeamData.Remove(PlayerTeamData[RandomIndex]);
                            Messenger<int, bool>.Broadcast("WRTeamSkillAndChangeIcon", TSkillIndex, true);
                        }
                        else if (PlayerTeamData.Count == 1)
                        {
                            IsPlayer = 1;
                        }
                    }
                    else
                    {
                        PlayerTeamData[RandomIndex].us.spriteName = PlayerTeamData[RandomIndex].IconName;
                        Tools.RTeamSkillAndChangeIcon(TSkillIndex, true);
                        TempTime = 0;
                        IsPlayer = 1;
                        PlayerTeamData.Remove(PlayerTeamData[RandomIndex]);
                        Messenger<int, bool>.Broadcast("WRTeamSkillAndChangeIcon", TSkillIndex, true);
                    }
                }
                else
                {
                    // An empty player list passes the turn at once, so the monster side can keep
                    // releasing.
                    IsPlayer = 1;
                }

            }
            else
            {
                // Monster side, with the same rules as the player side and false passed as the
                // side flag.
                if (MonsterTeamData.Count >= 1)
                {
                    int RandomIndex = Random.Range(0, MonsterTeamData.Count);
                    int TSkillIndex = MonsterTeamData[RandomIndex].TSkillIndex;//技能index
                    // Held under the same low-HP rule, checked with OnlyRoleHpLow(false). When it
                    // is the monster side's only slot, the turn goes back to the player side.
                    if (TSkillIndex == 1)
                    {
                        if (LevelManager.instance.OnlyRoleHpLow(false))
                        {
                            MonsterTeamData[RandomIndex].us.spriteName = MonsterTeamData[RandomIndex].IconName;
                            Tools.RTeamSkillAndChangeIcon(TSkillIndex, false);
                            TempTime = 0;
                            IsPlayer = 0;
                            MonsterTeamData.Remove(MonsterTeamData[RandomIndex]);
                            Messenger<int, bool>.Broadcast("WRTeamSkillAndChangeIcon", TSkillIndex, false);
                        }
                        else if (MonsterTeamData.Count == 1)
                        {
                            IsPlayer = 0;
                        }
                    }
                    else
                    {
                        MonsterTeamData[RandomIndex].us.spriteName = MonsterTeamData[RandomIndex].IconName;
                        Tools.RTeamSkillAndChangeIcon(TSkillIndex, false);
                        TempTime = 0;
                        IsPlayer = 0;
                        MonsterTeamData.Remove(MonsterTeamData[RandomIndex]);
                        Messenger<int, bool>.Broadcast("WRTeamSkillAndChangeIcon", TSkillIndex, false);
                    }
                    

                }
                else
                {
                    // An empty monster list hands the turn straight back to the player side.
                    IsPlayer = 0;
                }
            }
        }
	}
}
