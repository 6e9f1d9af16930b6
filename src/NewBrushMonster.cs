/*
 * Spawns repeated waves of copies of its child monsters after its event fires. Awake collects the
 * templates and, under climb-tower tuning, decides whether spawning happens at all and which
 * timings apply; Start then hides the templates. BeginEvent arms Update, which waits WaitTime,
 * then a random delay, then spawns a wave whenever the span timer, the monster cap and a
 * probability roll allow, until DurationTime has passed. Each new wave destroys the previous one,
 * and with ControllerDie set no wave spawns while an earlier copy is still active.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewBrushMonster : EventBase
{
    public List<GameObject> Monsters = new List<GameObject>();
    public GameObject CreateEffect;
    public float SpanTime = 10;
    public int MinTime = 5;
    public int MaxTime = 10;
    public float DurationTime =0f;
    public float WaitTime = 0f;
    public bool ControllerDie = false;
    public int MaxMonsterNumber = 5;
    public bool BrushMonsterByPro = false;

    private bool canBrush = false;
    private bool BeginwaitBorn = false;
    /// <summary>
    /// tempTime marks the start of the active phase and NTempTime the moment WaitTime ran out.
    /// tempSpanTime marks the last spawn check, and SpanwaitTime is the random extra gap added to
    /// SpanTime.
    /// </summary>
    private float tempTime = 0;
    private float NTempTime = 0;
    private float DureTempTime = 0;
    private float tempSpanTime = 0;
    private float waitTime = 0.0f;
    private float SpanwaitTime = 0.0f;
    private List<GameObject> RecordMonsters = new List<GameObject>();
    private float InnerInnerBrushPro = 1.0f;

    /// <summary>
    /// One-shot flags. DoOne seeds the span timer in BeginEvent; tempTimeOne and DuretempTimeOne
    /// take the two start times in Update.
    /// </summary>
    private bool DoOne = true;
    private bool tempTimeOne = true;
    private bool DuretempTimeOne = true;
    void Awake()
    {
        AI[] ais = this.gameObject.GetComponentsInChildren<AI>();
        for (int i = 0; i < ais.Length; i++)
        {
            Monsters.Add(ais[i].GetRootGameObject());
        }
        foreach (GameObject monster in Monsters)
        {
            monster.SetActive(true);
        }
        // With BrushMonsterByPro, spawning is enabled for this run only when a random value in 0–1
        // is at or below the table's BrushPro for the current ClimbId. For example, 0.3 enables it
        // in about 30% of runs.
        if (BrushMonsterByPro)
        {
            if (UnityEngine.Random.value <= float.Parse(DataSingleton<climbTowerMgr>.instance._GetValueByPropertyName(GameControl.instance.ClimbId + "", climbTowerKey.BrushPro)))
            {
                canBrush = true;

            }
        }
        else
        {
            canBrush = true;
        }
        // The same table then overrides MinTime, MaxTime, SpanTime and the per-wave probability.
        // int.Parse and float.Parse throw on text that is not a number.
        if(BrushMonsterByPro)
        {
            MinTime = int.Parse(DataSingleton<climbTowerMgr>.instance._GetValueByPropertyName(GameControl.instance.ClimbId + "", climbTowerKey.WaitMin));
            MaxTime = int.Parse(DataSingleton<climbTowerMgr>.instance._GetValueByPropertyName(GameControl.instance.ClimbId + "", climbTowerKey.WaitMax));
            SpanTime = int.Parse(DataSingleton<climbTowerMgr>.instance._GetValueByPropertyName(GameControl.instance.ClimbId + "", climbTowerKey.TimeSpan));
            InnerInnerBrushPro = float.Parse(DataSingleton<climbTowerMgr>.instance._GetValueByPropertyName(GameControl.instance.ClimbId + "", climbTowerKey.InnerBrushPro));
        }

        // Integer Random.Range includes MinTime and excludes MaxTime, so 5 and 10 give 5 to 9
        // seconds. Equal bounds give that value.
        waitTime = UnityEngine.Random.Range(MinTime, MaxTime);

        // Zero means the spawner never stops by time.
        if (DurationTime == 0f)
        {
            DurationTime = float.MaxValue;
        }
    }

    // Use this for initialization
    void Start()
    {
        foreach (GameObject monster in Monsters)
        {
            monster.SetActive(false);
        }
        LevelManager.instance.RefreshRoles();
    }

    public override void BeginEvent()
    {
        BeginwaitBorn = true;
        // On the first call only, the span timer is backdated by SpanTime. With SpanwaitTime still
        // 0 the span check already passes, so the first wave waits only for waitTime. Climb tower
        // uses real time, which ignores Time.timeScale; other modes use scaled game time.
        if (DoOne)
        {
            if (GameControl.instance.gameType == GameType.Climb_Tower)
            {
                tempSpanTime = Time.realtimeSinceStartup - SpanTime;
            }
            else
            {
                tempSpanTime = Time.time - SpanTime;
            }
            DoOne = false;
        }
    }

    void Update()
    {
        if (!LevelManager.instance.FightStart)
        {
            return;
        }
        if (LevelManager.instance.IsGameOvers)
        {
            return;
        }
        if (TimeManager.instance.IsStopTime())
        {//时停状态下不执行任何动作
            return;
        }
        if (!canBrush)
            return;
        // While a tracked copy is alive the whole update is skipped, including the start-time
        // recording below.
        if (DieNoBrush())
        {
            return;
        }
        if (BeginwaitBorn)
        {
            if (tempTimeOne)
            {
                if (GameControl.instance.gameType == GameType.Climb_Tower)
                {
                    tempTime = Time.realtimeSinceStartup;
                }
                else
                {
                    tempTime = Time.time;
                }
                tempTimeOne = false;
            }
            // Example with game time: BeginEvent at 20 s, WaitTime 3, waitTime 7 and SpanTime 10.
            // tempTime is about 20, nothing happens until after 23 s, and NTempTime is about 23.
            // The first wave comes at about 30 s, and with a new SpanwaitTime of 6 the next check
            // passes at 46 s.
            if (GameControl.instance.gameType == GameType.Climb_Tower)
            {
                if ((Time.realtimeSinceStartup - tempTime) >= DurationTime)
                    return;
                if ((Time.realtimeSinceStartup - tempTime) <= WaitTime)
                    return;
                if (DuretempTimeOne)
                {
                    NTempTime = Time.realtimeSinceStartup;
                    DuretempTimeOne = false;
                }
            }
            else
            {
                if ((Time.time - tempTime) >= DurationTime)
                    return;
                if ((Time.time - tempTime) <= WaitTime)
                    return;
                if (DuretempTimeOne)
                {
                    NTempTime = Time.time;
                    DuretempTimeOne = false;
                }
            }
            if (GameControl.instance.gameType == GameType.Climb_Tower)
            {
                // The cap compares with the current MonsterAIs count, so a wave may still spawn
                // when exactly MaxMonsterNumber monsters are alive, and the whole wave is added on
                // top.
                if ((Time.realtimeSinceStartup - NTempTime) >= waitTime && ((Time.realtimeSinceStartup - tempSpanTime) >= (SpanTime + SpanwaitTime)) && MaxMonsterNumber >= LevelManager.instance.MonsterAIs.Length)
                {
                    // A failed roll still restarts the span timer and draws a new gap, so a
                    // skipped wave costs a full interval.
                    if (UnityEngine.Random.value <= InnerInnerBrushPro)
                    {
                        CreateMonster();
                        tempSpanTime = Time.realtimeSinceStartup;
                        SpanwaitTime = UnityEngine.Random.Range(MinTime, MaxTime);
                    }
                    else
                    {
                        tempSpanTime = Time.realtimeSinceStartup;
                        SpanwaitTime = UnityEngine.Random.Range(MinTime, MaxTime);
                    }
                }
            }
            else
            {
                if ((Time.time - NTempTime) >= waitTime && ((Time.time - tempSpanTime) >= (SpanTime + SpanwaitTime)) && MaxMonsterNumber >= LevelManager.instance.MonsterAIs.Length)
                {
                    if (UnityEngine.Random.value <= InnerInnerBrushPro)
                    {
                        CreateMonster();
                        tempSpanTime = Time.time;
                        SpanwaitTime = UnityEngine.Random.Range(MinTime, MaxTime);
                    }
                    else
                    {
                        tempSpanTime = Time.time;
                        SpanwaitTime = UnityEngine.Random.Range(MinTime, MaxTime);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true only when ControllerDie is set and at least one recorded copy still exists and
    /// is active. Destroyed copies compare equal to null and are skipped.
    /// </summary>
    private bool DieNoBrush()
    {
        bool canBr = false;
        if (ControllerDie)
        {
            for (int i = 0; i < RecordMonsters.Count; i++)
            {
                if (RecordMonsters[i] != null)
                {
                    if (RecordMonsters[i].activeInHierarchy)
                    {
                        canBr = true;
                    }
                }
            }
        }
        return canBr;
    }

    private void CreateMonster()
    {
        // Destroying the previous wave before spawning leaves only the latest wave from this
        // spawner.
        for (int i = 0; i < RecordMonsters.Count; i++)
        {
            Object.Destroy(RecordMonsters[i]);
        }
        RecordMonsters.Clear();

        foreach (GameObject monster in Monsters)
        {
            // Copies take each template's own position, rotation and name. They must be activated
            // because the templates were hidden in Start.
            GameObject monsterin = Instantiate(monster, monster.transform.position, monster.transform.rotation) as GameObject;
            monsterin.name = monster.name;
            if (monster.name == "monster_jingying1")
            {
                Debug.Log("刷了精英怪");
            }
            monsterin.SetActive(true);
            RecordMonsters.Add(monsterin);
            if (monster.CompareTag("Monster"))
            {
                AI ai = monsterin.GetComponentInChildren<AI>();
                LevelManager.instance.RefreshRoles();
                if (ai)
                {
                    ai._aniCtrl.Play("born", false);
                }
                if (CreateEffect != null)
                {
                    GameObject effect = Spawner.Spawn(CreateEffect, monsterin.transform.position, monsterin.transform.rotation);

                    HitEffect hitEffect = effect.GetComponent<HitEffect>();
                    if (hitEffect == null)
                        hitEffect = effect.AddComponent<HitEffect>();
                    hitEffect.duringTime = 4;
                }
            }
        }
    }
}
