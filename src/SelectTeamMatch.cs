/*
 * Drives a three-team pick screen. Awake gathers the hero slots under left and bottom. The
 * SetSelectTeam methods either fill the first empty team of three left slots with the given hero
 * ids and play that team's slide-in tween, or, on reset, clear slots holding those ids.
 * PutSelectTeamMatch then copies the chosen hero ids into GameControl's three team lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectTeamMatch : MonoSingleton<SelectTeamMatch> {
    public GameObject left;
    public GameObject bottom;
    public GameObject right;

    public TweenPosition teamInTween1;
    public TweenPosition teamInTween2;
    public TweenPosition teamInTween3;


    /// <summary>
    /// Filled in child order from left. Slots 0 to 2, 3 to 5 and 6 to 8 form teams 1, 2 and 3, so
    /// at least nine entries are assumed.
    /// </summary>
    public List<GodPvpSelectTeamItem> teamItemList = new List<GodPvpSelectTeamItem>();
    public List<GodPvpSelectTeamItem> bottomTeamList = new List<GodPvpSelectTeamItem>();
    void Awake() {
        // The true argument also collects inactive children.
        GodPvpSelectTeamItem[] items = left.GetComponentsInChildren<GodPvpSelectTeamItem>(true);
        foreach (GodPvpSelectTeamItem item in items) {
            teamItemList.Add(item);
        }
        GodPvpSelectTeamItem[] itemsbottom = bottom.GetComponentsInChildren<GodPvpSelectTeamItem>(true);
        foreach (GodPvpSelectTeamItem item in itemsbottom) {
            bottomTeamList.Add(item);
        }

    }

    /// <summary>
    /// Entry i sets bottom slot i; "0" clears it. An array longer than bottomTeamList throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void SetBottomTeamList(string[] teamItem) {
        for (int i = 0; i < teamItem.Length; i++) {
            if (teamItem[i] != "0") {
                bottomTeamList[i].SetHeroIcon(teamItem[i], false);
            }
            else {
                bottomTeamList[i].SetHeroIcon(string.Empty,false);
            }
        }
    }

    public void InitLeftTeamItem() {
        foreach (GodPvpSelectTeamItem item in teamItemList) {
            item.SetHeroIcon(string.Empty, false);
        }
    }

    /// <summary>
    /// Ids are written to slots temp through temp+Length-1, so temp 3 with three ids fills slots 3,
    /// 4 and 5. "0" clears a slot. A reset skips placement and only clears the matching slots.
    /// </summary>
    public void SetSelectTeam1(string[] selectItem, bool isReset = false) {
        Debuger.Log("select 1");
        if (isReset) {
            IsResetSelectTeam(selectItem);
            return;
        }
        int temp = IsCanSelectTeam();
        // -1 means all three teams already hold a hero, so nothing changes.
        if (temp < 0) {
            return;
        }

        int tempVaule = 0;
        for (int i = 0; i < selectItem.Length; i++) {
            tempVaule = temp + i;
            if (selectItem[i] != "0") {
                teamItemList[tempVaule].SetHeroIcon(selectItem[i], false);
            }
            else {
                teamItemList[tempVaule].SetHeroIcon(string.Empty, false);
            }
        }
        PlayTeamInTween(temp);
    }

    public void SetSelectTeam2(string[] selectItem, bool isReset = false) {
        if (isReset) {
            IsResetSelectTeam(selectItem);
            return;
        }
        int temp = IsCanSelectTeam();
        if (temp < 0) {
            return;
        }
        int tempVaule = 0;
        for (int i = 0; i < selectItem.Length; i++) {
            tempVaule = temp + i;
            if (selectItem[i] != "0") {
                teamItemList[tempVaule].SetHeroIcon(selectItem[i], false);
            }
            else {
                teamItemList[tempVaule].SetHeroIcon(string.Empty , false);
            }
        }
        PlayTeamInTween(temp);
    }

    public void SetSelectTeam3(string[] selectItem, bool isReset = false) {
        if (isReset) {
            IsResetSelectTeam(selectItem);
            return;
        }
        int temp = IsCanSelectTeam();
        if (temp < 0) {
            return;
        }
        int tempVaule = 0;
        for (int i = 0; i < selectItem.Length; i++) {
            tempVaule = temp + i;
            if (selectItem[i] != "0") {
                teamItemList[tempVaule].SetHeroIcon(selectItem[i], false);
            }
            else {
                teamItemList[tempVaule].SetHeroIcon(string.Empty , false);
            }
        }
        PlayTeamInTween(temp);
    }

    /// <summary>
    /// Only team starts 0, 3 and 6 play a tween, matching the values IsCanSelectTeam returns.
    /// </summary>
    void PlayTeamInTween(int temp) {
        if (temp == 0) {
            teamInTween1.Play(true);
        }

        if (temp == 3) {
            teamInTween2.Play(true);
        }

        if (temp == 6) {
            teamInTween3.Play(true);
        }


    }

    /// <summary>
    /// A team counts as free only when all three of its hid values are null or empty. The first
    /// free team's start index is returned.
    /// </summary>
    int IsCanSelectTeam() {
        if (string.IsNullOrEmpty(teamItemList[0].hid)
            && string.IsNullOrEmpty(teamItemList[1].hid)
            && string.IsNullOrEmpty(teamItemList[2].hid))
            return 0;
        if (string.IsNullOrEmpty(teamItemList[3].hid)
            && string.IsNullOrEmpty(teamItemList[4].hid)
            && string.IsNullOrEmpty(teamItemList[5].hid))
            return 3;
        if (string.IsNullOrEmpty(teamItemList[6].hid)
           && string.IsNullOrEmpty(teamItemList[7].hid)
           && string.IsNullOrEmpty(teamItemList[8].hid))
            return 6;
        return -1;
    }

    /// <summary>
    /// Appends to GameControl's lists; empty slots are skipped, so a team can contribute fewer than
    /// three ids.
    /// </summary>
    public void PutSelectTeamMatch() {
        for (int i = 0; i < 3; i++) {
            if (!string.IsNullOrEmpty(teamItemList[i].hid)) {
                MonoSingleton<GameControl>.instance.godPvpPlayerTeam1.Add(teamItemList[i].hid);
            }
        }
        for (int i = 3; i < 6; i++) {
            if (!string.IsNullOrEmpty(teamItemList[i].hid)) {
                MonoSingleton<GameControl>.instance.godPvpPlayerTeam2.Add(teamItemList[i].hid);
            }
        }
        for (int i = 6; i < 9; i++) {
            if (!string.IsNullOrEmpty(teamItemList[i].hid)) {
                MonoSingleton<GameControl>.instance.godPvpPlayerTeam3.Add(teamItemList[i].hid);
            }
        }
    }

    /// <summary>
    /// Clears every left slot whose hid equals any id in selectItem, whatever team it is in.
    /// </summary>
    void IsResetSelectTeam(string[] selectItem) {
        for (int i = 0; i < teamItemList.Count; i++) {
            foreach (string ite in selectItem) {
                if (teamItemList[i].hid == ite) {
                    teamItemList[i].SetHeroIcon(string.Empty, false);
                }

            }
        }
    }
}
