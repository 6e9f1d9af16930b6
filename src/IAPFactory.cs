/*
 * Owns one purchase backend, which Awake creates as IAPImp_Vellatro and links to this factory so
 * it can report back. Purchase stores the product id and sets isShowRewards, then hands the id to
 * the backend. OnRelease unsubscribes the backend and then drops it.
 */
using UnityEngine;
using System.Collections.Generic;


public class IAPFactory : MonoSingleton<IAPFactory> {
    
    IAPBase iapInst;
    public string iapId;
    public string tempOrderid;
    public string receipt;

    public bool isShowRewards;
    public bool EndLunxun;
    void Awake()
    {
		// This call must come before OnAwake, because iapInst is null until it is set.
		SetIapInstance ();
		iapInst.OnAwake ();
     }
    protected override void OnRelease()
    {
        base.OnRelease();
        iapInst.OnDestroy();
        iapInst = null;
    }
	
	void SetIapInstance(){
        iapInst = new IAPImp_Vellatro();
        iapInst.factory = this;
	}

    public void Purchase(string iapId)
    {
        this.iapId = iapId;
        Debuger.Log(" ------------------------------IAPFactory-------------------------iapId : " + iapId);
        MonoSingleton<IAPFactory>.instance.isShowRewards = true;
        iapInst.Purchase(iapId);
    }

    public void OnPurchaseSuccess(string ipaId)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("orderId", ipaId);
        // The id is sent with request 8888 under the orderId key.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8888", dic, true);
    }

    public void OnPurchaseFailed(string iapId = "")
    {
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("购买失败"));
    }
}
