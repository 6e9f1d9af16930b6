/*
 * Loads the red packet table and returns the prize of a row whose type matches and whose inclusive
 * rankLow..rankHigh range holds the given rank.
 */
using System.Collections.Generic;
using UnityEngine;

public class RedBagRwewardMgr : DataSingleton<RedBagRwewardMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_redpacket.txt");
    }
    public string GetRBReward(string type,int Rank)
    {
        string RB = string.Empty;
        foreach (KeyValuePair<string, Dictionary<string,string>> keyData in IdDataDic)
        {
            // Both bounds are parsed for every row before the type test, and a later matching row
            // overwrites an earlier one; no match returns an empty string.
            int low = int.Parse(keyData.Value[RedBagRwewardKey.rankLow.ToString()].ToString());
            int high = int.Parse(keyData.Value[RedBagRwewardKey.rankHigh.ToString()].ToString());
            if (keyData.Value[RedBagRwewardKey.type.ToString()].ToString() == type &&
                Rank >= low && Rank <= high)
            {
                RB = keyData.Value[RedBagRwewardKey.prize.ToString()].ToString();
            }
        }
        return RB;
    }
    void Start () {
		
	}
	
	void Update () {
		
	}
}
