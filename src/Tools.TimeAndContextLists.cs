/*
 * Static helpers that turn the server clock into countdown text, schedule checks and timed-offer
 * windows, plus colour tags, display-width string limits, context-list copying and small lookups.
 * The schedule methods build a second-of-day value from GetServerDateTime and compare it, on
 * chosen GetWeekDay values, against fixed second offsets. Those windows feed the duration
 * formatters: one localized form with hour, minute and second keys, and a zero-padded "HH:MM:SS"
 * form. The list helpers fill an EZData collection from a source list, either reusing its items or
 * rebuilding them, and some spread the work over coroutine frames.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Text;
using UnityEngine;

public partial class Tools
{

    /// <summary>
    /// Returns a day key followed by the time left until 63000 s (17:30) today, or until 149400 s
    /// (17:30 on the next day) once today's 17:30 has passed. The day key depends on the GetWeekDay
    /// value and on which side of 17:30 the clock is. For example, on weekday value 1 at 12:00,
    /// Ctime is 63000 - 43200 = 19800. The result is the "2天" key followed by DealTSFMTime(19800),
    /// which gives 5 hours, 30 minutes and a literal "0秒".
    /// </summary>
    public static string GetProtossTime()
    {
        string Timeinfor = string.Empty;
        // Whole seconds since local midnight, 0 to 86399. GetServerDateTime already returns a
        // local-kind DateTime, so the extra ToLocalTime calls leave it unchanged.
        float secondsOfDay = GetServerDateTime().ToLocalTime().Hour * 3600 + GetServerDateTime().ToLocalTime().Minute * 60 + GetServerDateTime().ToLocalTime().Second * 1;
        // Positive only before 17:30:00. At exactly 17:30:00 it is 0, so the else branches below
        // already use EndTime.
        float Ctime = 63000 - secondsOfDay;
        // 149400 = 86400 + 63000, so this counts to 17:30 on the next day. Because secondsOfDay is
        // below 86400, it is always above 63000 and never negative.
        float EndTime = 149400 - secondsOfDay;
        // On weekday values 1 and 4, the "2天" key is shown before 17:30 and the "1天" key after it.
        if ((GetWeekDay() == 1) || (GetWeekDay() == 4))
        {
            if (Ctime > 0)
            {
                Timeinfor += DataSingleton<LocalizationMgr>.instance.GetValue("2天");
                Timeinfor += DealTSFMTime(Ctime);
            }
            else
            {
                Timeinfor += DataSingleton<LocalizationMgr>.instance.GetValue("1天");
                Timeinfor += DealTSFMTime(EndTime);
            }
        }
        // On values 2 and 5, the "1天" key is shown before 17:30; after it, only the time to the
        // next day's 17:30 is shown, with no day key.
        if ((GetWeekDay() == 2) || (GetWeekDay() == 5))
        {
            if (Ctime > 0)
            {
                Timeinfor += DataSingleton<LocalizationMgr>.instance.GetValue("1天");
                Timeinfor += DealTSFMTime(Ctime);
            }
            else
            {
                Timeinfor += DealTSFMTime(EndTime);
            }
        }
        // On values 3 and 6, the time to today's 17:30 is shown before 17:30 with no day key.
        // After 17:30, value 3 adds the "2天" key and value 6 adds the "3天" key.
        if ((GetWeekDay() == 3) || (GetWeekDay() == 6))
        {
            if (Ctime > 0)
            {
                Timeinfor += DealTSFMTime(Ctime);
            }
            else
            {
                // Only these two values can reach this branch, so exactly one of the two ifs
                // appends a key.
                if (GetWeekDay() == 3)
                {
                    Timeinfor += DataSingleton<LocalizationMgr>.instance.GetValue("2天");
                }
                if (GetWeekDay() == 6)
                {
                    Timeinfor += DataSingleton<LocalizationMgr>.instance.GetValue("3天");
                }
                Timeinfor += DealTSFMTime(EndTime);
            }
        }
        // Value 0 is shown with the "3天" key before 17:30 and the "2天" key after it. Values
        // outside 0 to 6 match no branch and give an empty string.
        if (GetWeekDay() == 0)
        {
            if (Ctime > 0)
            {
                Timeinfor += DataSingleton<LocalizationMgr>.instance.GetValue("3天");
                Timeinfor += DealTSFMTime(Ctime);
            }
            else
            {
                Timeinfor += DataSingleton<LocalizationMgr>.instance.GetValue("2天");
                Timeinfor += DealTSFMTime(EndTime);
            }
        }
        return Timeinfor;
    }

    /// <summary>
    /// Formats a second count as localized hour, minute and second parts, dropping a zero hour or
    /// minute part. For example, 3725 gives hour 1, minute 2 and second 5. An exact 3600 gives the
    /// hour part followed by the literal "0秒".
    /// </summary>
    public static string DealTSFMTime(float Ctime)
    {
        string LostTime = string.Empty;

        // The hour part is the whole-second count divided by 3600 in integer arithmetic, for
        // example 7199 / 3600 = 1.
        if (Mathf.FloorToInt(Ctime) / 3600 != 0)
        {
            LostTime += DataSingleton<LocalizationMgr>.instance.GetValue("{0}小时", Mathf.FloorToInt(Ctime) / 3600);
        }
        // Minutes are taken from what is left after the whole hours are removed, floored. For
        // 3725.9, that is (3725.9 - 3600) / 60 = 2.098, so 2.
        int minutes = Mathf.FloorToInt((Ctime - Mathf.FloorToInt(Ctime) / 3600 * 3600) / 60);
        if (minutes != 0)
        {
            LostTime += minutes >= 10 ? (DataSingleton<LocalizationMgr>.instance.GetValue("{0}分", minutes)) : (DataSingleton<LocalizationMgr>.instance.GetValue("{0}分", minutes));
        }

        // Seconds come from the floored total, so any fractional second is dropped: 3725.9 gives
        // 5.
        if ((Mathf.FloorToInt(Ctime)) % 60 != 0)
        {
            LostTime += ((Mathf.FloorToInt(Ctime)) % 60) >= 10 ? DataSingleton<LocalizationMgr>.instance.GetValue("{0}秒", Mathf.FloorToInt(Ctime) % 60) : (DataSingleton<LocalizationMgr>.instance.GetValue("{0}秒", Mathf.FloorToInt(Ctime) % 60));
        }
        else
        {
            // A zero seconds part is always written, as a fixed string that does not go through
            // LocalizationMgr.
            LostTime += "0秒";
        }
        return LostTime;
    }

    /// <summary>
    /// Formats a second count as "HH:MM:SS". Each part below 10 gets one leading zero, and a zero
    /// part becomes "00". For example, 3725 gives "01:02:05". Hours are not wrapped at 24, so 90000
    /// gives "25:00:00".
    /// </summary>
    public static string ENDealTSFMTime(float Ctime)
    {
        string LostTime = string.Empty;

        if (Mathf.FloorToInt(Ctime) / 3600 != 0)
        {
            // An hour count of 100 or more is written in full with no padding.
            LostTime += (Mathf.FloorToInt(Ctime) / 3600 >= 10 ? (Mathf.FloorToInt(Ctime) / 3600 + ":") : ("0" + Mathf.FloorToInt(Ctime) / 3600 + ":"));
        }
        else
        {
            LostTime += ("00:");
        }
        // Uses the same minute split as DealTSFMTime: the remainder after whole hours, floored.
        int minutes = Mathf.FloorToInt((Ctime - Mathf.FloorToInt(Ctime) / 3600 * 3600) / 60);
        if (minutes != 0)
        {
            LostTime += minutes >= 10 ? (minutes + ":") : ("0" + minutes + ":");
        }
        else
            LostTime += ("00:");

        if ((Mathf.FloorToInt(Ctime)) % 60 != 0)
        {
            LostTime += ((Mathf.FloorToInt(Ctime)) % 60) >= 10 ? Mathf.FloorToInt(Ctime) % 60 + "" : ("0" + Mathf.FloorToInt(Ctime) % 60);
        }
        else
            LostTime += ("00");
        
        return LostTime;
    }

    /// <summary>
    /// Works like DealTSFMTime, but writes nothing when the seconds part is zero. An input of 0
    /// therefore returns an empty string, and 3600 returns only the hour part.
    /// </summary>
    public static string ENDealTSFMTimeInChina(float Ctime)
    {
        string LostTime = string.Empty;

        if (Mathf.FloorToInt(Ctime) / 3600 != 0)
        {
            LostTime += (Mathf.FloorToInt(Ctime) / 3600 >= 10) ? DataSingleton<LocalizationMgr>.instance.GetValue("{0}小时", Mathf.FloorToInt(Ctime) / 3600) : DataSingleton<LocalizationMgr>.instance.GetValue("{0}小时", Mathf.FloorToInt(Ctime) / 3600);
        }
        int minutes = Mathf.FloorToInt((Ctime - Mathf.FloorToInt(Ctime) / 3600 * 3600) / 60);
        if (minutes != 0)
        {
            LostTime += minutes >= 10 ? DataSingleton<LocalizationMgr>.instance.GetValue("{0}分", minutes) : DataSingleton<LocalizationMgr>.instance.GetValue("{0}分", minutes);
        }

        if ((Mathf.FloorToInt(Ctime)) % 60 != 0)
        {
            LostTime += (Mathf.FloorToInt(Ctime) % 60) >= 10 ? DataSingleton<LocalizationMgr>.instance.GetValue("{0}秒", Mathf.FloorToInt(Ctime) % 60) : DataSingleton<LocalizationMgr>.instance.GetValue("{0}秒", Mathf.FloorToInt(Ctime) % 60);
        }
        return LostTime;
    }

    /// <summary>
    /// Time left until local midnight, in the clock-style format. At 23:59:30 it gives "00:00:30".
    /// At exactly 00:00:00 it gives "24:00:00", because the span is then the full 86400.
    /// </summary>
    public static string To24SpanTime()
    {
        float secondsOfDay = GetServerDateTime().ToLocalTime().Hour * 3600 + GetServerDateTime().ToLocalTime().Minute * 60 + GetServerDateTime().ToLocalTime().Second * 1;
        string Timeinfor = string.Empty;
        // secondsOfDay is at most 86399, so Ctime is between 1 and 86400.
        float Ctime = 86400 - secondsOfDay;

        Timeinfor = ENDealTSFMTime(Ctime);

        return Timeinfor;
    }

    /// <summary>
    /// Same midnight countdown as To24SpanTime, but in localized parts; exactly one minute left
    /// gives only the minute part.
    /// </summary>
    public static string To24SpanTimeInChina()
    {
        float secondsOfDay = GetServerDateTime().ToLocalTime().Hour * 3600 + GetServerDateTime().ToLocalTime().Minute * 60 + GetServerDateTime().ToLocalTime().Second * 1;
        string Timeinfor = string.Empty;
        float Ctime = 86400 - secondsOfDay;

        Timeinfor = ENDealTSFMTimeInChina(Ctime);

        return Timeinfor;
    }

    /// <summary>
    /// True on weekday values 3 and 6 strictly between 17:30:00 (63000 s) and 19:30:00 (70200 s).
    /// At exactly 17:30:00 BeginTime is 0, so the result is still false.
    /// </summary>
    public static bool IsProtossFightTime()
    {
        bool FightTime = false;
        // Both offsets are target second-of-day minus the current second-of-day. A negative value
        // means the target time has passed.
        float BeginTime = 63000 - GetServerDateTime().ToLocalTime().Hour * 3600 - GetServerDateTime().ToLocalTime().Minute * 60 - GetServerDateTime().ToLocalTime().Second * 1;
        float EndTime = 70200 - GetServerDateTime().ToLocalTime().Hour * 3600 - GetServerDateTime().ToLocalTime().Minute * 60 - GetServerDateTime().ToLocalTime().Second * 1;
        if ((GetWeekDay() == 3) || (GetWeekDay() == 6))
        {
            // Both bounds are strict, so the window is open at each end.
            if ((BeginTime < 0) && (EndTime) > 0)
            {
                FightTime = true;
            }
        }
        return FightTime;
    }

    /// <summary>
    /// Same test as IsProtossFightTime, with the end moved to 69300 s (19:15:00), the same bound
    /// that GetTimeInfor case "5" ends on.
    /// </summary>
    public static bool IsHugemoneyBeforeReTime()
    {
        bool FightTime = false;
        float BeginTime = 63000 - GetServerDateTime().ToLocalTime().Hour * 3600 - GetServerDateTime().ToLocalTime().Minute * 60 - GetServerDateTime().ToLocalTime().Second * 1;
        float EndTime = 69300 - GetServerDateTime().ToLocalTime().Hour * 3600 - GetServerDateTime().ToLocalTime().Minute * 60 - GetServerDateTime().ToLocalTime().Second * 1;
        if ((GetWeekDay() == 3) || (GetWeekDay() == 6))
        {
            if ((BeginTime < 0) && (EndTime) > 0)
            {
                FightTime = true;
            }
        }
        return FightTime;
    }

    /// <summary>
    /// True inside a daily window starting after 10:00:00 (36000 s). On values 1, 2, 4 and 5 it
    /// ends before 22:00:00 (79200 s); on values 3 and 6 it ends before 17:30:00 (63000 s). Value 0
    /// is never true.
    /// </summary>
    public static bool StartOnHGuildRanking()
    {
        bool mayBegin = false;
        float tempGTime = 63000 - GetServerDateTime().ToLocalTime().Hour * 3600 - GetServerDateTime().ToLocalTime().Minute * 60 - GetServerDateTime().ToLocalTime().Second * 1;
        float beginTime = 36000 - GetServerDateTime().ToLocalTime().Hour * 3600 - GetServerDateTime().ToLocalTime().Minute * 60 - GetServerDateTime().ToLocalTime().Second * 1;
        float endTime = 79200 - GetServerDateTime().ToLocalTime().Hour * 3600 - GetServerDateTime().ToLocalTime().Minute * 60 - GetServerDateTime().ToLocalTime().Second * 1;
        // The 10:00 to 22:00 window; both ends are exclusive.
        if (((GetWeekDay() == 1) || (GetWeekDay() == 2) || (GetWeekDay() == 4) || (GetWeekDay() == 5)))
        {
            if (beginTime < 0 && endTime > 0)
            {
                mayBegin = true;
            }
        }
        // On values 3 and 6 the window is cut short at 17:30, the time from which
        // IsProtossFightTime can turn true.
        if (((GetWeekDay() == 3) || (GetWeekDay() == 6)))
        {
            if (beginTime < 0 && tempGTime > 0)
            {
                mayBegin = true;
            }
        }
        return mayBegin;
    }

    /// <summary>
    /// True only during the one second 17:30:00 on weekday values 3 and 6. secondsOfDay holds whole
    /// seconds, so the exact float compare can match.
    /// </summary>
    public static bool IsBrushPage()
    {
        float secondsOfDay = GetServerDateTime().ToLocalTime().Hour * 3600 + GetServerDateTime().ToLocalTime().Minute * 60 + GetServerDateTime().ToLocalTime().Second * 1;
        if ((GetWeekDay() == 3) || (GetWeekDay() == 6))
        {
            // A caller must check at least once in that second to see true.
            if (63000 - secondsOfDay == 0)
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsMonDayThree()
    {
        return false;
    }

    /// <summary>
    /// Like IsBrushPage, but it fires during the single second 19:15:00 (69300 s).
    /// </summary>
    public static bool WeekingBrushPage()
    {
        float secondsOfDay = GetServerDateTime().ToLocalTime().Hour * 3600 + GetServerDateTime().ToLocalTime().Minute * 60 + GetServerDateTime().ToLocalTime().Second * 1;
        if ((GetWeekDay() == 3) || (GetWeekDay() == 6))
        {
            if (69300 - secondsOfDay == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True during any one of three single seconds on values 3 and 6: 68580 (19:03:00), 68820
    /// (19:07:00) and 69060 (19:11:00). These are the bounds between GetTimeInfor cases "3", "4"
    /// and "5".
    /// </summary>
    public static bool OnNormalTimeBrushHugemoney()
    {
        bool ondinner = false;
        float secondsOfDay = GetServerDateTime().ToLocalTime().Hour * 3600 + GetServerDateTime().ToLocalTime().Minute * 60 + GetServerDateTime().ToLocalTime().Second * 1;
        if ((GetWeekDay() == 3) || (GetWeekDay() == 6))
        {
            // Each check is an exact match. The flag is only ever set to true, so any one of the
            // three marks is enough.
            float StarttimeDin = (68580 - secondsOfDay);
            if (StarttimeDin == 0)
            {
                ondinner = true;
            }
            float EndtimeDin = (68820 - secondsOfDay);
            if (EndtimeDin == 0)
            {
                ondinner = true;
            }
            float DinnerReEnd = (69060 - secondsOfDay);
            if (DinnerReEnd == 0)
            {
                ondinner = true;
            }
        }
        return ondinner;
    }

    /// <summary>
    /// TimeSpan picks a window ("1" to "7"), and DataTypes picks the output: "0" returns "1" while
    /// the window is open, and "1" returns the localized time until the window ends. Any other key,
    /// a closed window or another DataTypes value leaves the default "0". The parameter named
    /// TimeSpan hides the System.TimeSpan type inside this method.
    /// </summary>
    public static string GetTimeInfor(string TimeSpan, string DataTypes)
    {
        // "0" is returned for both a closed window and an unknown key, so callers cannot tell the
        // two apart.
        string ResultStr = "0";
        float secondsOfDay = GetServerDateTime().ToLocalTime().Hour * 3600 + GetServerDateTime().ToLocalTime().Minute * 60 + GetServerDateTime().ToLocalTime().Second * 1;
        switch (TimeSpan)
        {
            // Window "1" runs from 17:30 to 19:00 (63000 to 68400 s). Windows "2" to "5" then
            // follow in turn, 180 or 240 s each, up to 69300 s (19:15). All of them are open at
            // both ends and apply only on values 3 and 6.
            case "1":
                {
                    if ((GetWeekDay() == 3) || (GetWeekDay() == 6))
                    {
                        float beginTimeW = 63000 - secondsOfDay;
                        float endTimeW = 68400 - secondsOfDay;
                        if ((beginTimeW < 0 && endTimeW > 0))
                        {
                            if (DataTypes == "0")
                            {
                                ResultStr = "1";
                            }
                            if (DataTypes == "1")
                            {
                                ResultStr = DealTSFMTime(endTimeW);
                            }
                        }

                    }
                }
                break;
            // From 19:00:00 to 19:03:00, exclusive. For example, at 19:01:00 (68460 s) with
            // DataTypes "1", it returns DealTSFMTime(120), which is 2 minutes plus "0秒".
            case "2":
                {
                    if ((GetWeekDay() == 3) || (GetWeekDay() == 6))
                    {
                        float DinnerReStart = (68400 - secondsOfDay);
                        float DinnerReEnd = (68580 - secondsOfDay);
                        if ((DinnerReEnd > 0) && (DinnerReStart < 0))
                        {
                            if (DataTypes == "0")
                            {
                                ResultStr = "1";
                            }
                            if (DataTypes == "1")
                            {
                                ResultStr = DealTSFMTime(DinnerReEnd);
                            }
                        }

                    }
                }
                break;
            case "3":
                {
                    if ((GetWeekDay() == 3) || (GetWeekDay() == 6))
                    {
                        float StarttimeDin = (68580 - secondsOfDay);
                        float EndtimeDin = (68820 - secondsOfDay);
                        if ((EndtimeDin > 0) && (StarttimeDin < 0))
                        {
                            if (DataTypes == "0")
                            {
                                ResultStr = "1";
                            }
                            if (DataTypes == "1")
                            {
                                ResultStr = DealTSFMTime(EndtimeDin);
                            }
                        }
                    }
                }
                break;
            case "4":
                {
                    if ((GetWeekDay() == 3) || (GetWeekDay() == 6))
                    {
                        float StarttimeDin = (68820 - secondsOfDay);
                        float DinnerReEnd = (69060 - secondsOfDay);
                        if ((DinnerReEnd > 0) && (StarttimeDin < 0))
                        {
                            if (DataTypes == "0")
                            {
                                ResultStr = "1";
                            }
                            if (DataTypes == "1")
                            {
                                ResultStr = DealTSFMTime(DinnerReEnd);
                            }
                        }
                    }
                }
                break;
            case "5":
                {
                    if ((GetWeekDay() == 3) || (GetWeekDay() == 6))
                    {
                        float DinnerReStart = (69060 - secondsOfDay);
                        float DinnerReEnd = (69300 - secondsOfDay);
                        if ((DinnerReEnd > 0) && (DinnerReStart < 0))
                        {
                            if (DataTypes == "0")
                            {
                                ResultStr = "1";
                            }
                            if (DataTypes == "1")
                            {
                                ResultStr = DealTSFMTime(DinnerReEnd);
                            }
                        }
                    }
                }
                break;
            // Fires only at exactly 19:15:00 on values 4 and 0. With DataTypes "1" the remaining
            // time is 0, so DealTSFMTime(0) gives just "0秒".
            case "6":
                {
                    if ((GetWeekDay() == 4) || (GetWeekDay() == 0))
                    {
                        float DinnerReEnd = (69300 - secondsOfDay);
                        // Exact float compare against whole seconds, so the window lasts one
                        // second.
                        if (DinnerReEnd == 0)
                        {
                            if (DataTypes == "0")
                            {
                                ResultStr = "1";
                            }
                            if (DataTypes == "1")
                            {
                                ResultStr = DealTSFMTime(DinnerReEnd);
                            }
                        }
                    }
                }
                break;
            // The opposite of the 17:30 to 19:15 span. On values 3 and 6 it is open before 17:30
            // or after 19:15, and for DataTypes "1" it returns the GetProtossTime countdown.
            case "7":
                {
                    if ((GetWeekDay() == 3) || (GetWeekDay() == 6))
                    {
                        float DinnerReEnd = (69300 - secondsOfDay);
                        float beginTimeW = 63000 - secondsOfDay;
                        // At exactly 17:30:00 or 19:15:00 neither side is strictly true, so those
                        // seconds count as closed.
                        if (beginTimeW > 0 || DinnerReEnd < 0)
                        {
                            if (DataTypes == "0")
                            {
                                ResultStr = "1";
                            }
                            if (DataTypes == "1")
                            {
                                ResultStr = GetProtossTime();
                            }
                        }
                    }
                    else
                    {
                        // On every other weekday value, only the "0" flag is set. DataTypes "1"
                        // leaves the default "0" because no countdown is built here.
                        if (DataTypes == "0")
                        {
                            ResultStr = "1";
                        }
                    }
                }
                break;
        }
        return ResultStr;
    }

    /// <summary>
    /// Removes one leading "0", so "08" gives "8" and "00" gives "0". An empty string makes
    /// Substring(0, 1) throw ArgumentOutOfRangeException.
    /// </summary>
    private static string GetDealWithTime(string Times)
    {
        string RealTime = string.Empty;
        if (Times.Substring(0, 1) == "0")
        {
            RealTime = Times.Substring(1);
        }
        else
        {
            RealTime = Times;
        }
        return RealTime;
    }


    /// <summary>
    /// Returns whether the seven-day gift red dot should show. It works out the current day number
    /// since registration, from 1 to 7. It then checks each day up to that number against day lists
    /// stored in PlayerPrefs. After day 7 it is always false.
    /// </summary>
    public static bool SevenGiftRedPoint()
    {
        bool BRedFalgIn = false;
        System.DateTime BeginD;
        System.DateTime NowD;
        System.TimeSpan tempTimespan;
        double ICalA;
        // regtime is read as milliseconds since the epoch. Text that is not a number makes
        // double.Parse throw.
        ICalA = double.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.regtime));
        // Both the start and now instants are built from this same base. Any time-zone offset it
        // carries therefore cancels out in the subtraction below.
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        BeginD = dtStart.AddMilliseconds(ICalA);
        NowD = dtStart.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
        // Days counts whole 24-hour periods, not calendar days. For example, 23 hours after
        // registration is still day 1, and 49 hours after is day 3.
        tempTimespan = NowD - BeginD;
        // Day 1 begins at registration, so the red dot can show on days 1 through 7.
        if (tempTimespan.Days + 1 <= 7)
        {
            int nDay = tempTimespan.Days + 1;
            // If either "...First" key is missing, each day up to today is checked only against
            // the "HadBuy" lists. One missing list, or one day number missing from a list, is
            // enough to show the dot.
            if (!PlayerPrefs.HasKey("SelfPriceFirst") || !PlayerPrefs.HasKey("VipMallFirst"))
            {
                for (int i = 0; i < 7; i++)
                {
                    string firstDays = PlayerPrefs.GetString("SelfPriceFirst");//首冲
                    if (i + 1 <= nDay)
                    {
                        if (!PlayerPrefs.HasKey("SelfPriceFirstHadBuy"))
                            BRedFalgIn = true;
                        else
                        {
                            string hadBuyDays = PlayerPrefs.GetString("SelfPriceFirstHadBuy");//首次领取过首冲
                            // Contains matches the day number as a substring anywhere in the
                            // stored text. With single-digit days, "135" therefore counts days 1,
                            // 3 and 5.
                            if (!hadBuyDays.Contains((i + 1).ToString()))
                                BRedFalgIn = true;
                        }
                        if (!PlayerPrefs.HasKey("VipMallFirstHadBuy"))
                            BRedFalgIn = true;
                        else
                        {
                            string hadBuyDays = PlayerPrefs.GetString("VipMallFirstHadBuy");//首次领取过钻石
                            if (!hadBuyDays.Contains((i + 1).ToString()))
                                BRedFalgIn = true;
                        }
                    }
                }
            }
            else
            {
                // When both "...First" keys exist, a day is checked against its "HadBuy" list only
                // if the day is not already in the matching "...First" list. Each of the two lists
                // is checked on its own.
                for (int i = 0; i < 7; i++)
                {
                    if (PlayerPrefs.HasKey("SelfPriceFirst"))
                    {
                        string firstDays = PlayerPrefs.GetString("SelfPriceFirst");
                        if (i + 1 <= nDay)
                        {
                            // A day listed in the "...First" string is skipped, so it never raises
                            // the dot for that list.
                            if (!firstDays.Contains((i + 1).ToString()))
                            {
                                if (!PlayerPrefs.HasKey("SelfPriceFirstHadBuy"))
                                    BRedFalgIn = true;
                                else
                                {
                                    string hadBuyDays = PlayerPrefs.GetString("SelfPriceFirstHadBuy");
                                    if (!hadBuyDays.Contains((i + 1).ToString()))
                                        BRedFalgIn = true;
                                }
                            }
                        }
                    }
                    if (PlayerPrefs.HasKey("VipMallFirst"))
                    {
                        string firstDays = PlayerPrefs.GetString("VipMallFirst");
                        if (i + 1 <= nDay)
                        {
                            if (!firstDays.Contains((i + 1).ToString()))
                            {
                                if (!PlayerPrefs.HasKey("VipMallFirstHadBuy"))
                                    BRedFalgIn = true;
                                else
                                {
                                    string hadBuyDays = PlayerPrefs.GetString("VipMallFirstHadBuy");
                                    if (!hadBuyDays.Contains((i + 1).ToString()))
                                        BRedFalgIn = true;
                                }
                            }
                        }
                    }
                }
            }

        }
        return BRedFalgIn;
    }
    /// <summary>
    /// Counts down to midnight at the start of the date that falls AddTime days after startTime
    /// (milliseconds since the epoch). It counts from the server's current time and writes each
    /// nonzero localized part: days, hours, minutes, seconds. A span of exactly zero gives an empty
    /// string.
    /// </summary>
    public static string GetNewTimeFormat(double AddTime, long startTime)
    {
        string Timeformat = string.Empty;
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        DateTime tempBeginTime = dtStart.AddMilliseconds(startTime);

        // Fractional days are allowed; 1.5 adds 36 hours before the time of day is dropped.
        DateTime tempEndTime = tempBeginTime.AddDays(AddTime);

        // Dropping the time of day means that 2.9 days after 10:00 on the start date ends at 00:00
        // two days later, not in the afternoon.
        tempEndTime = new DateTime(tempEndTime.Year, tempEndTime.Month, tempEndTime.Day, 0, 0, 0);

        DateTime beginTime = dtStart.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
        // Once the end is past, the span is negative, so its nonzero parts are formatted as
        // negative numbers.
        TimeSpan IAPTime = tempEndTime - beginTime;
        if (IAPTime.Days != 0)
        {
            Timeformat += DataSingleton<LocalizationMgr>.instance.GetValue("{0}天", IAPTime.Days);
        }
        if (IAPTime.Hours != 0)
        {
            Timeformat += DataSingleton<LocalizationMgr>.instance.GetValue("{0}小时", IAPTime.Hours);
        }
        if (IAPTime.Minutes != 0)
        {
            Timeformat += DataSingleton<LocalizationMgr>.instance.GetValue("{0}分", IAPTime.Minutes);
        }
        if (IAPTime.Seconds != 0)
        {
            Timeformat += DataSingleton<LocalizationMgr>.instance.GetValue("{0}秒", IAPTime.Seconds);
        }
        return Timeformat;
    }

    /// <summary>
    /// Shows the time left in a window that opens `begin` days and closes `end` days after the
    /// player's registration time. Outside the open interval, including exactly at either edge, it
    /// returns an empty string.
    /// </summary>
    public static string GetIapTime(double begin, double end)
    {
        string TimeStr = string.Empty;

        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        // regtime must parse as a long millisecond count, or long.Parse throws.
        long resITime = long.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.regtime.ToString()));
        DateTime StartTime = dtStart.AddMilliseconds(resITime).AddDays(begin);
        DateTime EndTime = dtStart.AddMilliseconds(resITime).AddDays(end);
        DateTime curTime = dtStart.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
        // Both ends are strict, so at the exact opening or closing instant nothing is shown.
        if ((curTime > StartTime) && (curTime < EndTime))
        {
            TimeSpan IAPTime = EndTime - curTime;
            if (IAPTime.Days != 0)
            {
                TimeStr += DataSingleton<LocalizationMgr>.instance.GetValue("{0}天", IAPTime.Days);
            }
            if (IAPTime.Hours != 0)
            {
                TimeStr += DataSingleton<LocalizationMgr>.instance.GetValue("{0}小时", IAPTime.Hours);
            }
            if (IAPTime.Minutes != 0)
            {
                TimeStr += DataSingleton<LocalizationMgr>.instance.GetValue("{0}分", IAPTime.Minutes);
            }
            if (IAPTime.Seconds != 0)
            {
                TimeStr += DataSingleton<LocalizationMgr>.instance.GetValue("{0}秒", IAPTime.Seconds);
            }
        }

        return TimeStr;
    }

    /// <summary>
    /// Formats endT - StartT as "MM:SS" with zero padding. Hours and days are dropped, so a span of
    /// 1 h 2 min 3 s gives "02:03".
    /// </summary>
    public static string GetTimeFormat(DateTime endT, DateTime StartT)
    {
        string result = string.Empty;

        TimeSpan span = endT - StartT;

        // A minute value of 10 or more takes the else branch and is written unpadded.
        if (span.Minutes != 0)
        {
            if (span.Minutes >= 1 && span.Minutes <= 9)
            {
                result += "0" + span.Minutes + ":";
            }
            else
            {
                result += span.Minutes + ":";
            }
        }
        else
        {
            result += "00" + ":";
        }
        if (span.Seconds != 0)
        {
            if (span.Seconds >= 1 && span.Seconds <= 9)
            {
                result += "0" + span.Seconds;
            }
            else
            {
                result += span.Seconds;
            }
        }
        else
        {
            result += "00";
        }
        return result;
    }

    /// <summary>
    /// Clock-style version of GetIapTime, using the same registration window. Within the first day
    /// the result is "HH:MM:SS". After that, days are folded into the hour field: 1 day 3 h 4 min 5
    /// s gives "27:04:05". Outside the window it returns an empty string.
    /// </summary>
    public static string GetNewIapTime(double begin, double end)
    {
        string TimeStr = string.Empty;

        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        long resITime = long.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.regtime.ToString()));
        DateTime StartTime = dtStart.AddMilliseconds(resITime).AddDays(begin);
        DateTime EndTime = dtStart.AddMilliseconds(resITime).AddDays(end);
        DateTime curTime = dtStart.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
        if ((curTime > StartTime) && (curTime < EndTime))
        {
            TimeSpan IAPTime = EndTime - curTime;
            int tempD = 0;
            if (IAPTime.Days != 0)
            {
                tempD = IAPTime.Days;
            }

            // Inside the open window EndTime is after curTime, so every part here is zero or
            // positive.
            if (IAPTime.Hours != 0)
            {
                if (tempD != 0)
                {
                    // With days present, the total hours are written without padding. Exactly 1
                    // day 0 hours gives "24:".
                    TimeStr += (IAPTime.Hours + 24 * tempD) + ":";
                }
                else
                {
                    if (IAPTime.Hours >= 1 && IAPTime.Hours <= 9)
                    {
                        TimeStr += "0" + IAPTime.Hours + ":";
                    }
                    else
                    {
                        TimeStr += IAPTime.Hours + ":";
                    }
                }
            }
            else
            {
                if (tempD != 0)
                {
                    TimeStr += (IAPTime.Hours + 24 * tempD) + ":";
                }
                else
                {
                    TimeStr += "00" + ":";
                }
            }
            if (IAPTime.Minutes != 0)
            {
                if (IAPTime.Minutes >= 1 && IAPTime.Minutes <= 9)
                {
                    TimeStr += "0" + IAPTime.Minutes + ":";
                }
                else
                {
                    TimeStr += IAPTime.Minutes + ":";
                }
            }
            else
            {
                TimeStr += "00" + ":";
            }
            if (IAPTime.Seconds != 0)
            {
                if (IAPTime.Seconds >= 1 && IAPTime.Seconds <= 9)
                {
                    TimeStr += "0" + IAPTime.Seconds;
                }
                else
                {
                    TimeStr += IAPTime.Seconds;
                }
            }
            else
            {
                TimeStr += "00";
            }
        }

        return TimeStr;
    }



    /// <summary>
    /// Converts ServerTime, read as milliseconds since UnixEpoch, to a local DateTime. Every
    /// schedule check above reads its hour, minute and second from this value.
    /// </summary>
    public static DateTime GetServerDateTime()
    {
        return UnixEpoch.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime).ToLocalTime();
    }

    /// <summary>
    /// Formats a millisecond point in time as local month/day and 24-hour time. For example, a
    /// point at 09:05 on 3 March gives "03/03 09:05".
    /// </summary>
    public static string GetTimeFormatByTimePoint(long tempTime)
    {
        string Timeformat = string.Empty;

        DateTime time = UnixEpoch.AddMilliseconds(tempTime);
        // In a .NET custom format, "/" and ":" are replaced by the current culture's date and time
        // separators.
        Timeformat = string.Format("{0:MM/dd HH:mm}", time.ToLocalTime());

        return Timeformat;
    }

    public static DateTime GetDateTimeByMilliseconds(long milliseconds)
    {
        return UnixEpoch.AddMilliseconds(milliseconds).ToLocalTime();
    }

    /// <summary>
    /// The string must hold a whole millisecond count; text that is not a number makes long.Parse
    /// throw.
    /// </summary>
    public static DateTime GetDataTimeByKind(string Kind)
    {
        return UnixEpoch.AddMilliseconds(long.Parse(Kind)).ToLocalTime();
    }

    /// <summary>
    /// 色值配置
    /// </summary>
    public static string TargetColorText(Color color, string str)
    {
        // Each 0–1 channel is scaled to 0–255 and truncated, then written as two lowercase hex
        // digits. For example, Color(1, 0.5, 0) gives "ff7f00", because 0.5 * 255 = 127.5
        // truncates to 127. Alpha is not written.
        string colorStr = String.Format("{0:x2}{1:x2}{2:x2}",
            (int)(color.r * 255), (int)(color.g * 255), (int)(color.b * 255));
        // Wraps the text in the NGUI colour markup "[rrggbb]...[-]", where "[-]" ends the colour.
        str = String.Format("[{0}]{1}[-]", colorStr, str);
        return str;
    }

    /// <summary>
    /// The colour string is placed in the tag as given, with no checking. A value such as "ff0000"
    /// yields "[ff0000]text[-]".
    /// </summary>
    public static string TargetColorText(string color, string str)
    {
        str = String.Format("[{0}]{1}[-]", color, str);
        return str;
    }

    /// <summary>
    /// Reads the first six characters as rr, gg and bb hex pairs. The alpha comes from the
    /// three-argument Color constructor. For example, "ff7f00" gives (1, 0.498, 0). Fewer than six
    /// characters makes Substring throw, and any characters after the sixth are ignored.
    /// </summary>
    public static Color StringToColor(string str)
    {
        string red = str.Substring(0, 2);
        int redInt = Convert.ToInt32(red, 16);

        string green = str.Substring(2, 2);
        int greenInt = Convert.ToInt32(green, 16);

        string blue = str.Substring(4, 2);
        int blueInt = Convert.ToInt32(blue, 16);

        return new Color((redInt / 255f), (greenInt / 255f), (blueInt / 255f));
    }

    //修正游戏中的float string的强制转化, 向上进位
    public static int FloatStringToInt(string str)
    {
        // float.Parse uses the current culture's decimal separator.
        float value = float.Parse(str);
        // An int cast truncates toward zero, so this rounds up any positive fraction. "2.1" gives
        // 3 and "2" gives 2. For negatives, truncation already rounds up, so "-2.5" gives -2.
        if (value > (int)value)
        {
            return (int)value + 1;
        }
        return (int)value;
    }

    /// <summary>
    /// Returns the longest delay plus duration among tweeners in the play tween's own tween group,
    /// or 0 if none match. A caller can wait this long for the whole group to finish.
    /// </summary>
    public static float GetMaxDelayTime(UIPlayTween pt)
    {
        // The search includes pt's own GameObject as well as its children.
        UITweener[] tweeners = pt.transform.GetComponentsInChildren<UITweener>();


        float max = 0;
        for (int i = 0; i < tweeners.Length; ++i)
        {
            // Tweeners in other groups are not started by this UIPlayTween, so they must not
            // lengthen the wait.
            if (tweeners[i].tweenGroup != pt.tweenGroup)
            {
                continue;
            }
            max = Mathf.Max(max, tweeners[i].delay + tweeners[i].duration);
        }
        return max;
    }

    /// <summary>
    /// Restarts every tweener on this transform itself, not on its children, from its start. It
    /// then waits until the longest one should have finished, as given by its delay plus duration.
    /// </summary>
    public static IEnumerator DelayPlayTween(Transform tr)
    {
        UITweener[] uts = tr.GetComponents<UITweener>();
        float max = 0;
        for (int i = 0; i < uts.Length; ++i)
        {
            // Resetting before playing forward makes a tween that already ran start again from its
            // beginning.
            uts[i].ResetToBeginning();
            uts[i].Play(true);
            max = Mathf.Max(max, uts[i].delay + uts[i].duration);
        }
        yield return new WaitForSeconds(max);
    }

    /// <summary>
    /// 字符串只显示带正确长度的字符
    /// </summary>
    public static string StringLimit(string text, int charLimit)
    {
        // In UTF-16LE, each char is two bytes, low byte first. A char whose high byte is 0 (ASCII
        // and Latin-1) counts as one unit, any other char as two. With a limit of 3, "ab中" keeps
        // "ab"; 中 would need units 3 and 4, so it is dropped whole.
        byte[] source = Encoding.Unicode.GetBytes(text);
        // Holds the UTF-16LE bytes kept so far; the final string is decoded from these bytes.
        List<byte> dest = new List<byte>();
        int charCount = 0;
        for (int a = 0; a < source.GetLength(0); ++a)
        {
            if (a % 2 == 0)
            {
                if (charCount < charLimit)
                {
                    charCount++;
                    dest.Add(source[a]);
                }
                else
                {
                    // Stopping on a low byte leaves the output on a whole-char boundary.
                    break;
                }
            }
            else
            {
                if (source[a] == 0)
                {
                    dest.Add(source[a]);
                }
                else
                {
                    // Once the count reaches the limit, the low byte of a wide char is taken back
                    // out, so no half char is left at the end of the output.
                    if (charCount < charLimit)
                    {
                        charCount++;
                        dest.Add(source[a]);
                    }
                    else
                    {
                        charCount--;
                        dest.RemoveAt(dest.Count - 1);
                        break;
                    }
                }
            }
        }
        // Decoding an even number of bytes rebuilds whole chars; an empty input returns an empty
        // string.
        byte[] newChar = new byte[dest.Count];
        for (int a = 0; a < dest.Count; ++a)
        {
            newChar[a] = dest[a];
        }
        return Encoding.Unicode.GetString(newChar);
    }

    /// <summary>
    /// 字符串长度
    /// </summary>
    public static int StringLength(string text)
    {
        // Uses the same one-or-two unit count as StringLimit, so "ab中" measures 4 and an empty
        // string 0.
        byte[] source = Encoding.Unicode.GetBytes(text);
        int charCount = 0;
        // Each char adds one unit for its low byte. The high byte adds a second unit only when it
        // is nonzero.
        for (int a = 0; a < source.GetLength(0); ++a)
        {
            if (a % 2 == 0)
            {
                charCount++;
            }
            else
            {
                if (source[a] > 0)
                    charCount++;
            }
        }
        return charCount;
    }

    /// <summary>
    /// 延迟克隆列表 从,清楚列表
    /// </summary>
    public static IEnumerator DelayCopyContextListByClear<T>(List<T> list, EZData.Collection<T> collection, float delay) where T : BaseUnitContext, new()
    {
        // The collection is emptied at once. The items then come back one at a time, so the whole
        // copy takes (list.Count + 1) * delay seconds.
        collection.Clear();
        // The pause happens even for an empty list, so the coroutine always takes at least one
        // delay.
        yield return new WaitForSeconds(delay);
        for (int I = 0; I < list.Count; I++)
        {
            T tempItem = new T();
            collection.Add(tempItem);
            tempItem.Copy(list[I]);
            yield return new WaitForSeconds(delay);
        }
    }

    /// <summary>
    /// 延迟克隆列表  delayIndex允许缓冲
    /// </summary>
    public static IEnumerator DelayCopyContextList<T>(List<T> list, EZData.Collection<T> collection, int delayIndex = 0) where T : BaseUnitContext, new()
    {
        // All existing items are hidden first. Slots beyond list.Count are not touched again, so
        // they stay hidden rather than being removed.
        for (int I = 0; I < collection.Count; I++)
        {
            T item = collection.GetItem(I);
            item.IsShow = false;
        }
        bool have = false;
        for (int I = 0; I < list.Count; I++)
        {
            T item = null;
            if (I < collection.Count)
            {
                item = collection.GetItem(I);
                have = true;
            }
            else
            {
                item = new T();
                collection.Add(item);
                have = false;
            }
            item.Copy(list[I]);
            // A frame passes only after a newly added item at index delayIndex or above. Reused
            // slots and the first delayIndex entries are filled without waiting. For example, with
            // 3 existing slots, 6 entries and delayIndex 0, it yields after entries 3, 4 and 5.
            if (!have && I >= delayIndex)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// 克隆列表
    /// </summary>
    public static void CopyContextList<T>(List<T> list, EZData.Collection<T> collection) where T : BaseUnitContext, new()
    {
        // Hides every item, then reuses slots in order. Slots left over after the list ends stay
        // hidden and are not removed, so the collection never shrinks here.
        for (int I = 0; I < collection.Count; I++)
        {
            T item = collection.GetItem(I);
            item.IsShow = false;
        }
        // Same slot-by-index reuse as DelayCopyContextList, all done in one call.
        for (int I = 0; I < list.Count; I++)
        {
            T item = null;
            if (I < collection.Count)
            {
                item = collection.GetItem(I);
            }
            else
            {
                item = new T();
                collection.Add(item);
            }
            item.Copy(list[I]);
        }
    }

    /// <summary>
    /// Same reuse-and-hide rule as the List overload, with another collection as the source. The
    /// items are copied, not shared.
    /// </summary>
    public static void CopyContextList<T>(EZData.Collection<T> source, EZData.Collection<T> collection) where T : BaseUnitContext, new()
    {
        for (int I = 0; I < collection.Count; I++)
        {
            T item = collection.GetItem(I);
            item.IsShow = false;
        }
        for (int I = 0; I < source.Count; I++)
        {
            T item = null;
            if (I < collection.Count)
            {
                item = collection.GetItem(I);
            }
            else
            {
                item = new T();
                collection.Add(item);
            }
            item.Copy(source.GetItem(I));
        }
    }

    /// <summary>
    /// Empties the target and builds one fresh item for each source entry. The target ends with
    /// exactly source.Count items.
    /// </summary>
    public static void CopyContextListByClear<T>(EZData.Collection<T> source, EZData.Collection<T> collection) where T : BaseUnitContext, new()
    {
        collection.Clear();
        for (int I = 0; I < source.Count; I++)
        {
            T item = new T();
            collection.Add(item);
            item.Copy(source.GetItem(I));
        }
    }

    /// <summary>
    /// Rebuilds like the Collection overload. When hide is true, each new item has IsShow set to
    /// false after Copy, so any value Copy gave it is overwritten.
    /// </summary>
    public static void CopyContextListByClear<T>(List<T> list, EZData.Collection<T> collection, bool hide = true) where T : BaseUnitContext, new()
    {
        collection.Clear();
        for (int I = 0; I < list.Count; I++)
        {
            T item = new T();
            collection.Add(item);
            item.Copy(list[I]);
            if (hide)
            {
                item.IsShow = false;
            }
        }
    }

    public static void DrawGizmosString(string text, Vector3 worldPos)
    {
    }

    /// <summary>
    /// 是否精英關卡
    /// </summary>
    public static bool IsMissionElite(string missionId)
    {
        // Decided only by the first character of the id, "2" or "5". A null id throws.
        return missionId.StartsWith("2") || missionId.StartsWith("5");
    }

    /// <summary>
    /// Maps the config type field "1", "2" or "3" to Normal, Elite or Nightmare. A null or empty
    /// id, or any other type value, gives Normal.
    /// </summary>
    public static MissionType GetMissionType(string missionId)
    {
        if (string.IsNullOrEmpty(missionId))
        {
            return MissionType.Normal;
        }
        // Reads the type column of the scene-type config row for this mission id.
        string type = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId, SceneTypeKey.type);
        if (type == "1")
        {
            return MissionType.Normal;
        }
        else if (type == "2")
        {
            return MissionType.Elite;
        }
        else if (type == "3")
        {
            return MissionType.Nightmare;
        }
        return MissionType.Normal;
    }

    /// <summary>
    ///背景音乐开启状态
    /// </summary>
    public static bool IsMusicOn()
    {
        // A missing key counts as off.
        bool isHaveKey = PlayerPrefs.HasKey("SystemMusic");
        if (!isHaveKey)
        {
            return false;
        }
        else
        {
            string value = PlayerPrefs.GetString("SystemMusic");
            // Only "0" means off; any other stored value, including an empty string, means on.
            if (value == "0") { return false; }
            else { return true; }
        }
    }

    /// <summary>
    ///音效开启状态
    /// </summary>
    public static bool IsAudioOn()
    {
        // Same rule as IsMusicOn: a missing key or "0" means off, and anything else means on.
        bool isHaveKey = PlayerPrefs.HasKey("SystemAudio");
        if (!isHaveKey)
        {
            return false;
        }
        else
        {
            string value = PlayerPrefs.GetString("SystemAudio");
            if (value == "0") { return false; }
            else { return true; }
        }
    }

    /// <summary>
    /// 是否开启系统音效
    /// </summary>
    public static bool IsOpenSystemAudio()
    {
        // PlayerPrefs.GetString returns "" for a missing key, so this is true when the key is
        // missing, empty or "1". It can disagree with IsAudioOn: a missing key is on here but off
        // there, and "2" is off here but on there.
        return string.IsNullOrEmpty(PlayerPrefs.GetString("SystemAudio"))
               || (!string.IsNullOrEmpty(PlayerPrefs.GetString("SystemAudio"))
               && PlayerPrefs.GetString("SystemAudio") == "1");
    }

    /// <summary>
    /// navmesh两点距离
    /// </summary>
    public static float NavmeshDistance(Vector3 BeginV, Vector3 EndV)
    {
        float distance = 0f;
        NavMeshPath navmeshpath = new NavMeshPath();
        // Sums the straight segments between consecutive path corners. If no path is calculated
        // the result is 0, and a single corner also gives 0.
        if (NavMesh.CalculatePath(BeginV, EndV, NavMesh.AllAreas, navmeshpath))
        {
            for (int n = 0; n < navmeshpath.corners.Length; n++)
            {
                // The last corner has no next corner, so it adds nothing.
                if (n != navmeshpath.corners.Length - 1)
                {
                    distance += Vector3.Distance(navmeshpath.corners[n], navmeshpath.corners[n + 1]);
                }
            }
        }
        return distance;
    }

    /// <summary>
    /// 物体是否在摄像机视野范围内，不管有没有遮挡
    /// </summary>
    public static bool IsTargetInCamera(GameObject target, Camera camera)
    {
        // Only the transform's pivot is tested, not its bounds. An object can be partly visible
        // and still return false.
        Vector3 viewPos = camera.WorldToViewportPoint(target.transform.position);
        if (viewPos.x <= 1
            && viewPos.x >= 0
            && viewPos.y >= 0
            && viewPos.y <= 1
            && viewPos.z > 0)
        {
            //物体在相机前
            return true;
        }
        return false;
    }

    //获得阵营ICON名字
    public static string GetCampSprite(HeroCamp camp)
    {
        // Maps each listed camp to its icon sprite name. Any other value returns an empty string.
        switch (camp)
        {
            case HeroCamp.FBYX:
                return "tf_fb";
            case HeroCamp.HYJZ:
                return "tf_hy";
            case HeroCamp.HZBT:
                return "tf_hz";
            case HeroCamp.JDXH:
                return "tf_jd";
            case HeroCamp.LZBL:
                return "tf_lz";
            case HeroCamp.MMLM:
                return "tf_mm";
            default:
                return string.Empty;
        }
    }
}
