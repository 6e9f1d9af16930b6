/*
 * Data singleton exposing one public object dictionary, null until assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class SerachTeamMgr : DataSingleton<SerachTeamMgr>
{
   
    public Dictionary<string ,object> Dic;

}
