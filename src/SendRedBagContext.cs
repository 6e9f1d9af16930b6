/*
 * Backs the red bag sending page's controls. The working value, count and type live on the page
 * object in MainPageMgr's context; this context holds the bound display text and the button sprite
 * names. Type "0" steps the value by 10000 between 50000 and the user's gold, type "1" steps it by
 * 20 between 100 and redDiam, and the count runs from 5 to 50. Each stepper pair keeps its own
 * timestamp and ignores clicks less than 0.15 s apart. SendRandomRedBag posts the stored value,
 * while SendFixedPointRedBag confirms first and SendFPRB posts the value rounded down to a
 * multiple of the count.
 */
using UnityEngine;
using EZData;
using System.Collections.Generic;

public class SendRedBagContext : Context
{
    /// <summary>
    /// Time of the last accepted click on the value stepper (the top buttons). It starts at 0, so
    /// the first click passes.
    /// </summary>
    private float ValueTime;
    /// <summary>
    /// Time of the last accepted click on the count stepper (the bottom buttons).
    /// </summary>
    private float NumberTime;

    #region 属性

    private readonly Property<string> _privateTitleProperty = new Property<string>();
    private readonly Property<string> _privateRedBagValueProperty = new Property<string>();
    private readonly Property<string> _privateRedBagNumberProperty = new Property<string>();
    private readonly Property<string> _privateItemIconProperty = new Property<string>();
    private readonly Property<string> _privateTopLeftProperty = new Property<string>();
    private readonly Property<string> _privateTopRightProperty = new Property<string>();
    private readonly Property<string> _privateBottomLeftProperty = new Property<string>();
    private readonly Property<string> _privateBottomRightProperty = new Property<string>();
    public Property<string> TitleProperty { get { return _privateTitleProperty; } }

    public string Title { get { return TitleProperty.GetValue(); } set { TitleProperty.SetValue(value); } }
    public Property<string> RedBagValueProperty { get { return _privateRedBagValueProperty; } }

    public string RedBagValue { get { return RedBagValueProperty.GetValue(); } set { RedBagValueProperty.SetValue(value); } }
    public Property<string> RedBagNumberProperty { get { return _privateRedBagNumberProperty; } }

    public string RedBagNumber { get { return RedBagNumberProperty.GetValue(); } set { RedBagNumberProperty.SetValue(value); } }
    public Property<string> ItemIconProperty { get { return _privateItemIconProperty; } }

    public string ItemIcon { get { return ItemIconProperty.GetValue(); } set { ItemIconProperty.SetValue(value); } }
    public Property<string> TopLeftProperty { get { return _privateTopLeftProperty; } }

    public string TopLeft { get { return TopLeftProperty.GetValue(); } set { TopLeftProperty.SetValue(value); } }
    public Property<string> TopRightProperty { get { return _privateTopRightProperty; } }

    public string TopRight { get { return TopRightProperty.GetValue(); } set { TopRightProperty.SetValue(value); } }
    public Property<string> BottomLeftProperty { get { return _privateBottomLeftProperty; } }

    public string BottomLeft { get { return BottomLeftProperty.GetValue(); } set { BottomLeftProperty.SetValue(value); } }
    public Property<string> BottomRightProperty { get { return _privateBottomRightProperty; } }

    public string BottomRight { get { return BottomRightProperty.GetValue(); } set { BottomRightProperty.SetValue(value); } }


