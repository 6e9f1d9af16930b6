/*
 * Runs the automatic, alternating release of summoner skills during a PvP fight.
 * RefreshSummonSkill, called on Start and on the "RefreshSummonSkill" message, rebuilds a pending
 * list of PlayerIndex values for each side from the InitPlayer entries that have NoSummon set,
 * sets the counters and picks a random side to go first. Update then waits two seconds of fight
 * time, releases one random pending skill for the side whose turn it is, and hands the turn over.
 * The "PVPKillSummonSkillRoles" message removes a killed role's entry. The pending lists and the
 * three Total counters are shared state that must change together, because Update's stop test and
 * its turn passing read the counters, not the lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReleaseSummonSkillInPvp : MonoBehaviour {

    /// <summary>
    /// Pending PlayerIndex values for each side. An entry leaves its list when its skill is
    /// released or its role is killed.
    /// </summary>
    List<int> PlayerSkillIndexes = new List<int>();
    List<int> MonsterSkillIndexes = new List<int>();
    /// <summary>
    /// After a refresh SkillTotalNumber equals PlayerTotalNumber + MonsterTotalNumber. Every path
    /// that removes an entry decrements the side counter and this total together.
    /// </summary>
    int SkillTotalNumber;
    int PlayerTotalNumber;
    int MonsterTotalNumber;
    /// <summary>
    /// Whose turn it is: 0 is the player side and 1 is the monster side. Update tests both values
    /// explicitly.
    /// </summary>
    private int IsPlayer;
    /// <summary>
    /// Seconds counted toward the next release. It is reset only by a refresh or by an actual
    /// release.
    /// </summary>
    private float TempTime;   
    /// <summary>
    /// Subscribing in Awake means both listeners exist before Start runs the first refresh.
    /// </summary>
    void Awake() {
        Messenger.AddListener("RefreshSummonSkill", RefreshSummonSkill);
        Messenger<int, bool>.AddListener("PVPKillSummonSkillRoles", PVPKillSummonSkillRoles);
    }
    void OnDestroy() {
        Messenger.RemoveListener("RefreshSummonSkill", RefreshSummonSkill);
        Messenger<int, bool>.RemoveListener("PVPKillSummonSkillRoles", PVPKillSummonSkillRoles);
    }
    /// <summary>
    /// Drops a killed role's skill from the pending list so Update never picks it. The Total
    /// counters are decremented here too, so the turn can pass to the other side.
    /// </summary>
    private void PVPKillSummonSkillRoles(int PlayerIndex, bool IsPlayer) {
        if (IsPlayer) {
            if (PlayerSkillIndexes.Contains(PlayerIndex)) {
                PlayerSkillIndexes.Remove(PlayerIndex);
                PlayerTotalNumber--;
                SkillTotalNumber--;
            }            
        } else {
            if (MonsterSkillIndexes.Contains(PlayerIndex)) {
                MonsterSkillIndexes.Remove(PlayerIndex);
                MonsterTotalNumber--;
                SkillTotalNumber--;
            }
        }
    }
    void Start() {
        RefreshSummonSkill();
    }

    /// <summary>
    /// Appends without clearing. RefreshSummonSkill clears both lists first; calling this alone
    /// would add each index a second time.
    /// </summary>
    void InitSkillList() {
        for (int i = 0; i < InitPlayer.instance.PlayerSummonSkillData.Count; i++) {
            SummonSkillData SD = InitPlayer.instance.PlayerSummonSkillData[i];
            if (SD.NoSummon) {
                PlayerSkillIndexes.Add(SD.PlayerIndex);
            }
        }

        for (int i = 0; i < InitPlayer.instance.MonsterSummonSkillData.Count; i++) {
            SummonSkillData SD = InitPlayer.instance.MonsterSummonSkillData[i];
            if (SD.NoSummon) {
                MonsterSkillIndexes.Add(SD.PlayerIndex);
            }
        }
    }

    /// <summary>
    /// Counts one side's entries that have NoSummon set. The local SkillTotalNumber hides the field
    /// of the same name, so the field is not changed here.
    /// </summary>
    int GetSkillNumber(bool IsPlayer) {
        int SkillTotalNumber = 0;
        if (IsPlayer) {
            for (int i = 0; i < InitPlayer.instance.PlayerSummonSkillData.Count; i++) {
                SummonSkillData SD = InitPlayer.instance.PlayerSummonSkillData[i];
                if (SD.NoSummon) {
                    SkillTotalNumber++;
                }
            }
        } else {
            for (int i = 0; i < InitPlayer.instance.MonsterSummonSkillData.Count; i++) {
                SummonSkillData SD = InitPlayer.instance.MonsterSummonSkillData[i];
                if (SD.NoSummon) {
                    SkillTotalNumber++;
                }
            }
        }
        return SkillTotalNumber;
    }
    /// <summary>
    /// Scans every entry and keeps the last one with NoSummon set and a matching PlayerIndex, so
    /// with duplicate indexes the later entry wins. Returns null when nothing matches.
    /// </summary>
    SummonSkillData GetSSkillData(int PlayerIndex, bool IsPlayer) {
        SummonSkillData ssk = null;
        if (IsPlayer) {
            for (int i = 0; i < InitPlayer.instance.PlayerSummonSkillData.Count; i++) {
                SummonSkillData SD = InitPlayer.instance.PlayerSummonSkillData[i];
                if (SD.NoSummon && SD.PlayerIndex == PlayerIndex) {
                    ssk = SD;
                }
            }
        } else {
            for (int i = 0; i < InitPlayer.instance.MonsterSummonSkillData.Count; i++) {
                SummonSkillData SD = InitPlayer.instance.MonsterSummonSkillData[i];
                if (SD.NoSummon && SD.PlayerIndex == PlayerIndex) {
                    ssk = SD;
                }
            }
        }
        return ssk;
    }
    /// <summary>
    /// Finds the first of the side's three UI slots whose SkillIndex equals HeroIndex, sets its
    /// icon and clears its effect. For example, career 3 gives "icon_hero03b". If no slot matches,
    /// nothing changes.
    /// </summary>
    void DoSummonSKillUI(int HeroIndex, bool IsPlayer, int HeroCareer) {
        if (IsPlayer) {
            if (HeroIndex == UI_Fight.instance.Context.PlayerSUI1.SkillIndex) {
                UI_Fight.instance.Context.PlayerSUI1.SkillIcon = "icon_hero0" + HeroCareer + "b";
                UI_Fight.instance.Context.PlayerSUI1.ShowEffect = string.Empty;
            } else if (HeroIndex == UI_Fight.instance.Context.PlayerSUI2.SkillIndex) {
                UI_Fight.instance.Context.PlayerSUI2.SkillIcon = "icon_hero0" + HeroCareer + "b";
                UI_Fight.instance.Context.PlayerSUI2.ShowEffect = string.Empty;
            } else if (HeroIndex == UI_Fight.instance.Context.PlayerSUI3.SkillIndex) {
                UI_Fight.instance.Context.PlayerSUI3.SkillIcon = "icon_hero0" + HeroCareer + "b";
                UI_Fight.instance.Context.PlayerSUI3.ShowEffect = string.Empty;
            }
        } else {
            if (HeroIndex == UI_Fight.instance.Context.MonsterSUI1.SkillIndex) {
                UI_Fight.instance.Context.MonsterSUI1.SkillIcon = "icon_hero0" + HeroCareer + "b";
                UI_Fight.instance.Context.MonsterSUI1.ShowEffect = string.Empty;
            } else if (HeroIndex == UI_Fight.instance.Context.MonsterSUI2.SkillIndex) {
                UI_Fight.instance.Context.MonsterSUI2.SkillIcon = "icon_hero0" + HeroCareer + "b";
                UI_Fight.instance.Context.MonsterSUI2.ShowEffect = string.Empty;
            } else if (HeroIndex == UI_Fight.instance.Context.MonsterSUI3.SkillIndex) {
                UI_Fight.instance.Context.MonsterSUI3.SkillIcon = "icon_hero0" + HeroCareer + "b";
                UI_Fight.instance.Context.MonsterSUI3.ShowEffect = string.Empty;
            }
        }
    }

    void RefreshSummonSkill() {
        Debuger.Log("RefreshSummonSkill");
        TempTime = 0;
        // The int overload of Random.Range excludes the upper bound, so the result is 0 or 1.
        IsPlayer = Random.Range(0, 2);
        PlayerTotalNumber = GetSkillNumber(true);
        PlayerSkillIndexes.Clear();
        MonsterSkillIndexes.Clear();
        InitSkillList();
        MonsterTotalNumber = GetSkillNumber(false);
        SkillTotalNumber = PlayerTotalNumber + MonsterTotalNumber;
        // If the randomly chosen side has nothing to release but the other side has, the first
        // turn moves over. For example, with 0 player skills and 2 monster skills, the monster
        // side starts. If both sides have 0, SkillTotalNumber is 0 and Update releases nothing.
        if (IsPlayer == 0 && PlayerTotalNumber == 0 && MonsterTotalNumber >= 1) {
            IsPlayer = 1;
        }

        if (IsPlayer == 1 && MonsterTotalNumber == 0 && PlayerTotalNumber >= 1) {
            IsPlayer = 0;
        }
    }

    /// <summary>
    /// Returns true when every NoSummon entry on the side is a Doctor, and also when there are
    /// none. It reads the full InitPlayer data, not the pending list, so entries that were already
    /// released or killed still count.
    /// </summary>
    bool IsLeftSZ(bool IsPlayer) {
        bool IsLeft = true;
        if (IsPlayer) {
            for (int i = 0; i < InitPlayer.instance.PlayerSummonSkillData.Count; i++) {
                if (InitPlayer.instance.PlayerSummonSkillData[i].NoSummon) {
                    if (InitPlayer.instance.PlayerSummonSkillData[i].heroCareer != (int)HeroCareer.Doctor) {
                        IsLeft = false;
                        break;
                    }
                }
            }
        } else {
            for (int i = 0; i < InitPlayer.instance.MonsterSummonSkillData.Count; i++) {
                if (InitPlayer.instance.MonsterSummonSkillData[i].NoSummon) {
                    if (InitPlayer.instance.MonsterSummonSkillData[i].heroCareer != (int)HeroCareer.Doctor) {
                        IsLeft = false;
                        break;
                    }
                }
            }
        }
        return IsLeft;
    }

    void Update() {
        if (!LevelManager.instance.FightStart) {
            return;
        }
        if (LevelManager.instance.IsGameOvers) {
            return;
        }

        // Stops once every counted skill has been released or its role killed.
        if (SkillTotalNumber > 0) {
            TempTime += Time.deltaTime;
            // TempTime is reset only on a release. After the two seconds, a held Doctor or a
            // lookup that finds nothing leads to a fresh random pick on every later frame, until a
            // skill is released or the turn passes.
            if (TempTime >= 2) {
                if (IsPlayer == 0) {
                    if (PlayerSkillIndexes.Count > 0) {
                        int RandomIndex = Random.Range(0, PlayerSkillIndexes.Count);
                        if (GetSSkillData(PlayerSkillIndexes[RandomIndex], true) != null) {
                            SummonSkillData SD = GetSSkillData(PlayerSkillIndexes[RandomIndex], true);
                            // A Doctor skill is released only when
                            // Tools.IsAllHeroBloodLowValue(0.75f, side) is true. Otherwise the
                            // turn passes only if all of the side's entries are Doctors; if not,
                            // another pick is tried next frame.
                            if (SD.heroCareer == (int)HeroCareer.Doctor) {
                                if (Tools.IsAllHeroBloodLowValue(0.75f, true)) {
                                    UI_Fight.instance.NReleaseSummonSkill(SD.PlayerIndex, true);
                                    DoSummonSKillUI(SD.PlayerIndex, true, SD.heroCareer);
                                    PlayerSkillIndexes.Remove(PlayerSkillIndexes[RandomIndex]);
                                    IsPlayer = 1;
                                    TempTime = 0;
                                    PlayerTotalNumber--;
                                    SkillTotalNumber--;
                                } else if (IsLeftSZ(true)) {
                                    IsPlayer = 1;
                                }
                            } else {
                                UI_Fight.instance.NReleaseSummonSkill(SD.PlayerIndex, true);
                                DoSummonSKillUI(SD.PlayerIndex, true, SD.heroCareer);
                                PlayerSkillIndexes.Remove(PlayerSkillIndexes[RandomIndex]);
                                IsPlayer = 1;
                                TempTime = 0;
                                PlayerTotalNumber--;
                                SkillTotalNumber--;
                            }
                        }
                    }
                    // Passes the turn once this side has nothing left, even on a frame with no
                    // release, so the other side is not blocked.
                    if (PlayerTotalNumber == 0) {
                        IsPlayer = 1;
                    }
                } else if (IsPlayer == 1) {
                    if (MonsterSkillIndexes.Count > 0) {
                        int RandomIndex = Random.Range(0, MonsterSkillIndexes.Count);
                        if (GetSSkillData(MonsterSkillIndexes[RandomIndex], false) != null) {
                            SummonSkillData SD = GetSSkillData(MonsterSkillIndexes[RandomIndex], false);
                            if (SD.heroCareer == (int)HeroCareer.Doctor) {
                                if (Tools.IsAllHeroBloodLowValue(0.75f, false)) {
                                    UI_Fight.instance.NReleaseSummonSkill(SD.PlayerIndex, false);
                                    DoSummonSKillUI(SD.PlayerIndex, false, SD.heroCareer);
                                    MonsterSkillIndexes.Remove(MonsterSkillIndexes[RandomIndex]);
                                    IsPlayer = 0;
                                    TempTime = 0;
                                    MonsterTotalNumber--;
                                    Debug.Log("aaaaa-----MonsterTotalNumber=" + MonsterTotalNumber + ";time=" + Time.time);
                                    SkillTotalNumber--;
                                } else if (IsLeftSZ(false)) {
                                    IsPlayer = 0;
                                }
                            } else {
                                UI_Fight.instance.NReleaseSummonSkill(SD.PlayerIndex, false);
                                DoSummonSKillUI(SD.PlayerIndex, false, SD.heroCareer);
                                MonsterSkillIndexes.Remove(MonsterSkillIndexes[RandomIndex]);
                                IsPlayer = 0;
                                TempTime = 0;
                                MonsterTotalNumber--;
                                Debug.Log("bbbbbb-----MonsterTotalNumber=" + MonsterTotalNumber + ";time=" + Time.time);
                                SkillTotalNumber--;
                            }
                        }
                    }
                    // Same hand-over for the monster side. When both sides reach 0,
                    // SkillTotalNumber is also 0 and the release loop stops.
                    if (MonsterTotalNumber == 0) {
                        IsPlayer = 0;
                    }
                }
            }
        }
    }
}
