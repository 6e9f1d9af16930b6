/*
 * Reveals the lord PvP result panel once settlement data is back, moving it into view, playing a
 * sound and the chest tween once. BackLobby sets the main page key to the lord PvP page before the
 * main GUI scene reloads.
 */
using UnityEngine;
using EZData;

public class LordPVPSuccessContext :  Context
{
    /// <summary>
    /// 返回到领主主城
    /// </summary>
    public void BackLobby()
    {
        MonoSingleton<GameControl>.instance.mainPageKey = MainPageKey.Lord_Pvp;
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("MainGUI");
    }
}
public class PageLordPVPSuccess : MonoBehaviour
{
    #region
    public NguiRootContext View;
    public LordPVPSuccessContext Context;
    /// <summary>
    /// 宝箱飞出的动画
    /// </summary>
    public UIPlayTween upt;
    /// <summary>
    /// Cleared after the first reveal so it does not run again.
    /// </summary>
    bool isShowLordPVP = true;
    #endregion

    void Awake()
    {
        Context = new LordPVPSuccessContext();
        View.SetContext(Context);
    }
    
    void Start()
    {
 	
    }

    void Update()
    {
        // Unlike the PvE panel, this one leaves the fight UI as it is and sets no result values.
        if (MonoSingleton<LevelManager>.instance.IsSettleDateBack && isShowLordPVP)
        {
            gameObject.transform.localPosition = new Vector3(0, 0, 0);
            Messenger<string>.Broadcast("PlayGameSound", "5");
            if (upt != null)
            {
                upt.resetOnPlay = true;
                upt.Play(true);
            }
            isShowLordPVP = false;
        }
    }
}
