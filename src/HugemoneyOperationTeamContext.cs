/*
 * Holds one collection of HugemoneySelectTeamInfor items; GMemberList always returns that same
 * instance, created once at construction.
 */
using UnityEngine;
using EZData;

public class HugemoneyOperationTeamContext: EZData.Context
{
    private readonly EZData.Collection<HugemoneySelectTeamInfor> _privateGMemberList = new EZData.Collection<HugemoneySelectTeamInfor>(false);
    public EZData.Collection<HugemoneySelectTeamInfor> GMemberList
    {
        get
        {
            return this._privateGMemberList;
        }
    }
}
