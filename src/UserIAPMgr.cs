/*
 * Records the player's in-app purchases, keyed by cid through GetMainKey. The definitions from
 * IAPMgr decide which purchases count as timed items. Validity and remaining days are worked out
 * from stored millisecond timestamps against server time.
 */
using System;
using UnityEngine;


public class UserIAPMgr : DataSingleton<UserIAPMgr> {


    public UserIAPMgr()
    {

	}

    public override void InitData()
    {
        base.InitData();

        MonoSingleton<HttpRequestControl>.instance.SendRequest("8887", null, true);
    }

    public override string GetMainKey()
    {
        return "cid";
    }

    /// <summary>
    /// A product counts as a first buy exactly when no purchase record exists for its cid.
    /// </summary>
    public bool IsFirstBuy(string cid)
    {
        if (!HasID(cid))
        {
            return true;
            //此商品未买过
        }
        return false;
    
    }
    /// <summary>
    /// 月卡
    /// </summary>
    public bool IsIAPActive(string cid)
    {
        
        //判断此商品是否过期返回true false
        if (!HasID(cid))
        {
            return false;
        }

        // Only IAP types "7" and "1" can be active; && binds before ||, so any other type or an
        // empty type returns false.
        string type = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(cid,IAPKey.type.ToString());
        if (type != "7" && type != "1"||string.IsNullOrEmpty(type))
        {
            return false;
        }

        long lastTime = long.Parse(_GetValueByPropertyName(cid, UserIAPKey.lastBuyDate.ToString()));

        // The day limit is the part after the first '&' in the days field. Example: days "x&30"
        // with a last purchase 10.5 days before server time gives daysPass 10.5 < 30, so the
        // product is active; at 30 days or more it is not.
        int dates = int.Parse(DataSingleton<IAPMgr>.instance._GetValueByPropertyName(cid, IAPKey.days.ToString()).Split('&')[1]);
        DateTime dateLast = Tools.GetDateTimeByMilliseconds(lastTime);
        DateTime dateServer = Tools.GetServerDateTime();
        TimeSpan span = dateServer - dateLast;
        Double daysPass = span.TotalDays;

        if (daysPass < dates)
        {
            //月卡生效
            return true;
        }
        return false;
        
    }

    //剩余天数
    public int RemainDay(string cid)
    {
        if (!HasID(cid))
        {
            return 0;
        }
        // Only tagType "1" products report remaining days, and a missing or empty expiryDate gives
        // 0.
        string tagType = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(cid, IAPKey.tagType.ToString());
        if (tagType == "1")
        {
            string expiryDateString=_GetValueByPropertyName(cid, UserIAPKey.expiryDate.ToString());
            if (string.IsNullOrEmpty(expiryDateString))
            {
                return 0;
            }
            long expiryDate = long.Parse(expiryDateString);
            DateTime expiryDateTime = Tools.GetDateTimeByMilliseconds(expiryDate);
            DateTime dateServer = Tools.GetServerDateTime();
            TimeSpan span =expiryDateTime.Subtract(dateServer);
            // TimeSpan.Days truncates toward zero: 2.9 days left gives 2, and an expiry already
            // passed gives zero or a negative number.
            int restDays = span.Days;
            return restDays;
        }
        return 0;
    }

}