    #endregion
    /// <summary>
    /// Lowers the value one step, not below the type's minimum. For gold, 75000 becomes 65000 and
    /// 58000 becomes 50000, and at the floor TopLeft turns button_11. For type 1, 150 becomes 130
    /// and 115 becomes 100. At or below the minimum nothing changes.
    /// </summary>
    public void OnClickTopLeft()
    {
        if (Time.time - ValueTime > 0.15f)
        {
            string number = MainPageMgr.instance.Context.pageSendRedBag.RedBagType;
            int redbagvalue = MainPageMgr.instance.Context.pageSendRedBag.RedBagValue;
            if (number == "0" && redbagvalue > 50000)
            {
                if (redbagvalue > 60000)
                {
                    redbagvalue -= 10000;
                    TopLeft = "button_09";
                    TopRight = "button_09";
                }
                else
                {
                    redbagvalue = 50000;
                    TopRight = "button_09";
                    TopLeft = "button_11";
                }
                MainPageMgr.instance.Context.pageSendRedBag.RedBagValue = redbagvalue;
                // Gold is shown through Tools.ExchangeNumberWWW, while type 1 below is shown with
                // a plain ToString.
                RedBagValue = Tools.ExchangeNumberWWW(redbagvalue);
            }
            if (number == "1" && redbagvalue > 100)
            {
                if (redbagvalue > 120)
                {
                    redbagvalue -= 20;
                    TopLeft = "button_09";
                    TopRight = "button_09";
                }
                else
                {
                    redbagvalue = 100;
                    TopRight = "button_09";
                    TopLeft = "button_11";
                }
                MainPageMgr.instance.Context.pageSendRedBag.RedBagValue = redbagvalue;
                RedBagValue = redbagvalue.ToString();
            }
            // Any accepted click restarts the 0.15 s window, even one that changed nothing.
            ValueTime = Time.time;
        }
    }

    /// <summary>
    /// Raises the value one step, capped at the balance. For gold with 75000 held, 50000 becomes
    /// 60000 and 70000 becomes 75000, which turns TopRight to button_11. Once the value reaches the
    /// balance, nothing changes.
    /// </summary>
    public void OnClickTopRight()
    {
        if (Time.time - ValueTime > 0.15f)
        {
            string number = MainPageMgr.instance.Context.pageSendRedBag.RedBagType;
            if (MainPageMgr.instance.Context.pageSendRedBag.RedBagType == "0")
            {
                int redbagvalue = MainPageMgr.instance.Context.pageSendRedBag.RedBagValue;

                // The gold balance is parsed from the user's string on every click, so that string
                // must hold an integer.
                int goldnumber = int.Parse(UserMgr.instance.GetValue(UserKey.gold.ToString()));
                if (redbagvalue < goldnumber)
                {
                    if (goldnumber > (redbagvalue + 10000))
                    {
                        redbagvalue += 10000;
                        TopLeft = "button_09";
                        TopRight = "button_09";
                    }
                    else
                    {
                        redbagvalue = goldnumber;
                        TopRight = "button_11";
                        TopLeft = "button_09";
                    }
                    MainPageMgr.instance.Context.pageSendRedBag.RedBagValue = redbagvalue;
                    RedBagValue = Tools.ExchangeNumberWWW(redbagvalue);
                }
            }
            if (MainPageMgr.instance.Context.pageSendRedBag.RedBagType == "1")
            {
                // The type 1 balance is parsed from redDiam on every click.
                int dimad = int.Parse(DataSingleton<ActivityRewardMgr>.instance.redDiam);
                int dimevalue = MainPageMgr.instance.Context.pageSendRedBag.RedBagValue;
                if (dimevalue < dimad)
                {
                    if (dimad > (dimevalue + 20))
                    {
                        dimevalue += 20;
                        TopLeft = "button_09";
                        TopRight = "button_09";
                    }
                    else
                    {
                        dimevalue = dimad;
                        TopRight = "button_11";
                        TopLeft = "button_09";
                    }
                    MainPageMgr.instance.Context.pageSendRedBag.RedBagValue = dimevalue;
                    RedBagValue = dimevalue.ToString();
                }
            }
            ValueTime = Time.time;
        }
        
        
    }

    /// <summary>
    /// Lowers the count, stopping at 5. For example, 7 becomes 6 with both sprites button_09, and 6
    /// becomes 5, which turns BottomLeft to button_11. At 5 or below, nothing changes.
    /// </summary>
    public void OnClickBottomLeft()
    {
        if (Time.time - NumberTime > 0.15f)
        {
            int redbagnumber = MainPageMgr.instance.Context.pageSendRedBag.RedBagNumber;
            if (redbagnumber > 5)
            {
                redbagnumber--;
                if (redbagnumber == 5)
                {
                    BottomLeft = "button_11";
                    BottomRight = "button_09";
                }
                else
                {
                    BottomLeft = "button_09";
                    BottomRight = "button_09";
                }
                MainPageMgr.instance.Context.pageSendRedBag.RedBagNumber = redbagnumber;
                RedBagNumber = redbagnumber.ToString();
            }
            NumberTime = Time.time;
        }
    }

