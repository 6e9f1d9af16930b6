/*
 * Sets the label once, on Start, to a localized message with the player's nickname filled into its
 * first placeholder.
 */
using UnityEngine;

public class TeachLoadHint2 : MonoBehaviour
{
    public UILabel label;
    void Start()
    {
        string nickName = DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname);
        string tips = DataSingleton<LocalizationMgr>.instance.GetValue("[ffe186]{0}[-],很遗憾挑战失败，你们失去了一位队友……\n新的敌人出现了，战斗即将开始！", nickName);
        label.text = tips;
    }
}
