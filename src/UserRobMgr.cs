using System.Collections.Generic;

public class UserRobMgr : DataSingleton<UserRobMgr>
{
    public List<RobShipData> myShipsData = new List<RobShipData>();
    public List<RobShipData> otherShipsData = new List<RobShipData>();

    public int remainRefreshTimes;//剩余刷新次数
    public int remainOutShipTimes;//剩余派出舰船次数
    public int remainRobTimes;//剩余掠夺次
    public int getCurShip;
    public int getCurShipId;
    public List<string> UpHeros = new List<string>();
    public string robHeros;

    /// <summary>
    /// 获得舰船
    /// </summary>
    /// <param name="value"></param>
    public void GetShips(Dictionary<string, object> value)
    {
        List<object> _myList = value["myShips"] as List<object>;
        myShipsData.Clear();
        for (int i = 0; i < _myList.Count; i++)
        {
            Dictionary<string, object> _dic = _myList[i] as Dictionary<string, object>;
            if (_dic.Count == 0)
            {
                myShipsData.Add(null);
                continue;
            }
            RobShipData _rd = new RobShipData();
            SetShipData(_rd, _dic);
            myShipsData.Add(_rd);
        }

        _myList = value["otherShips"] as List<object>;
        otherShipsData.Clear();
        for (int i = 0; i < _myList.Count; i++)
        {
            Dictionary<string, object> _dic = _myList[i] as Dictionary<string, object>;
            if (_dic.Count == 0)
            {
                otherShipsData.Add(null);
                continue;
            }
            RobShipData _rd = new RobShipData();
            SetShipData(_rd, _dic);
            otherShipsData.Add(_rd);
        }
        remainRefreshTimes = int.Parse(value["leftRefresh"].ToString());
        remainOutShipTimes = int.Parse(value["leftAirShip"].ToString());
        remainRobTimes = int.Parse(value["leftLoot"].ToString());
    }

    private void SetShipData(RobShipData tsd, Dictionary<string, object> dic)
    {
        tsd.state = int.Parse(dic["state"].ToString());
        tsd.cid = int.Parse(dic["cid"].ToString());
        tsd.id = int.Parse(dic["id"].ToString());
        tsd.currentRes = int.Parse(dic["currentRes"].ToString());
        tsd.totalRes = int.Parse(dic["totalRes"].ToString());
        tsd.startTime = long.Parse(dic["startTime"].ToString());

        tsd.isLooting = dic["isLooting"].ToString() == "1";

        tsd.hours = int.Parse(DataSingleton<AirShipMgr>.instance._GetValueByPropertyName(tsd.cid + string.Empty, AirShipKey.hour + string.Empty));

        tsd.heros = dic["heros"].ToString();
        tsd.needView = dic["needView"].ToString() == "1";
        tsd.head = dic["head"].ToString();
        tsd.level = dic["lv"].ToString();
        tsd.index = int.Parse(dic["position"].ToString());
        tsd.logs = dic["lootRecords"] as List<object>;
        tsd.sword = int.Parse(dic["sword"].ToString());
        if (dic.ContainsKey("disappearTime"))
        {
            tsd.disappearTime = System.Convert.ToInt64(dic["disappearTime"].ToString());
        }
        if (dic.ContainsKey("line"))
        {
            tsd.way = int.Parse(dic["line"].ToString());
        }

    }

