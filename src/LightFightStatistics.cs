/*
 * Keeps per-user kill, death, kill-streak and score tallies for the LightFight game type, and
 * drives both hero respawning and a tiered attack boost for each side. UpdateStatisticsData takes
 * each death: it queues the fallen hero in reliveHeros, schedules removal of the body, charges the
 * victim's owner and rewards the killer's owner, and may unlock a boost tier through
 * LightFightAddAtrr. CheckHeroRelive respawns at most one queued hero per call once 15 seconds
 * have passed, sends countdowns to the fight UI and lets the mouse pan the camera while every hero
 * is down. Awake builds the tier lists that LightFightAddAtrr and AddReliveHeroAttr read, so it
 * must run before any boost is applied. LastUpdateIntegral adds the end-of-battle win and time
 * bonus to the winning side.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LightFightStatistics : MonoSingleton<LightFightStatistics>
{
    /// <summary>
    /// Counts a kill only when both the dead AI and the killing AI belong to a tracked hero.
    /// </summary>
    public int killCount;
    /// <summary>
    /// Holds one entry per participant. A user's index in this list is what
    /// NeedReliveHeroModel.Pcode stores, and CheckHeroRelive uses users[0]'s hero count as its
    /// everyone-down threshold.
    /// </summary>
    public List<LightFightUserModel> users = new List<LightFightUserModel>();
    /// <summary>
    /// Holds heroes waiting to respawn. AddNeedReliveHero skips a heroID that is already queued, so
    /// each hero has at most one entry here.
    /// </summary>
    public List<NeedReliveHeroModel> reliveHeros = new List<NeedReliveHeroModel>();
    bool IsLastStatistics = true;
    float ChangeRate = 0.003f;
    /// <summary>
    /// Cached in Start; MoveCamera reads and writes its CurrentPosition.
    /// </summary>
    OrbitGameObject OGO;
    /// <summary>
    /// Holds the player side's boost tiers, built in Awake. Tier i (0-based) unlocks at
    /// (i+1)*lf_KillNumber kills, and its IsAdd becomes false once applied.
    /// </summary>
    public List<LightFightAddAtt> HeroAddAttrList = new List<LightFightAddAtt>();
    /// <summary>
    /// Uses the same tier layout for the non-player side, checked against the summed kills of
    /// non-player users.
    /// </summary>
    public List<LightFightAddAtt> MonsterAddAttrList = new List<LightFightAddAtt>();

    /// <summary>
    /// Looks up which user owns the dead hero by heroID and records that user's index, the hero's
    /// slot, its name and whether the owner is the local account. It then queues a respawn entry,
    /// unless the hero belongs to no user or is already queued.
    /// </summary>
    public void AddNeedReliveHero(AI dieAI)
    {
        string HeroId = dieAI.data.heroID;
        bool IsSelf = false;
        bool IsExist = false;
        int Pcode = 0;
        int pos = 0;
        string HeroName = string.Empty;
        for (int i = 0; i < users.Count; i++)
        {
            LightFightUserModel userModel = users[i];
            for (int j = 0; j < userModel.heros.Count; j++)
            {
                if (userModel.heros[j].heroID == HeroId)
                {
                    IsExist = true;
                    Pcode = i;
                    pos = j;
                    HeroName = userModel.heros[j].HeroName;
                    // IsSelfHero later chooses between the slot-based respawn path and the
                    // spawn-point path in ReliveHero.
                    if (userModel.userID == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid))
                    {
                        IsSelf = true;
                    }
                    else
                    {
                        IsSelf = false;
                    }
                    // Both loops stop at the first match, so if a heroID appears under two users,
                    // the first user wins.
                    break;
                }
            }
            if (IsExist)
            {
                break;
            }
        }
        if (IsExist)
        {
            bool IsNeedSave = true;
            // A hero that is already queued keeps its original DieTime, so its countdown is not
            // restarted.
            for (int i = 0; i < reliveHeros.Count; i++)
            {
                if (reliveHeros[i].HeroId == HeroId)
                {
                    IsNeedSave = false;
                }
            }
            if (IsNeedSave)
            {
                NeedReliveHeroModel reHeroModel = new NeedReliveHeroModel();
                reHeroModel.HeroId = HeroId;
                reHeroModel.IsSelfHero = IsSelf;
                // realtimeSinceStartup ignores Time.timeScale, so the 15-second wait runs on
                // wall-clock time.
                reHeroModel.DieTime = Time.realtimeSinceStartup;
                reHeroModel.Pcode = Pcode;
                reHeroModel.HeroName = HeroName;
                reHeroModel.pos = pos;
                reliveHeros.Add(reHeroModel);
            }
        }
    }

    /// <summary>
    /// Returns the local user's currentIntegral, or 0 when no user matches. The loop does not
    /// break, so with a repeated uid the last match wins.
    /// </summary>
    public int GeMyIntagral()
    {
        int integral = 0;
        for (int i = 0; i < users.Count; i++)
        {
            if (users[i].userID == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid))
            {
                integral = users[i].currentIntegral;
            }
        }
        return integral;
    }

    public void CheckHeroRelive()
    {
        // Does nothing for any other game type.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.LightFight)
        {
            if (reliveHeros.Count >= 1)
            {
                for (int i = 0; i < reliveHeros.Count; i++)
                {
                    // Only the first entry older than 15 seconds is revived per call. The break is
                    // also required because ReliveHero removes that entry from the list being
                    // iterated.
                    if (Time.realtimeSinceStartup - reliveHeros[i].DieTime > 15)
                    {
                        ReliveHero(reliveHeros[i], i);
                        break;
                    }
                }
                int dieHeroNumber = 0;
                for (int i = 0; i < reliveHeros.Count; i++)
                {
                    // Counts named entries from any user, and each one refreshes a die icon.
                    if (!string.IsNullOrEmpty(reliveHeros[i].HeroName))
                    {
                        dieHeroNumber++;
                        // Takes the icon index from the hero name with "Player" removed and
                        // trimmed, so "Player 2" gives 2. int.Parse throws if what remains is not
                        // a number.
                        int index = int.Parse(reliveHeros[i].HeroName.Replace("Player", string.Empty).Trim());
                        // rate falls from 1 at death to 0 at 15 seconds. Six seconds after death,
                        // rate is (15-6)/15 = 0.6 and timer is (int)9 + 1 = "10".
                        float rate = (reliveHeros[i].DieTime + 15 - Time.realtimeSinceStartup) / 15;
                        string timer = ((int)(reliveHeros[i].DieTime + 15 - Time.realtimeSinceStartup) + 1).ToString();
                        MonoSingleton<UI_Fight>.instance.DealWithDieIcon(index, rate, timer);
                    }
                }
                // When the named queued heroes reach users[0]'s hero count, the side is treated as
                // fully down. Gathering is hidden, the move target and current target are cleared,
                // the LightFight panel is shown, and the camera follows mouse drags.
                if (dieHeroNumber >= users[0].heros.Count)
                {
                    MonoSingleton<LevelManager>.instance.HideGather();
                    MonoSingleton<LevelManager>.instance.SetMoveTarget(null, false);
                    MonoSingleton<UI_Fight>.instance.LightFightShow(true);
                    MonoSingleton<ChangePosition>.instance.CurrentTarget = null;
                    MoveCamera();
                }
                else
                {
                    MonoSingleton<ChangePosition>.instance.ControllerChangeTarget = false;
                    MonoSingleton<UI_Fight>.instance.LightFightShow(false);
                }
            }
            else
            {
                // With an empty queue, control returns to normal in the same way as the
                // not-all-down branch.
                MonoSingleton<ChangePosition>.instance.ControllerChangeTarget = false;
                MonoSingleton<UI_Fight>.instance.LightFightShow(false);
            }
        }
    }

	// Use this for initialization
	void Start()
    {
        // Stays null if the scene has no OrbitGameObject, and MoveCamera then fails on first drag.
        OGO = FindObjectOfType<OrbitGameObject>();
	}

    /// <summary>
    /// While the left button is held, moves the orbit position along x by the Mouse X axis times
    /// 0.35, kept within [-42, 26]. The y and z components are reset to 0.
    /// </summary>
    void MoveCamera()
    {
        if (Input.GetMouseButton(0))
        {
            MonoSingleton<ChangePosition>.instance.ControllerChangeTarget = true;
            // A position already outside the range is snapped just inside it instead of moved. For
            // example, x = 26.2 becomes 25.99999, so the next held frame takes the movement branch
            // again.
            if (OGO.CurrentPosition.x <= 26 && OGO.CurrentPosition.x >= -42)
                OGO.CurrentPosition = new Vector3(OGO.CurrentPosition.x + (Input.GetAxis("Mouse X")) * 0.35f, 0, 0);
            else if (OGO.CurrentPosition.x > 26)
                OGO.CurrentPosition = new Vector3(25.99999f, 0, 0);
            else if (OGO.CurrentPosition.x < -42)
                OGO.CurrentPosition = new Vector3(-41.9999f, 0, 0);
        }
    }

    /// <summary>
    /// Respawns one queued hero and then removes reliveHeros[Index], so Index must be that entry's
    /// current position in the list.
    /// </summary>
    public void ReliveHero(NeedReliveHeroModel reHeroModel,int Index)
    {
        if (reHeroModel.IsSelfHero)
        {
            int createNumber = 0;
            // Each flag records whether a living player AI holds slot 1, 2 or 3. The first free
            // slot in that order becomes createNumber; for example, slot 1 alive and slot 2 empty
            // gives 2.
            int IsExistPosOne = 0, IsExistPosTwo = 0, IsExistPosThree = 0;
            foreach (AI ai in MonoSingleton<LevelManager>.instance.PlayerAIs)
            {
                if (ai != null && !ai.IsDead() && ai._aniCtrl.PositionCode == 1)
                {
                    IsExistPosOne = 1;
                    break;
                }
            }
            foreach (AI ai in MonoSingleton<LevelManager>.instance.PlayerAIs)
            {
                if (ai != null && !ai.IsDead() && ai._aniCtrl.PositionCode == 2)
                {
                    IsExistPosTwo = 2;
                    break;
                }
            }
            foreach (AI ai in MonoSingleton<LevelManager>.instance.PlayerAIs)
            {
                if (ai != null && !ai.IsDead() && ai._aniCtrl.PositionCode == 3)
                {
                    IsExistPosThree = 3;
                    break;
                }
            }
            if (IsExistPosOne == 0)
            {
                createNumber = 1;
            }
            else if (IsExistPosTwo == 0)
            {
                createNumber = 2;
            }
            else if (IsExistPosThree == 0)
            {
                createNumber = 3;
            }
            // When all three slots are occupied, nothing is spawned, but the entry is still
            // removed below.
            if (createNumber != 0)
            {
                GameObject player = HeroCreator.CreatePlayerHero(reHeroModel.HeroId, false);
                player.GetComponentInChildren<AnimationController>().PositionCode = createNumber;
                player.name = reHeroModel.HeroName;
                // Applies boosts already unlocked before the hero is placed.
                AddReliveHeroAttr(player.GetComponentInChildren<AI>(), true);
                switch (createNumber)
                {
                    case 1:
                        // ChangePosition keeps one GameObject reference per slot, replaced here by
                        // the new hero.
                        MonoSingleton<ChangePosition>.instance.Player1 = player;
                        break;
                    case 2:
                        MonoSingleton<ChangePosition>.instance.Player2 = player;
                        break;
                    case 3:
                        MonoSingleton<ChangePosition>.instance.Player3 = player;
                        break;
                }
                SetPosition(player, createNumber);
            }
            // Runs whether or not a hero was spawned.
            MonoSingleton<ChangePosition>.instance.SetNavAvoidancePriority();
        }
        else
        {
            GameObject er;
            // The scene must contain an object named "pos" plus the user index, with a child named
            // after the hero's pos value. Otherwise trans is null and the position copy throws.
            er = GameObject.Find("pos" + reHeroModel.Pcode);
            Transform trans;
            trans = er.transform.Find(MonoSingleton<LightFightStatistics>.instance.users[reHeroModel.Pcode].heros[reHeroModel.pos].pos + "");
            GameObject go = HeroCreator.CreateLightBattleHero(reHeroModel.HeroId, MonoSingleton<LightFightStatistics>.instance.users[reHeroModel.Pcode].userID, MonoSingleton<LightFightStatistics>.instance.users[reHeroModel.Pcode].IsPlayer);
            // Code 10 lies outside 1 to 3, so the slot scan above never counts these heroes.
            go.GetComponentInChildren<AnimationController>().PositionCode = 10;
            // IsPlayer decides the object name prefix and the side flag passed to
            // AddReliveHeroAttr.
            if (MonoSingleton<LightFightStatistics>.instance.users[reHeroModel.Pcode].IsPlayer)
            {
                go.name = "PlayerHelp" + MonoSingleton<LightFightStatistics>.instance.users[reHeroModel.Pcode].heros[reHeroModel.pos].pos;
                AddReliveHeroAttr(go.GetComponentInChildren<AI>(), true);
            }
            else
            {
                go.name = "Enemy" + MonoSingleton<LightFightStatistics>.instance.users[reHeroModel.Pcode].heros[reHeroModel.pos].pos;
                AddReliveHeroAttr(go.GetComponentInChildren<AI>(), false);
            }
            go.transform.position = trans.position;
            // Faces the hero along the spawn point's rotation turned 90 degrees around y.
            go.transform.rotation = trans.rotation * Quaternion.Euler(new Vector3(0, 90, 0));
        }
        reliveHeros.RemoveAt(Index);

        // Lets LevelManager rebuild its role lists so that the new object is included.
        MonoSingleton<LevelManager>.instance.RefreshRoles();
    }

    /// <summary>
    /// positionCode must be 1, 2 or 3; any other value leaves end null, and the rotation line
    /// throws. Every slot is placed at the same AxisControl.baseAxis, and only the rotation depends
    /// on the slot, taken from the parent of BAxis, DAxis or FAxis.
    /// </summary>
    public void SetPosition(GameObject player, int positionCode)
    {
        Vector3 start = Vector3.zero;
        GameObject end = null;
        if (positionCode == 1)
        {
            end = GameObject.Find("BAxis");
        }
        else if (positionCode == 2)
        {
            end = GameObject.Find("DAxis");
        }
        else if (positionCode == 3)
        {
            end = GameObject.Find("FAxis");
        }

        player.transform.position = MonoSingleton<AxisControl>.instance.baseAxis;
        player.transform.rotation = end.transform.parent.rotation;
    }

    /// <summary>
    /// Returns true if any user's hero list holds the same heroID. Identity is by heroID only, and
    /// the scan runs to the end without stopping early.
    /// </summary>
    public bool IsStatisticsHero(AI dieAI)
    {
        bool IsStatisticsHero = false;
        for (int i = 0; i < users.Count; i++)
        {
            LightFightUserModel userModel = users[i];
            for (int j = 0; j < userModel.heros.Count; j++)
            {
                LightFightAIModel aiModel = userModel.heros[j];
                if (dieAI.data.heroID == aiModel.heroID)
                {
                    IsStatisticsHero = true;
                }
            }
        }
        return IsStatisticsHero;
    }

    private void Awake()
    {
        // Both values must parse as integers. With lf_AddValue_total = 3 and lf_KillNumber = 5,
        // each list gets thresholds 5, 10 and 15.
        int AddTotal = int.Parse(DataSingleton<ConstantMgr>.instance._GetValueByPropertyName("lf_AddValue_total", ConstantKey.values));
        int Rate = int.Parse(DataSingleton<ConstantMgr>.instance._GetValueByPropertyName("lf_KillNumber", ConstantKey.values));
        for (int i = 0; i < AddTotal; i++)
        {
            LightFightAddAtt att = new LightFightAddAtt();
            att.IsAdd = true;
            att.ReachKillNumber = (i + 1) * Rate;
            HeroAddAttrList.Add(att);
        }

        // Each side gets its own tier objects, so unlocking a player tier leaves the monster tiers
        // untouched.
        for (int i = 0; i < AddTotal; i++)
        {
            LightFightAddAtt att = new LightFightAddAtt();
            att.IsAdd = true;
            att.ReachKillNumber = (i + 1) * Rate;
            MonsterAddAttrList.Add(att);
        }
    }

    /// <summary>
    /// Sums the kills of every user on the given side and unlocks at most one tier per call: the
    /// first tier not yet applied whose threshold is reached. It then rescales attack and magic
    /// strength of every living tracked AI on that side.
    /// </summary>
    public void LightFightAddAtrr(bool IsPlayer)
    {
        float Rate = float.Parse(DataSingleton<ConstantMgr>.instance._GetValueByPropertyName("lf_AddValue", ConstantKey.values));
        if (IsPlayer)
        {
            int KillNumber = 0;
            bool CanAdd = false;
            float FinalRate = 0f;
            for (int i = 0; i < users.Count; i++)
            {
                LightFightUserModel userModel = users[i];
                if (userModel.IsPlayer)
                {
                    KillNumber += userModel.killNumber;
                }
            }
            for (int i = 0; i < HeroAddAttrList.Count; i++)
            {
                // If the kill total jumps past two thresholds at once, the second tier unlocks
                // only on a later call.
                if (HeroAddAttrList[i].IsAdd && KillNumber >= HeroAddAttrList[i].ReachKillNumber)
                {
                    HeroAddAttrList[i].IsAdd = false;
                    CanAdd = true;
                    FinalRate = (i + 1) * Rate;
                    break;
                }
            }
            if (CanAdd)
            {
                foreach (AI ai in MonoSingleton<LevelManager>.instance.PlayerAIs)
                {
                    if (ai != null && !ai.IsDead() && IsStatisticsHero(ai))
                    {
                        float oldattBase = ai.data.attBase;
                        float oldmagicStr = ai.data.magicStr;
                        // On tier 1, FinalRate - Rate is 0, so the value is simply multiplied by 1
                        // + Rate. On tier 2 with Rate 0.1, a value of 110 (100 after tier 1)
                        // becomes (110 - 0.1*110) * 1.2 = 118.8.
                        ai.data.attBase = (ai.data.attBase - (FinalRate - Rate) * ai.data.attBase) * (1 + FinalRate);
                        ai.data.magicStr = (ai.data.magicStr - (FinalRate - Rate) * ai.data.magicStr) * (1 + FinalRate);
                        Debug.Log("LightFightAddAtrr Player Name=" + ai.GetRootGameObject().name + ";OldattBase=" + oldattBase + ";attBase=" + ai.data.attBase);
                        Debug.Log("LightFightAddAtrr Player Name=" + ai.GetRootGameObject().name + ";OldMagicStr=" + oldmagicStr + ";magicStr=" + ai.data.magicStr);
                        // The Const fields receive the same rescale, so the stored base stays in
                        // step with the live data.
                        ai.aIPropertyModel.ConstAttBase = (ai.aIPropertyModel.ConstAttBase - (FinalRate - Rate) * ai.aIPropertyModel.ConstAttBase) * (1 + FinalRate);
                        ai.aIPropertyModel.ConstMagicStr = (ai.aIPropertyModel.ConstMagicStr - (FinalRate - Rate) * ai.aIPropertyModel.ConstMagicStr) * (1 + FinalRate);
                    }
                }
            }
        }
        else
        { 
            // Mirrors the player branch for non-player users, applying to LevelManager.MonsterAIs
            // with MonsterAddAttrList.
            int KillNumber = 0;
            bool CanAdd = false;
            float FinalRate = 0f;
            for (int i = 0; i < users.Count; i++)
            {
                LightFightUserModel userModel = users[i];
                if (!userModel.IsPlayer)
                {
                    KillNumber += userModel.killNumber;
                }
            }
            for (int i = 0; i < MonsterAddAttrList.Count; i++)
            {
                if (MonsterAddAttrList[i].IsAdd && KillNumber >= MonsterAddAttrList[i].ReachKillNumber)
                {
                    MonsterAddAttrList[i].IsAdd = false;
                    CanAdd = true;
                    FinalRate = (i + 1) * Rate;
                    break;
                }
            }
            if (CanAdd)
            {
                foreach (AI ai in MonoSingleton<LevelManager>.instance.MonsterAIs)
                {
                    if (ai != null && !ai.IsDead() && IsStatisticsHero(ai))
                    {
                        float oldattBase = ai.data.attBase;
                        float oldmagicStr = ai.data.magicStr;
                        ai.data.attBase = (ai.data.attBase - (FinalRate - Rate) * ai.data.attBase) * (1 + FinalRate);
                        ai.data.magicStr = (ai.data.magicStr - (FinalRate - Rate) * ai.data.magicStr) * (1 + FinalRate);
                        Debug.Log("LightFightAddAtrr Monster Name=" + ai.GetRootGameObject().name + ";OldattBase=" + oldattBase + ";attBase=" + ai.data.attBase);
                        Debug.Log("LightFightAddAtrr Monster Name=" + ai.GetRootGameObject().name + ";OldMagicStr=" + oldmagicStr + ";magicStr=" + ai.data.magicStr);
                        ai.aIPropertyModel.ConstAttBase = (ai.aIPropertyModel.ConstAttBase - (FinalRate - Rate) * ai.aIPropertyModel.ConstAttBase) * (1 + FinalRate);
                        ai.aIPropertyModel.ConstMagicStr = (ai.aIPropertyModel.ConstMagicStr - (FinalRate - Rate) * ai.aIPropertyModel.ConstMagicStr) * (1 + FinalRate);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gives a respawned AI the highest tier already applied, in one step. The true branch reads
    /// MonsterAddAttrList and scales attack only; the false branch reads HeroAddAttrList and scales
    /// attack and magic strength.
    /// </summary>
    public void AddReliveHeroAttr(AI reLiveAI, bool IsPlayer)
    {
        float Rate = float.Parse(DataSingleton<ConstantMgr>.instance._GetValueByPropertyName("lf_AddValue", ConstantKey.values));
        if (IsPlayer)
        {
            bool IsAdd = false;
            float addRate = 0f;
            // The loop does not break, so addRate ends at the highest applied tier. With tiers 1
            // and 2 applied and Rate 0.1, addRate is 0.2 and attack is multiplied by 1.2.
            for (int i = 0; i < MonsterAddAttrList.Count; i++)
            {
                if (!MonsterAddAttrList[i].IsAdd)
                {
                    IsAdd = true;
                    addRate = (i + 1) * Rate;
                }
            }
            if (IsAdd)
            {
                reLiveAI.data.attBase = (1 + addRate) * reLiveAI.data.attBase;
                reLiveAI.aIPropertyModel.ConstAttBase = (1 + addRate) * reLiveAI.aIPropertyModel.ConstAttBase;
            }
        }
        else
        {
            bool IsAdd = false;
            float addRate = 0f;
            for (int i = 0; i < HeroAddAttrList.Count; i++)
            {
                if (!HeroAddAttrList[i].IsAdd)
                {
                    IsAdd = true;
                    addRate = (i + 1) * Rate;
                }
            }
            if (IsAdd)
            {
                float oldattBase = reLiveAI.data.attBase;
                float oldmagicStr = reLiveAI.data.magicStr;
                reLiveAI.data.attBase = (1 + addRate) * reLiveAI.data.attBase;
                reLiveAI.data.magicStr = (1 + addRate) * reLiveAI.data.magicStr;
                Debug.Log("AddReliveHeroAttr Name=" + reLiveAI.GetRootGameObject().name + ";OldAttBase=" + oldattBase + ";reLiveAI.data.attBase=" + reLiveAI.data.attBase);
                Debug.Log("AddReliveHeroAttr Name=" + reLiveAI.GetRootGameObject().name + ";OldMagicStr=" + oldmagicStr + ";reLiveAI.data.magicStr=" + reLiveAI.data.magicStr);
                reLiveAI.aIPropertyModel.ConstAttBase = (1 + addRate) * reLiveAI.aIPropertyModel.ConstAttBase;
                reLiveAI.aIPropertyModel.ConstMagicStr = (1 + addRate) * reLiveAI.aIPropertyModel.ConstMagicStr;
            }
        }
    }

    /// <summary>
    /// Reads the score parameters, which must parse as integers. It ignores a death where either AI
    /// is null or the dead AI is untracked. Otherwise it queues the respawn and clears the body,
    /// and, if the killer is tracked, updates both owners' tallies. The two ref flags report to the
    /// caller whether the local user's streak should be shown and whether it set a new best.
    /// </summary>
    public void UpdateStatisticsData(AI dieAI,AI hitAI,ref bool isShowLianSha,ref bool isLianShaChange)
    {
        int hitIncrease = int.Parse(DataSingleton<BattleObtainMgr>.instance._GetValueByPropertyName("2", BattleObtainKey.param1));
        int hitMaxIntegral = int.Parse(DataSingleton<BattleObtainMgr>.instance._GetValueByPropertyName("2", BattleObtainKey.param2));
        int dieReduceIntegral = int.Parse(DataSingleton<BattleObtainMgr>.instance._GetValueByPropertyName("3", BattleObtainKey.param2));
        int dieMaxReduceIntegral = int.Parse(DataSingleton<BattleObtainMgr>.instance._GetValueByPropertyName("3", BattleObtainKey.param1));
        int lianShaMaxIntegral = int.Parse(DataSingleton<BattleObtainMgr>.instance._GetValueByPropertyName("4", BattleObtainKey.param3));
        int lianShaAddIntegral = int.Parse(DataSingleton<BattleObtainMgr>.instance._GetValueByPropertyName("4", BattleObtainKey.param1));
        int lianShaIncreaseIntegral = int.Parse(DataSingleton<BattleObtainMgr>.instance._GetValueByPropertyName("4", BattleObtainKey.param2));
        if (dieAI == null || hitAI == null)
        {
            return;
        }
        if (!IsStatisticsHero(dieAI))
        {
            return;
        }
        AddNeedReliveHero(dieAI);
        // Renames the body so that lookups by its live name no longer match it during the
        // 10-second wait.
        dieAI.GetRootGameObject().name = "Die" + dieAI.data.heroID;
        StartCoroutine(DestroyDieHero(dieAI));
        // A kill by an untracked AI still queues the respawn but changes no tallies.
        if (!IsStatisticsHero(hitAI))
        {
            return;
        }
        killCount += 1;
        for (int i = 0; i < users.Count; i++)
        {
            LightFightUserModel userModel = users[i];
            for (int j = 0; j < userModel.heros.Count; j++)
            {
                LightFightAIModel aiModel = userModel.heros[j];
                if (aiModel.heroID == dieAI.data.heroID)
                {
                    userModel.dieNumber++;
                    // The death penalty applies while the total deducted is below the cap. With 3
                    // per death and a cap of 10, totals go 3, 6, 9, 12 and then stop.
                    if (userModel.dieReduceIntegral < dieMaxReduceIntegral)
                    {
                        userModel.dieReduceIntegral += dieReduceIntegral;
                        userModel.currentIntegral -= dieReduceIntegral;
                    }
                    // A death resets the victim owner's current streak.
                    userModel.currentContinuityKillNumber = 0;
                    if (userModel.userID == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid))
                    {
                        isLianShaChange = false;
                    }
                }
                if (aiModel.heroID == hitAI.data.heroID)
                {
                    userModel.killNumber += 1;
                    // Adds hitIncrease per kill until hitIncreaseIntegral reaches hitMaxIntegral,
                    // then makes a single top-up by the difference. With a step of 4 and a max of
                    // 10, kills add 4, 4, 4, and the next one adds 10 - 12 = -2, for a net 10.
                    if (userModel.hitIncreaseIntegral < hitMaxIntegral)
                    {
                        userModel.hitIncreaseIntegral += hitIncrease;
                        userModel.currentIntegral += hitIncrease;
                    }
                    else
                    {
                        if (userModel.getKillMaxIntegral == false)
                        {
                            userModel.getKillMaxIntegral = true;
                            userModel.currentIntegral += hitMaxIntegral - userModel.hitIncreaseIntegral;
                        }
                    }
                    // Runs after killNumber is incremented, so this kill counts toward the tier
                    // threshold.
                    LightFightAddAtrr(userModel.IsPlayer);
                    userModel.currentContinuityKillNumber += 1;//增加当前连杀次数
                    // The ref flags reflect only the local user; a kill by anyone else sets
                    // isShowLianSha to false.
                    if (userModel.userID == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid))
                    {
                        if (userModel.currentContinuityKillNumber > userModel.maxContinuityKillNumber)
                        {
                            isLianShaChange = true;
                        }
                        isShowLianSha = true;
                    }
                    else
                    {
                        isShowLianSha = false;
                    }
                    // Only a new personal-best streak can pay. With lianShaAddIntegral 3 and
                    // lianShaIncreaseIntegral 5, best streaks of 3, 6 and 9 each add 5, until
                    // ContinuityKillCuttentIntegral reaches the cap.
                    if (userModel.ContinuityKillCuttentIntegral < lianShaMaxIntegral)
                    {
                        if (userModel.currentContinuityKillNumber > userModel.maxContinuityKillNumber)
                        {
                            userModel.maxContinuityKillNumber = userModel.currentContinuityKillNumber;
                            userModel.ContinuityKillCuttentIntegral += userModel.maxContinuityKillNumber % lianShaAddIntegral == 0 ? lianShaIncreaseIntegral : 0;
                            userModel.currentIntegral += userModel.maxContinuityKillNumber % lianShaAddIntegral == 0 ? lianShaIncreaseIntegral : 0;
                        }
                    }
                    else
                    {
                        // Past the cap, the best streak is still tracked, and IsReachLianShaMax
                        // makes the block below run once per user.
                        if (userModel.currentContinuityKillNumber > userModel.maxContinuityKillNumber)
                        {
                            userModel.maxContinuityKillNumber = userModel.currentContinuityKillNumber;
                        }
                        if (!userModel.IsReachLianShaMax)
                        {
                            userModel.ContinuityKillCuttentIntegral = lianShaMaxIntegral;
                            userModel.currentIntegral += lianShaMaxIntegral - userModel.ContinuityKillCuttentIntegral;
                            userModel.IsReachLianShaMax = true;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled game time, unlike the real-time respawn countdown. The null check
    /// relies on Unity's overloaded equality, which is also true for an already destroyed object.
    /// </summary>
    IEnumerator DestroyDieHero(AI dieAI)
    {
        yield return new WaitForSeconds(10f);
        if (dieAI != null)
        {
            DestroyImmediate(dieAI.GetRootGameObject());
        }
        // Runs even if the body was already gone, so the role lists are rebuilt either way.
        MonoSingleton<LevelManager>.instance.RefreshRoles();
    }

    /// <summary>
    /// Sums killNumber over every user on the requested side.
    /// </summary>
    public int GetKillNumber(bool IsPlayer)
    {
        int killNumber = 0;
        for (int i = 0; i < users.Count; i++)
        {
            if (users[i].IsPlayer == IsPlayer)
            {
                killNumber += users[i].killNumber;
            }
        }
        return killNumber;
    }

    /// <summary>
    /// Returns the local user's kills, or 0 when no user matches; the last match wins.
    /// </summary>
    public int GetMyKillNumber()
    {
        int killNumber = 0;
        for (int i = 0; i < users.Count; i++)
        {
            if (users[i].userID == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid))
            {
                killNumber = users[i].killNumber;
            }
        }
        return killNumber;
    }

    /// <summary>
    /// Unlike the other local-user getters, stops at the first match.
    /// </summary>
    public int GetMyTempLianShaNumber()
    {
        int tempLianSha = 0;
        for (int i = 0; i < users.Count; i++)
        {
            if (users[i].userID == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid))
            {
                tempLianSha = users[i].currentContinuityKillNumber;
                break;
            }
        }
        return tempLianSha;
    }

    /// <summary>
    /// Returns the local user's deaths, or 0 when no user matches.
    /// </summary>
    public int GetSelfDieNumber()
    {
        int dieNumber = 0;
        for (int i = 0; i < users.Count; i++)
        {
            if (users[i].userID == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid))
            {
                dieNumber = users[i].dieNumber;
            }
        }
        return dieNumber;
    }

    /// <summary>
    /// Returns the local user's best streak, or 0 when no user matches.
    /// </summary>
    public int GetMyMaxLianShaNumber()
    {
        int lianSha = 0;
        for (int i = 0; i < users.Count; i++)
        {
            if (users[i].userID == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid))
            {
                lianSha = users[i].maxContinuityKillNumber;
            }
        }
        return lianSha;
    }

    public void LastUpdateIntegral(bool IsWin)
    {
        // All four parameters must parse; maxTime is both the free period and the size of each
        // penalty step.
        int winIntegral = int.Parse(DataSingleton<BattleObtainMgr>.instance._GetValueByPropertyName("1", BattleObtainKey.param1));
        float maxTime = float.Parse(DataSingleton<BattleObtainMgr>.instance._GetValueByPropertyName("5", BattleObtainKey.param1));
        int initIntegral = int.Parse(DataSingleton<BattleObtainMgr>.instance._GetValueByPropertyName("5", BattleObtainKey.param2));
        int reduceIntegral = int.Parse(DataSingleton<BattleObtainMgr>.instance._GetValueByPropertyName("5", BattleObtainKey.param3));
        //如多少秒减多少积分
        int timeIntegral = 0;
        if (MonoSingleton<InitPlayer>.instance.TempTime < maxTime)
        {//没有达到最大时间
            timeIntegral = initIntegral;
        }
        else
        {
            // With maxTime 60, initIntegral 30 and reduceIntegral 5, a battle of 45 s gives 30,
            // one of 60 s gives 30 - 1*5 = 25, and one of 130 s gives 30 - (floor(70/60)+1)*5 =
            // 20.
            timeIntegral = initIntegral - ((Mathf.FloorToInt(((MonoSingleton<InitPlayer>.instance.TempTime - maxTime) / maxTime)) + 1) * reduceIntegral);
        }
        if (timeIntegral <= 0)
        {
            timeIntegral = 0;
        }
        // Only the winning side gets winIntegral + timeIntegral, but every user's score is clamped
        // at 0 afterwards, including the losing side's.
        if (IsWin)
        {
            for (int i = 0; i < users.Count; i++)
            {
                LightFightUserModel userModel = users[i];
                if (userModel.IsPlayer)
                {
                    userModel.currentIntegral += winIntegral + timeIntegral;
                }
                if (userModel.currentIntegral < 0)
                {
                    userModel.currentIntegral = 0;
                }
            }
        }
        else
        {
            for (int i = 0; i < users.Count; i++)
            {
                LightFightUserModel userModel = users[i];
                // On a loss, the bonus goes to the non-player users.
                if (userModel.IsPlayer==false)
                {
                    userModel.currentIntegral += winIntegral + timeIntegral;
                }
                if (userModel.currentIntegral < 0)
                {
                    userModel.currentIntegral = 0;
                }
            }
        }
    }

    /// <summary>
    /// Maps a hero id to its owner's uid through PvpUserRolesMgr and falls back to the local uid
    /// for unknown ids. Returns the first matching user's killNumber, or 0 when none matches.
    /// </summary>
    public int GetUserKillCountByHid(string hid)
    {
        Debug.Log("hid:" + hid);
        string  uid = string.Empty;
        if (DataSingleton<PvpUserRolesMgr>.instance.IdDataDic.ContainsKey(hid))
        {
            uid = DataSingleton<PvpUserRolesMgr>.instance.GetHeroRoleInfoById(hid).uid;
        }
        else
        {
           uid = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid);
        }
        for (int i = 0; i < users.Count; i++)
        {
            if (users[i].userID == uid)
            {
                return users[i].killNumber;
            }
        }
        return 0;
    }
}
