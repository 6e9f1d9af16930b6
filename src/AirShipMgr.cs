/*
 * Loads the type_airship.txt table into this shared data singleton when InitData runs.
 */
using UnityEngine;

public class AirShipMgr : DataSingleton<AirShipMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_airship.txt");
    }
}
