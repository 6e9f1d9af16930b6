/*
 * Spawns copies of monster templates on a timer. Awake collects the root objects of every child AI
 * as templates, and Start hides them. BeginEvent waits WaitTime, spawns the first batch and arms
 * Update, which then spawns another batch every CreateRate seconds until TotalTime has passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreatAImonster : EventBase
{
	public float TotalTime;
	public float WaitTime;
    private bool BeginCreat;
    public GameObject CreateEffect;
    [HideInInspector]
    public GameObject[] monsters;

    public int NumberPerTime = 1;
    public float CreateRate = 10f;
    public float CreateRange = 1f;

    float TempTotalTime = 0;
    float TempSpanTime = 0;
    void Awake()
    {
        AI[] ais = this.gameObject.GetComponentsInChildren<AI>();
        monsters = new GameObject[ais.Length];
        for (int i = 0; i < ais.Length; i++)
        {
            monsters[i] = ais[i].GetRootGameObject();
            monsters[i].SetActive(true);
        }
    }

    public override void BeginEvent()
    {
        StartCoroutine(WaitEvent());
    }

    IEnumerator WaitEvent()
    {
        yield return new WaitForSeconds(WaitTime);
        BeginCreat = true;
        CreateAI();
    }

	// Use this for initialization
	void Start () {
		// A TotalTime of zero is replaced by 360000 seconds, which is 100 hours.
		if(TotalTime ==0f)
			TotalTime = 360000f;
		foreach (GameObject monster in monsters)
        {
            monster.SetActive(false);
        }
        LevelManager.instance.RefreshRoles();
    }

    #region 生成AI
    void CreateAI()
    {
        // Each batch makes NumberPerTime copies of every template. With 2 templates and
        // NumberPerTime 3 that is 6 monsters, each placed near this object within CreateRange.
        for (int j = 0; j < NumberPerTime; j++)
        {
            foreach (GameObject monster in monsters)
            {
                GameObject aIlist = Instantiate(monster, transform.position, transform.rotation) as GameObject;
                aIlist.name = monster.name;
                aIlist.transform.position = Tools.GetRangePosition(transform.position, CreateRange);
                aIlist.transform.localScale = Vector3.one;
                AI ai = aIlist.GetComponentInChildren<AI>();
                LevelManager.instance.RefreshRoles();
                if (ai)
                {
                    ai._aniCtrl.Play("born", false);
                }
                // The template was hidden in Start, and a copy of an inactive object starts
                // inactive, so the copy is switched on here.
                aIlist.SetActive(true);
                if (CreateEffect != null)
                {
                    GameObject effect = Spawner.Spawn(CreateEffect, aIlist.transform.position, aIlist.transform.rotation);

                    HitEffect hitEffect = effect.GetComponent<HitEffect>();
                    if (hitEffect == null)
                        hitEffect = effect.AddComponent<HitEffect>();
                    hitEffect.duringTime = 2;
                }
            }
        }
        LevelManager.instance.RefreshRoles();
    }
    #endregion

    // Update is called once per frame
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
        if (GameControl.instance.gameType != GameType.PVP && GameControl.instance.gameType != GameType.GuildProtoss && GameControl.instance.gameType != GameType.Lord_Pvp && GameControl.instance.gameType != GameType.Friend_Pvp)
        {//pvp类型中不需要等待动画播放完成
            //先进入播放出场动画的阶段就需要等待其动画播放完成
            if (LevelManager.instance.IsPlayAwakeEffect())
                return;
        }
        if (BeginCreat)
        {
            // TotalTime counts from the first batch, because TempTotalTime grows only once
            // BeginCreat is set. This timer ignores time stop.
            TempTotalTime += Time.deltaTime;
            if (TempTotalTime <= TotalTime)
            {
                //在这个时间段中就需要进行产生怪物了
                TempSpanTime += Time.deltaTime;
                if (TempSpanTime >= CreateRate)
                {
                    // Resetting to 0 drops the frame's overshoot, so the real spacing is slightly
                    // above CreateRate.
                    TempSpanTime = 0;
                    CreateAI();
                }
            }
        }
    } 
}
