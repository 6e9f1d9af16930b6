/*
 * Shows a rolling stack of world boss notices. Callers enqueue NoticeItemData, and about every two
 * seconds the controller shows the next one. When MaxNoticeCount items are visible, it first hides
 * the oldest. It then reuses a pooled item or instantiates the prefab, and moves every visible
 * item up one slot. Items leave the visible list only by being hidden or deactivated, and then go
 * back to the pool. After five seconds in total with nothing queued, all visible items fade out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class NoticeItemData
{
    /// <summary>
    /// Starting slot for the item that shows this notice; SetNoticeData overwrites the item's index
    /// with it.
    /// </summary>
    public int index;
    public string contentTxt;
    public NoticeItemData()
    {
    }
    public NoticeItemData(string str, int index)
    {
        this.contentTxt = str;
        this.index = index;
    }
}
public class WorldBossNoticeItem : MonoBehaviour
{
    public UILabel noticeLabel;
    public TweenPosition positionTween;
    public TweenAlpha alphaTween;
    public UIPlayTween playTween;
    public int index;
    private bool isShow;
    /// <summary>
    /// Vertical spacing per slot, so slot n sits at y = -70 + 35n.
    /// </summary>
    private int Constant_Distance = 35;
    public void SetNoticeData(NoticeItemData nid)
    {
        this.noticeLabel.text = nid.contentTxt;
        this.index = nid.index;
    }
    /// <summary>
    /// Fades out over one second while sliding from the current slot to the next, without advancing
    /// index, and marks the item as not shown.
    /// </summary>
    public void Hide()
    {
        if (!this.positionTween)
        {
            this.positionTween = base.transform.GetComponent<TweenPosition>();
        }
        this.positionTween.ResetToBeginning();
        this.positionTween.from = new Vector3(0f, -70f + this.index * (float)this.Constant_Distance, 0f);
        this.positionTween.to = new Vector3(0f, -70f + (this.index + 1) * (float)this.Constant_Distance, 0f);
        this.positionTween.duration = 1f;
        if (!this.alphaTween)
        {
            this.alphaTween = base.transform.GetComponent<TweenAlpha>();
        }
        this.alphaTween.ResetToBeginning();
        this.alphaTween.from = 1f;
        this.alphaTween.to = 0f;
        this.alphaTween.duration = 1f;
        if (!this.playTween)
        {
            this.playTween = base.transform.GetComponent<UIPlayTween>();
        }
        this.playTween.Play(true);
        this.isShow = false;
    }
    /// <summary>
    /// Activates the object if needed, then fades in over one second while rising one slot, and
    /// advances index. An item given index 0 moves from y -70 to -35 and then holds index 1.
    /// </summary>
    public void Show()
    {
        if (!base.gameObject.activeInHierarchy)
        {
            base.gameObject.SetActive(true);
        }
        if (!this.positionTween)
        {
            this.positionTween = base.transform.GetComponent<TweenPosition>();
        }
        this.positionTween.ResetToBeginning();
        this.positionTween.from = new Vector3(0f, -70f + this.index * (float)this.Constant_Distance, 0f);
        this.positionTween.to = new Vector3(0f, -70f + (this.index + 1) * (float)this.Constant_Distance, 0f);
        this.positionTween.duration = 1f;
        if (!this.alphaTween)
        {
            this.alphaTween = base.transform.GetComponent<TweenAlpha>();
        }
        this.alphaTween.ResetToBeginning();
        this.alphaTween.from = 0f;
        this.alphaTween.to = 1f;
        this.alphaTween.duration = 1f;
        if (!this.playTween)
        {
            this.playTween = base.transform.GetComponent<UIPlayTween>();
        }
        this.playTween.Play(true);
        this.index++;
        this.isShow = true;
    }
    /// <summary>
    /// Rises one slot without touching alpha. After Show leaves index at 1, the next MoveUp goes
    /// from -35 to 0 and sets index 2.
    /// </summary>
    public void MoveUp()
    {
        if (!this.positionTween)
        {
            this.positionTween = base.transform.GetComponent<TweenPosition>();
        }
        if (!this.playTween)
        {
            this.playTween = base.transform.GetComponent<UIPlayTween>();
        }
        this.positionTween.ResetToBeginning();
        this.positionTween.from = new Vector3(0f, -70f + this.index * (float)this.Constant_Distance, 0f);
        this.positionTween.to = new Vector3(0f, -70f + (this.index + 1) * (float)this.Constant_Distance, 0f);
        this.positionTween.duration = 1f;
        this.positionTween.Play(true);
        this.index++;
    }
}
public class WorldBossNoticesController : MonoBehaviour
{
    public int MaxNoticeCount = 5;
    public GameObject noticeItemPrafeb;
    private Queue<NoticeItemData> noticeItemsDataQueue = new Queue<NoticeItemData>();
    private List<WorldBossNoticeItem> delayPushNoticeItems = new List<WorldBossNoticeItem>();
    private Queue<WorldBossNoticeItem> noticeItemsPoorQueue = new Queue<WorldBossNoticeItem>();
    private float gapRefreshTime = 2f;
    private float gapClearTime = 5f;
    private void Start()
    {
    }
    /// <summary>
    /// The clear countdown runs only while the data queue is empty. It is not reset when notices
    /// arrive, so its remaining time carries over between empty spells.
    /// </summary>
    private void Update()
    {
        this.gapRefreshTime -= Time.deltaTime;
        if (this.gapRefreshTime < 0f)
        {
            this.gapRefreshTime = 2f;
            this.NoticesItemHandler();
        }
        if (this.noticeItemsDataQueue.Count == 0)
        {
            this.gapClearTime -= Time.deltaTime;
            if (this.gapClearTime < 0f)
            {
                this.gapClearTime = 5f;
                this.HideAllNoticeItem();
            }
        }
    }
    public void PushNoticeItem(NoticeItemData nid)
    {
        this.noticeItemsDataQueue.Enqueue(nid);
    }
    /// <summary>
    /// Removes the oldest visible item, the first in the list, fades it out and returns it to the
    /// pool.
    /// </summary>
    private void PopNoticeItem()
    {
        this.delayPushNoticeItems[0].Hide();
        this.noticeItemsPoorQueue.Enqueue(this.delayPushNoticeItems[0]);
        this.delayPushNoticeItems.RemoveAt(0);
    }
    /// <summary>
    /// The notice is only peeked until an item is ready and is dequeued afterwards. If the item has
    /// no WorldBossNoticeItem component, the notice stays queued for the next tick. Visible items
    /// move up before the new one is added, so the new item does not also get that move.
    /// </summary>
    private void NoticesItemHandler()
    {
        if (this.noticeItemsDataQueue.Count == 0)
        {
            return;
        }
        if (this.delayPushNoticeItems.Count >= this.MaxNoticeCount)
        {
            this.PopNoticeItem();
        }
        NoticeItemData noticeData = this.noticeItemsDataQueue.Peek();
        WorldBossNoticeItem worldBossNoticeItem;
        if (this.noticeItemsPoorQueue.Count != 0)
        {
            worldBossNoticeItem = this.noticeItemsPoorQueue.Dequeue();
        }
        else
        {
            // A fresh item keeps the prefab's name and is parented under this controller with zero
            // local rotation and unit scale.
            GameObject gameObject = UnityEngine.Object.Instantiate(this.noticeItemPrafeb) as GameObject;
            gameObject.name = this.noticeItemPrafeb.name;
            gameObject.transform.parent = base.transform;
            gameObject.transform.localEulerAngles = Vector3.zero;
            gameObject.transform.localScale = Vector3.one;
            worldBossNoticeItem = gameObject.transform.GetComponent<WorldBossNoticeItem>();
        }
        for (int i = 0; i < this.delayPushNoticeItems.Count; i++)
        {
            this.delayPushNoticeItems[i].MoveUp();
        }
        if (worldBossNoticeItem != null)
        {
            worldBossNoticeItem.SetNoticeData(noticeData);
            this.delayPushNoticeItems.Add(worldBossNoticeItem);
            this.noticeItemsDataQueue.Dequeue();
            worldBossNoticeItem.Show();
        }
        else
        {
            Debuger.LogError("notice is Null!");
        }
    }
    public void ClearDataQueue()
    {
        this.noticeItemsDataQueue.Clear();
    }
    /// <summary>
    /// Unlike HideAllNoticeItem, this deactivates items at once, with no fade, before returning
    /// them to the pool.
    /// </summary>
    public void ClearAllNoticeItem()
    {
        for (int i = 0; i < this.delayPushNoticeItems.Count; i++)
        {
            this.delayPushNoticeItems[i].gameObject.SetActive(false);
            this.noticeItemsPoorQueue.Enqueue(this.delayPushNoticeItems[i]);
        }
        this.delayPushNoticeItems.Clear();
    }
    public void HideAllNoticeItem()
    {
        if (this.delayPushNoticeItems.Count == 0)
        {
            return;
        }
        for (int i = 0; i < this.delayPushNoticeItems.Count; i++)
        {
            this.delayPushNoticeItems[i].Hide();
            this.noticeItemsPoorQueue.Enqueue(this.delayPushNoticeItems[i]);
        }
        this.delayPushNoticeItems.Clear();
    }
}
