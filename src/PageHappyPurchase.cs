/*
 * Fills HappyPurchaseContext for the two IAP items "16" and "17". On bring-in, BindData reads each
 * item's dailyReward value for the reward id, icon and count, and sets the two state flags from
 * IAPMgr's HappyHurchaseData. The "UpdatedailyReward" message later recomputes those flags from
 * the player's purchase records instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageHappyPurchase : ChildTweenPage 
{   
    #region .cs file

    HappyPurchaseContext happyPurchaseContext;

    public override void OnAwake()
    {
        base.OnAwake();
        happyPurchaseContext = new HappyPurchaseContext();
        itemData.SetContext(happyPurchaseContext);
        Messenger.AddListener("UpdatedailyReward", UpdatedailyReward);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("UpdatedailyReward", UpdatedailyReward);
    }

    public override void OnPreBringIn()
    {
        base.OnPreBringIn();
        BindData();
    }

    void UpdatedailyReward()
    {
        happyPurchaseContext.HSState = NobuyEquip("16");
        happyPurchaseContext.JHSState = NobuyEquip("17");
    } 


    /// <summary>
    /// Returns true when no record in UserIAPMgr.IdDataDic has a cid equal to ids; a single match
    /// is enough to return false.
    /// </summary>
    bool NobuyEquip(string ids)
    {
        bool isNobuy = true;

        foreach (KeyValuePair<string, Dictionary<string, string>> dic in 
            DataSingleton<UserIAPMgr>.instance.IdDataDic)
        {           
            if (dic.Value[UserIAPKey.cid.ToString()] == ids)
            {
                isNobuy = false;
            }
        }
        return isNobuy;
    }   

    void BindData()
    {
        string nuclearGift = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(
            "16", IAPKey.dailyReward);
        // dailyReward is read as id, then '&', then count. The part before the first '&' is the
        // reward item id used for the icon and the press tip, and the second part is shown as the
        // count. A value with no '&' makes index 1 throw IndexOutOfRangeException.
        happyPurchaseContext.HSIcon = Tools.GetIconByDataId(nuclearGift.Split('&')[0]);
        happyPurchaseContext.HScid = nuclearGift.Split('&')[0];
        happyPurchaseContext.HSNumber = nuclearGift.Split('&')[1];
        string crystalGift = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(
            "17", IAPKey.dailyReward);
        happyPurchaseContext.JJScid = crystalGift.Split('&')[0];
        happyPurchaseContext.JHSIcon = Tools.GetIconByDataId(crystalGift.Split('&')[0]);
        happyPurchaseContext.JHSNumber = crystalGift.Split('&')[1];

        happyPurchaseContext.HSState = CanBuyStone("16");
        happyPurchaseContext.JHSState = CanBuyStone("17");
    }

    /// <summary>
    /// Returns true only when a HappyHurchaseData row with a matching "id" has a "oneBuyState" of
    /// "1". When several rows match, the last one decides, and no match gives false.
    /// </summary>
    bool CanBuyStone(string IapIndex)
    {
        bool can = false;
        for (int i = 0; i < DataSingleton<IAPMgr>.instance.HappyHurchaseData.Count; i++)
        {
            Dictionary<string, object> tempDic =
                DataSingleton<IAPMgr>.instance.HappyHurchaseData[i] as Dictionary<string, object>;
            if (tempDic["id"].ToString() == IapIndex)
            {
                can = tempDic["oneBuyState"].ToString() == "1";
            }
        }
        return can;
    }
#endregion

    // Use this for initialization
    void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
