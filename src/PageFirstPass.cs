/*
 * Shows the first-pass reward popup. Awake gives the root a fresh context, and each bring-in fills
 * two item slots, the progress values and the tip. The item IDs come from the PassSceneGoodID
 * constant split on '&', and pressing either item shows a tip above it until the press is
 * released.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageFirstPass : TweenPage
{
    NguiRootContext root;
    PageFirstPassContext context;

    protected override void Awake() {
        base.Awake();

        root = GetComponent<NguiRootContext>();

        context = new PageFirstPassContext();
        root.SetContext(context);
    }

    protected override void OnPreBringIn() {
        base.OnPreBringIn();

        GetFirstPassStone(MonoSingleton<LevelManager>.instance.firstPassData);
    }

    private void GetFirstPassStone(Dictionary<string, object> data) {
        // Only the first two '&'-separated values are used; a constant with fewer than two values
        // throws on the index.
        string[] items = DataSingleton<ConstantMgr>.instance._GetValueByPropertyName("PassSceneGoodID", ConstantKey.values).Split('&');

        context.item1.CID = items[0];
        context.item2.CID = items[1];

        // Both slots share the same press handlers, which read the pressed item's CID.
        context.item1.press = new BaseItemContext.OnPress(OnPressItem);
        context.item1.pressUp = OnPressUpItem;
        context.item2.press = new BaseItemContext.OnPress(OnPressItem);
        context.item2.pressUp = OnPressUpItem;

        context.Progress = DataSingleton<SceneTypeMgr>.instance.GetCurrentPassSceneProgressValue();
        context.ProgressTex = DataSingleton<SceneTypeMgr>.instance.CurrentPassSceneProgress();
        context.Tip = DataSingleton<LocalizationMgr>.instance.GetValue("PassSceneGetGoods");
    }

    // 返回按钮
    public override void OnClickBack() {
        MonoSingleton<CommonPageMgr>.instance.BringPageFirstPass(false);
    }

    void OnPressItem(BaseItemContext bic) {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top);
    }

    void OnPressUpItem() {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false);
    }
}
