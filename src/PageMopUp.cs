/*
 * Runs the sweep dialog: it sends a sweep request and plays back the result round by round in a
 * scrolling list. PageMopUpContext holds the bound amount, ticket count and result rows, and
 * forwards its click to the page that Awake registered in MainPageMgr. The "GetMopUpResult"
 * message starts a coroutine. It applies the returned totals and activity data, then fills one
 * MopUpResultItem per round with a short delay between rounds. While it runs, isPlaying blocks
 * closing and LateUpdate keeps the scroll panel's clipping aligned as a tween scrolls the view.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using EZData;

/// <summary>
/// Shared bound state for the dialog; it is reached through MainPageMgr's Context rather than owned
/// by the page.
/// </summary>
public class PageMopUpContext
{
	private readonly Property<string> _privateNameProperty=new Property<string>();
	private readonly Property<string> _privateDescriptProperty=new Property<string>();
	private readonly Property<bool> _privateIsShowResultProperty=new Property<bool>();
	private readonly Property<int> _privateAmountProperty=new Property<int>();
	private readonly Property<int> _privateMopUpTicketAmountProperty=new Property<int>();
	private readonly Collection<MopUpResultItem> _privateMopUpResultCollection=new Collection<MopUpResultItem>(false);
	public Property<string> NameProperty
	{
		get
		{
			return this._privateNameProperty;
		}
	}
	public string Name
	{
		get
		{
			return this.NameProperty.GetValue();
		}
		set
		{
			this.NameProperty.SetValue(value);
		}
	}
	
	public Property<string> DescriptProperty
	{
		get
		{
			return this._privateDescriptProperty;
		}
	}
	public string Descript
	{
		get
		{
			return this.DescriptProperty.GetValue();
		}
		set
		{
			this.DescriptProperty.SetValue(value);
		}
	}
	
	public Property<bool> IsShowResultProperty
	{
		get
		{
			return this._privateIsShowResultProperty;
		}
	}
	public bool IsShowResult
	{
		get
		{
			return this.IsShowResultProperty.GetValue();
		}
		set
		{
			this.IsShowResultProperty.SetValue(value);
		}
	}
	public Property<int> AmountProperty
	{
		get
		{
			return this._privateAmountProperty;
		}
	}
	public int Amount
	{
		get
		{
			return this.AmountProperty.GetValue();
		}
		set
		{
			this.AmountProperty.SetValue(value);
		}
	}
	
	public Property<int> MopUpTicketAmountProperty
	{
		get
		{
			return this._privateMopUpTicketAmountProperty;
		}
	}
	public int MopUpTicketAmount
	{
		get
		{
			return this.MopUpTicketAmountProperty.GetValue();
		}
		set
		{
			this.MopUpTicketAmountProperty.SetValue(value);
		}
	}
	
	public Collection<MopUpResultItem> MopUpResultCollection
	{
		get
		{
			return this._privateMopUpResultCollection;
		}
	}
	
	public void OnClickMopUp()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageMopUp.OnClickMopUp();
	}
}
/// <summary>
/// One displayed round: its title, reward items, an empty flag and a height string that matches the
/// layout used for scrolling.
/// </summary>
public class MopUpResultItem : Context
{
	private readonly Property<bool> _privateIsShowProperty=new Property<bool>();
	private readonly Collection<BaseItemContext> _privateMopUpCollection=new Collection<BaseItemContext>(false);
	private readonly Property<string> _privateTitleProperty=new Property<string>();
	private readonly Property<bool> _privateNothingProperty=new Property<bool>();
	private readonly Property<string> _privateHeightProperty=new Property<string>();
	private readonly Property<string> _privateIsNoRewardProperty=new Property<string>();
	public Property<bool> IsShowProperty
	{
		get
		{
			return this._privateIsShowProperty;
		}
	}
	public bool IsShow
	{
		get
		{
			return this.IsShowProperty.GetValue();
		}
		set
		{
			this.IsShowProperty.SetValue(value);
		}
	}
	
	public Collection<BaseItemContext> MopUpCollection
	{
		get
		{
			return this._privateMopUpCollection;
		}
	}
	
	public Property<string> TitleProperty
	{
		get
		{
			return this._privateTitleProperty;
		}
	}
	public string Title
	{
		get
		{
			return this.TitleProperty.GetValue();
		}
		set
		{
			this.TitleProperty.SetValue(value);
		}
	}
	
	public Property<bool> NothingProperty
	{
		get
		{
			return this._privateNothingProperty;
		}
	}
	public bool Nothing
	{
		get
		{
			return this.NothingProperty.GetValue();
		}
		set
		{
			this.NothingProperty.SetValue(value);
		}
	}	
	public Property<string> HeightProperty
	{
		get
		{
			return this._privateHeightProperty;
		}
	}
	public string Height
	{
		get
		{
			return this.HeightProperty.GetValue();
		}
		set
		{
			this.HeightProperty.SetValue(value);
		}
	}
	
	public Property<string> IsNoRewardProperty
	{
		get
		{
			return this._privateIsNoRewardProperty;
		}
	}
	public string IsNoReward
	{
		get
		{
			return this.IsNoRewardProperty.GetValue();
		}
		set
		{
			this.IsNoRewardProperty.SetValue(value);
		}
	}
}

/// <summary>
/// The page side of the dialog; mopUpMissionID and maxMopUpAmount are public and set from outside
/// before the request is sent.
/// </summary>
public class PageMopUp : TweenPage 
{
	
	private PageMopUpContext pageMopUpCtx;
	public int mopUpMissionID;
	public int maxMopUpAmount;
	public LoopSelectMopUp loop;
	public UIScrollView scroll;
	public TweenPosition scrollTP;
	/// <summary>
	/// True only while DelayGetMopUpResult is filling rows; it blocks back, mask clicks and
	/// scrolling.
	/// </summary>
	private bool isPlaying = false;
	/// <summary>
	/// Scroll position captured in Awake; clip offsets and target scroll positions are measured
	/// from it.
	/// </summary>
	private Vector3 sbeginPos;
	private UIPanel scrollPanel;
	#region Mono
	protected override void Awake()
	{
		base.Awake();
		MonoSingleton<MainPageMgr>.instance.Context.pageMopUp = this;
		pageMopUpCtx = MonoSingleton<MainPageMgr>.instance.Context.pageMopUpContext;
		
		Messenger<object>.AddListener("GetMopUpResult",GetMopUpResult);
		// Captured once before any tween moves the scroll, so later offsets are relative to the
		// resting position.
		sbeginPos = scroll.transform.localPosition;
		scrollPanel = scroll.transform.GetComponent<UIPanel>();
	}
	#endregion
	public override void OnClickBack()
	{
		if(isPlaying)return;
		MonoSingleton<MainPageMgr>.instance.BringMopUpPage(false,0,0);
	}
	
	#region override
	/// <summary>
	/// Mask clicks are refused during playback, the same guard OnClickBack uses.
	/// </summary>
	public override bool OnClickMask(){return !isPlaying;}
	#endregion
	void LateUpdate()
	{
		if(!isPlaying)return;
		// The tween moves the scroll transform directly, so the panel's clipOffset is moved by the
		// opposite amount to keep the same content region clipped.
		scrollPanel.clipOffset = new Vector2(sbeginPos.x - scroll.transform.localPosition.x,sbeginPos.y - scroll.transform.localPosition.y);
	}
	protected override void OnPreBringIn()
	{
		base.OnPreBringIn();
		// Each opening resets the amount to 1 and reloads the ticket count from the user's item
		// store.
		pageMopUpCtx.Amount = 1;
		pageMopUpCtx.IsShowResult = true;
		pageMopUpCtx.MopUpTicketAmount = DataSingleton<UserMgr>.instance.GetItemCtn("121998");
	}
	/// <summary>
	/// Shows a sweep result step by step. Existing rows are hidden, and state updates are applied
	/// before the per-round rewards are revealed.
	/// </summary>
	IEnumerator DelayGetMopUpResult(object obj)
	{
		pageMopUpCtx.IsShowResult = true;
		scroll.ResetPosition();
		for (int i = 0; i < pageMopUpCtx.MopUpResultCollection.Count; i++) {
			// Rows from an earlier sweep are reused by index, so they are hidden first; rows
			// beyond the new round count stay hidden.
			pageMopUpCtx.MopUpResultCollection.GetItem(i).IsShow = false;
			pageMopUpCtx.MopUpResultCollection.GetItem(i).IsNoReward = DataSingleton<LocalizationMgr>.instance.GetValue("SweepNoReward");
			pageMopUpCtx.MopUpResultCollection.GetItem(i).Nothing = false;
		}
		var dic = obj as Dictionary<string,object>;
		// Experience is read before "totals" updates user data, so the level-up page at the end
		// receives the old value.
		string oldExp = DataSingleton<UserMgr>.instance.GetValue(UserKey.exp+string.Empty);
		List<int> itemCountList = new List<int>();
		if(dic.ContainsKey("data"))
		{
			var dic1 = dic["data"] as Dictionary<string,object>;
			
			if(dic1.ContainsKey("ckpot"))
			{
				DataSingleton<UserCkpotMgr>.instance.ApplyOneData(dic1["ckpot"] as Dictionary<string, object>);
			}
			
			if(dic1.ContainsKey("totals"))
			{
				var dic2 = dic1["totals"] as Dictionary<string,object>;
				DataSingleton<UserMgr>.instance.UpdateUserProperty(dic2);
				pageMopUpCtx.MopUpTicketAmount = DataSingleton<UserMgr>.instance.GetItemCtn("121998");
			}
			
			if(dic1.ContainsKey("activity"))
			{
				var activityjson = DataSingleton<UserMgr>.instance.GetValue(UserKey.activity+string.Empty);
				var Adic = dic1["activity"] as Dictionary<string,object>;
				string activityId = string.Empty;
				// When both activity keys are present, the later check wins and "90200" is used.
				if(Adic.ContainsKey("90100"))
				{
					activityId = "90100";
				}
				if(Adic.ContainsKey("90200"))
				{
					activityId = "90200";
				}
				// Merges one activity entry into the JSON stored under UserKey.activity, replacing
				// it or adding it, and writes the result back.
				var acitivityDic = MiniJSON.Json.Deserialize(activityjson) as Dictionary<string,object>;
				if(acitivityDic.ContainsKey(activityId))
				{
					acitivityDic[activityId] = Adic[activityId];
				}
				else
				{
					acitivityDic.Add(activityId,Adic[activityId]);
				}
				DataSingleton<UserMgr>.instance.SetValue(UserKey.activity.ToString(), MiniJSON.Json.Serialize(acitivityDic),true);
			}
			
			if(dic1.ContainsKey("every"))
			{
				// Playback starts here; it ends only after the loop and the final updates below.
				isPlaying = true;
				scroll.enabled = false;
				var list = dic1["every"] as List<object>;
				for (int i = 0; i < list.Count; i++) {
					var itemDic = list[i] as Dictionary<string,object>;
					List<BaseItemContext> rewards = new List<BaseItemContext>();
				
					if(itemDic.ContainsKey("res")){
						var resDic = itemDic["res"] as Dictionary<string,object>;
						foreach (KeyValuePair<string, object> dickv in resDic) {
							BaseItemContext muiResult = new BaseItemContext();
							muiResult.CID = dickv.Key;
							muiResult.Amount = dickv.Value.ToString();
							muiResult.PlayTween = "1";
							muiResult.press = OnPressItem;
							muiResult.pressUp = OnPressUpItem;
							rewards.Add(muiResult);
						}
					}
					
					if(itemDic.ContainsKey("equis")){
						var resDic = itemDic["equis"] as Dictionary<string,object>;
						foreach (KeyValuePair<string, object> dickv in resDic) {
							BaseItemContext muiResult = new BaseItemContext();
							muiResult.CID = dickv.Key;
							muiResult.Amount = dickv.Value.ToString();
							muiResult.PlayTween = "1";
							muiResult.press = OnPressItem;
							muiResult.pressUp = OnPressUpItem;
							rewards.Add(muiResult);
						}
					}
					
					// Plain resources are mapped to item ids through ResourcesMgr; only values
					// that parse above zero become reward items.
					var restr = new Dictionary<string, object>();
					if(itemDic.ContainsKey("gold")){
						restr.Add(DataSingleton<ResourcesMgr>.instance.GetResourceId("gold"),itemDic["gold"].ToString());
					}
					if(itemDic.ContainsKey("spar")){
						restr.Add(DataSingleton<ResourcesMgr>.instance.GetResourceId("spar"),itemDic["spar"].ToString());
					}
					if(itemDic.ContainsKey("exp")){
						restr.Add(DataSingleton<ResourcesMgr>.instance.GetResourceId("exp"),itemDic["exp"].ToString());
					}
					if(itemDic.ContainsKey("talpot")){
						restr.Add(DataSingleton<ResourcesMgr>.instance.GetResourceId("talpot"),itemDic["talpot"].ToString());
					}
					foreach (KeyValuePair<string, object> dickv in restr) {
						if(int.Parse(dickv.Value.ToString()) > 0 )
						{
							BaseItemContext muiResult = new BaseItemContext();
							muiResult.CID = dickv.Key;
							muiResult.Amount = dickv.Value.ToString();
							muiResult.PlayTween = "1";
							muiResult.press = OnPressItem;
							muiResult.pressUp = OnPressUpItem;
							rewards.Add(muiResult);
						}
					}
					// Sums the heights of all rounds so far: the first round counts 310 when it
					// has more than 4 items, else 175, and each later round adds 10 more (320 or
					// 185).
					float totalOffset = 0;
					itemCountList.Add(rewards.Count);
					for (int j = 0; j < itemCountList.Count; j++) {
						if(j == 0)
						{
							if(itemCountList[j] > 4)
							{
								totalOffset+=310;
							}
							else
							{
								totalOffset+=175;
							}
						}
						else
						{
							if(itemCountList[j] > 4)
							{
								totalOffset+=320;
							}
							else
							{
								totalOffset+=185;
							}
						}
					}
					// Scrolls only past 509. For example rounds with 5, 3 and 3 items total
					// 310+185+185 = 680, so the offset is 171 and the view moves up by 171 from
					// sbeginPos.y.
					float offset = totalOffset <= 509 ? 0 : (totalOffset-509);
					if(offset != 0)
					{
						// The wait below matches the 0.2 second tween, so the new row is added
						// after the scroll finishes.
						MovePositon(scrollTP,0.2f,scroll.transform.localPosition,new Vector3(0,sbeginPos.y+offset,0));
						yield return new WaitForSeconds(0.2f);
					}
					
					MopUpResultItem muri = null;
					if(i < pageMopUpCtx.MopUpResultCollection.Count)
					{
						muri = pageMopUpCtx.MopUpResultCollection.GetItem(i);
					}
					else
					{
						muri = new MopUpResultItem();
						pageMopUpCtx.MopUpResultCollection.Add(muri);
					}
					muri.IsShow = true;
					// Every round except the last is titled with its 1-based number; the last
					// entry uses the resource reward title.
					if(i != list.Count-1)
					{
						muri.Title = DataSingleton<LocalizationMgr>.instance.GetValue("第{0}次",i+1);
					}
					else
					{
						muri.Title = DataSingleton<LocalizationMgr>.instance.GetValue("资源奖励");
					}
					muri.Nothing = rewards.Count == 0;
					muri.IsNoReward = DataSingleton<LocalizationMgr>.instance.GetValue("SweepNoReward");
					// Uses the same threshold of more than 4 items as the offset sum, so displayed
					// row heights match the scroll math.
					if(rewards.Count > 4)
					{
						muri.Height = "310";
					}
					else
					{
						muri.Height = "175";
					}
					// Waits until the reward items have been copied into the row one by one, 0.1
					// seconds apart, before the next round starts.
					yield return StartCoroutine(Tools.DelayCopyContextListByClear<BaseItemContext>(rewards,muri.MopUpCollection,0.1f));
					
					yield return new WaitForSeconds(0.1f);
				}
			}
			if(dic1.ContainsKey("ckpot"))
			{
				DataSingleton<UserCkpotMgr>.instance.ApplyOneData(dic1["ckpot"] as Dictionary<string, object>);
			}
			if(dic1.ContainsKey("talpot"))
			{
				DataSingleton<UserMgr>.instance.SetValue(UserKey.talpot.ToString(),dic1["talpot"].ToString(),true);
			}
		}
		
		// Runs even when "data" is missing, so isPlaying and the scroll are always restored once
		// the coroutine finishes.
		Messenger.Broadcast("RefreshMopUpData");
		isPlaying = false;
		scroll.enabled = true;
		MonoSingleton<CommonPageMgr>.instance.BringSummonerLevelUp(true, oldExp);
	}
	
	/// <summary>
	/// Restarts the tween from its beginning with new endpoints and duration, then plays it
	/// forward.
	/// </summary>
	public void MovePositon(TweenPosition pos,float duration,Vector3 begin,Vector3 end){
		pos.ResetToBeginning();
		pos.from = begin;
		pos.to = end;
		pos.duration = duration;
		pos.Play(true);
	}
	
	/// <summary>
	/// Starts the coroutine so each result plays out over several frames instead of blocking the
	/// message handler.
	/// </summary>
	void GetMopUpResult(object obj)
	{
		StartCoroutine(DelayGetMopUpResult(obj));
	}
	void OnDestroy()
	{
		Messenger<object>.RemoveListener("GetMopUpResult",GetMopUpResult);
	}
	
	
	
	public void ChangeAmount(int num)
	{
		pageMopUpCtx.Amount = num;
	}
	/// <summary>
	/// Sends request "2034" with the bound amount as "count" and mopUpMissionID as "id"; the result
	/// arrives later through "GetMopUpResult".
	/// </summary>
	public void OnClickMopUp()
	{
		var dic = new Dictionary<string, object>{
			{"count",pageMopUpCtx.Amount},
			{"id",mopUpMissionID},
		};
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2034", dic, true);
	}
	#region press
	void OnPressItem(BaseItemContext bic){
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
	}
	
	void OnPressUpItem(){
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
	}
	#endregion
}