    /// <summary>
    /// 刷新舰船
    /// </summary>
    /// <param name="value"></param>
    public void RefreshShips(Dictionary<string, object> value)
    {
        ShipData _sd = new ShipData();
        _sd.cid = int.Parse(value["cid"].ToString());
        DataSingleton<UserMgr>.instance.UpdateUserProperty(value["cost"] as Dictionary<string, object>);
        Messenger<ShipData>.Broadcast("RefreshShips", _sd);
    }
    /// <summary>
    /// 刷新其他玩家的舰船
    /// </summary>
    /// <param name="value"></param>
    public void RefreshOtherShips(Dictionary<string, object> value)
    {
        DataSingleton<UserMgr>.instance.UpdateUserProperty(value["cost"] as Dictionary<string, object>);

        List<object> _myList = value["otherShips"] as List<object>;
        otherShipsData.Clear();
        for (int i = 0; i < _myList.Count; i++)
        {
            Dictionary<string, object> _dic = _myList[i] as Dictionary<string, object>;
            if (_dic.Count == 0)
            {
                otherShipsData.Add(null);
                continue;
            }
            RobShipData _rd = new RobShipData();
            SetShipData(_rd, _dic);
            otherShipsData.Add(_rd);
        }
        remainRefreshTimes--;
        Messenger.Broadcast("GetOtherShips");
    }
    /// <summary>
    /// 花钻获得高级舰船
    /// </summary>
    /// <param name="value"></param>
    public void GetHighScaleShips(Dictionary<string, object> value)
    {

        ShipData _sd = new ShipData();
        _sd.cid = int.Parse(value["cid"].ToString());

        DataSingleton<UserMgr>.instance.UpdateUserProperty(value["cost"] as Dictionary<string, object>);
        Messenger<ShipData>.Broadcast("GetHighScaleShips", _sd);
    }

    /// <summary>
    /// 派出舰船
    /// </summary>
    /// <param name="value"></param>
    public void OutShip(Dictionary<string, object> value)
    {
        RobShipData _rd = new RobShipData();
        SetShipData(_rd, value);
        SetMyShip(_rd);
        remainOutShipTimes--;
        Messenger<RobShipData>.Broadcast("OutShip", _rd);
    }

