/*
 * Plain data holders for ships in a resource-looting mode. RobShipData and RobShipInfo carry
 * resource amounts, start times, durations in hours, hero strings and loot log lists, and ShipData
 * holds only cid. None of these classes has behavior or default values beyond the field defaults.
 */
using System.Collections.Generic;

public class RobShipData
{
    public int id;
    public int cid;
    public int state;
    public int currentRes;
    public int totalRes;
    public long startTime;
    public bool isLooting;
    public int hours;
    public string heros;
    public bool needView;// 是否需要询问
    public int index;// 玩家飞船编号
    public string head;// 玩家头像
    public string level; // 等级
    public List<object> logs; //掠夺日志
    public int sword;
    public long disappearTime;// 消失时间
    public int way;
}

public class RobShipInfo
{
    public int id;
    public int cid;
    public int currentRes;
    public int totalRes;
    public long startTime;
    public int hours;
    public string nickname;
    public int level;
    public int sword;
    public string roles;
    public int lootRes;

    public List<object> logs; //掠夺日志
    public string robHeros;
}

public class ShipData
{
    public int cid;
}
