/*
 * Fills a lobby name plate's labels and VIP badge from a LobbyAIData. For the plate flagged
 * isPlayer, the "UpdateSummonerInformation" message rebuilds that data from the local user's
 * managers and runs Init again.
 */
using UnityEngine;
public class LobbyHeroInfo : MonoBehaviour
{
    public UILabel lv;
    public UILabel name;
    public UILabel guildName;
    public UILabel vip;
    public UILabel title;
    public UISprite VipIcon;
    [System.NonSerialized]
    public bool isPlayer = false;
   
    void Awake()
    {
        Messenger.AddListener("UpdateSummonerInformation", UpdateSummonerInformation);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("UpdateSummonerInformation", UpdateSummonerInformation);
    }


    public void Init(LobbyAIData lobbyAiData)
    {
        name.text = lobbyAiData.nickname;
        if(!string.IsNullOrEmpty(lobbyAiData.guildName)){
            // The guild is wrapped in angle brackets, e.g. "Foo" shows as "<Foo>".
            guildName.text = "<" + lobbyAiData.guildName + ">";
        }else{
            guildName.text=string.Empty;
        }
        if (!string.IsNullOrEmpty(lobbyAiData.titleId))
        {
            title.text = DataSingleton<TitleMgr>.instance._GetValueByPropertyName(lobbyAiData.titleId, TitleKey.name);
            string color = DataSingleton<TitleMgr>.instance._GetValueByPropertyName(lobbyAiData.titleId, TitleKey.resource);
            // The title's colour comes from its resource field.
            Tools.SetTitleColor(color,ref title);
        }
        else {
            title.text=string.Empty;
        } 

        // The VIP label is always cleared; only the icon shows the level.
        vip.text=string.Empty;
        // Levels go in tiers of three: 1–3 white, 4–6 green, 7–9 blue, 10–12 purple, 13–15 yellow;
        // values outside 0–15 leave the sprite as it was.
        if (lobbyAiData.vip == 0)
        {
            vip.text = string.Empty;
            VipIcon.spriteName = "AAAACCCCC";
        }
        else if (lobbyAiData.vip >= 1 && lobbyAiData.vip <= 3)
        {
            VipIcon.spriteName = "vip_white";
        }
        else if (lobbyAiData.vip >= 4 && lobbyAiData.vip <= 6)
        {
            VipIcon.spriteName = "vip_green";
        }
        else if (lobbyAiData.vip >= 7 && lobbyAiData.vip <= 9)
        {
            //蓝VIP
            VipIcon.spriteName = "vip_blue";
        }
        else if (lobbyAiData.vip >= 10 && lobbyAiData.vip <= 12)
        {
            //紫VIP
            VipIcon.spriteName = "vip_purple";
        }
        else if (lobbyAiData.vip >= 13 && lobbyAiData.vip <= 15)
        {
            VipIcon.spriteName = "vip_yellow";
        }
    }

    public void UpdateSummonerInformation()
    {
        if (!isPlayer)
        {
            return;
        }
        LobbyAIData lobbyAiData = new LobbyAIData();
        lobbyAiData.lv = DataSingleton<UserMgr>.instance.GetLevel();
        lobbyAiData.nickname = DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname.ToString());
        lobbyAiData.guildName = DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName.ToString());
        string titleIdStr = DataSingleton<UserMgr>.instance.GetValue(UserKey.titleId.ToString());
        // A title id of "0" means no title; it becomes empty so Init clears the title label.
        if (titleIdStr != "0")
        {
            lobbyAiData.titleId = titleIdStr;
        }
        else
        {
            lobbyAiData.titleId = string.Empty;
        }
        lobbyAiData.vip = DataSingleton<VipMgr>.instance.VipLevel();
        Init(lobbyAiData);
    }
}
