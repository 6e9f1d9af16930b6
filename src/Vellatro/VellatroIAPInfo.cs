using System.Collections.Generic;
using MiniJSON;

namespace Vellatro
{
    /// <summary>
    /// Purchase parameters handed to the SDK as JSON.
    /// </summary>
    public class VellatroIAPInfo
    {
        /// <summary>
        /// platform is not written by ToJson, so it never reaches the SDK through this path.
        /// </summary>
        public int platform;

        //*** 必填 ***/
        /// <summary>
        /// 充值商品名称 eg:"100钻石"
        /// </summary>
        public string productName;

        /// <summary>
        /// 描述参数,需要渠道自行提供
        /// </summary>
        public string desc;

        /// <summary>
        /// 充值商品详细 eg:"充值100钻石"
        /// </summary>
        public string productDesc;

        /// <summary>
        /// 游戏币/实际游戏货币 eg:"100" or "充值1000元"
        /// </summary>
        public string exchangeRatio;

        /// <summary>
        /// 订单ID
        /// </summary>
        public string orderId;

        /// <summary>
        /// 角色ID
        /// </summary>
        public string roleId;

        /// <summary>
        /// 角色名称
        /// </summary>
        public string roleName;

        /// <summary>
        /// 角色等级
        /// </summary>
        public string grade;

        /// <summary>
        /// 游戏自定义的商品ID
        /// </summary>
        public string subject;

        /// <summary>
        /// 服务器编号
        /// </summary>
        public string serverId;

        /// <summary>
        /// 服务器名称
        /// </summary>
        public string serverName;

        //*** 互斥 ***/
        /// <summary>
        /// 游戏内货数量 ,"666"
        /// </summary>
        public string goodsCount;

        //*** 非必填 ***/
        /// <summary>
        /// 回调地址
        /// </summary>
        public string notifyUrl;

        /// <summary>
        /// 透传参数
        /// </summary>
        public string extraInfo;
        /// <summary>
        /// 价格
        /// </summary>
        public string price;


        /// <summary>
        /// All fifteen keys are always emitted, null fields as JSON null, since Dictionary.Add with
        /// distinct keys never drops one. A field changed or added here needs the matching key
        /// added by hand; the order of Add calls is the key order in the output.
        /// </summary>
        public string ToJson()
        {
            var dic = new Dictionary<string, object>();

            dic.Add("productName", productName);
            dic.Add("desc", desc);
            dic.Add("productDesc", productDesc);
            dic.Add("exchangeRatio", exchangeRatio);
            dic.Add("orderId", orderId);
            dic.Add("roleId", roleId);
            dic.Add("roleName", roleName);
            dic.Add("grade", grade);
            dic.Add("subject", subject);
            dic.Add("serverId", serverId);
            dic.Add("serverName", serverName);
            // goodsCount is marked as mutually exclusive, yet it is serialized alongside the other
            // fields regardless.
            dic.Add("goodsCount", goodsCount);
            dic.Add("notifyUrl", notifyUrl);
            dic.Add("extraInfo", extraInfo);
            dic.Add("price", price);

            var ret = Json.Serialize(dic);
            return ret;
        }
    }
}