    /// <summary>
    /// Raises the count, stopping at 50. For example, 49 becomes 50, which turns BottomRight to
    /// button_11. At 50 or above, nothing changes.
    /// </summary>
    public void OnClickBottomRight()
    {
        if (Time.time - NumberTime > 0.15f)
        {
            int redbagnumber = MainPageMgr.instance.Context.pageSendRedBag.RedBagNumber;
            if (redbagnumber < 50)
            {
                redbagnumber++;
                if (redbagnumber == 50)
                {
                    BottomLeft = "button_09";
                    BottomRight = "button_11";
                }
                else
                {
                    BottomLeft = "button_09";
                    BottomRight = "button_09";
                }
                MainPageMgr.instance.Context.pageSendRedBag.RedBagNumber = redbagnumber;
                RedBagNumber = redbagnumber.ToString();
            }
            NumberTime = Time.time;
        }
        
    }

    /// <summary>
    /// Sets the value straight to the whole balance with no throttle check, and marks the increase
    /// button with button_11. Type "0" shows it through Tools.ExchangeNumberWWW; type "1" shows the
    /// redDiam string as it is.
    /// </summary>
    public void MaxRedbagValue()
    {
        TopRight = "button_11";
        if (MainPageMgr.instance.Context.pageSendRedBag.RedBagType == "0")
        {
            int goldnumber = int.Parse(UserMgr.instance.GetValue(UserKey.gold.ToString()));
            RedBagValue = Tools.ExchangeNumberWWW(goldnumber);
            if (MainPageMgr.instance.Context.pageSendRedBag.RedBagNumber < goldnumber)
            {
                TopLeft = "button_09";
            }
            MainPageMgr.instance.Context.pageSendRedBag.RedBagValue = goldnumber;
                

        }
        else if(MainPageMgr.instance.Context.pageSendRedBag.RedBagType == "1")
        {

            RedBagValue = DataSingleton<ActivityRewardMgr>.instance.redDiam;
            if (MainPageMgr.instance.Context.pageSendRedBag.RedBagNumber < int.Parse(DataSingleton<ActivityRewardMgr>.instance.redDiam))
            {
                BottomLeft = "button_09";
            }
            MainPageMgr.instance.Context.pageSendRedBag.RedBagValue = int.Parse(DataSingleton<ActivityRewardMgr>.instance.redDiam);
        }
    }

    /// <summary>
    /// Jumps to the same 50 cap that OnClickBottomRight stops at, with no throttle check.
    /// </summary>
    public void MaxRedBagNumber()
    {
        BottomRight = "button_11";
        RedBagNumber = "50";
        MainPageMgr.instance.Context.pageSendRedBag.RedBagNumber = 50;
        BottomLeft = "button_09";
    }

    /// <summary>
    /// Checks the type's minimum, 50000 for type "0" and 100 for type "1", then posts at once with
    /// no confirmation and no rounding. Below the minimum only a localized tip appears. Any other
    /// type does nothing.
    /// </summary>
    public void SendRandomRedBag()
    {
        if (MainPageMgr.instance.Context.pageSendRedBag.RedBagType == "0")
        { 
            if(MainPageMgr.instance.Context.pageSendRedBag.RedBagValue >= 50000)
            {
                Dictionary<string, object> postData = new Dictionary<string, object>();
                postData.Add("isGet", 1);
                postData.Add("type", MainPageMgr.instance.Context.pageSendRedBag.RedBagType);
                // Posted as the stored int, unlike SendFPRB, which posts a string.
                postData.Add("sendAmount", MainPageMgr.instance.Context.pageSendRedBag.RedBagValue);
                postData.Add("sendNum", MainPageMgr.instance.Context.pageSendRedBag.RedBagNumber);
                postData.Add("receiveType", "1");
                HttpRequestControl.instance.SendRequest("8927", postData, true);
            }
            else
            {
                CommonPageMgr.instance.BringTextTip(LocalizationMgr.instance.GetValue("发金币红包最少5W！"));
            }
            
        }

        if (MainPageMgr.instance.Context.pageSendRedBag.RedBagType == "1")
        {
            if (MainPageMgr.instance.Context.pageSendRedBag.RedBagValue >= 100)
            {
                Dictionary<string, object> postData = new Dictionary<string, object>();
                postData.Add("isGet", 1);
                postData.Add("type", MainPageMgr.instance.Context.pageSendRedBag.RedBagType);
                postData.Add("sendAmount", MainPageMgr.instance.Context.pageSendRedBag.RedBagValue);
                postData.Add("sendNum", MainPageMgr.instance.Context.pageSendRedBag.RedBagNumber);
                postData.Add("receiveType", "1");
                HttpRequestControl.instance.SendRequest("8927", postData, true);
            }
            else
            {
                CommonPageMgr.instance.BringTextTip(LocalizationMgr.instance.GetValue("发钻石红包最少100！"));
            }
            
        }
    }

