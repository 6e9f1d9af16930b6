/*
 * Drives a weighted lucky wheel. The slot string is parsed into both the bound item list and
 * LuckyTurntableList, BeginTurnRound picks a slot by weight, StartTurn animates the pointer to it,
 * and WaitSendData reports the pick. Both lists are filled in the same order, and
 * LuckyTurntableModel.Index is one-based, so model slot i maps to bound item i-1. Every pointer
 * rotation is applied relative to the rotation saved in q during Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PageLuckyTurntable : TweenPage
{
	/// <summary>
	/// OnClickMask returns this flag and shows an in-progress tip while it is false; BindLuckData
	/// and BackPoint set it back to true.
	/// </summary>
	[HideInInspector]
	public bool IsTurnRounding = true;
	/// <summary>
	/// keepTime is the whole spin in seconds and slowTime its final slow part, so with 1 and 0.25
	/// the fast phase lasts 0.75 s.
	/// </summary>
	public float keepTime = 1f;
	public float slowTime = 0.25f;
	
	LuckyTurntableContext luckyTurntableContext;
	public GameObject PlaneEffect;
	public GameObject PointToGO;
	Quaternion q = new Quaternion();
	
	private List<LuckyTurntableModel> LuckyTurntableList = new List<LuckyTurntableModel>();
	private long startTime ;
	private double AddTime;
	
	protected override void Awake ()
	{
		base.Awake();
		luckyTurntableContext = MonoSingleton<MainPageMgr>.instance.Context.luckyTurntableContext;
		MonoSingleton<MainPageMgr>.instance.Context.pageLuckyTurntable = this;
		Messenger.AddListener("UpdateLuckyTurntableData", UpdateLuckyTurntableData);
		Messenger.AddListener("BeginTurnRound", BeginTurnRound);
		q = PointToGO.transform.localRotation;
		if(PlaneEffect)
		{
			PlaneEffect.SetActive(false);
		}
		startTime = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("type_luckyTurnable").starttime;
		AddTime = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("type_luckyTurnable").time;
	}
	
	void OnDestroy()
	{
		Messenger.RemoveListener ("UpdateLuckyTurntableData", UpdateLuckyTurntableData);
		Messenger.RemoveListener("BeginTurnRound", BeginTurnRound);
	}
	
	void BeginTurnRound ()
	{
		if(PlaneEffect)
		{
			PlaneEffect.SetActive(true);
		}
		int index = LuckyTurntableList.Count;
		int AllEquipRate = 0;
		for(int i = 0 ; i < index; i++)
		{
			AllEquipRate += LuckyTurntableList[i].EquipRate;
		}
		// Weighted pick: random runs from 0 to the weight sum minus one, and the first slot whose
		// running total reaches it wins. With weights 10, 20 and 30 the sum is 60, and random 25
		// passes 10 but reaches 30, so the second slot is chosen. A zero sum gives random 0, which
		// selects the first slot.
		int random = Random.Range(0,AllEquipRate);
		int RateTotal = 0;
		int TempIndex = 0;
		
		string IdsAndNumber = string.Empty;
		for(int i = 0 ; i < index; i++)
		{
			RateTotal += LuckyTurntableList[i].EquipRate;
			if(random <= RateTotal)
			{
				TempIndex = LuckyTurntableList[i].Index;
				IdsAndNumber = LuckyTurntableList[i].EquipId + "&" + LuckyTurntableList[i].EquipNumber;
				break;
			}
		}
		 
		StartCoroutine(StartTurn(TempIndex ,IdsAndNumber));
	}
	
	public override bool OnClickMask ()
	{
		if(IsTurnRounding)
		{
			return true;
		}
		else
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("幸运转盘进行中"));
			return false;
		};
	}
	
	IEnumerator StartTurn(int Index,string IdsAndNumber)
	{
		float beginTime = Time.time;
		// The slow phase turns the pointer by b*slowTime degrees, an integer drawn from |n-55| up
		// to n-6. For Index 3, n is 150, so the pointer ends about 95 to 144 degrees from q, in
		// the negative z direction.
		int n = Index * 60 - 30;
		float b = Random.Range(Mathf.Abs(n - 60 + 5), n - 5) / slowTime;
		// The fast phase covers three full turns, e.g. 1080/0.75 = 1440 degrees per second; since
		// 1080 is a multiple of 360, the slow phase can restart its angle from zero without a
		// visible jump.
		float y = (360 * 3) / (keepTime - slowTime);
		while (Time.time - beginTime <= keepTime) 
		{
			if(Time.time - beginTime <= keepTime - slowTime)
			{
				PointToGO.transform.localRotation = q * Quaternion.Euler(new Vector3(0, 0, -y * (Time.time - beginTime)));
			}
			else 
			{
				PointToGO.transform.localRotation = q * Quaternion.Euler(0, 0, (Time.time - beginTime - (keepTime - slowTime)) * -b);
			}
			yield return null;
		}
		if(PlaneEffect)
		{
			PlaneEffect.SetActive(false);
		}
		// The model Index is one-based while the bound list is zero-based; the result goes out
		// only after WaitSendData's further 1.5 s.
		Index = Index - 1;
		luckyTurntableContext.RewardList.GetItem(Index).ShowEffect = "1";
		StartCoroutine(WaitSendData(IdsAndNumber));
	}
	
	IEnumerator WaitSendData(string IdsAndNumber)
	{
		yield return new WaitForSeconds(1.5f);
		Dictionary<string, object> SendValue = new Dictionary<string, object>();
		SendValue.Add("isGet","1");
		SendValue.Add("item" , IdsAndNumber);
		// rewardData is a newly generated slot string from GetRomdomRewardData, not the one
		// currently shown.
		SendValue.Add ("rewardData", GetRomdomRewardData());
		MonoSingleton<HttpRequestControl>.instance.SendRequest("8903", SendValue, true);
	}
	
	/// <summary>
	/// Waits two seconds, then marks the wheel idle and returns the pointer to its saved rotation.
	/// </summary>
	IEnumerator BackPoint()
	{
		yield return new WaitForSeconds(2);
		IsTurnRounding = true;
		PointToGO.transform.localRotation = q;
	}
	
	protected override void OnPreBringIn ()
	{
		base.OnPreBringIn ();
		BindTurntableData();	

		luckyTurntableContext.UpdateTime = Tools.GetNewTimeFormat(AddTime, startTime);
	}
	
	void UpdateLuckyTurntableData ()
	{
		BindLuckData(false);
	}
	
	private void BindTurntableData()
	{
		BindLuckData(false);
	}
	
	/// <summary>
	/// Builds the comma-separated slot string from bag "14", where each bag entry's part before
	/// '&amp;' is replaced by StoreMgr's pick. Two entries give "a,b" with no trailing comma, and
	/// an empty bag gives an empty string.
	/// </summary>
	private string GetRomdomRewardData()
	{
		List<string> ItemStr = DataSingleton<RaffleItemMgr>.instance.GetRandomItemsByBags("14");
		string RomdomRewardData = string.Empty;
		for(int i = 0 ; i < ItemStr.Count ; i ++)
		{
			string temIdAndNumber = GetRandomItemId(ItemStr[i]);
			if(i != ItemStr.Count - 1)
			{
				RomdomRewardData = RomdomRewardData + temIdAndNumber + ",";
			}
			else {
				RomdomRewardData = RomdomRewardData  + temIdAndNumber;
			}
		}
		return RomdomRewardData;
	}
	
	/// <summary>
	/// Clears and rebuilds both slot lists; with UpdateData false, the stored rewardData is reused
	/// whenever it is non-empty.
	/// </summary>
	private void BindLuckData(bool UpdateData)
	{
		IsTurnRounding = true;
		List<string> ItemStr = DataSingleton<RaffleItemMgr>.instance.GetRandomItemsByBags("14");
		List<string> TempItemStr = new List<string>();
		PointToGO.transform.localRotation = q;
		luckyTurntableContext.RewardList.Clear();
		LuckyTurntableList.Clear();
		string RomdomRewardData = string.Empty;
		if(UpdateData)
		{
			RomdomRewardData = GetRomdomRewardData();
		}
		else 
		{
			RomdomRewardData = string.IsNullOrEmpty(DataSingleton<RaffleItemMgr>.instance.rewardData) ?  GetRomdomRewardData() : DataSingleton<RaffleItemMgr>.instance.rewardData;
		}
			
		// Each comma entry must hold at least three '&' fields, id, number and weight, with the
		// last two integers; otherwise indexing or int.Parse throws partway through the rebuild.
		for(int i = 0 ;i < RomdomRewardData.Split(',').Length; i ++)
		{
			BaseItemContext BIc = new BaseItemContext();
			string temIdAndNumberAndProb = RomdomRewardData.Split(',')[i];
			string temId = temIdAndNumberAndProb.Split('&')[0];
			BIc.CID = temId;
			
			if(!BIc.IsHero)
			{
				BIc.Amount = temIdAndNumberAndProb.Split('&')[1];
			}
			
			
			BIc.press = OnPressItem;
			BIc.pressUp = OnPressUpItem;
			luckyTurntableContext.RewardList.Add(BIc);	
			LuckyTurntableModel LTM = new LuckyTurntableModel();
			LTM.Index = i + 1;
			LTM.EquipId = temId;
			LTM.EquipNumber = int.Parse(temIdAndNumberAndProb.Split('&')[1]);
			LTM.EquipRate = int.Parse(temIdAndNumberAndProb.Split ('&')[2]);
			LuckyTurntableList.Add(LTM);
		}
		luckyTurntableContext.RoundNumber = DataSingleton<StoreMgr>.instance.TurnMaxNumber;
		// TurnNumber must parse as an int; a positive value shows the free button, otherwise the
		// cost constant is shown.
		if(int.Parse(DataSingleton<StoreMgr>.instance.TurnNumber) > 0)
		{
			luckyTurntableContext.IsFree = true;
			luckyTurntableContext.BtnName = DataSingleton<LocalizationMgr>.instance.GetValue("免费转动");
		}
		else 
		{
			luckyTurntableContext.IsFree = false;
			luckyTurntableContext.BtnName = DataSingleton<LocalizationMgr>.instance.GetValue("转动");
			luckyTurntableContext.CostDiamous = DataSingleton<ConstantMgr>.instance.GetValue("luckyturning_expend_diam").ToString();
		}
	}
	
	private void SetLuckyTurntableList(int Index, string temIdAndNumber)
	{
		LuckyTurntableModel LTM = new LuckyTurntableModel();
	}
	
	private string GetRandomItemId(string RewardId)
	{
		string Id = string.Empty;
		string temId = RewardId.Split('&')[0];
		Id = DataSingleton<StoreMgr>.instance.GetRandomIdByIdString(temId , "14"); 
		return Id;
	}
	
	private void OnPressItem(BaseItemContext bic)
	{
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + "", PressDirection.Top, PressShowType.Custom, "");
	}
	
	private void OnPressUpItem()
	{
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips (false, string.Empty, PressDirection.Top, PressShowType.Custom, "");
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Recomputed every frame from the activity start time and duration read once in Awake.
		luckyTurntableContext.UpdateTime = Tools.GetNewTimeFormat(AddTime, startTime);
	}
}
