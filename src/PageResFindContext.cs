/*
 * Bound state and buttons for the resource-recovery page: the rows in Items, the total price in
 * GetAllCostAmount, a buy-all action and a back action. PageResFind fills both values.
 * OnClickGetAll goes through a confirmation dialog and a diamond cost check before it sends
 * request 8921.
 */
using EZData;
using UnityEngine;
using System.Collections.Generic;

public class PageResFindContext : Context
{
    private readonly EZData.Property<string> _privateGetAllCostAmountProperty = new EZData.Property<string>();
    public EZData.Property<string> GetAllCostAmountProperty
    {
        get { return this._privateGetAllCostAmountProperty; }

    }

    public string GetAllCostAmount
    {
        get { return this.GetAllCostAmountProperty.GetValue(); }

        set { this.GetAllCostAmountProperty.SetValue(value); }

    }

    private readonly EZData.Collection<ResFindItem> _privateItems = new EZData.Collection<ResFindItem>(false);

    public EZData.Collection<ResFindItem> Items
    {
        get { return this._privateItems; }

    }


    public void OnClickGetAll()
    {
        // Compared as text: PageResFind stores the total through ToString, so a zero total arrives
        // as "0".
        if (GetAllCostAmount == "0")
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("没有可找回的资源了！"));
            return;
        }
        MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost("",
            DataSingleton<LocalizationMgr>.instance.GetValue("是否花费钻石一键购回？")
            , () =>
            {
                MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.diamLimit, int.Parse(GetAllCostAmount), () =>
                  {
                      // Sends the same request as ResFindItem, but with id -1 in place of an item
                      // CID and with batch 1.
                      var dic = new Dictionary<string, object>{
                    {"id", -1},
                    {"batch",1}
                };
                      MonoSingleton<HttpRequestControl>.instance.SendRequest("8921", dic, true);
                  }, string.Empty);
            },
            DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null,
            DataSingleton<LocalizationMgr>.instance.GetValue("取消")
            , false, "2", GetAllCostAmount);
    }
    public void OnClickBack()
    {
        // Leaving goes through MainPageMgr rather than closing the page directly.
        MonoSingleton<MainPageMgr>.instance.BringPageResFind(false);
    }
}
