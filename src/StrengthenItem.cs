/*
 * Strengthen slot item whose click passes itself to the page's strengthen-box handler; its Eid
 * override only forwards to the base.
 */
using UnityEngine;
using EZData;
public class StrengthenItem : BlacksmithItem
{
    public override string Eid
    {
        get
        {
            return base.Eid;
        }

        set
        {
            base.Eid = value;
        }
    }

    public void OnClick()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickStrengthenBox(this);
    }

}
