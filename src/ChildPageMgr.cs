/*
 * Creates child pages from UI prefabs on first request, caches them by GameObject name and
 * switches which one is shown. BringPage takes the currently shown page (the first page in the
 * list with isShow set) and fetches or creates the requested page. When a different page is
 * brought in, the current one is sent out first, and then the requested page's transition plays.
 * New pages are parented under the given TweenPage's panel with a depth offset of 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChildPageMgr : MonoSingleton<ChildPageMgr>
{
    private List<ChildTweenPage> pageList = new List<ChildTweenPage>();

    /// <summary>
    /// A cached page is returned as is, so tween and AtivityType take effect only when the page is
    /// first created.
    /// </summary>
    public ChildTweenPage CreatePage(string pageName, TweenPage tween, string AtivityType = "")
    {
        ChildTweenPage page = GetPageByName(pageName);
        if (page)
        {
            return page;
        }

        // The instance is made before Unload is called for the same path.
        GameObject obj = ResourceManager.instance.Load("UI/"+pageName, typeof(GameObject), false, false) as GameObject;
        GameObject child = Instantiate(obj) as GameObject;
        AssetBundleLoadMgr.instance.Unload("UI/" + pageName);
        child.name = pageName;
        child.transform.parent = tween.Panel.transform;
        child.transform.localScale = Vector3.one;
        PanelDepthOffset depthSetter = child.AddComponent<PanelDepthOffset>();
        depthSetter.orgPanel = tween.Panel;
        depthSetter.offset = 1;
        TweenPosition posTween = child.GetComponent<TweenPosition>();
        // A default tween is added only when the prefab has none; it starts 2000 units to the
        // right, has zero duration and stays disabled.
        if (posTween == null)
        {
            posTween = child.AddComponent<TweenPosition>();
            posTween.from = new Vector3(2000, 0, 0);
            posTween.to = Vector3.zero;
            posTween.duration = 0;
            posTween.enabled = false;
        }
        // The prefab root must carry ChildTweenPage; the lookup key is the name set on child
        // above.
        page = child.GetComponent<ChildTweenPage>();
        page.ActivityDoubleType = AtivityType;
        pageList.Add(page);
        return page;
    }

    ChildTweenPage GetPageByName(string pageName)
    {
        foreach(ChildTweenPage page in pageList)
        {
            if (page.gameObject.name == pageName)
            {
                return page;
            }
        }
        return null;
    }

    public void BringPage(bool isIn, string pageName = "", TweenPage tween = null, string ActivityTypes = "")
    {
        ChildTweenPage curPage = CurPage();
        // With no page name, acts on the current page, if any.
        ChildTweenPage page = string.IsNullOrEmpty(pageName) ? curPage : CreatePage(pageName, tween, ActivityTypes);
        if (page == null)
        {
            return;
        }
        // Example: BringPage(true, "A") while A is already shown does nothing.
        if (curPage == page && isIn == page.isShow)
        {
            return;
        }
        // Bringing a page in sends the previous current page out first; bringing a page out leaves
        // the other pages alone.
        if (isIn && curPage != page && curPage != null)
        {
            curPage.Bring(false);
        }
        page.Bring(isIn);
    }

    public void OnlyHideAllPage()
    {
        foreach (ChildTweenPage page in pageList)
        {
            if (page != null && page.gameObject.activeInHierarchy)
            {
                page.Bring(false);
            }
            // Pages inactive in the hierarchy are not sent Bring, so their isShow flag is cleared
            // here directly.
            if (page != null)
            {
                page.isShow = false;
            }
        }
    }

    public ChildTweenPage CurPage()
    {
        // Scans in creation order, so if several pages have isShow set, the earliest created one
        // is returned.
        foreach (ChildTweenPage page in pageList)
        {
            if (page.isShow)
            {
                return page;
            }
        }
        return null;
    }
}
