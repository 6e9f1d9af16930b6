/*
 * Drives the lobby scene: it fills the castellan statues from server data, keeps pools of hidden
 * model and info objects for reuse, and limits how many models are shown at once. Awake collects
 * the hero and NPC controllers, batches the static scenery, shows or hides Panda by login channel,
 * and subscribes to the "RefreshCastellanStatue" message that OnDestroy unsubscribes. Other lobby
 * code takes objects with PoorModel and PoorInfo, hands them back with AddPoorModel and
 * AddPoorInfo, and checks CanAddModel, which rests on the counter those pool calls change.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

public class LobbyWorldControl : MonoBehaviour
{
    /// <summary>
    /// Awake clears this list and refills it from the children of "otherHeros", so anything
    /// assigned in the inspector is dropped.
    /// </summary>
    public List<LobbyAIControl> otherHeroList;
    /// <summary>
    /// Awake rebuilds this list from the children of "Npc", in child order.
    /// </summary>
    public List<LobbyAIControl> npcList = new List<LobbyAIControl>();

    public LobbyPageTrigger[] pageTrigger;
    /// <summary>
    /// RefreshCastellanStatue fills indices 0 to 4 from "fpStatue", "lvStatue", "guildStatue",
    /// "honourStatue" and "battleStatue" in that order; any later index always gets an empty model
    /// name.
    /// </summary>
    public List<CastellanStatueModel> castellanStatue;

    /// <summary>
    /// These three textures are passed unchanged to every InitStatueModel call.
    /// </summary>
    public Texture Node_4750;
    public Texture Node_4916;
    public Texture Node_2782;

    public Transform pageMissionPos;
    public Transform pagePvpPos;
    public Transform pageActivityPos;
    public GameObject staticRoot;

    public GameObject Panda;
    /// <summary>
    /// Rises by one on each PoorModel call and falls by one on each AddPoorModel call, never below
    /// zero; CanAddModel compares it with maxShowModelNum.
    /// </summary>
    int curShowNum = 0;
    int maxShowModelNum = 15;


    /// <summary>
    /// Pooled inactive models keyed by model name; each list is used first-in, first-out because
    /// PoorModel takes element 0.
    /// </summary>
    Dictionary<string, List<GameObject>> poorModels = new Dictionary<string, List<GameObject>>();
    List<GameObject> poorInfos = new List<GameObject>();
    void Awake()
    {
        // Paired with the RemoveListener in OnDestroy so a destroyed lobby is not called back.
        Messenger<Dictionary<string, object>>.AddListener("RefreshCastellanStatue", RefreshCastellanStatue);
        // Combines the static meshes under staticRoot into batches once, when the scene starts.
        StaticBatchingUtility.Combine(staticRoot);
        string sdkLoginData = FirstInitData.instance.sdkLoginData;
        // The "as" cast leaves deserialize null when the login data is not a JSON object, which
        // the check below handles by hiding Panda.
        Dictionary<string, object> deserialize = Json.Deserialize(sdkLoginData) as Dictionary<string, object>;

        string targetchannelId = DataSingleton<ConstantMgr>.instance.GetValue("MeiZuChannelId").ToString();
        // Panda is shown only when the login data has a "channelId" whose text equals the
        // configured channel id; otherwise it is hidden.
        if (deserialize != null && deserialize.ContainsKey("channelId") && deserialize["channelId"].ToString() == targetchannelId)
        {
            Panda.SetActive(true);
        }
        else
        {
            Panda.SetActive(false);
        }


        // transform.Find returns null when no child is named "otherHeros", so childCount would
        // throw; the same holds for "Npc" below.
        Transform otherHeros = transform.Find("otherHeros");
        otherHeroList.Clear();
        for (int i = 0; i < otherHeros.childCount; i++)
        {
            // GetComponent returns null for a child without LobbyAIControl, and that null is still
            // added to the list.
            LobbyAIControl hero = otherHeros.GetChild(i).GetComponent<LobbyAIControl>();
            otherHeroList.Add(hero);
        }

        Transform npcs = transform.Find("Npc");
        npcList.Clear();
        for (int i = 0; i < npcs.childCount; i++)
        {
            LobbyAIControl npc = npcs.GetChild(i).GetComponent<LobbyAIControl>();
            npcList.Add(npc);


        }
    }
    void OnDestroy()
    {
        Messenger<Dictionary<string, object>>.RemoveListener("RefreshCastellanStatue", RefreshCastellanStatue);
    }
    /// <summary>
    /// Rebuilds every castellan statue from the message data, once the lobby page has reset its
    /// castellan info.
    /// </summary>
    private void RefreshCastellanStatue(Dictionary<string, object> data)
    {
        // Returns without touching the statues while no main page or lobby page exists.
        if (!MainPageMgr.IsExist() || MainPageMgr.instance.pageLobby == null)
        {
            return;
        }
        MainPageMgr.instance.Context.pageLobby.ResetCastellanInfos();
        // One LobbyAIData is created before the loop and passed to every statue; each matched
        // index writes its uid, nickname, lv, guild name and title over the fields.
        LobbyAIData currentCastelAi = new LobbyAIData();
        for (int i = 0; i < castellanStatue.Count; i++)
        {
            // Stays empty when the statue's key or its "head" entry is missing, so InitStatueModel
            // is still called with no model.
            string modelName = string.Empty;
            if (i == 0)
            {
                if (data.ContainsKey("fpStatue"))
                {
                    Dictionary<string, object> fpStatue = data["fpStatue"] as Dictionary<string, object>;
                    if (fpStatue.ContainsKey("head"))
                    {
                        string headStr = fpStatue["head"].ToString();
                        // The skin id is the part after the first '&': for a head of "a&1203",
                        // skinIdStr is "1203". A head without '&' makes the [1] index throw.
                        string skinIdStr = headStr.Split('&')[1];
                        currentCastelAi.uid = fpStatue[UserKey.uid.ToString()].ToString();
                        currentCastelAi.nickname = fpStatue[UserKey.nickname.ToString()].ToString();
                        // int.Parse throws if "lv" is not an integer string.
                        currentCastelAi.lv = int.Parse(fpStatue["lv"].ToString());
                        currentCastelAi.guildName = fpStatue[UserKey.guildName.ToString()].ToString();
                        currentCastelAi.titleId = "101502";
                        modelName =
                            DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinIdStr, HeroSkinKey.model);
                    }
                }
            }
            if (i == 1)
            {
                if (data.ContainsKey("lvStatue"))
                {
                    Dictionary<string, object> lvStatue = data["lvStatue"] as Dictionary<string, object>;
                    if (lvStatue.ContainsKey("head"))
                    {
                        string headStr = lvStatue["head"].ToString();
                        string skinIdStr = headStr.Split('&')[1];
                        currentCastelAi.uid = lvStatue[UserKey.uid.ToString()].ToString();
                        currentCastelAi.nickname = lvStatue[UserKey.nickname.ToString()].ToString();
                        currentCastelAi.lv = int.Parse(lvStatue["lv"].ToString());
                        currentCastelAi.guildName = lvStatue[UserKey.guildName.ToString()].ToString();
                        currentCastelAi.titleId = "102502";
                        modelName =
                            DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinIdStr, HeroSkinKey.model);
                    }
                }
            }
            if (i == 2)
            {
                if (data.ContainsKey("guildStatue"))
                {
                    Dictionary<string, object> guildStatue = data["guildStatue"] as Dictionary<string, object>;
                    if (guildStatue.ContainsKey("head"))
                    {
                        string headStr = guildStatue["head"].ToString();
                        string skinIdStr = headStr.Split('&')[1];
                        currentCastelAi.uid = guildStatue[UserKey.uid.ToString()].ToString();
                        currentCastelAi.nickname = guildStatue[UserKey.nickname.ToString()].ToString();
                        currentCastelAi.lv = int.Parse(guildStatue["lv"].ToString());
                        currentCastelAi.guildName = guildStatue[UserKey.guildName.ToString()].ToString();
                        currentCastelAi.titleId = "305501";
                        modelName =
                            DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinIdStr, HeroSkinKey.model);
                    }
                }
            }
            if (i == 3)
            {
                if (data.ContainsKey("honourStatue"))
                {
                    Dictionary<string, object> honourStatue = data["honourStatue"] as Dictionary<string, object>;
                    if (honourStatue.ContainsKey("head"))
                    {
                        string headStr = honourStatue["head"].ToString();
                        string skinIdStr = headStr.Split('&')[1];
                        currentCastelAi.uid = honourStatue[UserKey.uid.ToString()].ToString();
                        currentCastelAi.nickname = honourStatue[UserKey.nickname.ToString()].ToString();
                        currentCastelAi.lv = int.Parse(honourStatue["lv"].ToString());
                        currentCastelAi.guildName = honourStatue[UserKey.guildName.ToString()].ToString();
                        currentCastelAi.titleId = "103502";
                        modelName =
                            DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinIdStr, HeroSkinKey.model);
                    }
                }
            }
            if (i == 4)
            {
                if (data.ContainsKey("battleStatue"))
                {
                    Dictionary<string, object> battleStatue = data["battleStatue"] as Dictionary<string, object>;
                    if (battleStatue.ContainsKey("head"))
                    {
                        string headStr = battleStatue["head"].ToString();
                        string skinIdStr = headStr.Split('&')[1];
                        currentCastelAi.uid = battleStatue[UserKey.uid.ToString()].ToString();
                        currentCastelAi.nickname = battleStatue[UserKey.nickname.ToString()].ToString();
                        currentCastelAi.lv = int.Parse(battleStatue["lv"].ToString());
                        currentCastelAi.guildName = battleStatue[UserKey.guildName.ToString()].ToString();
                        currentCastelAi.titleId = "104502";
                        modelName =
                            DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinIdStr, HeroSkinKey.model);
                    }
                }
            }
            // Runs for every statue index, whether or not data was found for it.
            castellanStatue[i].InitStatueModel(i, modelName, currentCastelAi,
				Node_4750, Node_4916, Node_2782);
        }
    }

    /// <summary>
    /// Takes the oldest pooled model for modelName, or returns null when there is none; a returned
    /// object is still inactive and parented to this transform.
    /// </summary>
    public GameObject PoorModel(string  modelName)
    {
        // The counter rises even when the pool has nothing to give, so a caller that then creates
        // a new model is counted as well.
        curShowNum += 1;
        if (poorModels.ContainsKey(modelName))
        {
            if (poorModels[modelName].Count!=0)
            {
                GameObject obj = poorModels[modelName][0];
                poorModels[modelName].RemoveAt(0);
                return obj;
            }
            return null;
        }
        return null;
    }

    /// <summary>
    /// Returns a model to its name's pool, creating the list the first time that name is seen.
    /// </summary>
    public void AddPoorModel(GameObject model,string modelName)
    {
        // The zero floor keeps CanAddModel working when more models are returned than were taken.
        if(curShowNum>0)curShowNum -= 1;
        if (poorModels.ContainsKey(modelName))
        {
            poorModels[modelName].Add(model);
        }
        else
        {
            poorModels.Add(modelName, new List<GameObject>());
            poorModels[modelName].Add(model);
        }
        // Reparenting before deactivating keeps pooled models under the lobby object.
        model.transform.parent = this.transform;
        model.SetActive(false);
    }

    /// <summary>
    /// Unlike PoorModel, this activates the object it returns and does not change curShowNum.
    /// </summary>
    public GameObject PoorInfo()
    {
        if (poorInfos.Count != 0)
        {
            GameObject obj = poorInfos[0];
            poorInfos.RemoveAt(0);
            obj.SetActive(true);
            return obj;
        }
        return null;
    }

    /// <summary>
    /// Deactivates the info object and appends it to the back of the pool.
    /// </summary>
    public void AddPoorInfo(GameObject info)
    {
        poorInfos.Add(info);
        info.SetActive(false);
    }

    /// <summary>
    /// Forwards to the lobby page so it can build the info display for that AI.
    /// </summary>
    public void InitInfo(LobbyAIData lobbyAiData, LobbyAIControl lobbyAiControl)
    {
        MainPageMgr.instance.Context.pageLobby.InitInfo(lobbyAiData, lobbyAiControl);
    }

    /// <summary>
    /// With maxShowModelNum at 15, after 15 PoorModel calls and no returns curShowNum is 15 and
    /// this returns false; one AddPoorModel makes it true again.
    /// </summary>
    public bool CanAddModel()
    {
        return curShowNum < maxShowModelNum;
    }
}
