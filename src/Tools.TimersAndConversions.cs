/*
 * Static helpers used across the game UI. They cover a daily refresh check against server time,
 * press-and-hold repeat timing, coroutine countdowns and count-ups, and one-shot sound playback.
 * They also cover string and list splitting, filling reward and hero collections, repositioning
 * NGUI scroll panels, parsing config values, title color palettes, splitting experience into
 * items, and hero id lookups. None of these methods keeps a field of its own; any shared state
 * they touch lives in the MonoSingleton and DataSingleton managers they read. The three
 * IEnumerator methods do nothing until a caller starts them as coroutines, and TimeAdd keeps
 * running until that caller stops it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public partial class Tools
{
    /// <summary>
    /// Inside Tools, a plain Action means this one-float delegate, so callbacks that take no
    /// argument are written as System.Action.
    /// </summary>
    public delegate void Action(float timeDown);
    /// <summary>
    /// Returns true when the daily hour timePoint (0–23) has been crossed since lastTime, a
    /// millisecond timestamp on the same epoch as ServerTimeMgr.ServerTime.
    /// </summary>
    public static bool RefreshTimePoint(long lastTime, int timePoint)
    {
        // The epoch is shifted into local time, so the day and hour comparisons below follow the
        // device's local clock.
        DateTime epochStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        DateTime nowTime = epochStart.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
        DateTime lastRefreshTime = epochStart.AddMilliseconds(lastTime);
        // Any gap of more than one full day must contain the refresh hour, so it counts as crossed
        // no matter which hours are involved.
        if ((nowTime - lastRefreshTime).TotalDays > 1)
        {
            return true;
        }
        if (nowTime.Month == lastRefreshTime.Month && nowTime.Year == lastRefreshTime.Year && nowTime.Day == lastRefreshTime.Day)
        {
            // On the same day, the hour is crossed only when the last refresh came before it and
            // now is at or after it. For example, with timePoint 5, a refresh at 03:00 and now at
            // 06:00 gives true, while 06:00 then 07:00 gives false.
            if (nowTime.Hour >= timePoint && lastRefreshTime.Hour < timePoint)
            {
                return true;
            }
        }
        else
        {
            // On a later calendar day within one day's span, the hour is crossed once today
            // reaches it; a last refresh yesterday before the hour has already crossed it.
            if (nowTime.Hour >= timePoint || lastRefreshTime.Hour < timePoint)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Called repeatedly while a button is held; it fires action at most once per call. The n-th
    /// firing waits until more than (n-1) * offsetTime real seconds have passed since begin. For
    /// example, with begin 10 and offsetTime 0.2, it fires at once, then after 10.2, then after
    /// 10.4. The caller keeps count between calls and resets it for each new press.
    /// </summary>
    public static void OnPressAdd(ref int count, float begin, float offsetTime, System.Action action)
    {
        // realtimeSinceStartup ignores Time.timeScale, so the repeat rate holds even while the
        // game is paused.
        if (UnityEngine.Time.realtimeSinceStartup - begin > count * offsetTime)
        {
            count++;
            if (action != null)
                action();
        }
    }
    /// <summary>
    /// Coroutine countdown. Before each wait it reports the time left, then it runs timeDownAction
    /// once. For example, timeDown 3 with offsetTime 1 reports 3, 2 and 1, then finishes.
    /// </summary>
    public static IEnumerator TimeDownAction(int timeDown,float offsetTime, System.Action timeDownAction, Action timePointAction = null)
    {
        float curTime = 0;
        while (curTime < timeDown)
        {
            if (timePointAction != null)
                timePointAction(timeDown-curTime);
            yield return new UnityEngine.WaitForSeconds(offsetTime);
            // Elapsed time is the sum of offsetTime steps rather than a clock reading, so the
            // total can run longer than timeDown when frames are slow.
            curTime += offsetTime;
        }
        if (timeDownAction != null)
            timeDownAction();

    }

    /// <summary>
    /// Plays a one-shot sound from the Sound/ resource folder. It plays when the SystemAudio
    /// preference is unset or "1", and stays silent for any other value.
    /// </summary>
    public static void LsDoSound(string SoundName)
    {
        if (string.IsNullOrEmpty(UnityEngine.PlayerPrefs.GetString("SystemAudio")) ||
            (!string.IsNullOrEmpty(UnityEngine.PlayerPrefs.GetString("SystemAudio")) && UnityEngine.PlayerPrefs.GetString("SystemAudio") == "1"))
        {

            UnityEngine.AudioClip clip = MonoSingleton<ResourceManager>.instance.Load(("Sound/" + SoundName), typeof(UnityEngine.AudioClip), false, true) as UnityEngine.AudioClip;
            if (clip != null)
            {
                // Each call creates a new object at the current camera position. This method does
                // not destroy it; cleanup is left to the DestroyDropEffect component added below.
                UnityEngine.GameObject go = new UnityEngine.GameObject();
                go.name = "PlayGameSound";
                go.transform.position = MonoSingleton<CameraManager>.instance.CurrentCamera.gameObject.transform.position;
                UnityEngine.AudioSource audioSource = go.AddComponent<UnityEngine.AudioSource>();
                audioSource.rolloffMode = UnityEngine.AudioRolloffMode.Custom;
                AudioManager.PlaySFX(audioSource, clip);
                DestroyDropEffect destroyEffect = go.AddComponent<DestroyDropEffect>();
                destroyEffect.TargetGO = MonoSingleton<CameraManager>.instance.CurrentCamera.gameObject;
                destroyEffect.TempTime = 6;
            }
        }
    }

    /// <summary>
    /// Unlike TimeDownAction, this loop measures scaled game time through Time.time, calls
    /// timePointAction about every 0.04 seconds, and stops once timeDown seconds have passed.
    /// </summary>
    public static IEnumerator TimeDownRandomAction(int timeDown, System.Action timeDownAction, System.Action timePointAction = null)
    {
        float interval = 0.04f;
        float beginTime = UnityEngine.Time.time;
        while ((UnityEngine.Time.time - beginTime) < timeDown)
        {
            if (timePointAction != null)
                timePointAction();
            yield return new UnityEngine.WaitForSeconds(interval);
        }
        if (timeDownAction != null)
            timeDownAction();
    }

    /// <summary>
    /// Count-up coroutine with no exit: it reports costTime, then increments it once per second.
    /// The caller must stop it with StopCoroutine.
    /// </summary>
    public static IEnumerator TimeAdd(int costTime, Action timePointAction = null)
    {
        while (true)
        {
            if (timePointAction != null)
                timePointAction(costTime);
            yield return new UnityEngine.WaitForSeconds(1);
            costTime++;
        }
    }

    public static bool IsOpenSkillUpLevel()
    {
        return true;
    }

    /// <summary>
    /// Reads the hasWin flag of mission 10106.
    /// </summary>
    public static bool IsOpenUpQuality()
    {
        /// 	"10106":任务 "开启刷新点金重铸图标"
        UserMissionInfo missionInfoRefresh = DataSingleton<UserMgr>.instance.GetMissionInfo("10106");
        return missionInfoRefresh.hasWin;
    }

    /// <summary>
    /// 字符串打散 只取集合中的值
    /// </summary>
    /// <param name="str">需要打散的字符串</param>
    /// <param name="splitChar">拆分符</param>
    public static List<string> StringToList(string str, char splitChar)
    {
        // Empty segments are dropped, so "a,,b," split on ',' gives [a, b].
        List<string> list = new List<string>();
        string[] strList = str.Split(splitChar);
        for (int i = 0; i < strList.Length; i++)
        {
            if (string.IsNullOrEmpty(strList[i]))
                continue;
            list.Add(strList[i]);
        }
        return list;
    }

    /// <summary>
    /// Joins with a fixed comma, whatever separator StringToList was given. For example, [a, b]
    /// gives "a,b", and an empty list gives an empty string.
    /// </summary>
    public static string ListToString(List<string> list)
    {
        string str = string.Empty;
        for (int i = 0; i < list.Count; i++)
        {
            str += list[i];
            if (i != list.Count - 1)
            {
                str += ",";
            }
        }
        return str;
    }

    /// <summary>
    /// 将数字转化成中文数字
    /// </summary>
    /// <param name="number"></param>
    /// <returns></returns>
    public static string GetChineseNumber(int number)
    {
        string mNumber = string.Empty;
        switch (number)
        {
            case 1:
                mNumber = DataSingleton<LocalizationMgr>.instance.GetValue("一");
                break;
            case 2:
                mNumber = DataSingleton<LocalizationMgr>.instance.GetValue("二");
                break;
            case 3:
                mNumber = DataSingleton<LocalizationMgr>.instance.GetValue("三");
                break;
            case 4:
                mNumber = DataSingleton<LocalizationMgr>.instance.GetValue("四");
                break;
            case 5:
                mNumber = DataSingleton<LocalizationMgr>.instance.GetValue("五");
                break;
            case 6:
                mNumber = DataSingleton<LocalizationMgr>.instance.GetValue("六");
                break;
            case 7:
                mNumber = DataSingleton<LocalizationMgr>.instance.GetValue("七");
                break;
            case 8:
                mNumber = DataSingleton<LocalizationMgr>.instance.GetValue("八");
                break;
            case 9:
                mNumber = DataSingleton<LocalizationMgr>.instance.GetValue("九");
                break;
            case 0:
                mNumber = DataSingleton<LocalizationMgr>.instance.GetValue("零");
                break;
        }
        return mNumber;
    }

    /// <summary>
    /// 设置分辨率
    /// </summary>
    public static void SetResolution()
    {
        // Screens 1280 pixels wide or narrower are left alone. Wider ones are scaled down to width
        // 1280 with the aspect ratio kept, so 1920x1080 becomes 1280x720, in windowed mode.
        if (UnityEngine.Screen.width > 1280f)
        {
            float ratio = 1280f / UnityEngine.Screen.width;

            int width = 1280;
            int height = (int)(ratio * UnityEngine.Screen.height);
            UnityEngine.Screen.SetResolution(width, height, false);
        }
    }

    /// <summary>
    /// 设置奖励
    /// </summary>
    /// <param name="rewards">待设置的奖品集合</param>
    /// <param name="rewardStr">奖励字符串</param>
    /// <param name="oneSplit"></param>
    /// <param name="secondSplit"></param>
    public static void SetItemRewards(EZData.Collection<BaseItemContext> rewards, string rewardStr, char oneSplit, char secondSplit,BaseItemContext.OnPress press = null, System.Action pressUp = null)
    {
        // Each non-empty segment must hold an id and an amount separated by secondSplit. With ';'
        // and ',' as splitters, "1001,5;1002,3" yields CID 1001 with Amount 5 and CID 1002 with
        // Amount 3.
        List<BaseItemContext> tempRewards = new List<BaseItemContext>();
        string[] rewardArray = rewardStr.Split(oneSplit);
        for (int i = 0; i < rewardArray.Length; i++)
        {
            if (string.IsNullOrEmpty(rewardArray[i]))
                continue;

            string[] temp = rewardArray[i].Split(secondSplit);

            BaseItemContext newContext = new BaseItemContext();
            newContext.CID = temp[0];
            newContext.Amount = temp[1];

            newContext.press = press;
            newContext.pressUp = pressUp;
            tempRewards.Add(newContext);
        }

        // The parsed contexts are built in a temporary list first, then passed to CopyContextList
        // with the target collection.
        CopyContextList(tempRewards, rewards);
    }
    /// <summary>
    /// 获取英雄列表
    /// </summary>
    /// <param name="heros"></param>
    /// <param name="heroCollection"></param>
    public static void SetHeros(string heros, EZData.Collection<BountyTaskHeroItem> heroCollection)
    {
        // Hero ids are comma-separated; empty entries are skipped, and each remaining id gets a
        // visible item with its skin icon set.
        string[] heroArray = heros.Split(',');

        List<BountyTaskHeroItem> tempHeroes = new List<BountyTaskHeroItem>();
        for (int j = 0; j < heroArray.Length; j++)
        {
            if (string.IsNullOrEmpty(heroArray[j]))
                continue;
            BountyTaskHeroItem contextItem = new BountyTaskHeroItem();
            contextItem.IsShow = true;
            contextItem.id = heroArray[j];
            contextItem.SetSkinIcon(contextItem.id, false, false);

            tempHeroes.Add(contextItem);
        }
        CopyContextList(tempHeroes, heroCollection);
    }
    /// <summary>
    /// 恢复panel的位置
    /// </summary>
    /// <param name="panel"></param>
    /// <param name="transform"></param>
	public static void AutoMovePanel(UIPanel panel, Transform transform)
    {
        // Scrolls the panel so the widget under transform sits inside the clip region, then lets
        // SpringPanel animate there.
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(panel.transform, transform);

        // Clip edges in panel space, taken from the clip center plus clipOffset, minus or plus
        // half the size; z is the width and w the height. top_Outside is the lower y value and
        // bottom_Outside the higher one.
        float top_Outside = panel.baseClipRegion.y + panel.clipOffset.y - panel.baseClipRegion.w * 0.5f;
        float bottom_Outside = panel.baseClipRegion.y + panel.clipOffset.y + panel.baseClipRegion.w * 0.5f;
        float right_Outside = panel.baseClipRegion.x + panel.clipOffset.x + panel.baseClipRegion.z * 0.5f;
        float left_Outside = panel.baseClipRegion.x + panel.clipOffset.x - panel.baseClipRegion.z * 0.5f;
        float button_Inside = bounds.center.y - bounds.extents.y;
        float top_Inside = bounds.center.y + bounds.extents.y;
        float right_Inside = bounds.center.x + bounds.extents.x;
        float left_Inside = bounds.center.x - bounds.extents.x;

        float offsetY = 0;
        float offsetX = 0;
        // When the target pokes past a clip edge, the offset is the overlap; for example,
        // top_Outside -200 and button_Inside -250 give offsetY 50. The second check of each axis
        // runs last and overrides the first, so a target larger than the clip region is aligned by
        // bottom_Outside and left_Outside.
        if (top_Outside > button_Inside)
        {
            offsetY = top_Outside - button_Inside;
        }
        if (bottom_Outside < top_Inside)
        {
            offsetY = bottom_Outside - top_Inside;
        }
        if (right_Outside < right_Inside)
        {
            offsetX = right_Outside - right_Inside;
        }
        if (left_Outside > left_Inside)
        {
            offsetX = left_Outside - left_Inside;
        }

        Vector3 Pos = panel.transform.localPosition + new Vector3(offsetX, offsetY, 0);
        // SpringPanel moves the panel toward the shifted local position with strength 16 rather
        // than jumping there.
        SpringPanel.Begin(panel.cachedGameObject, Pos, 16f);
    }
	/// <summary>
    /// 恢复panel的位置
    /// </summary>
    /// <param name="panel"></param>
    /// <param name="index">相对gird的index</param>
	public static void AutoMovePanel(UIPanel panel,int index,bool isHorizontal = false)
    {
        UIGrid grid = panel.transform.GetComponentInChildren<UIGrid>();
        // bounds covers the chosen child, and bounds1 covers the whole grid, which limits how far
        // the list may move.
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(panel.transform, grid.transform.GetChild(index));
        Bounds bounds1 = NGUIMath.CalculateRelativeWidgetBounds(panel.transform, grid);

        float top_Outside = panel.baseClipRegion.y + panel.clipOffset.y - panel.baseClipRegion.w * 0.5f;
        float bottom_Outside = panel.baseClipRegion.y + panel.clipOffset.y + panel.baseClipRegion.w * 0.5f;
        float right_Outside = panel.baseClipRegion.x + panel.clipOffset.x + panel.baseClipRegion.z * 0.5f;
        float left_Outside = panel.baseClipRegion.x + panel.clipOffset.x - panel.baseClipRegion.z * 0.5f;

        float button_Inside = bounds.center.y - bounds.extents.y;
        float top_Inside = bounds.center.y + bounds.extents.y;
        float right_Inside = bounds.center.x + bounds.extents.x;
        float left_Inside = bounds.center.x - bounds.extents.x;

        float button_Inside1 = bounds1.center.y - bounds1.extents.y;
        float right_Inside1 = bounds1.center.x + bounds1.extents.x;

        float offsetY = 0;
        float offsetX = 0;

        //默认纵向，有可能为横向
        offsetY = bottom_Outside - top_Inside;
        float Ytemp = top_Outside > button_Inside1 ? top_Outside - button_Inside1 : 0;
        offsetY = Mathf.Min(offsetY, Ytemp);
        offsetX = left_Outside - left_Inside;
        // Horizontally, the item's left edge is aligned to left_Outside, and Max with the grid's
        // right overshoot keeps the list from moving past its last column.
        float Xtemp = right_Outside < right_Inside1 ? right_Outside - right_Inside1 : 0;
        offsetX = Mathf.Max(offsetX, Xtemp);
        // Only one axis moves: horizontal lists keep their y, and vertical lists keep their x.
        if (isHorizontal)
        {
            offsetY = 0;
        }
        else
        {
            offsetX = 0;
        }

        Vector3 Pos = panel.transform.localPosition + new Vector3(offsetX, offsetY, 0);
        SpringPanel.Begin(panel.cachedGameObject, Pos, 16f);
    }
    /// <summary>
    /// 资源名转assetbundleName
    /// </summary>
    /// <param name="ResName"></param>
    /// <returns></returns>
    public static string ConvertToAssetBundleName(string ResName)
    {
        // For example, "UI/Main/Icon" becomes "UI.Main.Icon".
        return ResName.Replace('/', '.');
    }

    /// <summary>
    ///  获取配置表的值并且转化成int类型
    /// </summary>
    /// <param name="strData"></param>
    /// <returns></returns>
    public static int ConvertDataToInt(string strData)
    {
        int ret = 0;
        decimal temp = 0;

        if (strData.Contains("E"))
        {
            temp = Convert.ToDecimal(decimal.Parse(strData.ToString(), System.Globalization.NumberStyles.Float));
            // Convert.ToInt32 rounds a fractional decimal to the nearest even integer, so "2.5E0"
            // gives 2. Values outside the int range throw OverflowException.
            ret = Convert.ToInt32(temp);
        }
        else
        {
            ret = int.Parse(strData);
        }

        return ret;
    }
    /// <summary>
    /// 设置称号的颜色
    /// </summary>
    /// <param name="titleLabel"></param>
    public static void SetTitleColor(string resource, ref UILabel titleLabel)
    {
        switch (resource)
        {
            //绿色
            case "1":
                titleLabel.gradientTop = new Color(0f / 255, 255f / 255, 139f / 255, 1);
                titleLabel.gradientBottom = new Color(0f / 255, 255f / 255, 44f / 255, 1);
                titleLabel.effectColor = new Color(21f / 255, 99f / 255, 1f / 255, 1);
                break;
            //蓝色
            case "2":
                titleLabel.gradientTop = new Color(0, 234f / 255f, 1, 1);
                titleLabel.gradientBottom = new Color(103f / 255, 1, 1, 1);
                titleLabel.effectColor = new Color(15f / 255, 82f / 255, 174f / 255, 1);
                break;
            //紫色
            case "3":
                titleLabel.gradientTop = new Color(241f / 255f, 156f / 255f, 1, 1);
                titleLabel.gradientBottom = new Color(146f / 255f, 0, 1, 1);
                titleLabel.effectColor = new Color(74f / 255, 0, 202f / 255, 1);
                break;
            //红色
            case "4":
                titleLabel.gradientTop = new Color(1, 227f / 255, 1, 1);
                titleLabel.gradientBottom = new Color(1, 120f / 255, 207f / 255, 1);
                titleLabel.effectColor = new Color(174f / 255, 15f / 255, 144f / 255, 1);
                break;
            //金色
            case "5":
                titleLabel.gradientTop = new Color(235f / 255, 1, 53f / 255, 1);
                titleLabel.gradientBottom = new Color(1, 121f / 255, 0, 1);
                titleLabel.effectColor = new Color(149f / 255, 70f / 255, 0, 1);
                break;
        }
    }

    /// <summary>
    /// 根据称号信息获得相应的颜色信息
    /// </summary>
    /// <param name="titleId">称号id</param>
    /// <returns>颜色信息列表</returns>
    public static ColorList GetTitleColorListByTitleId(string titleId)
    {
        // The title's resource code picks the palette. An unknown code returns the ColorList
        // exactly as its constructor leaves it.
        string resource = DataSingleton<TitleMgr>.instance._GetValueByPropertyName(titleId, TitleKey.resource);
        UnityEngine.Debug.Log("resourse:" + resource);
        ColorList color = new ColorList();
        switch (resource)
        {
            //绿色
            case "1":
                color.gradientTop = new Color(0f / 255, 255f / 255, 139f / 255, 1);
                color.gradientBottom = new Color(0f / 255, 255f / 255, 44f / 255, 1);
                color.effectColor = new Color(21f / 255, 99f / 255, 1f / 255, 1);
                break;
            //蓝色
            case "2":
                color.gradientTop = new Color(0f / 255, 234f / 255f, 1f, 1);
                color.gradientBottom = new Color(103f / 255, 1f, 1f, 1);
                color.effectColor = new Color(15f / 255, 82f / 255, 174f / 255, 1);
                break;
            //紫色
            case "3":
                color.gradientTop = new Color(241f / 255f, 156f / 255f, 1f, 1);
                color.gradientBottom = new Color(146f / 255f, 0f, 1f, 1);
                color.effectColor = new Color(74f / 255, 0, 202f / 255, 1);
                break;
            //红色
            case "4":
                color.gradientTop = new Color(1f, 227f / 255, 1f, 1);
                color.gradientBottom = new Color(1, 120f / 255, 207f / 255, 1);
                color.effectColor = new Color(174f / 255, 15f / 255, 144f / 255, 1);
                break;
            //金色
            case "5":
                color.gradientTop = new Color(235f / 255, 1f, 53f / 255, 1);
                color.gradientBottom = new Color(1f, 121f / 255, 0, 1);
                color.effectColor = new Color(149f / 255, 70f / 255, 0, 1);
                break;
        }
        return color;
    }

    /// <summary>
    /// 将经验值转化成药省份
    /// </summary>
    /// <param name="exp"></param>
    /// <returns></returns>
    public static Dictionary<string, string> ConvertExpToMedicine(int exp)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();

        int levelUpInternal = 1800;
        int npLevelUpInternal = 360;
        int hpLevelUpInternal = 72;
        int levelUpNum = exp / levelUpInternal;
        int npLevelUpNum = (exp - levelUpNum * levelUpInternal) / npLevelUpInternal;
        int hpLevelUpNum = (exp - levelUpNum * levelUpInternal - npLevelUpNum * npLevelUpInternal) / hpLevelUpInternal;

        Debuger.Log(string.Concat("1 : ", levelUpNum, "  2 : ", npLevelUpNum, "   3 : ", hpLevelUpNum));
        if (levelUpNum > 0)
            dic.Add("121104", string.Concat(levelUpNum, string.Empty));
        if (npLevelUpNum > 0)
            dic.Add("121103", string.Concat(npLevelUpNum, string.Empty));
        if (hpLevelUpNum > 0)
            dic.Add("121102", string.Concat(hpLevelUpNum, string.Empty));

        return dic;
    }

    /// <summary>
    /// 获得请求服务器用到的H参数
    /// </summary>
    /// <param name="_ai"></param>
    /// <returns></returns>
    public static string GetHcid(AI _ai)
    {
        string heroId = _ai.data.heroID;
        if (!string.IsNullOrEmpty(heroId))
        {
            string hcid = null;

            if (_ai.data.isTeachHero)
            {
                if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild)
                {
                    // In Teach_Guild the stored heroID is first mapped back to the teach-scene id
                    // before the hcid lookup.
                    heroId = DataSingleton<TeachSceneMgr>.instance.GetIdByHcid(heroId);
                }
                hcid = DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(heroId, TeachSceneKey.hcid.ToString());
            }
            else
            {
                hcid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(heroId, UserRolesKey.cid + string.Empty);
            }

            if (!_ai.IsPlayer() && MonoSingleton<GameControl>.instance.gameType != GameType.Teach_Guild)
            {
                hcid = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(heroId, UserRolesKey.cid + string.Empty);
            }

            if (MonoSingleton<GameControl>.instance.gameType == GameType.Guild_Pvp)
            {
                hcid = DataSingleton<GuildPvpMgr>.instance.GetHeroDataByEnum(heroId, UserRolesKey.cid, _ai);
            }

            if (MonoSingleton<GameControl>.instance.gameType == GameType.LightFight)
            {
                hcid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(heroId, UserRolesKey.cid + string.Empty);
                if (string.IsNullOrEmpty(hcid))
                {
                    hcid = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(heroId, UserRolesKey.cid + string.Empty);
                }
            }
            return hcid;
        }

        return string.Empty;
    }



    /// <summary>
    /// 通过开始字符串和结束字符串从传入的字符串中获取匹配的子字符串
    /// </summary>
    /// <param name="left">开始字符串</param>
    /// <param name="right">结束字符串</param>
    /// <param name="data">传入的字符串</param>
    /// <returns>子字符串</returns>
    public static string GetMinStr(string left, string right, string data)
    {
        // Returns the text between the first left and the first right after it. If left is missing
        // the search starts at left.Length - 1. Returns null when right is missing after left.
        int indexLeft = data.IndexOf(left);
        indexLeft += left.Length;
        // The bounds check keeps IndexOf from throwing when the start position lies beyond the end
        // of data.
        int indexRight = indexLeft <= data.Length ? data.IndexOf(right, indexLeft) : -1;
        if (indexRight < indexLeft)
        {
            UnityEngine.Debug.LogError("切割字符左边大于右边:left:" + indexLeft + "\tright:" + indexRight);
            return null;
        }
        return data.Substring(indexLeft, indexRight - indexLeft);
    }
}
