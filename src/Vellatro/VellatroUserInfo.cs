/*
 * Holds role statistics as strings and serializes them with MiniJSON into one JSON object whose
 * keys match the field names.
 */
using System.Collections.Generic;
using MiniJSON;

namespace Vellatro
{
    /// <summary>
    /// 详细用户数据，作为统计用
    /// NOTE 4.0以上新版本用户系统数据统计
    /// </summary>
    public class VellatroUserInfo
    {
        //*** 必填 ***/
        public string sdkUid; //12345
        public string sdkName; //demo
        public string typeid; //0，[0:创建角色；1：角色升级；2：角色退出]
        public string roleId; //role_id_001
        public string roleName; //role_name_001
        public string roleLevel; //role_level_001
        public string zoneId; //1
        public string zoneName; //2
        public string balance; // "10000000",//用户余额
        public string vip; //"8",,//vip等级
        public string partyName; // "工会",//工会名称
        public string regtime; //时间戳

        /// <summary>
        /// All twelve fields are always added, so unset ones still appear as keys. Dictionary.Add
        /// cannot throw on duplicates here because every key is a distinct literal.
        /// </summary>
        public string ToJson()
        {
            var dic=new Dictionary<string, object>();
            dic.Add("sdkUid",sdkUid);
            dic.Add("sdkName",sdkName);
            dic.Add("typeid",typeid);
            dic.Add("roleId",roleId);
            dic.Add("roleName",roleName);
            dic.Add("roleLevel",roleLevel);
            dic.Add("zoneId",zoneId);
            dic.Add("zoneName",zoneName);
            dic.Add("balance",balance);
            dic.Add("vip",vip);
            dic.Add("partyName",partyName);
            dic.Add("regtime",regtime);

            var ret = Json.Serialize(dic);
            return ret;
        }
    }
}
