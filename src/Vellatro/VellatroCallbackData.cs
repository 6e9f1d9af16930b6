/*
 * Hold the results of platform callbacks. SetNormalValue fills status and msg from a deserialized
 * dictionary; it throws if either key is missing or if status is not an integer. The login and
 * purchase subclasses only add string fields of their own.
 */
using System.Collections.Generic;
using UnityEngine;
using Vellatro;

namespace Vellatro
{
    public class CallbackNormalData
    {
        public int status;
        public string msg;


        public void SetNormalValue(Dictionary<string, object> result)
        {

            status = int.Parse(result["status"].ToString());
            msg = result["msg"].ToString();
        }
    }
    public class CallbackLoginData : CallbackNormalData
    {

        public string extra;
        public string gameId;
        public string platformId;
        public string sessionId;


    }

    public class CallbackIAPData : CallbackNormalData
    {

        public string orderId;
        public string serverId;
        public string extraInfo;
        public string errorDetail;
    }
}
