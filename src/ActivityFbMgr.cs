/*
 * Decides whether a timed activity stage can be entered now, using the type_activityfb.txt table
 * that InitData loads. IsMissionCanFight needs three things: the row must exist, the current
 * server weekday and time must fall inside one of the row's open windows, and a positive number of
 * attempts must remain.
 */
using System;
using UnityEngine;

public class ActivityFbMgr : DataSingleton<ActivityFbMgr> {

    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_activityfb.txt");
    }

    public bool IsMissionCanFight(string activityId)
    {
        if (HasID(activityId))
        {
            if (IsMissionInTime(activityId))
            {
                int count = DataSingleton<UserMgr>.instance.GetActivityFbCount(activityId);
                // Remaining attempts are the row's times value minus the used count from UserMgr,
                // so times 3 with count 3 gives 0 and returns false. int.Parse throws if the value
                // is missing or not numeric.
                int hasFight = int.Parse(ActivityFbMgr.instance._GetValueByPropertyName(activityId, ActivityFbKey.times + "")) - count;
                if (hasFight > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }
    public string elitPassCount1 = string.Empty;

    public string elitPassCount2 = string.Empty;

    public string nightMareCount4 = string.Empty;

    public int GetAJTSNumber()
    {
        int count = 0;
        // Adds the times columns of the two fixed rows 90100 and 90200. If either row is absent,
        // int.Parse gets null and throws.
        count = int.Parse(_GetValueByPropertyName("90100", ActivityFbKey.times)) + int.Parse(_GetValueByPropertyName("90200", ActivityFbKey.times));
        return count;
    }
    public bool IsMissionInTime(string activityId)
    {
        // opendate holds weekday numbers joined by '&'. For example, "1&7" becomes days 1 and 0
        // after the replace.
        string time = instance._GetValueByPropertyName(activityId, ActivityFbKey.opendate + "");
        if (time.Contains("7"))
        {
            time = time.Replace('7', '0');//周日也用number 0 表示
        }
        string[] datetime = time.Split('&');
        DateTime now = Tools.GetServerDateTime();
        int todayInWeek = (int)now.DayOfWeek;

        for (int i = 0; i < datetime.Length; i++)
        {
            int start = int.Parse(datetime[i]);
            // Each open day's window runs from 03:00 that day to just before 03:00 the next day,
            // and Saturday (6) wraps to Sunday (0). For example, opendate "6" is open on Sunday at
            // 02:30 but closed on Sunday at 03:00.
            int end = start + 1;
            if (end > 6)
            {
                end = 0;
            }
            TimeSpan todayTime = now.TimeOfDay;
            if (todayInWeek == start)
            {

                TimeSpan compareTime = new TimeSpan(3, 00, 00);
                int nowComparestart = TimeSpan.Compare(todayTime, compareTime);


                if (nowComparestart >= 0)
                {

                    return true;
                }
            }
            else if (todayInWeek == end)
            {
                TimeSpan compareTime = new TimeSpan(3, 00, 00);
                int nowComparestart = TimeSpan.Compare(todayTime, compareTime);

                if (nowComparestart == -1)
                {

                    return true;
                }
            }
            else
            {
                continue;
            }

        }

        return false;
    }

}
