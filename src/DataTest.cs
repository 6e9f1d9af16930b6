/*
 * MonoBehaviour that initializes RoleMgr data and then UserRolesMgr data on Start.
 */
using UnityEngine;

public class DataTest : MonoBehaviour {

  
	void Start () {
        DataSingleton<RoleMgr>.instance.InitData();
        DataSingleton<UserRolesMgr>.instance.InitData();

    }
}
