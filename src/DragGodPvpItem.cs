/*
 * Draggable hero slot for the god PvP team page, built on NGUI's UIDragDropItem. Drag start, move
 * and release are all ignored while the slot has no hero id or the page's IsSelect returns false.
 * When idle, Update pins the slot to its target transform. A drag clears that target, keeps it as
 * the last one and lifts widget depths. A release either hands the slot to the page (drop on a
 * drag area, or swap with another slot) or restores the last target so the slot snaps back.
 */
using UnityEngine;

public class DragGodPvpItem : UIDragDropItem 
{
    public UISprite heroIcon;
    public UISprite banIcon;
    public UISprite bg;
    public UISprite border;
    private Transform lastTargetPosTra;
    private Transform targetPosTra;

    public string hid;

    private Vector3 startPosition = Vector3.zero;
    /// <summary>
    /// Records whether OnDragDropStart raised the depths, so a release lowers them exactly once
    /// even when its guards return early.
    /// </summary>
    private bool depthRaised = false;
    public void SetHeroIcon(string hid)
    {
        // An empty id hides only the hero icon; background and border keep their previous sprites,
        // and the id is stored either way.
        if (string.IsNullOrEmpty(hid))
        {
            heroIcon.gameObject.SetActive(false);
        }
        else
        {
            heroIcon.gameObject.SetActive(true);
            SkinHeroData heroData = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinData(hid, true, false);
            heroIcon.spriteName = heroData.icon;
            bg.spriteName = heroData.stepBg;
            border.spriteName = heroData.stepBorder;
        }
        this.hid = hid;
    }
    
    public void SetBan()
    {
        banIcon.enabled = true;
    }

    protected override void OnDragDropStart()
    {
        if (string.IsNullOrEmpty(hid))
        {
            return;
        }
        if (!MonoSingleton<MainPageMgr>.instance.Context.pageGodPvp.IsSelect())
        {
            return;
        }
        base.OnDragDropStart();
        startPosition = this.transform.position;
        // Clearing targetPosTra stops Update from pulling the slot back while it follows the
        // finger.
        lastTargetPosTra = targetPosTra;
		targetPosTra = null;
		SetDepthOffset(5);
		depthRaised = true;
    }

    protected override void OnDragDropMove(Vector2 delta)
    {
        if (string.IsNullOrEmpty(hid))
        {
            return;
        }
        if (!MonoSingleton<MainPageMgr>.instance.Context.pageGodPvp.IsSelect())
        {
            return;
        }
        base.OnDragDropMove(delta);
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        // Depth is restored before the guards, because those conditions may have changed since the
        // drag began.
        if (depthRaised)
        {
            SetDepthOffset(-5);
            depthRaised = false;
        }
        if (string.IsNullOrEmpty(hid))
        {
            return;
        }
        if (!MonoSingleton<MainPageMgr>.instance.Context.pageGodPvp.IsSelect())
        {
            return; 
        }
        base.OnDragDropRelease(surface);

        // If the page rejects this hero for the team, a localized tip is shown and the slot snaps
        // back without the surface being handled.
        if (!MonoSingleton<MainPageMgr>.instance.Context.pageGodPvp.IsJudeHeroOfTeam(this.hid))
        {
            string label = DataSingleton<LocalizationMgr>.instance.GetValue("每支队伍都需要上阵至少一个英雄");
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(label);
            SetTarget(lastTargetPosTra);
            return;
        }

        if (surface != null)
        {
            // Drop areas are recognised only by the GameObject name dragArea.
            if (ObjIsDragArea(surface))
            {
                MonoSingleton<MainPageMgr>.instance.Context.pageGodPvp.OnTeamItemRelease(this, surface);
            }
            else if (surface.GetComponent<DragGodPvpItem>())
            {
                MonoSingleton<MainPageMgr>.instance.Context.pageGodPvp.OnTeamItemSwitch(this, surface.GetComponent<DragGodPvpItem>());
            }
            else
            {
                SetTarget(lastTargetPosTra);
            }
        }
        else
        {
            SetTarget(lastTargetPosTra);
        }
    }

    bool ObjIsDragArea(GameObject targetObj)
    {
        if (targetObj != null && targetObj.name == "dragArea")
        {
            return true;
        }

        return false;
    }

    bool ObjIsRole(GameObject targetObj)
    {
        if (targetObj != null && targetObj.name == "role")
        {
            return true;
        }

        return false;
    }

    public void SetTarget(Transform target)
    {
        targetPosTra = target;
    }

    public Transform GetTarget()
    {
        return targetPosTra;
    }

    public Transform GetLastTarget()
    {
        return lastTargetPosTra;
    }

    /// <summary>
    /// Unity's null check on the target means a destroyed target also stops the pinning.
    /// </summary>
    void Update()
    {
        if (targetPosTra)
        {
            transform.position = targetPosTra.transform.position;
        }
    }

    void SetDepthOffset(int offset)
    {
        UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
        for (int i = 0, imax = widgets.Length; i < imax; ++i)
        {
            widgets[i].depth += offset;
        }
    }

    public void OnClick()
    {
        if (string.IsNullOrEmpty(hid))
        {
            return;
        }
        MonoSingleton<MainPageMgr>.instance.Context.pageGodPvp.OnClickBottom(hid);
    }
}
