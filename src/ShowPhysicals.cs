/*
 * Keeps the main screen's stamina text and timers current. Once per second Update builds the
 * "power/max" string, the fill fraction, a time-until-full string and a time-until-next-point
 * string. Current power and the last recovery timestamp come from UserMgr, and MaxPower comes from
 * ExpMgr's row for the level reached with the user's exp. When a full recovery interval has passed
 * since the timestamp, it sends request "2012" and re-reads power and the maximum. It broadcasts
 * "UpdateSummonerInformation" when the text changes and listens for the same message to re-read
 * power.
 */
using UnityEngine;

/// <summary>
/// 主界面体力显示脚本
/// </summary>
public class ShowPhysicals : MonoSingleton<ShowPhysicals>
{
    /// <summary>
    /// 全部体力回复时间
    /// </summary>
    public string PowerAllTime = string.Empty;
    /// <summary>
    /// 部分体力回复时间
    /// </summary>
    public string PowerPartTime = string.Empty;
    /// <summary>
    /// 体力得百分比
    /// </summary>
    public float PowerPercent = 1.0f;
    //体力
    public string UserPower = string.Empty;
    /// <summary>
    /// 显示的体力
    /// </summary>
    public string ShowUserPower;
    /// <summary>
    /// 公会boss场景时间选项
    /// </summary>
    public System.Collections.Generic.List<string> GuildBossSceneTime;
    /// <summary>
    /// 公会boss时间
    /// </summary>
    public System.Collections.Generic.List<string> GuildBossTime;

	/// <summary>
	/// These managers are fetched in Start, so Update and the message handler rely on Start having
	/// run.
	/// </summary>
	private ServerTimeMgr serverTimeMgr;
	private UserMgr userMgr;
	private ExpMgr expMgr;
    private HttpRequestControl htc;
    /// <summary>
    /// 调试时间
    /// </summary>
    private float DebugTime;
    /// <summary>
    /// 体力回复时间
    /// </summary>
    private int BackFullTime;
    /// <summary>
    /// 最大体力
    /// </summary>
    private int MaxPower;
    /// <summary>
    /// 用户体力
    /// </summary>
    private int UsrPower;
    /// <summary>
    /// 临时时间
    /// </summary>
    private float TempTime = 1;

	/// <summary>
	/// The listener is added in Awake and removed in OnDestroy, covering this object's whole
	/// lifetime.
	/// </summary>
	void Awake () {
        Messenger.AddListener("UpdateSummonerInformation", UpdateSummonerInformation);
	}
    void OnDestroy()
    {
        Messenger.RemoveListener("UpdateSummonerInformation", UpdateSummonerInformation);
    }

    /// <summary>
    /// Only the current power is refreshed here; an unparsable value becomes 0. MaxPower is left
    /// unchanged.
    /// </summary>
    void UpdateSummonerInformation() {
        if(!int.TryParse(userMgr.GetValue(UserKey.power.ToString()),out UsrPower))
        {
            UsrPower = 0;
        }
	}
	// Use this for initialization
	void Start () {
		serverTimeMgr = MonoSingleton<ServerTimeMgr>.instance;
        htc = MonoSingleton<HttpRequestControl>.instance;
		userMgr = DataSingleton<UserMgr>.instance;
		expMgr = DataSingleton<ExpMgr>.instance;

		long tempTime = 0;
        // A missing or empty timestamp is treated as "0", and any unparsable text also falls back
        // to 0.
        string tempPowerTime = !string.IsNullOrEmpty(userMgr.GetValue(UserKey.powtims.ToString())) ? userMgr.GetValue(UserKey.powtims.ToString()) : "0";
        if (!long.TryParse(tempPowerTime, out tempTime))
        {
			tempTime = 0;
		}
		float beTime = (MaxPower-UsrPower)*Constant.PowerBackTime- ((serverTimeMgr.ServerTime-tempTime)/1000.0f);
		if(!int.TryParse(userMgr.GetValue(UserKey.power.ToString()),out UsrPower))
        {
			UsrPower = 0;
		}
        int exp = 0;
		if(!int.TryParse(userMgr.GetValue(UserKey.exp.ToString()),out exp))
        {
			exp = 0;
		}
        int id = 0;
        // The user's level comes from total exp. The "manual" column of that level's row supplies
        // the maximum, and int.Parse throws if the text is not a number.
        id = expMgr.GetUserLevel(exp);
	    MaxPower =  int.Parse(expMgr._GetValueByPropertyName(id.ToString(),ExpKey.manual.ToString()));
	}

