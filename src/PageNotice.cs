/*
 * Shows server notices one at a time as a label that tweens across the screen. Bring-in marks the
 * page ready and picks the first due notice from NoticeMgr. CreateItem clones the template, sets
 * the text, starts the tween and reschedules or removes the notice. The tween's ev callback is
 * HandleNotice, which picks the next due notice, so notices chain. AddNotice only starts a notice
 * when the page is ready and no item is waiting. Update closes the page once an item has run and
 * the parent has exactly two children.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PageNotice : TweenPage
{
    public GameObject noticeItem;
    /// <summary>
    /// isWait is set by CreateItem and cleared by HandleNotice. init is true between bring-in and
    /// pre-bring-out. isRun is set by CreateItem and cleared at pre-bring-out.
    /// </summary>
    private bool isWait = false;
    private bool init = false;
    private bool isRun = false;

    public Transform parent;

    protected override void OnBringIn()
    {
        base.OnBringIn();
        init = true;
        ShowNotice();
    }

    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        init = false;
        isRun = false;
    }

    private void ShowNotice()
    {
        HandleNotice();
    }

    private void CreateItem(NoticeMgr.NoticeData data)
    {
        isRun = true;
        isWait = true;
        // Clones the template with the template's position, rotation, parent and name, then
        // activates the clone.
        GameObject insGo = MonoBehaviour.Instantiate(noticeItem, noticeItem.transform.position, noticeItem.transform.rotation) as GameObject;
        insGo.transform.parent = noticeItem.transform.parent;
        insGo.transform.localScale = Vector3.one;
        insGo.SetActive(true);
        insGo.name = noticeItem.name;
        UILabel tweenLabel = insGo.transform.GetComponent<UILabel>();
        tweenLabel.text = data.content;
        NoticeTweenPosition tp = insGo.transform.GetComponent<NoticeTweenPosition>();
        // Tween runs from x = 245 to x = -245, with the third vector passed as its extra argument.
        tp.Play(new Vector3(245.0f, 0.0f, 0.0f), new Vector3(-245.0f, 0.0f, 0.0f), new Vector3(180.0f, 0.0f, 0.0f));

        tp.ev = HandleNotice;
        tp.finish = Finished;

        // loopTimes 1 means this is the last showing, so the notice is removed from the list. -1
        // is never decremented, so the notice repeats. Other counts drop by one. The notice's next
        // beginTime is always set offsetTime seconds after now, in milliseconds; for example,
        // offsetTime 30 means 30000 ms later.
        if (data.loopTimes == 1)
        {
            DataSingleton<NoticeMgr>.instance.noticeDatas.Remove(data);
        }

        if (data.loopTimes == -1)
        {
            data.beginTime = MonoSingleton<ServerTimeMgr>.instance.ServerTime + data.offsetTime * 1000L;
        }
        else
        {
            data.loopTimes -= 1;
            data.beginTime = MonoSingleton<ServerTimeMgr>.instance.ServerTime + data.offsetTime * 1000L;
        }
    }

    private void Update()
    {
        if (!IsShow)
        {
            return;
        }

        // Only checked after an item has been created, so an empty page is not closed here.
        if (isRun)
        {
            if (parent.childCount == 2)
            {
                MonoSingleton<CommonPageMgr>.instance.BringNotice(false);
            }
        }
    }

    /// <summary>
    /// Ignored before bring-in or while an item is still waiting for its tween callback.
    /// </summary>
    public void AddNotice()
    {
        if (!init)
        {
            return;
        }
        if (isWait)
        {
            return;
        }

        HandleNotice();
    }

    public void HandleNotice()
    {
        isWait = false;
        NoticeMgr.NoticeData data = GetNewData();
        if (data != null)
        {
            CreateItem(data);
        }
    }

    /// <summary>
    /// After sorting, returns the first notice whose beginTime has passed, or null if none is due.
    /// A notice with id 100 takes random content from BroadCastMgr each time it is picked.
    /// </summary>
    private NoticeMgr.NoticeData GetNewData()
    {
        DataSingleton<NoticeMgr>.instance.Sort();
        for (int i = 0; i < DataSingleton<NoticeMgr>.instance.noticeDatas.Count; i++)
        {
            NoticeMgr.NoticeData temp = DataSingleton<NoticeMgr>.instance.noticeDatas[i];
            if (temp.beginTime <= MonoSingleton<ServerTimeMgr>.instance.ServerTime)
            {
                if (temp.id == 100)
                {
                    int id = DataSingleton<BroadCastMgr>.instance.GetRandomId();
                    temp.content = DataSingleton<BroadCastMgr>.instance._GetValueByPropertyName(id + string.Empty, BroadCastKey.content);
                }
                return temp;
            }
        }
        return null;
    }

    private void Finished()
    {

    }
}
