/*
 * Splits TotalGoldCoin into random per-monster amounts and logs each one. Example: 100 coins, 4
 * monsters and offset 0.2 give a base of 25 and amounts from 20 to 29, since the int max of
 * Random.Range is exclusive; once the running remainder is 0 or below, the remaining monsters get
 * 0.
 */
using UnityEngine;

public class TestDropAndDistribution : MonoBehaviour {
    public int TotalGoldCoin;
    public float OffsetValue;
    public int MonsterNumber;
	// Use this for initialization
	void Start () {
        int v = TotalGoldCoin / MonsterNumber;
        int[] CreateGoldValueArray = new int[MonsterNumber];
        int  TempTotalValue = TotalGoldCoin;
        for (int i = 0; i < MonsterNumber; i++)
        { 
            if(TempTotalValue>0)
            {
            CreateGoldValueArray[i] = UnityEngine.Random.Range((int)(v - v * OffsetValue), (int)(v + v * OffsetValue));
            TempTotalValue -= CreateGoldValueArray[i];
            }
            else
            {
                CreateGoldValueArray[i] = 0;
            }
            Debuger.Log("Monster"+i+"GoldCointValue:" + CreateGoldValueArray[i]);
        }


	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
