/*
 * Shows rewards after a rob and returns to the main GUI. PageRobSuccess binds a new
 * PageRobSuccessContext to the view in Awake; Init then turns server reward data into items with
 * press tips, and the context's back action reloads MainGUI.
 */
using System.Collections.Generic;
using EZData;
using UnityEngine;

public class PageRobSuccessContext : Context
{
    /// <summary>
    /// Rewards bound by the view; filled only through Init.
    /// </summary>
    readonly Collection<BaseItemContext> _privateRewards = new Collection<BaseItemContext>(false);

    public Collection<BaseItemContext> Rewards
    {
        get { return _privateRewards; }
    }

    public void OnClickBack()
    {
        // The main page key is set before MainGUI starts loading.
        MonoSingleton<GameControl>.instance.mainPageKey = MainPageKey.RobShip;
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("MainGUI");
    }
}

public class PageRobSuccess : MonoBehaviour
{
    PageRobSuccessContext context;
    public NguiRootContext view;

    void Awake()
    {
        context = new PageRobSuccessContext();
        view.SetContext(context);
    }

    /// <summary>
    /// Needs Awake to have created the context first; each reward gets handlers showing its CID tip
    /// while pressed.
    /// </summary>
    public void Init(Dictionary<string, object> data)
    {
        List<BaseItemContext> rewards = DataSingleton<UserMgr>.instance.GetRewardList(data);
        for (int i = 0; i < rewards.Count; i++)
        {
            var bic = rewards[i];
            bic.press = OnPressItem;
            bic.pressUp = OnPressUpItem;
        }
        Tools.CopyContextList(rewards, context.Rewards);
    }

    void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
}
