/*
 * Shows a hero's bond attributes. Awake registers the page, takes the shared bond context and
 * subscribes to hero icon clicks and mask clicks. Each bring-in checks module "34" to decide
 * whether the lock overlay is visible. It then rebuilds the context for CurHeroId, which must be
 * set before the page is shown.
 */
using UnityEngine;
using EZData;
public class PageFetersAttri : TweenPage
{
    public BaseHeroFetersContext heroFetersContext;
    public string CurHeroId;
    public bool isShowLockUi = false;
    public GameObject lockUI;
    
    private void Awake()
    {
        base.Awake();
        heroFetersContext = MonoSingleton<MainPageMgr>.instance.Context.baseHeroFetersContext;
        MonoSingleton<MainPageMgr>.instance.Context.pageFetersAttri = this;
        Messenger<BaseHeroFeterContext>.AddListener("OnClickFeterHeroIcon", OnClickFeterHeroIcon);
        Messenger<TweenPage>.AddListener("ClickMask", ClickMask);
        // The tip text comes from the description of module open reward entry "18".
        this.heroFetersContext.FetterTip = DataSingleton<ModuleOpenRewardMgr>.instance._GetValueByPropertyName("18", ModuleOpenRewardKey.discription.ToString());
    }

    private void OnClickFeterHeroIcon(BaseHeroFeterContext feter)
    {
        // Copies the clicked bond into the current item, then selects its position in the list;
        // that index is -1 if the item is not in the list.
        heroFetersContext.CurFeterItem.Copy(feter);
        heroFetersContext.FeterHeroList.SelectItem(GetFeterIndex(feter));
    }

    private int GetFeterIndex(BaseHeroFeterContext feter)
    {
        for (int i = 0; i < heroFetersContext.FeterHeroList.Count; i++)
        {
            BaseHeroFeterContext item = heroFetersContext.FeterHeroList.GetItem(i);
            if (item == feter)
                return i;
        }
        return -1;
    }


    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();

        string tip = string.Empty;
        // The lock overlay shows when module "34" is closed; the returned tip text is not used
        // here.
        if (MonoSingleton<MainPageMgr>.instance.ModuleIsOpenById("34", ref tip))
        {
            isShowLockUi = false;
        }
        else
        {
            isShowLockUi = true;
        }
        BrushFeterHero(CurHeroId);
        lockUI.SetActive(isShowLockUi);
    }

    public void BrushFeterHero(string hid)
    {
        heroFetersContext.ID = hid;
        heroFetersContext.Init();
    }

    void OnDestroy()
    {
        Messenger<BaseHeroFeterContext>.RemoveListener("OnClickFeterHeroIcon", OnClickFeterHeroIcon);
        Messenger<TweenPage>.RemoveListener("ClickMask", ClickMask);
    }

    public void ClickMask(TweenPage page)
    {
        // Hides this GameObject only when the mask targets this page; the direct cast expects
        // every ClickMask sender to be a MaskTweenPage.
        MaskTweenPage maskPage = (MaskTweenPage)page;
        if (maskPage != null && maskPage.targetPage == this)
            gameObject.SetActive(false);
    }
}
