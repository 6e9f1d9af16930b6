/*
 * Reveals pre-placed monsters when its event fires. Awake collects the root objects of all child
 * AIs, Start hides them, and BeginEvent arms a countdown in Update. When the countdown ends,
 * unless the game is over, every monster is shown in place. Monster-tagged ones play their born
 * animation with a spawn effect, and roles are refreshed one frame later.
 */
using UnityEngine;
using System.Collections;

public class MonsterBorn : EventBase
{
	public GameObject[] monsters;
	public GameObject CreateEffect;
	public float waitTime;
    private bool BeginwaitBorn;
	void Awake () {
		   AI[] ais = this.gameObject.GetComponentsInChildren<AI>(); 
		   monsters = new GameObject[ais.Length];
			for(int i = 0;i<ais.Length;i++){
			   monsters[i] = ais[i].GetRootGameObject();
			}
			foreach (GameObject monster in monsters)
		   {
		       monster.SetActive(true);
		   }
	}
	// Use this for initialization
	void Start () {
       foreach (GameObject monster in monsters)
       {
           monster.SetActive(false);
       }
        LevelManager.instance.RefreshRoles();
	}

    public override void BeginEvent()
    {
        BeginwaitBorn = true;
    }
	
	// Update is called once per frame
	void Update () {
        if (BeginwaitBorn)
        {
            if (LevelManager.instance.IsPlayAwakeEffect())
                return;
            // The countdown consumes the waitTime field and pauses while the awake effect plays.
            // Because the field stays at zero or below afterwards, a later BeginEvent shows the
            // monsters again on the next frame without delay.
            waitTime -= Time.deltaTime;
            if (waitTime <= 0)
            {
                BeginwaitBorn = false;
                if (!LevelManager.instance.IsGameOvers)
                {
                    foreach (GameObject monster in monsters)
                    {
                        monster.SetActive(true);
                        // The originals are activated, not copied. Only Monster-tagged objects get
                        // the born animation and a 4-second effect.
                        if (monster.CompareTag("Monster"))
                        {
                            AI ai = monster.GetComponentInChildren<AI>();
                            if (ai)
                            {
                                ai._aniCtrl.Play("born", false);
                            }
                            if (CreateEffect != null)
                            {
                                GameObject effect = Spawner.Spawn(CreateEffect, monster.transform.position, monster.transform.rotation);

                                HitEffect hitEffect = effect.GetComponent<HitEffect>();
                                if (hitEffect == null)
                                    hitEffect = effect.AddComponent<HitEffect>();
                                hitEffect.duringTime = 4;
                            }
                        }
                    }
                    StartCoroutine(WaitingBrushMonster());
                }
            }
        }
	}

    IEnumerator WaitingBrushMonster()
    {
        // Waiting one frame makes RefreshRoles run after this frame's activations.
        yield return null;
        LevelManager.instance.RefreshRoles();
    }

    /// <summary>
    /// Coroutine form of the reveal. Outside the listed PVP types it waits for the awake effect,
    /// then waitTime seconds, and refreshes roles for each Monster-tagged object as it is shown.
    /// Unlike Update, it does not change waitTime.
    /// </summary>
    IEnumerator BeginEventDelay()
    {
        if (GameControl.instance.gameType != GameType.PVP && GameControl.instance.gameType != GameType.GuildProtoss && GameControl.instance.gameType != GameType.Lord_Pvp && GameControl.instance.gameType != GameType.Friend_Pvp && GameControl.instance.gameType != GameType.WorldBossUserRob)
        {//pvp类型中不需要等待动画播放完成
            //先进入播放出场动画的阶段就需要等待其动画播放完成
            while (LevelManager.instance.IsPlayAwakeEffect())
                yield return null;
        }
        yield return new WaitForSeconds(waitTime);
        if (!LevelManager.instance.IsGameOvers)
        {
            LevelManager lm = LevelManager.instance;
            foreach (GameObject monster in monsters)
            {
                monster.SetActive(true);
                if (monster.CompareTag("Monster"))
                {
                    AI monsterAI = monster.GetComponentInChildren<AI>();
                    LevelManager.instance.RefreshRoles();
                    if (monsterAI)
                    {
                        monsterAI._aniCtrl.Play("born", false);
                    }
                    if (CreateEffect != null)
                    {
                        GameObject effect = Spawner.Spawn(CreateEffect, monster.transform.position, monster.transform.rotation);

                        HitEffect hitEffect = effect.GetComponent<HitEffect>();
                        if (hitEffect == null)
                            hitEffect = effect.AddComponent<HitEffect>();
                        hitEffect.duringTime = 4;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets IsPlayBorn on the given AI after PlayBornTime seconds.
    /// </summary>
    IEnumerator PlayBornFinish(AI ai, float PlayBornTime)
    {
        yield return new WaitForSeconds(PlayBornTime);
        ai.IsPlayBorn = true;
    }
}
