/*
 * Loads the type_heroNoOpen table into this data singleton during initialization.
 */
using UnityEngine;

public class RoleNoOpenMgr:DataSingleton<RoleNoOpenMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_heroNoOpen.txt");
    }
}
