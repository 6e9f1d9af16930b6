/*
 * Controls the defeat page of a fight. On Start it shows the replay button unless the game type is
 * Activity, Activity1, RobShip or Lord_Pvp, and tells the teaching manager the game ended without
 * a win. Once the settlement data is back it reveals the page a single time, hides replay for the
 * Midas, Monster_Hunting and Lord_Pve types, and plays sound "6".
 */
using UnityEngine;
using EZData;

public class PageGameFail : MonoBehaviour {
    public NguiRootContext View;
    public PageGameFailContext Context;
    /// <summary>
    /// True while the one-time reveal is still waiting for the settlement data.
    /// </summary>
    bool IsBackData = true;

    void Awake()
    {
        Context = new PageGameFailContext();
        View.SetContext(Context);
    }

    void Start()
    {
        if (MonoSingleton<GameControl>.instance.gameType != GameType.Activity && MonoSingleton<GameControl>.instance.gameType != GameType.Activity1 && MonoSingleton<GameControl>.instance.gameType != GameType.RobShip && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pvp)
        {
            Context.ShowRePlay = true;
        }

        MonoSingleton<TeachManager>.instance.ReceiveGameOverEvent(false);
    }
	void Update () 
    {
        if (MonoSingleton<LevelManager>.instance.IsSettleDateBack && IsBackData)
        {
            // In Lord_Pvp the fight and mission UIs are left as they are.
            if (MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pvp)
            {
                MonoSingleton<UI_Fight>.instance.Hide(true);
                MonoSingleton<UI_Mission>.instance.Hide(true);
            }
            gameObject.transform.localPosition = Vector3.zero;
            if (MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pve || MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.Monster_Hunting || MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pve)
            {
                Context.ShowRePlay = false;
            }

            Messenger<string>.Broadcast("PlayGameSound", "6");
            IsBackData = false;
            // The "fail_1" teaching event is sent only when LevelManager flags IsGiveDefeat.
            if (MonoSingleton<LevelManager>.instance.IsGiveDefeat)
            {
                MonoSingleton<TeachManager>.instance.ReceiveEvent("fail_1");
            }
        }
	}
}