    /// <summary>
    /// Only builds the confirmation text; the minimum checks run in SendFPRB after the player
    /// confirms. The amount shown is rounded down to a multiple of the count. For example, 55555
    /// split 10 ways gives 55555 - 5 = 55550.
    /// </summary>
    public void SendFixedPointRedBag()
    {
        string value = string.Empty;
        string type = MainPageMgr.instance.Context.pageSendRedBag.RedBagType;
        int redvalue = MainPageMgr.instance.Context.pageSendRedBag.RedBagValue;
        int rednumber = MainPageMgr.instance.Context.pageSendRedBag.RedBagNumber;
        // Any type other than "0" uses the diamond label.
        if (type == "0")
        {
            value = DataSingleton<LocalizationMgr>.instance.GetValue("{0}金币", redvalue - redvalue % rednumber);
        }
        else
        {
            value = DataSingleton<LocalizationMgr>.instance.GetValue("{0}钻石", redvalue - redvalue % rednumber);
        }
        // SendFPRB is the callback paired with the first button text, so the request goes out only
        // on confirm.
        CommonPageMgr.instance.BringAlertPageTwo(LocalizationMgr.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("发送{0},数量为：{1},确定吗？", value, rednumber), SendFPRB, "确定", null, "取消");
    }

    void SendFPRB()
    {
        // Values are read again here rather than taken from the dialog text, so changes made while
        // the dialog is open are what get posted.
        if (MainPageMgr.instance.Context.pageSendRedBag.RedBagType == "0" && MainPageMgr.instance.Context.pageSendRedBag.RedBagValue < 50000)
        {
            CommonPageMgr.instance.BringTextTip(LocalizationMgr.instance.GetValue("发金币红包最少5W！"));
            return;
        }
        if (MainPageMgr.instance.Context.pageSendRedBag.RedBagType == "1" && MainPageMgr.instance.Context.pageSendRedBag.RedBagValue < 100)
        {
            CommonPageMgr.instance.BringTextTip(LocalizationMgr.instance.GetValue("发钻石红包最少100！"));
            return;
        }
        string value = string.Empty;
        string type = MainPageMgr.instance.Context.pageSendRedBag.RedBagType;
        int redvalue = MainPageMgr.instance.Context.pageSendRedBag.RedBagValue;
        int rednumber = MainPageMgr.instance.Context.pageSendRedBag.RedBagNumber;
        // The same rounding as the dialog: 101 split 5 ways gives 101 - 1 = 100, sent as a string.
        value = (redvalue - redvalue % rednumber).ToString();
        Dictionary<string, object> postData = new Dictionary<string, object>();
        postData.Add("isGet", 1);
        postData.Add("type", MainPageMgr.instance.Context.pageSendRedBag.RedBagType);
        postData.Add("sendAmount", value);
        postData.Add("sendNum", MainPageMgr.instance.Context.pageSendRedBag.RedBagNumber);
        // receiveType "0" here, where SendRandomRedBag posts "1".
        postData.Add("receiveType", "0");
        HttpRequestControl.instance.SendRequest("8927", postData, true);
    }
}