	// Update is called once per frame
	void Update () {
        // TempTime starts at 1, so the first Update runs the refresh immediately, and later frames
        // run it about once per second.
        TempTime +=UnityEngine.Time.deltaTime;
        if (TempTime < 1)
        {
            return;
        }
        TempTime = 0;
        // At or above the maximum, the timers read zero and the fill is 1. The broadcast happens
        // only when the text actually changes.
        if (UsrPower >= MaxPower)
        {
            if (UserPower != UsrPower + "/" + MaxPower)
            {
                UserPower = UsrPower + "/" + MaxPower;
                ShowUserPower = UsrPower + "/" + MaxPower;
                Messenger.Broadcast("UpdateSummonerInformation");
            }
            PowerPercent = 1.0f;
            PowerAllTime = "00:00:00";
            PowerPartTime = "00:00";
            return;
        }
        
        long tempTime = 0;
        string tempPowerTime = !string.IsNullOrEmpty(userMgr.GetValue(UserKey.powtims.ToString())) ? userMgr.GetValue(UserKey.powtims.ToString()) : "0";
        if (!long.TryParse(tempPowerTime, out tempTime))
        {
            tempTime = 0;
        }

        // ServerTime and the timestamp are in milliseconds, hence the /1000. Example: max 100,
        // power 97, PowerBackTime 300, 120 s elapsed gives 3 × 300 − 120 = 780 s until full.
        float beTime = (MaxPower - UsrPower) * Constant.PowerBackTime - ((serverTimeMgr.ServerTime - tempTime) / 1000.0f);

        Tools tool = new Tools();

        // The broadcast fires only on a change in the text. Its own listener then re-reads power
        // from UserMgr.
        if (UserPower != UsrPower + "/" + MaxPower)
        {
            UserPower = UsrPower + "/" + MaxPower;
            Messenger.Broadcast("UpdateSummonerInformation");
        }

        // Once a whole interval has passed, the request is sent and power and the maximum are read
        // back from UserMgr straight away.
        if ((serverTimeMgr.ServerTime - tempTime) / 1000.0f >= Constant.PowerBackTime)
        {
            htc.SendRequest("2012", null, true);
            if (!int.TryParse(userMgr.GetValue(UserKey.power.ToString()), out UsrPower))
            {
                UsrPower = 0;
            }
            int exp = 0;
            if (!int.TryParse(userMgr.GetValue(UserKey.exp.ToString()), out exp))
            {
                exp = 0;
            }
            int id = 0;
            id = expMgr.GetUserLevel(exp);

            MaxPower = int.Parse(expMgr._GetValueByPropertyName(id.ToString(), ExpKey.manual.ToString()));
        }

        // Example: 97 / 100.0 gives 0.97 for the fill.
        PowerPercent = UsrPower / (MaxPower * 1.0f);
        ShowUserPower = UsrPower + "/" + MaxPower;
        PowerAllTime = tool.GetTimesBySecond(beTime, true);
        // Using the same example, 300 − 120 gives 180 seconds until the next point.
        PowerPartTime = tool.GetTimesBySecond(Constant.PowerBackTime - ((serverTimeMgr.ServerTime - tempTime) / 1000.0f), false);
    }

    //应用是重新打开，重新开始计时
    void OnApplicationPause(bool isPause)
    {
        //暂停的时候退出去运行
        if (!isPause)
        {
            // On resume (isPause false) the same request is sent again.
            htc.SendRequest("2012", null, true);
        }
    }

    /// <summary>
    /// This override has no body; releasing the singleton does nothing extra here.
    /// </summary>
    protected  override void OnRelease()
    {

    }
}
