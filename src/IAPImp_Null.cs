/*
 * A purchase backend with no store SDK. OnAwake and OnDestroy do nothing. Purchase looks up the
 * product's name and price and shows a two-button confirm box. Request 8900 is sent with the
 * product id only when the player confirms; cancelling has no callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class IAPImp_Null:IAPBase  
{
	public override void OnAwake(){
	
	}
	
	public override void OnDestroy(){
	
	}
	
	public override void Purchase(string iapId){
        string name = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(iapId, IAPKey.name.ToString());
        string price = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(iapId, IAPKey.price.ToString());
        MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("充值"),
            DataSingleton<LocalizationMgr>.instance.GetValue("是否花费" + DataSingleton<LocalizationMgr>.instance.GetValue("money_icon") + "{0}购买?", price, name),
			()=>{
                  Dictionary<string, object> dic = new Dictionary<string, object>();
                  dic.Add("cid", iapId);
                  MonoSingleton<HttpRequestControl>.instance.SendRequest("8900", dic, true);
			},
            DataSingleton<LocalizationMgr>.instance.GetValue("确定"),
			null, "取消",true);
	}
}
