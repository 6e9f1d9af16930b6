/*
 * Holds the data behind a popup that points the player at another page, with the icon as a
 * bindable property and the target page, main-page key and guide id as plain strings. OnClickGo
 * always closes the popup first through OnClickBack. It then either goes straight to the target
 * page when a MainPageMgr exists, or writes the main-page key into GameControl and loads the
 * "MainGUI" level.
 */
using EZData;

public class PagePopModuleContext : Context
{
    /// <summary>
    /// 指向目标页面
    /// </summary>
    public string gotoPage;

    /// <summary>
    /// 指向主界面
    /// </summary>
    public string mainPageKey;

    /// <summary>
    /// 引导编号
    /// </summary>
    public string teachId;

    /// <summary>
    /// 提示图标
    /// </summary>
    private readonly Property<string> _privateIconProperty = new Property<string>();



    /// <summary>
    /// 提示图标
    /// </summary>
    public Property<string> IconProperty
    {
        get
        {
            return _privateIconProperty;
        }
    }

    public string Icon
    {
        get
        {
            return IconProperty.GetValue();
        }
        set
        {
            IconProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 点击前往
    /// </summary>
    public void OnClickGo()
    {
        // Closing happens before either branch, so the popup is dismissed both when navigating in
        // place and when loading a level.
        OnClickBack();
        //判断当前是不是在主界面状态，如果不在则是引导进来的，返回主界面，如果在则直接前往
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            MonoSingleton<ModuleGuide>.instance.GotoPage(gotoPage);
        }
        else
        {
            // An empty key and the string "0" are handled the same way: both the main-page key and
            // the game type are reset to None.
            if (string.IsNullOrEmpty(mainPageKey) || mainPageKey == "0")
            {
                MonoSingleton<GameControl>.instance.mainPageKey = MainPageKey.None;
                MonoSingleton<GameControl>.instance.gameType = GameType.None;
            }
            else
            {
                // Enum.Parse accepts a member name or a numeric string, and throws for any text
                // that fits neither; gameType is left unchanged on this branch.
                MonoSingleton<GameControl>.instance.mainPageKey = (MainPageKey)System.Enum.Parse(typeof(MainPageKey), mainPageKey);
            }
            MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("MainGUI");
        }
    }

    /// <summary>
    /// 点击背景
    /// </summary>
    public void OnClickBack()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPagePopNewModule(false, 0);
    }
}
