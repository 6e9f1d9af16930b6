/*
 * Builds role and server reports for iOS. Each report reads player and server data from the
 * UserMgr, ServiceManager, VipMgr, ChannelDataMgr or FirstInitData singletons, fills a Dictionary
 * and serializes it with MiniJSON. LoginGameServer, XQcreateRole and XQuploadGameData act only
 * when serverSetting.Operator is "3", and CXsubmitRoleInforWithServerid only when it is "4".
 * SubmitIOSUserInfo has no Operator check and writes its values to the log before building its
 * JSON.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class VellatroManager_iOS : MonoSingleton<VellatroManager_iOS>
{
    public void Init()
    {
    }

    public void Login()
    {
    }

    public void Logout()
    {
    }

    // 切换账号
    public void SwitchAccount()
    {
    }

    public string GetIp()
    {
        string data = string.Empty;
        return data;
    }

    /// <summary>
    /// The JSON keys are sid, roleid, rolename, level and gold. username and roleId both read
    /// UserKey.uid, so they always hold the same value.
    /// </summary>
    public void SubmitIOSUserInfo(Vellatro.VellatroUserInfo userInfo)
    {
        //uid	分配给用户的userid
        //username	玩家的登录账号

        string uid = MonoSingleton<FirstInitData>.instance.sdkUid;
        string username = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid);
        //sid	服务器id
        //roleId	角色编号
        //rolename	角色名字（若无名字时，传“null”）
        //level	角色级别
        //gold	角色游戏内货币 (元宝)
        string sid = MonoSingleton<ServiceManager>.instance.currentServiceData.id;
        string roleId = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid);
        // nickname goes through ToString, which selects the string-keyed form of GetValue; level
        // and gold are turned into strings before they enter the dictionary.
        string rolename = DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname.ToString());
        string level = DataSingleton<UserMgr>.instance.GetLevel().ToString();
        string gold = DataSingleton<UserMgr>.instance.GetDiam().ToString();

        Debuger.Log("-------------------------------SubmitUserInfo-----------------------userid : " + uid + "  username :" + username + "  serverid  :" + sid + "  roleid: " + roleId + "  rolename: " +
            rolename + "  gold: " + gold + "  level: " + level);

        Dictionary<string, object> d1 = new Dictionary<string, object>();
        d1.Add("sid", sid);
        d1.Add("roleid", roleId);
        d1.Add("rolename", rolename);
        d1.Add("level", level);
        d1.Add("gold", gold);

        string json = MiniJSON.Json.Serialize(d1);
    }



    /// <summary>
    /// Builds the payload only for Operator "3". notifyURL is looked up in ChannelDataMgr by
    /// serverSetting.ios_ChannelId, so that id must be set before this call.
    /// </summary>
    public void LoginGameServer()
    {
        if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "3")
        {
            Debug.Log("loginGameServer AssetBundleLoadMgr.instance.serverSetting.Operator=" + MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator);
            //serverid	服务器编号
            //number

            //serverName	服务器名称
            //string

            //notifyURL	支付回调的CP URL
            //string
            Dictionary<string, object> d1 = new Dictionary<string, object>();
            // The server id goes in under the key "numberWithInt", exactly as read from
            // currentServiceData.id, with no conversion.
            d1.Add("numberWithInt", MonoSingleton<ServiceManager>.instance.currentServiceData.id);
            d1.Add("serverName", MonoSingleton<ServiceManager>.instance.currentServiceData.name);
            d1.Add("notifyURL", DataSingleton<ChannelDataMgr>.instance.GetNotifyURLByChannelIDs(MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.ios_ChannelId));

            string json = MiniJSON.Json.Serialize(d1);

            Debug.Log("loginGameServer json=" + json);
        }


    }


    /// <summary>
    /// 创建角色
    /// </summary>
    public void XQcreateRole()
    {
        // Builds three keys: roleId and roleName from UserMgr, and serverid from the current
        // server. Nothing is built for any other Operator value.
        if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "3")
        {
            Debug.Log("XQcreateRole AssetBundleLoadMgr.instance.serverSetting.Operator=" + MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator);
            //roleId	游戏角色Id	String
            //roleName	游戏角色名称
            //String
            //serverid	服务器编号	int

            Dictionary<string, object> d1 = new Dictionary<string, object>();
            d1.Add("roleId", DataSingleton<UserMgr>.instance.GetValue(UserKey.uid));
            d1.Add("roleName", DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname));
            d1.Add("serverid", MonoSingleton<ServiceManager>.instance.currentServiceData.id);

            string json = MiniJSON.Json.Serialize(d1);

            Debug.Log("XQcreateRole json=" + json);
        }

    }
    /// <summary>
    /// 角色信息上报
    /// </summary>
    public void XQuploadGameData()
    {


        // Builds eight keys. The guild name under "uni" and the VIP level under "vipLevel" are
        // added as returned, with no placeholder for an empty guild name.
        if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "3")
        {
            Debug.Log("XQuploadGameData AssetBundleLoadMgr.instance.serverSetting.Operator=" + MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator);
            //serverId	服务器Id	String
            //serverName	服务器名称	String
            //roleId	角色ID	String
            //roleName	角色名称	String
            //roleLevel	角色等级	String
            //uni	角色帮会	String
            //vipLevel	角色VIP等级	String
            //balance	角色拥有的游戏币	String
            Dictionary<string, object> d1 = new Dictionary<string, object>();
            d1.Add("serverId", MonoSingleton<ServiceManager>.instance.currentServiceData.id);
            d1.Add("serverName", MonoSingleton<ServiceManager>.instance.currentServiceData.name);
            d1.Add("roleId", DataSingleton<UserMgr>.instance.GetValue(UserKey.uid));
            d1.Add("roleName", DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname));
            d1.Add("roleLevel", DataSingleton<UserMgr>.instance.GetLevel());
            d1.Add("uni", DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName));
            d1.Add("vipLevel", DataSingleton<VipMgr>.instance.VipLevel());
            // balance reads UserKey.recharge, the same source the Android reports use for their
            // balance key.
            d1.Add("balance", DataSingleton<UserMgr>.instance.GetValue(UserKey.recharge));

            string json = MiniJSON.Json.Serialize(d1);

            Debug.Log("XQuploadGameData json=" + json);
        }

    }

    /// <summary>
    /// Runs only for Operator "4". Its six keys pair the server's id and name with the role's uid
    /// as charid, plus its nickname, its level and the stored regtime value as roletime.
    /// </summary>
    public void CXsubmitRoleInforWithServerid()
    {

        //charid	角色Id
        //nickname	账号名称
        //rolename	角色名称
        //rolelevel	角色等级
        //roletime	成为该角色的累计时间(秒)

        if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "4")
        {
            Debug.Log("CXsubmitRoleInforWithServerid AssetBundleLoadMgr.instance.serverSetting.Operator=" + MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator);
            Dictionary<string, object> d1 = new Dictionary<string, object>();
            d1.Add("serverid", MonoSingleton<ServiceManager>.instance.currentServiceData.id);
            d1.Add("serverName", MonoSingleton<ServiceManager>.instance.currentServiceData.name);
            d1.Add("charid", DataSingleton<UserMgr>.instance.GetValue(UserKey.uid));
            d1.Add("rolename", DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname));
            d1.Add("rolelevel", DataSingleton<UserMgr>.instance.GetLevel());
            d1.Add("roletime", DataSingleton<UserMgr>.instance.GetValue(UserKey.regtime));
         

            string json = MiniJSON.Json.Serialize(d1);

            Debug.Log("CXsubmitRoleInforWithServerid json=" + json);
        }
    }

    /// <summary>
    /// Overrides the MonoSingleton release hook and only passes the call on to the base
    /// implementation.
    /// </summary>
    protected override void OnRelease()
    {
        base.OnRelease();
    }
}
