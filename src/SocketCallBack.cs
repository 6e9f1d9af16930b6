/*
 * Handlers for decoded server messages. Each receives its payload as object, casts it to a
 * dictionary and then logs it, broadcasts it, hands it to a manager or updates the scene. Handlers
 * that find an infocode entry show its localized text as a tip and stop there; only without it do
 * they read the nested data map. UserAction and UserUpdate do nothing unless GameCenter.instance
 * exists and is a guild PvP client.
 */
using System.Collections.Generic;

public class SocketCallBack {
    public SocketCallBack()
    {
    }

    public void Test(object datas)
    {
        var _datas = datas as Dictionary<string, object>;
        Debuger.Log("Test:" + _datas["test"]);
    }


    public void BindSocket(object datas)
    {
        var _datas = datas as Dictionary<object, object>;
        if (_datas.ContainsKey("data")) {
            var datasData = _datas["data"] as List<object>;
        }
        if (_datas.ContainsKey("bindID"))
        {
            // ToString lets a numeric id be broadcast the same way as a string one to listeners of
            // OnBindSocket.
            string bindID = _datas["bindID"].ToString();
            Messenger<string>.Broadcast("OnBindSocket", bindID);
        }
        return;
    }

    public void GetChatData(object datas)
    {
        MonoSingleton<UserChatMgr>.instance.HandleData(datas);
    }

    public void PushRedPointInfo(object datas)
    {
    }

    public void ActionPush(object datas)
    {
        Debuger.Log("ActionPush:" + datas);
        var _datas = datas as Dictionary<object, object>;
        if (_datas.ContainsKey("infocode"))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(
                 DataSingleton<LocalizationMgr>.instance.GetValue(
                     _datas["infocode"].ToString()));
            return;
        }

        // Without infocode, the payload must contain a data entry that is a map. Otherwise
        // _datasData is null and ContainsKey throws.
        Dictionary<object, object> _datasData = _datas["data"] as Dictionary<object, object>;
        if (_datasData.ContainsKey("pushActionId"))
        {


            // Parsing the ToString text accepts the id whether it arrived as a boxed int, a long
            // or a string. Text that is not an integer throws FormatException.
            var pushActionId = int.Parse(_datasData["pushActionId"].ToString());

            var sendinfo = _datasData["sendInfo"];
            if (pushActionId == 80000)//认输协议
            {
            }
        }
    }

    public void UserAction(object data)
    {
        if (GameCenter.instance != null && GameCenter.instance.isGuildPvpClient)
        {
            var dic = data as Dictionary<object, object>;
            UnityEngine.Debug.LogWarning("dic:" + MiniJSON.Json.Serialize(dic));
            if (dic.ContainsKey("infocode"))
            {
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(
                     DataSingleton<LocalizationMgr>.instance.GetValue(
                         dic["infocode"].ToString()));
                return;
            }
            var subdic = dic["data"] as Dictionary<object, object>;
            if (subdic.ContainsKey("user") && subdic.ContainsKey("skill") && subdic.ContainsKey("act"))
            {
                var player = (string)subdic["user"];
                // Direct unboxing requires skill and act to arrive as int-tagged values. A long or
                // short there throws InvalidCastException.
                var skill = (int)subdic["skill"];
                var act = (int)subdic["act"];
                GameCenter.sceneMng.UserActionHandler(player, skill, act);
            }
        }
    }

    public void UserUpdate(object data)
    {
        if(GameCenter.instance != null && GameCenter.instance.isGuildPvpClient)
        {
            var dic = data as Dictionary<object, object>;
            UnityEngine.Debug.LogWarning("dic:" + MiniJSON.Json.Serialize(dic));
            if (dic.ContainsKey("infocode"))
            {
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(
                     DataSingleton<LocalizationMgr>.instance.GetValue(
                         dic["infocode"].ToString()));
                return;
            }  
            var subdic = dic["data"] as Dictionary<object, object>;
            // The whole nested data map is handed to the scene manager unchanged.
            GameCenter.sceneMng.UserUpdate(subdic);
        }
    }
}
