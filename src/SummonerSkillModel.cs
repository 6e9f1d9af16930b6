/*
 * Singleton holding skill tables and named screen effects; the two hidden arrays stay out of the
 * Inspector. SummonerEffectList pairs an effect name with a GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SummonerEffectList
{
    public string EffectName;
    public GameObject ScreenEffect;
}

public class SummonerSkillModel : MonoSingleton<SummonerSkillModel>
{
    [HideInInspector]
    public SkillData[] PlayerSkillList;
    [HideInInspector]
    public SkillData[] MonsterSkillList;
    public SkillData[] SkillList;
    public SkillData[] MSkillList;
    public List<SummonerEffectList> SummonerElist;
    // Use this for initialization
    void Start () {
       
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