    /// <summary>
    /// 掠夺他人舰船
    /// </summary>
    /// <param name="value"></param>
    public void RobShip(Dictionary<string, object> value)
    {
        bool _succ = value["succ"].ToString() == "1";
        if (!_succ)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("此舰船不能掠夺！"));
            return;
        }
        Messenger.Broadcast("RobShip");

    }
    /// <summary>
    /// 掠夺成功得到资源
    /// </summary>
    /// <param name="value"></param>
    public void SuccessRobGetRes(Dictionary<string, object> value)
    {
        Dictionary<string, object> _reward = value["rewards"] as Dictionary<string, object>;
        remainRobTimes = int.Parse(value["lootAirShipCount"].ToString());
        StartCoroutine(MonoSingleton<LevelManager>.instance.BringRobSuccess(_reward));
    }
    /// <summary>
    /// 获得掠夺记录
    /// </summary>
    /// <param name="list"></param>
    public void GetRobLog(List<object> list)
    {
        Messenger<List<object>>.Broadcast("GetRobLog", list);
    }
    /// <summary>
    /// 获得舰船信息
    /// </summary>
    /// <param name="value"></param>
    public void GetShipInfo(Dictionary<string, object> value)
    {
        RobShipInfo _rsi = new RobShipInfo();
        _rsi.id = int.Parse(value["id"].ToString());
        _rsi.cid = int.Parse(value["cid"].ToString());
        _rsi.currentRes = int.Parse(value["currentRes"].ToString());
        _rsi.totalRes = int.Parse(value["totalRes"].ToString());
        _rsi.startTime = long.Parse(value["startTime"].ToString());
        _rsi.hours = int.Parse(DataSingleton<AirShipMgr>.instance._GetValueByPropertyName(_rsi.cid + string.Empty, AirShipKey.hour + string.Empty));
        _rsi.nickname = value["nickname"].ToString();
        _rsi.level = int.Parse(value["level"].ToString());
        _rsi.roles = value["roles"].ToString();
        _rsi.logs = value["lootRecords"] as List<object>;
        _rsi.lootRes = int.Parse(value["lootRes"].ToString());
        _rsi.sword = int.Parse(value["sword"].ToString());
        if (value.ContainsKey("heros"))
        {
            _rsi.robHeros = value["heros"].ToString();
        }
        Messenger<RobShipInfo>.Broadcast("GetShipInfo", _rsi);
    }
    /// <summary>
    /// 提取资源
    /// </summary>
    /// <param name="value"></param>
    public void GetShipRes(Dictionary<string, object> value)
    {
        Dictionary<string, object> _reward = value["rewards"] as Dictionary<string, object>;
        DataSingleton<UserMgr>.instance.UpdateAndShowRewards(_reward);
        myShipsData[getCurShip] = null;
        RemoveShip(getCurShipId);
        Messenger.Broadcast("GetMyShips");
        Messenger<int>.Broadcast("RemoveOtherShip", getCurShipId);
    }

    public bool IsUpHero(string id)
    {
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(id, UserRolesKey.cid + string.Empty);
        string heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId + string.Empty);
        return UpHeros.Contains(heroId);
    }

    public void AddHero(string cid)
    {
        string heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId + string.Empty);
        if (!UpHeros.Contains(heroId))
        {
            UpHeros.Add(heroId);
        }
    }

    public bool IsRobHero(string id)
    {
        if (string.IsNullOrEmpty(robHeros))
        {
            return false;
        }
        return robHeros.Contains(id);
    }

    /// <summary>
    /// 添加舰船数据
    /// </summary>
    /// <param name="list"></param>
    public void AddRobShipData(List<object> list)
    {
        List<RobShipData> _rsdList = new List<RobShipData>();
        for (int i = 0; i < list.Count; i++)
        {
            Dictionary<string, object> _dic = list[i] as Dictionary<string, object>;
            RobShipData _rd = new RobShipData();
            SetShipData(_rd, _dic);
            RobShipData _ship = GetTheShip(_rd.id);
            if (_ship != null)
            {
                otherShipsData[otherShipsData.IndexOf(_ship)] = _rd;
            }
            else
            {
                otherShipsData.Add(_rd);
            }
            _rsdList.Add(_rd);
        }
        Messenger<List<RobShipData>>.Broadcast("AdddRobShip", _rsdList);
    }
    /// <summary>
    /// 设置我的舰船
    /// </summary>
    /// <param name="rsd"></param>
    private void SetMyShip(RobShipData rsd)
    {
        myShipsData[rsd.index] = rsd;
    }

    public bool IsMyShip(int id)
    {
        for (int i = 0; i < myShipsData.Count; i++)
        {
            if (myShipsData[i] == null)
                continue;
            if (myShipsData[i].id == id)
            {
                return true;
            }
        }
        return false;
    }

    public string GetOtherShipIds()
    {
        string _ids = string.Empty;
        for (int i = 0; i < otherShipsData.Count; i++)
        {
            if (otherShipsData[i] == null)
                continue;
            _ids += otherShipsData[i].id + string.Empty;
            if (i != otherShipsData.Count - 1)
            {
                _ids += ",";
            }
        }
        return _ids.TrimEnd(',');
    }
    public void RemoveShip(int id)
    {
        for (int i = otherShipsData.Count - 1; i >= 0; i--)
        {
            if (otherShipsData[i] != null && otherShipsData[i].id == id)
            {
                otherShipsData.RemoveAt(i);
            }
        }
    }
    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="list"></param>
    public void RefreshRobResources(List<object> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            Dictionary<string, object> _dic = list[i] as Dictionary<string, object>;
            List<RobShipData> _rd = null;
            int _id = int.Parse(_dic["id"].ToString());
            if (IsMyShip(_id))
            {
                _rd = myShipsData;
            }
            else
            {
                _rd = otherShipsData;
            }
            SetShipData(_rd, _id, int.Parse(_dic["currentRes"].ToString()));
        }
        Messenger.Broadcast("RefreshRobResources");
    }

    private void SetShipData(List<RobShipData> list, int id, int curRes)
    {
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i] != null && list[i].id == id)
            {
                list[i].currentRes = curRes;
                if (list == otherShipsData)
                {
                    if ((list[i].currentRes / (float)list[i].totalRes) < 0.5f)
                    {
                        list.RemoveAt(i);
                    }
                }
            }
        }
    }

    public RobShipData GetTheShip(int id)
    {
        for (int i = 0; i < otherShipsData.Count; i++)
        {
            if (otherShipsData[i] != null && otherShipsData[i].id == id)
            {
                return otherShipsData[i];
            }
        }
        return null;
    }
}


[System.Serializable]
public class DefRankData
{
    public string HeroId = string.Empty;
    public int defpos;
}
