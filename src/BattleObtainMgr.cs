/*
 * Loads the battle-obtain table from type_BattleObtain.txt and holds a list of LightFightUserModel
 * users.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleObtainMgr : DataSingleton<BattleObtainMgr> {
    public List<LightFightUserModel> users = new List<LightFightUserModel>();

    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_BattleObtain.txt");
    }


    // Use this for initialization
    void Start()
    {

    }
    	
	// Update is called once per frame
	void Update () {
	
	}
}
