/*
 * A press-and-hold tooltip panel. Init fills a binding context for one kind of tip and activates
 * the matching child object. It then measures the panel's widget bounds and places the panel
 * beside the mouse pointer on the requested side, pushed back inside a virtual screen 768 units
 * high. Data and the active child must be set before the bounds are measured, because SetDirection
 * sizes and clamps the panel with those bounds. Update calls BringPressShowTips with false on
 * every frame in which the left mouse button is neither going down nor held, and Hide parks the
 * panel off to the side.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class PagePressShowTips : MonoBehaviour
{

    /// <summary>
    /// Receives the context in Awake; its bindings display what Init writes into that context.
    /// </summary>
    public NguiRootContext View;
    /// <summary>
    /// Set to true by SetDirection and back to false by Hide.
    /// </summary>
    public bool isShow = false;
    /// <summary>
    /// Child panels chosen by index in ShowOrHide: 0 Custom, 1 Equip, 2 Skill, 3 SuitTicket, 4
    /// ShowReward, 5 the simple name/description tip, 6 Feters.
    /// </summary>
    public GameObject[] showObjs;
    private PagePressShowTipsContext context;
    public UIGrid rewardGrid;
    /// <summary>
    /// Measured at the end of each Init; calling SetDirection on its own reuses the last
    /// measurement.
    /// </summary>
    Bounds bound;
    /// <summary>
    /// Gap in local units between the pointer and the near edge of the panel.
    /// </summary>
    int offset = 20;
    // Use this for initialization

    void Awake()
    {
        // Created in Awake so it exists before any Init call dereferences it.
        context = new PagePressShowTipsContext();
        View.SetContext(context);
    }

    // Update is called once per frame
    void Update()
    {
        if (!Input.GetMouseButtonDown(0) && !Input.GetMouseButton(0))
        {
            MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
        }
    }

    public void Hide()
    {
        isShow = false;
        // Moves the panel 3000 local units to the right instead of deactivating it.
        transform.localPosition = new Vector3(3000, 0, 0);
    }

    public void Init(PressDirection direction, string name, string descript)
    {
        // The simple tip sets ShowType to 6 while activating child index 5.
        context.ShowType = 6;
        ShowOrHide(5);
        context.simple.Name = name;
        context.simple.Descript = descript;
        bound = NGUIMath.CalculateRelativeWidgetBounds(transform,transform);
        SetDirection(direction);
    }

    public void Init(string cid,PressDirection direction,PressShowType showType,string id)
    {
        context.ShowType = (int)showType;

        switch(showType)
        {
            case PressShowType.Custom:
                ShowOrHide(0);
                // The ID is cleared first so that a value from an earlier call does not persist.
                // When no id is given, CID is set instead; CID itself is not cleared when an id is
                // given.
                context.customData.ID = string.Empty;
                if (!string.IsNullOrEmpty(id))
                {
                    context.customData.ID = id;
                }
                else
                {
                    context.customData.CID = cid;
                }
                break;
            case PressShowType.Equip:
                ShowOrHide(1);
                context.equipData.ID = string.Empty;
                if (!string.IsNullOrEmpty(id))
                {
                    context.equipData.ID = id;
                }
                else
                {
                    context.equipData.CID = cid;
                }
                break;
            case PressShowType.Skill:
                ShowOrHide(2);
                // The Skill tip always sets CID, and it sets hid to the id or to an empty string.
                context.skillData.hid = string.IsNullOrEmpty(id)?string.Empty:id;
                context.skillData.CID = cid;
                break;
            case PressShowType.SuitTicket:
                ShowOrHide(3);
                context.suitTicketData.ID = string.Empty;
                if (!string.IsNullOrEmpty(id))
                {
                    context.suitTicketData.ID = id;
                }
                else
                {
                    context.suitTicketData.CID = cid;
                }
                break;
            case PressShowType.ShowReward:
                ShowOrHide(4);
                List<BaseItemContext> temp = new List<BaseItemContext>();
                // cid holds comma-separated "itemCid&amount" entries; for example, "a&5,b&2"
                // yields two items. Each entry needs an '&', or strs[1] is out of range.
                string[] rewardStrs = cid.Split(',');
                for (int i = 0; i < rewardStrs.Length; i++)
                {
                    BaseItemContext baseItem = new BaseItemContext();
                    string[] strs = rewardStrs[i].Split('&');
                    baseItem.CID = strs[0]; 
                    baseItem.Amount = strs[1];
                    temp.Add(baseItem);
                }
                Tools.CopyContextList<BaseItemContext>(temp, context.showReward.Rewards);
                int count = context.showReward.Rewards.Count;
                // 175 units cover the first row of up to 4 items, and each further row adds 120.
                // For 5 items: 5/4=1, so 295. For 8 items: 8%4==0, so 8/4-1=1, giving 295. For 0
                // items: -1 row gives 55, which Max raises to 175.
                int height = Mathf.Max(175 + ((count % 4 == 0) ? (count / 4 - 1) : (count / 4)) * 120,175);
                context.showReward.Height = height + string.Empty;
                // The grid is laid out again after the reward list has been replaced.
                rewardGrid.Reposition();
                break;
            case PressShowType.Feters:
                ShowOrHide(6);
                context.feters.ID = string.Empty;
                if (!string.IsNullOrEmpty(id))
                {
                    context.feters.ID = id;
                }
                else
                {
                    context.feters.CID = cid;
                }
                break;
        }
        // Bounds are measured only now, after the right child is active and filled.
        bound = NGUIMath.CalculateRelativeWidgetBounds(transform,transform);
        SetDirection(direction);
    }

    void ShowOrHide(int index)
    {
        for (int i = 0; i < showObjs.Length; i++)
        {
            // Only the child at index stays active; an index outside the array hides every child.
            showObjs[i].SetActive(i == index);
        }
    }

    public void SetDirection(PressDirection direction)
    {
        isShow = true;
       
        // The pointer's screen position is converted to a world position through the GUI camera,
        // and all later adjustments are made in local units.
        Vector2 screenPoint = Input.mousePosition;
        Camera guicam = MonoSingleton<MainPageMgr>.IsExist()?MonoSingleton<MainPageMgr>.instance.guiCamera:GameObject.Find("Camera").GetComponent<Camera>();
        float correctValue = 0;
        float height = 768;
        // The clamps treat local space as centred on 0, spanning ±384 vertically and ±width/2
        // horizontally; at 1920x1080 the width is about 1365.3.
        float width = Screen.width / ((float)Screen.height) * height;
        switch(direction)
        {
            case PressDirection.Left:
                
                transform.position = guicam.ScreenToWorldPoint(screenPoint);
                // Moves the panel left by the gap plus half its width, so its right edge sits
                // offset units left of the pointer.
                transform.localPosition -= new Vector3(offset + bound.extents.x, 0, 0);
                // Positive when the left edge passes -width/2. For example, with width 1365.3, x
                // -650 and extents.x 100: -682.7-(-750)=67.3, so the panel moves right by 67.3.
                correctValue = -width / 2 - (transform.localPosition.x - bound.extents.x);
                if (correctValue > 0)
                {
                    transform.localPosition += new Vector3(correctValue, 0, 0);
                }
               correctValue= transform.localPosition.y + bound.extents.y - height / 2;
               if (correctValue > 0)
               {
                   transform.localPosition -= new Vector3(0, correctValue, 0);
               }
               // The bottom clamp runs after the top clamp, so it decides the result when the
               // panel is taller than the screen.
               correctValue = -height / 2 - (transform.localPosition.y - bound.extents.y);
               if (correctValue > 0)
               {
                   transform.localPosition += new Vector3(0, correctValue,  0);
               }
                break;
            case PressDirection.Right:

                transform.position = guicam.ScreenToWorldPoint(screenPoint);
                transform.localPosition += new Vector3(offset + bound.extents.x, 0, 0);
                correctValue = transform.localPosition.x + bound.extents.x - width / 2;
                if (correctValue > 0)
                {
                    transform.localPosition -= new Vector3(correctValue, 0, 0);
                }
                correctValue = transform.localPosition.y + bound.extents.y - height / 2;
                if (correctValue > 0)
                {
                    transform.localPosition -= new Vector3(0, correctValue, 0);
                }
                correctValue = -height / 2 - (transform.localPosition.y - bound.extents.y);
                if (correctValue > 0)
                {
                    transform.localPosition += new Vector3(0, correctValue, 0);
                }
                break;
            case PressDirection.Top:

                transform.position = guicam.ScreenToWorldPoint(screenPoint);
                // Places the panel above the pointer, clamps its top edge, and then clamps right
                // and then left; the left clamp runs last and wins on a too-wide panel.
                transform.localPosition += new Vector3(0, offset + bound.extents.y, 0);
                correctValue = transform.localPosition.y + bound.extents.y - height / 2;
                if (correctValue > 0)
                {
                    transform.localPosition -= new Vector3(0, correctValue, 0);
                }
                correctValue = transform.localPosition.x + bound.extents.x - width / 2;
                if (correctValue > 0)
                {
                    transform.localPosition -= new Vector3(correctValue, 0, 0);
                }
                correctValue = -width / 2 - (transform.localPosition.x - bound.extents.x);
                if (correctValue > 0)
                {
                    transform.localPosition += new Vector3(correctValue, 0, 0);
                }
                break;
            case PressDirection.Bottom:
                transform.position = guicam.ScreenToWorldPoint(screenPoint);
                // Mirror of Top: the panel goes below the pointer and its bottom edge is clamped
                // first.
                transform.localPosition -= new Vector3(0, offset + bound.extents.y, 0);
                correctValue = -height / 2 - (transform.localPosition.y - bound.extents.y);
                if (correctValue > 0)
                {
                    transform.localPosition += new Vector3(0, correctValue, 0);
                }
                correctValue = transform.localPosition.x + bound.extents.x - width / 2;
                if (correctValue > 0)
                {
                    transform.localPosition -= new Vector3(correctValue, 0, 0);
                }
                correctValue = -width / 2 - (transform.localPosition.x - bound.extents.x);
                if (correctValue > 0)
                {
                    transform.localPosition += new Vector3(correctValue, 0, 0);
                }
                break;
        }
    }
}
