/*
 * Indexes the scene table and resolves scene properties, preferring the teaching table for scenes
 * the player has not passed. InitData loads the table, then builds chapterIdDic and chapterOpenLv
 * from rows whose type is 1 to 3. Lookups after InitData go through the _GetValueByPropertyName
 * override, so prerequisite search, next-mission search, scene names, terrain and game type all
 * see teaching values first. The progress methods combine the dropMissionid constant from
 * ConstantMgr with the player's current normal mission from UserMgr.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SceneTypeMgr:DataSingleton<SceneTypeMgr>
{
    /// <summary>
    /// Maps "type_chapter1_checkpoint" to the scene id, only for rows of type 1 to 3.
    /// </summary>
    public Dictionary<string, string> chapterIdDic = new Dictionary<string, string>();//类型, 章节,关卡
    /// <summary>
    /// Maps "type_chapter1" to the reqlv of the first row seen for that chapter.
    /// </summary>
    public Dictionary<string, int> chapterOpenLv = new Dictionary<string, int>();//类型, 章节,玩家等级

    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_scene.txt");
        // Needed because Add below throws on a key already present if InitData runs again.
        chapterIdDic.Clear();
        foreach (Dictionary<string, string> data in idDataDic.Values)
        {
            string type = data[SceneTypeKey.type + ""];
            // Rows with an empty type are skipped; a non-numeric type makes int.Parse throw.
            if (string.IsNullOrEmpty(type))
                continue;
            if (int.Parse(type) > 3 || int.Parse(type) < 1)
                continue;
            string key = string.Format("{0}_{1}_{2}",
                type,                           // 类型     3
                data[SceneTypeKey.chapter1 + ""],//章节     2
                data[SceneTypeKey.checkpoint + ""]);//关卡
            // Two rows with the same type, chapter and checkpoint make Add throw
            // ArgumentException.
            chapterIdDic.Add(key, data[SceneTypeKey.id + ""]);

            string chapterKey = string.Format("{0}_{1}",
                type,                           // 类型     3
                data[SceneTypeKey.chapter1 + ""]);//章节     2
            // Only the first row per chapter, in dictionary enumeration order, sets the level.
            if (!chapterOpenLv.ContainsKey(chapterKey))
            {
                chapterOpenLv.Add(chapterKey, int.Parse(data[SceneTypeKey.reqlv + ""]));
            }
        }
    }

    public string GetScenceTypeValueByPropetyName(string scenceID, SceneTypeKey scenceTypeProperty)
    {
        return _GetValueByPropertyName(scenceID, scenceTypeProperty.ToString());
    }
    /// <summary>
    /// For a scene not yet passed per UserCkpotMgr, a non-empty value from SceneTypeTeachMgr wins;
    /// an empty one, or any passed scene, falls back to this table.
    /// </summary>
    public override string _GetValueByPropertyName(string id, string propertyName)
    {
        if (!DataSingleton<UserCkpotMgr>.instance.IsPassed(id))
        {
            string data = DataSingleton<SceneTypeTeachMgr>.instance._GetValueByPropertyName(id, propertyName);
            if (string.IsNullOrEmpty(data))
            {
                return base._GetValueByPropertyName(id, propertyName);
            }
            else
            {
                return data;
            }
        }
        return base._GetValueByPropertyName(id, propertyName);
    }

    //得到前置关卡
    public string[] GetPrePoints(string missionId)
    {
        string prePointText = _GetValueByPropertyName(missionId, SceneTypeKey.prepoint.ToString());
        // The prepoint cell is comma-separated; an empty cell yields one empty entry.
        return prePointText.Split(',');
    }

    public string GetNextMissionId(string currentMissionId)
    {
        // Empty and "0" both mean no current mission, so no successor is searched.
        if (string.IsNullOrEmpty(currentMissionId) || currentMissionId == "0")
        {
            return string.Empty;
        }
        MissionType type = Tools.GetMissionType(currentMissionId);
        // Linear scan over every row; the first row of the same mission type whose prerequisites
        // list the current id is returned, so with several successors the result depends on
        // enumeration order.
        foreach (string id in idDataDic.Keys)
        {
            if (Tools.GetMissionType(id) == type)
            {
                string[] prePoints = GetPrePoints(id);
                foreach (string pre in prePoints)
                {
                    if (pre == currentMissionId)
                    {
                        return id;
                    }
                }
            }
        }
        return string.Empty;
    }

    public string GetMissionSceneName(string missionId)
    {
        // Only this table's ids are accepted, even though the properties below may come from the
        // teaching table.
        if (!idDataDic.ContainsKey(missionId))
        {
            Debuger.LogError("GetLevelName error,missionId:" + missionId);
            return string.Empty;
        }
        string type = _GetValueByPropertyName(missionId, SceneTypeKey.scenetype.ToString());
        string chapter = _GetValueByPropertyName(missionId, SceneTypeKey.chapter.ToString());
        string checkpoint = _GetValueByPropertyName(missionId, SceneTypeKey.checkpoint.ToString());
        // For scenetype "1", chapter "2" and checkpoint "3" the result is "12.3".
        return type + chapter + "." + checkpoint;
    }

    public string GetTerrainName(string missionId)
    {
        return _GetValueByPropertyName(missionId, SceneTypeKey.terrain.ToString());
    }

    public bool IsShowGetGoods()
    {
        bool showGetGoods = false;
        float dropMissionId = DataSingleton<ConstantMgr>.instance.GetValue("dropMissionid");
        float dropMissionNext = DataSingleton<ConstantMgr>.instance.GetValue("dropMissionidNext");
        // True only while the dropMissionidNext constant is greater than the player's missionId.
        if (DataSingleton<ConstantMgr>.instance.GetValue("dropMissionidNext") > MonoSingleton<InitPlayer>.instance.missionId)
        {
            showGetGoods = true;
        }
        return showGetGoods;
    }

    //翻阅完当前已通关的场景是20/41,这是进度
    public string CurrentPassSceneProgress()
    {
        string result = string.Empty;
        string dropMissionId = DataSingleton<ConstantMgr>.instance.GetValue("dropMissionid").ToString();
        string dropCurrentMission = DataSingleton<UserMgr>.instance.DropGetCurrentMission(MissionType.Normal);
        // Uses the digits at positions 2, 3 and 4 as (d2 - 1) * 13 + d3 * 10 + d4; for an id
        // "11215" that is 13 + 10 + 5 = 28, plus 1 gives 29. Ids shorter than five characters make
        // Substring throw.
        int allpass = (int.Parse(dropMissionId.Substring(2, 1)) - 1) * 13 + int.Parse(dropMissionId.Substring(3, 1)) * 10 + int.Parse(dropMissionId.Substring(4, 1)) + 1;
        // Same formula without the extra 1, applied to the player's current normal mission.
        int personprogress = (int.Parse(dropCurrentMission.Substring(2, 1)) - 1) * 13 + int.Parse(dropCurrentMission.Substring(3, 1)) * 10 + int.Parse(dropCurrentMission.Substring(4, 1));
        result = personprogress + "/" + allpass;
        return result;
    }

    //当前已通关的进度条的值
    public float GetCurrentPassSceneProgressValue()
    {
        float progress = 0f;
        string dropMissionId = DataSingleton<ConstantMgr>.instance.GetValue("dropMissionid").ToString();
        string dropCurrentMission = DataSingleton<UserMgr>.instance.DropGetCurrentMission(MissionType.Normal);
        int allpass = (int.Parse(dropMissionId.Substring(2, 1)) - 1) * 13 + int.Parse(dropMissionId.Substring(3, 1)) * 10 + int.Parse(dropMissionId.Substring(4, 1)) + 1;
        int personprogress = (int.Parse(dropCurrentMission.Substring(2, 1)) - 1) * 13 + int.Parse(dropCurrentMission.Substring(3, 1)) * 10 + int.Parse(dropCurrentMission.Substring(4, 1));
        // Same digit formula as CurrentPassSceneProgress, returned as a ratio; 28 over 29 gives
        // about 0.97.
        progress = personprogress / (float)allpass;
        return progress;
    }

    public GameType GetGameType(string missionId)
    {
        string sceneType = _GetValueByPropertyName(missionId, SceneTypeKey.scenetype.ToString());
        // Enum.Parse accepts a GameType name or its numeric value and throws ArgumentException for
        // anything else.
        GameType gameType = (GameType)Enum.Parse(typeof(GameType), sceneType);
        return gameType;
    }
}
