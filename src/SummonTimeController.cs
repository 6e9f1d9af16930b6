/*
 * Gives a summoned object a limited lifetime and lets broadcast messages end it early or change
 * its master. Awake subscribes four Messenger handlers and OnDestroy removes them, so they stay
 * live only while this component exists. Update adds up elapsed time and, at NeedTime, plays the
 * destroy effect, sets the child AI's hp to 0 and removes this component; DestroySummonGameObject
 * does the same when the master and skill index both match.
 */
using UnityEngine;

public class SummonTimeController : MonoBehaviour {
    public GameObject SummonDestroyEffect;
    public float NeedTime;
    public float TempTime;
    public AI MasterAI;
    /// <summary>
    /// 增福的星座技能，防止被移除
    /// </summary>
    public int CSkillIndex;
    public float SummonGoRadius;
    void Awake()
    {


        Messenger<AIAndSkillIndex>.AddListener("DestroySummonGameObject", DestroySummonGameObject);
        Messenger.AddListener("DeatroyCoinsAndEquipment", DeatroyCoinsAndEquipment);
        Messenger<AI, AI>.AddListener("ChangeModel", ChangeModel);
        Messenger<AI, int>.AddListener("SummonGoContributionSkill", SummonGoContributionSkill);

        TempTime = 0;
    }

    void SummonGoContributionSkill(AI currentAI,int SkillIndex)
    {
        if (this.gameObject == null)
        {
            return;
        }
        if (MasterAI == currentAI )
        {
            SkillManager skillmanager = this.gameObject.GetComponentInChildren<SkillManager>();
            AI currentAi = this.gameObject.GetComponentInChildren<AI>();
            if (skillmanager != null && currentAi != null)
            {
                // Broadcasts the slot position i in skillList, not the skill number, for the first
                // slot whose skillIndex matches.
                for (int i = 0; i < skillmanager.skillList.Length; i++)
                {
                    if (skillmanager.skillList[i].skillIndex == SkillIndex)
                    {
                        Messenger<AI, int>.Broadcast("SummonGoContributionReleaseSkill", currentAi, i);
                        break;
                    }
                }
            }
        }
    }

    void ChangeModel(AI newAi,AI oldAi)
    {
        // Moves the summon to the new master when its current master is replaced, so later master
        // checks compare against the new AI.
        if (this.gameObject.GetComponentInChildren<AI>() && MasterAI == oldAi)
        {
            MasterAI = newAi;
        }
    }

    void DestroySummonGameObject(AIAndSkillIndex aas)
    {
        if (aas.CurrentAI == MasterAI && aas.skillIndex == CSkillIndex)
        {
            if (SummonDestroyEffect != null)
            {
                GameObject obj = Instantiate(SummonDestroyEffect, transform.position, transform.rotation) as GameObject;
            }
            if (this.gameObject.GetComponentInChildren<AI>())
            {
                this.gameObject.GetComponentInChildren<AI>().status.hp = 0;
            }
            // Destroy(this) removes only this component, not the GameObject, and OnDestroy then
            // unsubscribes the handlers.
            Destroy(this);
        }
    }
    protected virtual void OnDestroy()
    {
        Messenger<AIAndSkillIndex>.RemoveListener("DestroySummonGameObject", DestroySummonGameObject);
        Messenger.RemoveListener("DeatroyCoinsAndEquipment", DeatroyCoinsAndEquipment);
        Messenger<AI, AI>.RemoveListener("ChangeModel", ChangeModel);
        Messenger<AI, int>.RemoveListener("SummonGoContributionSkill", SummonGoContributionSkill);
    }


    void DeatroyCoinsAndEquipment()
    {
        if (this.gameObject.GetComponentInChildren<AI>())
        {
            this.gameObject.GetComponentInChildren<AI>().status.hp = 0;
        }
        // Unlike the timed and skill-based paths, this also deactivates the whole object.
        this.gameObject.SetActive(false);
        Destroy(this);
    }
	// Update is called once per frame
	void Update () {
        TempTime += Time.deltaTime;
        // Example: NeedTime 10 ends the summon on the first frame where the running total reaches
        // 10 seconds; NeedTime 0 ends it on the first Update.
        if (TempTime >= NeedTime)
        {


            if (SummonDestroyEffect != null)
            {
                GameObject obj = Instantiate(SummonDestroyEffect, transform.position, transform.rotation) as GameObject;
            }
            if (this.gameObject.GetComponentInChildren<AI>())
            {
                this.gameObject.GetComponentInChildren<AI>().status.hp = 0;
            }



            Destroy(this);
        }
	}
}
