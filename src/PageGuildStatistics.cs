/*
 * Shows the guild fight statistics after a battle. When settlement data is back, Update reveals
 * the page and fills GuildStatisticsContext with the two side totals and one row per player. It
 * then clears LevelManager's flag so the reveal does not repeat. The back button stays disabled
 * until WaitTimeEnterTeach has run. That coroutine may also send a teaching event. A separate
 * one-time check sends another teaching event 0.5 seconds after the fight starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EZData;

public class GuildStatisticsContext : Context
{
    private readonly Collection<StatisticsInfor> _privateDataList = new Collection<StatisticsInfor>(false);
	public Collection<StatisticsInfor> DataList
    {
        get { return _privateDataList; }
    }

    private readonly Property<string> _privateLianmengKillProperty = new Property<string>();
	public Property<string> LianmengKillProperty
	{
		get { return _privateLianmengKillProperty; }
	}
	public string LianmengKill
	{
		get
		{
			return LianmengKillProperty.GetValue();
		}
		set
		{
			LianmengKillProperty.SetValue(value);
		}
	}

    private readonly Property<string> _privateChengzhuKillProperty = new Property<string>();
	public Property<string> ChengzhuKillProperty
	{
		get { return _privateChengzhuKillProperty; }
	}
	public string ChengzhuKill
	{
		get
		{
			return ChengzhuKillProperty.GetValue();
		}
		set
		{
			ChengzhuKillProperty.SetValue(value);
		}
	}


    private readonly Property<bool> _privateIsWinProperty = new Property<bool>();
	public Property<bool> IsWinProperty
	{
		get { return _privateIsWinProperty; }
	}
	public bool IsWin
	{
		get
		{
			return IsWinProperty.GetValue();
		}
		set
		{
			IsWinProperty.SetValue(value);
		}
	}

    private readonly Property<bool> _privateCanClickProperty = new Property<bool>();
	public Property<bool> CanClickProperty
	{
		get { return _privateCanClickProperty; }
	}
	public bool CanClick
	{
		get
		{
			return CanClickProperty.GetValue();
		}
		set
		{
			CanClickProperty.SetValue(value);
		}
	}

    /// <summary>
    /// Clicks are ignored until CanClick is set at the end of WaitTimeEnterTeach.
    /// </summary>
    public void OnClickBack()
    {
        if (!CanClick)
        {
            return;
        }
        MonoSingleton<PageGuildStatistics>.instance.ClosePlane();
    }
}

public class StatisticsInfor : Context
{
	private readonly Property<bool> _privateIsChangzhuProperty = new Property<bool>();
	public Property<bool> IsChangzhuProperty
	{
		get { return _privateIsChangzhuProperty; }
	}
	public bool IsChangzhu
	{
		get
		{
			return IsChangzhuProperty.GetValue();
		}
		set
		{
			IsChangzhuProperty.SetValue(value);
		}
	}

	private readonly Property<string> _privateUserNameProperty = new Property<string>();
	public Property<string> UserNameProperty
	{
		get { return _privateUserNameProperty; }
	}
	public string UserName
	{
		get
		{
			return UserNameProperty.GetValue();
		}
		set
		{
			UserNameProperty.SetValue(value);
		}
	}

	private readonly Property<string> _privateLianXuKillProperty = new Property<string>();
	public Property<string> LianXuKillProperty
	{
		get { return _privateLianXuKillProperty; }
	}
	public string LianXuKill
	{
		get
		{
			return LianXuKillProperty.GetValue();
		}
		set
		{
			LianXuKillProperty.SetValue(value);
		}
	}

	private readonly Property<string> _privateTotalKillProperty = new Property<string>();
	public Property<string> TotalKillProperty
	{
		get { return _privateTotalKillProperty; }
	}
	public string TotalKill
	{
		get
		{
			return TotalKillProperty.GetValue();
		}
		set
		{
			TotalKillProperty.SetValue(value);
		}
	}

    private readonly Property<bool> _privateMVPProperty = new Property<bool>();
	public Property<bool> MVPProperty
	{
		get { return _privateMVPProperty; }
	}
	public bool MVP
	{
		get
		{
			return MVPProperty.GetValue();
		}
		set
		{
			MVPProperty.SetValue(value);
		}
	}
}

/// <summary>
/// Singleton, so that the context's back handler can reach ClosePlane.
/// </summary>
public class PageGuildStatistics : MonoSingleton<PageGuildStatistics> {

    public NguiRootContext View;
    public GuildStatisticsContext context;

    /// <summary>
    /// The tween is taken from this same GameObject in Awake.
    /// </summary>
    UIPlayTween ut;
    bool once = true;

    void Awake()
    {
        context = new GuildStatisticsContext();
        ut = gameObject.GetComponent<UIPlayTween>();
        View.SetContext(context);
        context.CanClick = false;
    }

	void Update () {
        if (MonoSingleton<LevelManager>.instance.IsSettleDateBack)
        {
            ut.Play(true);
            BindData();
            MonoSingleton<UI_Fight>.instance.Hide(true);
            MonoSingleton<UI_Mission>.instance.Hide(true);
            Messenger<string>.Broadcast("PlayGameSound", "5");

            // Clearing the shared flag is what keeps this block to one run per settlement.
            MonoSingleton<LevelManager>.instance.IsSettleDateBack = false;
            StartCoroutine(WaitTimeEnterTeach());
        }


        if (MonoSingleton<LevelManager>.instance.FightStart && once)
        {
            once = false;
            StartCoroutine(DealyToStartTeach());
        }
	}


    IEnumerator DealyToStartTeach()
    {
        yield return new WaitForSeconds(0.5f);
        MonoSingleton<TeachManager>.instance.ReceiveEvent("m1_3_autoFight");
    }

    /// <summary>
    /// With the default time of 0, the wait still yields once before the teaching check runs and
    /// clicks are enabled.
    /// </summary>
    IEnumerator WaitTimeEnterTeach(float time = 0)
    {
        yield return new WaitForSeconds(time);

        if (MonoSingleton<TeachManager>.instance.isTeachStep)
        {
            MonoSingleton<TeachManager>.instance.isFirstEnterLobby = true;
            MonoSingleton<TeachManager>.instance.ReceiveEvent("guideCastellan_7");
        }

        context.CanClick = true;
    }

    public void ClosePlane()
    {
        // Hides the page by moving it to y 50000, away from the origin where it is shown.
        gameObject.transform.localPosition = new Vector3(0, 50000, 0);
    }

    void BindData()
    {
        for (int i = 0; i < MonoSingleton<LevelManager>.instance.gtkdList.Count; i++)
        {
            int luxu = 0;
            // Only entries with a nonzero UserId get a consecutive-kill value.
            if (MonoSingleton<LevelManager>.instance.gtkdList[i].UserId != 0)
            {
                int total = MonoSingleton<LevelManager>.instance.gtkdList[i].TotalKill;
                if (total > 2)
                {

                    // Unity's integer Random.Range excludes the max. For example, total 5 gives a
                    // value from 0 to 2.
                    luxu = Random.Range(0, total - 2);
                }
                else
                {
                    luxu = 0;
                }

                MonoSingleton<LevelManager>.instance.gtkdList[i].LXKill = luxu;
            }



            
        }

        // The rows are built from the list that Tools.GetGuildKillData returns, not from gtkdList
        // directly.
        List<GuildTotalKillData> datas = Tools.GetGuildKillData(MonoSingleton<LevelManager>.instance.gtkdList);

        context.LianmengKill = MonoSingleton<LevelManager>.instance.gukd.LianMengTKill.ToString();
        context.ChengzhuKill = MonoSingleton<LevelManager>.instance.gukd.ChengZhuTKill.ToString();
        context.IsWin = true;
        context.DataList.Clear();

        for(int i = 0;i < datas.Count; i++)
        {
            StatisticsInfor si = new StatisticsInfor();
            si.UserName = datas[i].UserName ;
            // Entries with UserId 3 or more are flagged IsChangzhu.
            si.IsChangzhu = datas[i].UserId >= 3?true:false;
            si.TotalKill = datas[i].TotalKill.ToString();

            // The first row of the returned list is the MVP.
            if(i == 0)
            {
                si.MVP = true;
            }
            else
            {
                si.MVP = false;
            }
            si.LianXuKill = datas[i].LXKill.ToString();

            context.DataList.Add(si);
        }



        
    }
}
