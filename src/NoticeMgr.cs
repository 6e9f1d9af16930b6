/*
 * Schedules broadcast notices. Init queues one random broadcast line to start three minutes after
 * the current server time, and AddData merges notices by id into noticeDatas, kept sorted by start
 * time. Each frame, Update asks the common page to bring up the notice unless that page is absent,
 * a listed scene is loaded or a tutorial runs. CanPlay reports whether any notice is due.
 */
using System.Collections.Generic;
using UnityEngine;

public class NoticeMgr : DataSingleton<NoticeMgr>
{
    public List<NoticeData> noticeDatas = new List<NoticeData>();

    public NoticeMgr()
    {
    }

    public void Init()
    {
        List<NoticeData> datas = new List<NoticeData>();
        NoticeData data1 = new NoticeData();
        data1.id = 100;
        data1.level = 0;
        data1.offsetTime = 3 * 60;//180s
        // offsetTime is multiplied by 1000 before being added to ServerTime, so 180 moves
        // beginTime 180000 units later.
        data1.beginTime = MonoSingleton<ServerTimeMgr>.instance.ServerTime + data1.offsetTime * 1000;
        data1.loopTimes = -1;
        int id = DataSingleton<BroadCastMgr>.instance.GetRandomId();
        data1.content = DataSingleton<BroadCastMgr>.instance._GetValueByPropertyName(id + string.Empty, BroadCastKey.content);
        datas.Add(data1);
        AddData(datas);
    }

    public void Sort()
    {
        noticeDatas.Sort(CompareByData);
    }

    public void AddData(List<NoticeData> datas)
    {
        Replace(datas);
        Sort();
    }

    /// <summary>
    /// Orders by earlier beginTime first. Equal times put the higher level first and then the lower
    /// id, so two notices due at once with levels 2 and 0 place level 2 ahead.
    /// </summary>
    private int CompareByData(NoticeData data1, NoticeData data2)
    {
        if (data1.beginTime < data2.beginTime)
        {
            return -1;
        }
        else if (data1.beginTime > data2.beginTime)
        {
            return 1;
        }
        else
        {
            if (data1.level > data2.level)
            {
                return -1;
            }
            else if (data1.level < data2.level)
            {
                return 1;
            }
            else
            {
                if (data1.id < data2.id)
                {
                    return -1;
                }
                else if (data1.id > data2.id)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }
    }

    void Replace(List<NoticeData> datas)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            NoticeData data = datas[i];
            // A notice whose id is already queued has its fields overwritten instead of being
            // added again, so ids stay unique in noticeDatas. Calling Init twice refreshes notice
            // 100 instead of duplicating it.
            NoticeData containData = Contain(data.id);
            if (containData != null)
            {
                containData.beginTime = data.beginTime;
                containData.content = data.content;
                containData.level = data.level;
                containData.loopTimes = data.loopTimes;
                containData.offsetTime = data.offsetTime;
            }
            else
            {
                noticeDatas.Add(data);
            }
        }
        Sort();
    }

    private NoticeData Contain(int id)
    {
        for (int i = 0; i < noticeDatas.Count; i++)
        {
            if (noticeDatas[i].id == id)
            {
                return noticeDatas[i];
            }
        }
        return null;
    }

    private void Update()
    {
        if (!MonoSingleton<CommonPageMgr>.IsExist()) { return; }
        if (Application.loadedLevelName == "Animation" || Application.loadedLevelName == "FanChenmi") { return; }
        if (Tools.IsTeach()) { return; }
        MonoSingleton<CommonPageMgr>.instance.BringNotice(true);
    }

    public bool CanPlay()
    {
        for (int i = 0; i < noticeDatas.Count; i++)
        {
            if (noticeDatas[i].beginTime <= MonoSingleton<ServerTimeMgr>.instance.ServerTime)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Notice record. beginTime is compared against ServerTime, and offsetTime is the delay Init
    /// uses to derive beginTime.
    /// </summary>
    public class NoticeData
    {
        public int id;
        public int level;
        public string content;
        public long beginTime;
        public int loopTimes;
        public long offsetTime;
    }
}
