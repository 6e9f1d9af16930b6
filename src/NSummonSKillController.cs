/*
 * Keeps a summoned unit alive for HoldSummonTime once the fight has started, then removes it. On
 * its first frame, a coroutine makes the summon cast the skill whose aniName matches
 * ChangeModelSkillName. When the countdown runs out, Update spawns the summon_enter prefab, hides
 * the unit, refreshes the role lists and clears its effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NSummonSKillController : MonoBehaviour
{
    public float HoldSummonTime;
    private bool DoOne = true;
    public AI SelfAI;
    public string hid = "";
    public float height;
    public string ChangeModelSkillName = "s_attack2";

    void Start()
    {
        StartCoroutine(UserBornSkill());
    }

    IEnumerator UserBornSkill()
    {
        // Waiting until the end of the first frame lets the child SkillManager and its skill list
        // initialise before UseSkill is called.
        yield return new WaitForEndOfFrame();
        if (!string.IsNullOrEmpty(ChangeModelSkillName))
        {
            SkillManager skillManager = gameObject.GetComponentInChildren<SkillManager>();
            EffectController ec = skillManager._ai._aniCtrl._effectCtrl;
            // Only the first skill with a matching aniName is used. An empty name skips the cast
            // entirely.
            for (int i = 0;i < skillManager.skillList.Length;i++)
            {
                if(skillManager.skillList[i].aniName == ChangeModelSkillName)
                {
                    skillManager.UseSkill(skillManager.skillList[i].skillIndex, false);
                    break;
                }
            }
        }
    }

    void Update()
    {
        if (!LevelManager.instance.FightStart) return; 
        // The countdown pauses before the fight starts and while time is stopped.
        if (TimeManager.instance.IsStopTime())
        {
            return;
        }
        if (LevelManager.instance.IsGameOvers)
        {
            // At game over the remaining time is forced below zero, so the summon is removed on
            // this same frame.
            HoldSummonTime = -1;
        }
        HoldSummonTime -= Time.deltaTime;
        // DoOne makes the removal happen exactly once, even if the component somehow survives
        // another frame.
        if (HoldSummonTime < 0 && DoOne)
        {
            DoOne = false;
            GameObject _GO = ResourceManager.instance.Load("Prefabs/summon_enter", typeof(GameObject), false, false) as GameObject;
            Instantiate(_GO, gameObject.transform.position, gameObject.transform.rotation);
            gameObject.SetActive(false);
            LevelManager.instance.RefreshRoles();
            Messenger<AI>.Broadcast("RemoveAllEffect", SelfAI);
            // Only this component is destroyed. The GameObject stays inactive rather than being
            // destroyed.
            Destroy(this);
        }
    }

}
