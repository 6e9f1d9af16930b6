/*
 * Lets a team slot icon be dragged onto drop areas or onto another slot, and reports the result to
 * the PVP team page held by MainPageMgr. At drag start it saves the current snap target and clears
 * it, so Update stops pinning the item and it follows the pointer. On release it either hands the
 * item to the page or restores the old target, and Update then snaps it back. Widget depths go up
 * by 5 at drag start and down by 5 on release, so those two calls must stay paired.
 */
using UnityEngine;

public class DragTeamItem : UIDragDropItem {
    public UISprite heroIcon;
    public UISprite posIcon;
    public UISprite skinBg;
    public UISprite skinBorder;

    

    /// <summary>
    /// Target the item had before the current drag began; it is restored when a drop lands nowhere
    /// useful.
    /// </summary>
    private Transform lastTargetPosTra;
    /// <summary>
    /// Transform whose position Update copies every frame; null means the item is free to move.
    /// </summary>
    private Transform targetPosTra;

    public string hid;
    public int posIndex;

    private Vector3 startPosition = Vector3.zero;

    /// <summary>
    /// A null or empty hid shows the placeholder posIcon and hides the hero icon. Otherwise the
    /// hero icon, skin background and border sprites come from the skin data for that hid. The hid
    /// is stored in both cases, so passing an empty one clears it.
    /// </summary>
    public void SetHeroIcon(string hid)
    {
        if( string.IsNullOrEmpty(hid))
        {
            posIcon.enabled =true;
            heroIcon.gameObject.SetActive(false);
        }
        else
        {
            posIcon.enabled = false;
            heroIcon.gameObject.SetActive(true);

            SkinHeroData skinHeroData = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinData(hid, true, false);

            heroIcon.spriteName = skinHeroData.icon;
            skinBg.spriteName = skinHeroData.stepBg;
            skinBorder.spriteName = skinHeroData.stepBorder;
           
        }

        this.hid = hid ;
       
    }

    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();
        startPosition = transform.position;

        // Saved first so a failed drop can snap back; clearing stops Update from pulling the item
        // away from the pointer.
        lastTargetPosTra = targetPosTra;
        targetPosTra = null;

        SetDepthOffset(5);
        // Slots with an index above 9 also ask the page to show its lock display while dragging.
        if (posIndex > 9)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pagePvpTeam.ShowLock();
        }
    }


    protected override void OnDragDropMove(Vector2 delta)
    {
        base.OnDragDropMove(delta);
        // Only objects named dragArea or role get the selection highlight; anything else clears
        // it.
        if (ObjIsDragArea(UICamera.hoveredObject) || ObjIsRole(UICamera.hoveredObject))
        {

            MonoSingleton<MainPageMgr>.instance.Context.pagePvpTeam.ShowSelect(UICamera.hoveredObject,true);
           
        }
        else
        {
            MonoSingleton<MainPageMgr>.instance.Context.pagePvpTeam.ShowSelect(null,false);
        }
    }


    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);

        // Lock and highlight are cleared first, whatever the drop lands on.
        MonoSingleton<MainPageMgr>.instance.Context.pagePvpTeam.HideLock();
        MonoSingleton<MainPageMgr>.instance.Context.pagePvpTeam.ShowSelect(null, false);

        SetDepthOffset(-5);
        // A drop on either named drop area goes to the page as a release, and a drop on another
        // DragTeamItem asks the page to swap the two. Any other surface, or none, restores the
        // pre-drag target so Update snaps the item back. The first two branches leave targetPosTra
        // null here.
        if (surface != null)
        {
            if (ObjIsDragArea(surface))
            {
                MonoSingleton<MainPageMgr>.instance.Context.pagePvpTeam.OnTeamItemRelease(this, surface);
            
            }
            else if (ObjIsSupriseDragArea(surface))
            {

                MonoSingleton<MainPageMgr>.instance.Context.pagePvpTeam.OnTeamItemRelease(this, surface);
            }
            else if (surface.GetComponent<DragTeamItem>())
            {
                MonoSingleton<MainPageMgr>.instance.Context.pagePvpTeam.OnTeamItemSwitch(this, surface.GetComponent<DragTeamItem>());
            }
           
            else
            {
                SetTarget(lastTargetPosTra);
            }
        }
        else { SetTarget(lastTargetPosTra); }
       
    }

    /// <summary>
    /// Matches by GameObject name alone, and null gives false; the two checks below work the same
    /// way with other names.
    /// </summary>
    private bool ObjIsDragArea(GameObject targetObj)
    {
        if (targetObj != null && targetObj.name == "dragArea")
        {
            return true;
        }
        return false;
    }

    private bool ObjIsSupriseDragArea(GameObject targetObj)
    {
        if (targetObj != null && targetObj.name == "superiseDragArea")
        {
            return true;
        }
        return false;
    }

    private bool ObjIsRole(GameObject targetObj)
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
    /// Pins the item to its target every frame; while targetPosTra is null the item stays wherever
    /// dragging left it.
    /// </summary>
    void Update()
    {
        if (targetPosTra)
        {
            transform.position = targetPosTra.position;
        }
    }

    /// <summary>
    /// Shifts the depth of this item's widget and every child widget; for example, a sprite at
    /// depth 10 goes to 15 during the drag and back to 10 on release.
    /// </summary>
    void SetDepthOffset(int offset)
    {
        UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
        foreach (UIWidget w in widgets)
        {
            w.depth += offset;
        }
    }

    /// <summary>
    /// Broadcasts this item under the ClickDragTeamItem message for any listener.
    /// </summary>
    public void OnClick()
    {
        Messenger<DragTeamItem>.Broadcast("ClickDragTeamItem", this);
    }
}
