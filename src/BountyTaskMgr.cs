/*
 * Builds bounty-task condition texts and reward entries from the type_bountyTask.txt table, and
 * checks whether a chosen set of heroes meets each condition. InitData first fills conditionPoints
 * with localized labels, one list per condition type; the string-condition overload indexes into
 * them, so InitData must run before any descriptions are built. SetBoutyTaskDescripts walks the
 * six reward slots of a task row, pairs each reward with its condition text, and copies the
 * results into the item's condition and reward lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BountyTaskMgr : DataSingleton<BountyTaskMgr>
{
    /// <summary>
    /// Indexed by condition type minus 1. Types 1 to 3 share one wording; type 4 adds the "and
    /// above" form used for quality.
    /// </summary>
    public string[] conditionTexs = new string[] {"上阵{0}位{1}英雄","上阵{0}位{1}英雄","上阵{0}位{1}英雄","上阵{0}位{1}阶及以上英雄" };
    /// <summary>
    /// conditionPoints[type-1][value-1] gives the label for a condition value: six camps, two
    /// sexes, four careers, then five quality labels.
    /// </summary>
    public List<List<string>> conditionPoints = new List<List<string>>();

    public override void InitData()
    {
        base.InitData();
        for (int i = 0; i < 4; i++)
        {
            List<string> tmp = new List<string>();
            if (i == 0)
            {
                for (int j = 1; j <= 6; j++)
                {
                    tmp.Add(LocalizationMgr.instance.GetValue("camp" + j));
                }
            }
            else if (i == 1)
            {
                tmp.Add(LocalizationMgr.instance.GetValue("男"));
                tmp.Add(LocalizationMgr.instance.GetValue("女"));
            }
            else if (i == 2)
            {
                for (int j = 1; j <= 4; j++)
                {
                    tmp.Add(LocalizationMgr.instance.GetValue("career" + j));
                }
            }
            else
            {
                tmp.Add(LocalizationMgr.instance.GetValue("白"));
                tmp.Add(LocalizationMgr.instance.GetValue("绿"));
                tmp.Add(LocalizationMgr.instance.GetValue("蓝"));
                tmp.Add(LocalizationMgr.instance.GetValue("紫"));
                tmp.Add(LocalizationMgr.instance.GetValue("橙"));
            }
            conditionPoints.Add(tmp);
        }
        LoadDataSyn("type_bountyTask.txt");
    }

    /// <summary>
    /// Slot 0 reads the rewards column and uses the hero-star overload; slots 1 to 5 read the
    /// "rewardsN" and "conditionN" columns. Slots with an empty reward column are skipped. Example:
    /// rewards1 "1001&amp;5" gives CID "1001" and Amount "5".
    /// </summary>
    public void SetBoutyTaskDescripts(BountyTaskItem bti, string cid, string heros, bool onlyReward = false)
    {
        string[] strs = null;
        string rewardStr = string.Empty;
        bool isGet = true;
        List<BountyTaskCondition> btcs = new List<BountyTaskCondition>();
        for (int i = 0; i < 6; i++)
        {
            BountyTaskCondition btc = new BountyTaskCondition();
            if (i == 0)
            {
                rewardStr = _GetValueByPropertyName(cid, BountyTaskKey.rewards + string.Empty);
                if (string.IsNullOrEmpty(rewardStr))
                {
                    continue;
                }
                strs = rewardStr.Split('&');
                btc.Condition = GetBountyTaskDescript(bti, cid, heros);
            }
            else
            {
                rewardStr = _GetValueByPropertyName(cid, "rewards" + i);
                if (string.IsNullOrEmpty(rewardStr))
                {
                    continue;
                }
                strs = rewardStr.Split('&');
                btc.Condition = GetBountyTaskDescript(_GetValueByPropertyName(cid, "condition" + i), heros, ref isGet);
            }
            btc.CID = strs[0];
            btc.Amount = strs[1];
            // Every entry's press handlers go to the daily-task page, so that page must exist on
            // MainPageMgr's context.
            btc.press = new BaseItemContext.OnPress(MainPageMgr.instance.Context.pageDailyTask.OnPressItem);
            btc.pressUp = new System.Action(MainPageMgr.instance.Context.pageDailyTask.OnPressUpItem);

            // With onlyReward set, a slot is kept only when its condition was met. Slot 0 never
            // changes isGet, which starts true, so slot 0 is always kept.
            if (onlyReward == false || (onlyReward == true && isGet == true))
            {
                btcs.Add(btc);
            }
        }

        // Both lists receive the same entries.
        Tools.CopyContextList<BountyTaskCondition>(btcs, bti.BountyConditions);
        Tools.CopyContextList<BountyTaskCondition>(btcs, bti.BountyTaskRewards);
    }

    /// <summary>
    /// 得到描述
    /// </summary>
    /// <returns></returns>
    public string GetBountyTaskDescript(BountyTaskItem bti, string cid, string heros)
    {
        // Counts heroes whose star level is at least the row's starLimit and colours the text
        // green (00ff00) when the count reaches heroNum, otherwise white. Empty heros gives white
        // at once. Example: starLimit 3, heroNum 2, star levels 4, 2, 3 give count 2, so the text
        // is green; the wording uses bti's heroLimit and Require.
        string starlv  = idDataDic[cid][BountyTaskKey.starLimit + string.Empty];
        string num = idDataDic[cid][BountyTaskKey.heroNum + string.Empty];
        int count = 0;
        if (string.IsNullOrEmpty(heros))
        {
            return Tools.TargetColorText("ffffff", DataSingleton<LocalizationMgr>.instance.GetValue("上阵{0}位{1}", bti.heroLimit, bti.Require));
        }
        string[] ss = heros.Split(new char[] { ',' });
        for (int i = 0; i < ss.Length; i++)
        {
            Dictionary<string, string> strValue = UserRolesMgr.instance.GetValuesById(ss[i]);

            if (int.Parse(strValue[UserRolesKey.starlv + string.Empty]) >= int.Parse(starlv))
            {
                count++;
            }
        }
        if (count >= int.Parse(num))
        {
            return Tools.TargetColorText("00ff00", DataSingleton<LocalizationMgr>.instance.GetValue("上阵{0}位{1}", bti.heroLimit, bti.Require));
        }
        return Tools.TargetColorText("ffffff", DataSingleton<LocalizationMgr>.instance.GetValue("上阵{0}位{1}", bti.heroLimit, bti.Require));
    }

    /// <summary>
    /// condition is "type&amp;value&amp;count". Example: "3&amp;2&amp;2" uses conditionTexs[2] with
    /// count "2" and the second career label. isGet is overwritten on every call: true with green
    /// text when the heroes meet the condition, false with white text otherwise.
    /// </summary>
    public string GetBountyTaskDescript(string condition, string heros, ref bool isGet)
    {

        string[] strs = condition.Split('&');
        string str = DataSingleton<LocalizationMgr>.instance.GetValue(conditionTexs[int.Parse(strs[0]) - 1], strs[2], conditionPoints[int.Parse(strs[0]) - 1][int.Parse(strs[1]) - 1]);
        if (!string.IsNullOrEmpty(heros) && ReachConditions(condition, heros))
        {
            str = Tools.TargetColorText("00ff00", str);
            isGet = true;
        }
        else
        {
            str = Tools.TargetColorText("ffffff", str);
            isGet = false;
        }
        return str;
    }

    /// <summary>
    /// Each hero id is mapped to its role cid, then to the RoleMgr row. Types 1 to 3 need an exact
    /// string match with the value, type 4 needs quality at or above it, and any other type never
    /// counts. Example: "4&amp;3&amp;2" with qualities 4, 2, 3 gives count 2, so it returns true.
    /// </summary>
    public bool ReachConditions(string condition, string heros)
    {
        string[] strs = condition.Split('&');
        string[] ss;
        int count = 0;
        string str = string.Empty;
        ss = heros.Split(new char[] { ',' });
        for (int i = 0; i < ss.Length; i++)
        {
            str = UserRolesMgr.instance._GetValueByPropertyName(ss[i], UserRolesKey.cid + string.Empty);
            Dictionary<string, string> tmp = DataSingleton<RoleMgr>.instance.GetValuesById(str);
            switch (strs[0])
            {
                case "1":
                    str = tmp[RoleKey.camp + string.Empty];
                    if (str == strs[1])
                    {
                        count++;
                    }
                    break;
                case "2":
                    str = tmp[RoleKey.sex + string.Empty];
                    if (str == strs[1])
                    {
                        count++;
                    }
                    break;
                case "3":
                    str = tmp[RoleKey.career + string.Empty];
                    if (str == strs[1])
                    {
                        count++;
                    }
                    break;
                case "4":
                    str = tmp[RoleKey.quality + string.Empty];
                    if (int.Parse(str) >= int.Parse(strs[1]))
                    {
                        count++;
                    }
                    break;
            }
        }
        if (count >= int.Parse(strs[2]))
        {
            return true;
        }

        return false;
    }
}
