/*
 * Loads the type_cornucopia.txt table on InitData; Start and Update are empty.
 */
using UnityEngine;
public class ComucopiaMgr : DataSingleton<ComucopiaMgr>
{
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_cornucopia.txt");
    }	

    void Start()
    {
    }

    void Update()
    {

    }
}
