/*
 * Drives a world-fight page: on message events it fills its context with two chat preview lines,
 * each side's crystals, headcount, points and HP, and the slots of a hero recovery panel. Awake
 * registers the handlers and OnDestroy removes them. The show and hide hooks switch the battle map
 * on and off and reset the panels. Update recomputes recovering slots' countdowns each second and
 * refreshes the summary every ten seconds, either by a server request or, during a tutorial step,
 * by passing an embedded JSON payload to LookAllCrystal. curHeroList, canRecoveryHeroList and
 * heroHpList are shared with the bottom hero list, which BringBottom pushes them to, and
 * OnClickBottom moves heroes in and out of free slots.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EZData;
using MiniJSON;

public class PageWorldFightField : TweenPage {

	/// <summary>
	/// Bindable display state taken from MainPageMgr; the values set on it here are what the page
	/// shows.
	/// </summary>
	private PageWorldFightFieldContext context;
	private BattleMapScene battleScene;

	/// <summary>
	/// Heroes placed in open slots but not yet recovering. They are sent to the bottom list as
	/// check marks, cleared when the panel reloads and trimmed when a hero starts recovering.
	/// </summary>
	private List<string> curHeroList = new List<string>();

	//重伤移入查看界面的英雄hid
	private string curRecoveryHid;

	//用户可以恢复的英雄
	private List<string> canRecoveryHeroList = new List<string>();

	//英雄HP字典
	private Dictionary<string, float> heroHpList = new Dictionary<string, float>();

	//底部英雄列表是否已拉出
	private bool isBringBottom;

	/// <summary>
	/// Set in OnPreBringIn and cleared after the next LookAllCrystal, so battleScene.Init gets true
	/// only for the first summary after the page comes in.
	/// </summary>
	private bool init;

	public UIPlayTween goHome;
	public UIPlayTween rule;

	/// <summary>
	/// Crystal bars for each side; SetMainInfo sizes them by crystal count.
	/// </summary>
	public UISprite left;
	public UISprite right;

	/// <summary>
	/// Measuring label: GetChatText types text into it to find where a preview reaches the display
	/// width.
	/// </summary>
	public UILabel testLabel;

	protected override void Awake(){
		base.Awake();
		// The page registers itself in the shared context before it reads its own context from
		// there.
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightField = this;
		context = MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightFieldCtx;
		battleScene = MonoSingleton<MainPageMgr>.instance.battleMap.GetComponent<BattleMapScene>();
		Messenger<Dictionary<string,object>>.AddListener ("LookAllCrystal",LookAllCrystal);
		Messenger<Dictionary<string,object>>.AddListener ("WorldFightGoHomeHeros",WorldFightGoHomeHeros);
		Messenger<string>.AddListener ("OnClickBottom", OnClickBottom);
		Messenger<Dictionary<string, object>>.AddListener ("WorldFightBeginRecovery",WorldFightBeginRecovery);
		Messenger<Dictionary<string, object>>.AddListener ("WorldFightAtonceRecovery",WorldFightAtonceRecovery);
		Messenger<string>.AddListener ("RefreshChatData",RefreshChatData);
	}

	/// <summary>
	/// Removes the same delegates Awake added, so a destroyed page no longer receives these events.
	/// </summary>
	void OnDestroy(){
		Messenger<Dictionary<string,object>>.RemoveListener ("LookAllCrystal",LookAllCrystal);
		Messenger<Dictionary<string,object>>.RemoveListener ("WorldFightGoHomeHeros",WorldFightGoHomeHeros);
		Messenger<string>.RemoveListener ("OnClickBottom", OnClickBottom);
		Messenger<Dictionary<string, object>>.RemoveListener ("WorldFightBeginRecovery",WorldFightBeginRecovery);
		Messenger<Dictionary<string, object>>.RemoveListener ("WorldFightAtonceRecovery",WorldFightAtonceRecovery);
		Messenger<string>.RemoveListener ("RefreshChatData",RefreshChatData);
	}

	//刷新聊天界面数据
	private void RefreshChatData(string tabIndex){
		// Reads channel "5" whatever tabIndex holds. The last entry goes to ChatText1 and the one
		// before it to ChatText2. With one entry the second line is blanked, and with none both
		// are.
		List<Dictionary<object, object>> list = MonoSingleton<UserChatMgr>.instance.GetCurChannelDatas ("5");
		if(list.Count == 0){
			context.ChatText2 = context.ChatText1 = string.Empty;	
		}else if(list.Count == 1){
			context.ChatText1 = GetChatText(list[list.Count - 1]);
			context.ChatText2 = string.Empty;
		}else if(list.Count >= 2){
			context.ChatText1 = GetChatText(list[list.Count - 1]);
			context.ChatText2 = GetChatText(list[list.Count - 2]);
		}
	}

	private string GetChatText(Dictionary<object, object> data){
		string tmp = string.Empty;
		string allianceType = string.Empty;
		// textType stays -1 when the key is absent, so such a message falls through to the
		// stronghold or text branches.
		int textType = -1;
		if (data.ContainsKey (UserChatKey.allianceType + string.Empty)) {
			allianceType = data [UserChatKey.allianceType + string.Empty].ToString ();
		}
		if (data.ContainsKey (UserChatKey.textType + string.Empty)) {
			textType = int.Parse(data [UserChatKey.textType + string.Empty].ToString ());	
		}
		// textType 2 shows a voice notice instead of content. An allianceType of "1" colours the
		// talker red and any other value uses Constant.blue1, the same rule as in every branch
		// below.
		if (textType == 2){
			if(allianceType == "1"){
				tmp = DataSingleton<LocalizationMgr>.instance.GetValue("{0}发来了语音", Tools.TargetColorText(Color.red, data[UserChatKey.talkerName + string.Empty].ToString() + "："));
			}else{
				tmp = DataSingleton<LocalizationMgr>.instance.GetValue("{0}发来了语音", Tools.TargetColorText(Constant.blue1, data[UserChatKey.talkerName + string.Empty].ToString() + "："));
			}
		}else if(data.ContainsKey (UserChatKey.strongHoldId + string.Empty)){
			if(allianceType == "1"){
				tmp = DataSingleton<LocalizationMgr>.instance.GetValue("{0}{1}[f08824][u]点击进入据点[/u][-]", 
				                                                       Tools.TargetColorText(Color.red, data[UserChatKey.talkerName + string.Empty].ToString() + "："),
				                                                       Tools.ShieldStr(data[UserChatKey.msg + string.Empty].ToString()));
			}else{
				tmp = DataSingleton<LocalizationMgr>.instance.GetValue("{0}{1}[f08824][u]点击进入据点[/u][-]", 
				                                                       Tools.TargetColorText(Constant.blue1, data[UserChatKey.talkerName + string.Empty].ToString() + "："),
				                                                       Tools.ShieldStr(data[UserChatKey.msg + string.Empty].ToString()));
			}
		}else{
			// Without a msg key, msg and tmp stay empty unless the face branch below fills tmp.
			string msg = string.Empty;
			if(data.ContainsKey (UserChatKey.msg + string.Empty)){
				msg = Tools.ShieldStr(data[UserChatKey.msg + string.Empty].ToString());
				tmp = msg;
			}
			//判断具体类型
			if(MonoSingleton<UserChatMgr>.instance.HaveFace(msg)){
				if(allianceType == "1"){
					tmp = DataSingleton<LocalizationMgr>.instance.GetValue("{0}发来了表情", Tools.TargetColorText(Color.red, data[UserChatKey.talkerName + string.Empty].ToString() + "："));
				}else{
					tmp = DataSingleton<LocalizationMgr>.instance.GetValue("{0}发来了表情", Tools.TargetColorText(Constant.blue1, data[UserChatKey.talkerName + string.Empty].ToString() + "："));
				}
			}else{
				// Plain text gets the coloured talker prefix only when talkerName is present;
				// otherwise tmp keeps the bare filtered message.
				if(allianceType == "1"){
					if(data.ContainsKey (UserChatKey.talkerName + string.Empty)){
						tmp = string.Format("{0}{1}",Tools.TargetColorText(Color.red, data[UserChatKey.talkerName + string.Empty].ToString() + "："), msg);
					}

				}else{
					if(data.ContainsKey (UserChatKey.talkerName + string.Empty)){
						tmp = string.Format("{0}{1}",Tools.TargetColorText(Constant.blue1, data[UserChatKey.talkerName + string.Empty].ToString() + "："), msg);
					}
				}
			}
		}
		// Adds one character at a time and reads the label width after each one. Once the width
		// reaches 444, two dots are appended and the loop stops. The label's own text is returned,
		// so testLabel keeps the last preview built.
		testLabel.text = string.Empty;
		for(int i = 0; i < tmp.Length;i++){
			testLabel.text += tmp[i];
			if(testLabel.width >= 444){
				testLabel.text += "..";
				break;
			}
		}

		return testLabel.text;
	}

	//圣水晶：显示进度
	//不在英雄加入恢复后刷新，做到天水晶加载角色的时候有动画效果
	private void WorldFightBeginRecovery(Dictionary<string,object>dic1){
		// A hero has started recovering. It leaves both hero lists before BringBottom runs, so the
		// refreshed bottom list no longer offers it or shows it as checked.
		for(int i = 0; i < context.goHome.Items.Count; ++i){
			// position is one-based while slots are zero-based, so position 1 is slot 0. A
			// position outside 1..Count matches no slot, and nothing changes.
			if(i + 1 == int.Parse(dic1["position"].ToString())){
				//当前位置英雄不能恢复
				string id = dic1["id"].ToString();
				if(canRecoveryHeroList.Contains(id)){
					canRecoveryHeroList.Remove(id);
				}
				if(curHeroList.Contains(id)){
					curHeroList.Remove(id);
				}
				//刷新列表
				BringBottom();

				// The slot is refilled, marked recovering and given a countdown that runs from the
				// event's cureTime.
				WorldFightFieldGoHomeItem item = context.goHome.Items.GetItem(i);
				SetItemData(item, dic1["id"].ToString());
				item.State = (int)WorldGoHomeStateType.recovering;
				item.beginTime = long.Parse(dic1["cureTime"].ToString());
				CaculateRemainTime(item);
			}
		}
	}

	//天使晶：直接显示恢复正常
	private void WorldFightAtonceRecovery(Dictionary<string,object>dic1){
		// Instant recovery empties the slot at the one-based position right away and sets the
		// panel's crystal count from the event.
		for(int i = 0; i < context.goHome.Items.Count; ++i){
			if(i + 1 == int.Parse(dic1["position"].ToString())){
				WorldFightFieldGoHomeItem item = context.goHome.Items.GetItem(i);
				item.State = (int)WorldGoHomeStateType.common;
				item.HaveHero = false;
				context.goHome.ResNum = dic1["crystal"].ToString();
			}
		}
	}

	protected override void OnPreBringIn () {
		base.OnPreBringIn ();
		// Fills the chat preview lines before the page appears.
		RefreshChatData ("4");
		MonoSingleton<MainPageMgr>.instance.battleMap.SetActive(true);
		init = true;
		// The rule panel opens by itself only while the WorldFightShowRule preference is 0 (the
		// default when it is unset) and no tutorial step is running.
		int i = PlayerPrefs.GetInt ("WorldFightShowRule", 0);
		if(i == 0 && !MonoSingleton<TeachManager>.instance.isTeachStep){
			rule.Play (true);
		}
	}

	protected override void OnBringIn () {
		base.OnBringIn ();
	}

	public void OnClickShowRule(){
		rule.Play (true);
	}

	protected override void OnPreBringOut () {
		base.OnPreBringOut ();
		// Hides the battle map and closes the panels and bottom list when the page leaves.
		MonoSingleton<MainPageMgr>.instance.battleMap.SetActive(false);
		ResetState();
	}

	private void LookAllCrystal(Dictionary<string,object>dic){
		// The alliance summary fills the left panel and the attacker summary fills the right one.
		Dictionary<string,object>dic1 = dic["alliance"] as Dictionary<string,object>;
		SetMainInfo(dic1, context.left);

		dic1 = dic["attacker"] as Dictionary<string,object>;
		SetMainInfo(dic1, context.right);

		List<object> dicList = dic["strongholds"] as List<object>;
		// camp 1 marks the left side as the player's, and camp 2 marks the right. Any other value
		// leaves both IsIn flags as they were.
		int camp = int.Parse(dic["camp"].ToString());
		if(camp == 1)
		{
			context.left.IsIn = true;
			context.right.IsIn = false;
		}
		else if(camp == 2)
		{
			context.left.IsIn = false;
			context.right.IsIn = true;
		}
		// init is cleared only after Init, so later periodic refreshes pass false.
		battleScene.Init (dicList, camp, init);
		init = false;
	}

	private void SetMainInfo(Dictionary<string,object>dic, WorldFightFieldItem item)
	{
		//根据水晶数量显示水晶数目
		int cryNum = int.Parse(dic["hold"].ToString());
		// A hold of 15 shows as "x15".
		item.HoldNum = "x" + cryNum;
		item.PeopleNum = DataSingleton<LocalizationMgr>.instance.GetValue("人数：{0}",dic["num"].ToString());
		item.IntergralNum = DataSingleton<LocalizationMgr>.instance.GetValue("积分：{0}",dic["points"].ToString());
		int totalHp = int.Parse (dic ["totalHp"].ToString ());
		int hp = int.Parse (dic ["hp"].ToString ());
		// Progress is the HP fraction, so hp 3 of totalHp 4 gives 0.75. The float cast keeps the
		// division from rounding down to an integer.
		item.Progress = hp / (float)totalHp;
		// Compared by reference with context.left to choose which bar to size; any other item
		// sizes the right bar.
		if(item == context.left)
		{
			//显示据点的水晶数量
			if(cryNum == 0){
				left.enabled = false;
			}else{
				left.enabled = true;
				// The bar is 20 units wide per crystal, so 15 crystals give width 300. It is
				// hidden at 0.
				left.width = 20 * cryNum;
			}
		}
		else
		{
			if(cryNum == 0){
				right.enabled = false;
			}else{
				right.enabled = true;
				right.width = 20 * cryNum;
			}
		}
	}

	//重置
	public void ResetState()
	{
		// Closes both tweened panels. The bottom page is pulled back only if it is showing, and
		// isBringBottom is then cleared so OnClickBottom ignores clicks.
		goHome.Play (false);
		rule.Play (false);
		if (MonoSingleton<MainPageMgr>.instance.Context.pageBottom.IsShow)
		{
			MonoSingleton<MainPageMgr>.instance.BringBottomPage(false, this, PosType.pos);
			isBringBottom = false;
		}

	}

	public void ShowLog(){
		MonoSingleton<HttpRequestControl>.instance.SendRequest ("7323", null, true);
	}

	public void ShowGoHome(){
		// Only sends the request. The recovery panel opens in WorldFightGoHomeHeros.
		MonoSingleton<HttpRequestControl>.instance.SendRequest ("7317", null, true);
	}

	//返回逻辑
	public override void OnClickBack()
	{
		MonoSingleton<MainPageMgr>.instance.BringPageWorldFightField(false);
	}

	public override string GetPageName()
	{
		return DataSingleton<LocalizationMgr>.instance.GetValue("领主之战");
	}

	//每1S刷新时间
	private float lastRefreshTime;

	//十秒刷新一次
	private float lastSendTime;


	void Update(){

		// Nothing runs while the page is hidden, so countdowns and polling pause.
		if (!IsShow)
			return;
		// Once a second each recovering slot is recomputed. A slot whose time has passed is freed
		// there.
		if (Time.realtimeSinceStartup - lastRefreshTime > 1) {
			lastRefreshTime = Time.realtimeSinceStartup;
			for(int i = 0; i < context.goHome.Items.Count; ++i)
			{
				WorldFightFieldGoHomeItem item = context.goHome.Items.GetItem(i);
				if(item.State == (int)WorldGoHomeStateType.recovering){
					CaculateRemainTime(item);
				}
			}
		}

		// Every ten seconds: during a tutorial step the embedded summary is applied; otherwise
		// request 7315 is sent with its third argument false.
		if (Time.realtimeSinceStartup - lastSendTime > 10) {
			lastSendTime = Time.realtimeSinceStartup;
			if(MonoSingleton<TeachManager>.instance.isTeachStep){
				CopyAllCrystalData();
			}else{
				MonoSingleton<HttpRequestControl>.instance.SendRequest("7315", null, false);
			}
		}

	}

	/// <summary>
	/// 复制  全部水晶的数据
	/// </summary>
	private void CopyAllCrystalData()
	{
		// The payload has a server reply's shape, with the summary under "data": strongholds,
		// alliance, attacker and camp, as LookAllCrystal reads them.
		string all_crystal = @"{""data"":{""strongholds"":[{""owner"":1,""heros"":""101213,101124,101285"",""totalHp"":7263540,""sword"":9221,""isMe"":0,""canPass"":0,""hp"":-1,""id"":1,""state"":2}, {""owner"":1,""heros"":"""",""totalHp"":1452708,""isMe"":0,""canPass"":0,""hp"":-1,""id"":2,""state"":0}, {""owner"":1,""heros"":"""",""totalHp"":1452708,""isMe"":0,""canPass"":0,""hp"":-1,""id"":3,""state"":0}, {""owner"":1,""heros"":""101291,101231,101211"",""totalHp"":1452708,""sword"":5458,""isMe"":0,""canPass"":0,""hp"":-1,""id"":4,""state"":2}, {""owner"":1,""heros"":"""",""totalHp"":1452708,""isMe"":0,""canPass"":0,""hp"":-1,""id"":5,""state"":0}, {""owner"":1,""heros"":"""",""totalHp"":1452708,""isMe"":0,""canPass"":0,""hp"":-1,""id"":6,""state"":0}, {""owner"":1,""heros"":"""",""totalHp"":1815885,""isMe"":0,""canPass"":0,""hp"":-1,""id"":7,""state"":0}, {""owner"":1,""heros"":""101161,101121,101031"",""totalHp"":1815885,""sword"":1230,""isMe"":0,""canPass"":0,""hp"":-1,""id"":8,""state"":2}, {""owner"":1,""heros"":""101085,101303,101121"",""totalHp"":1815885,""sword"":1158,""isMe"":0,""canPass"":0,""hp"":-1,""id"":9,""state"":2}, {""owner"":1,""heros"":"""",""totalHp"":1089531,""isMe"":0,""canPass"":0,""hp"":-1,""id"":10,""state"":0}, {""owner"":1,""heros"":""101013,101274,101203"",""totalHp"":1089531,""sword"":1154,""isMe"":0,""canPass"":0,""hp"":-1,""id"":11,""state"":2}, {""owner"":1,""heros"":""101265,101314,101271"",""totalHp"":1089531,""sword"":5441,""isMe"":0,""canPass"":0,""hp"":-1,""id"":12,""state"":2}, {""owner"":1,""heros"":"""",""totalHp"":1089531,""isMe"":0,""canPass"":0,""hp"":-1,""id"":13,""state"":0}, {""owner"":1,""heros"":"""",""totalHp"":726354,""isMe"":0,""canPass"":1,""hp"":-1,""id"":14,""state"":0}, {""owner"":1,""heros"":""101303,101295,101282"",""totalHp"":726354,""sword"":1245,""isMe"":0,""canPass"":1,""hp"":-1,""id"":15,""state"":2}, {""owner"":1,""heros"":"""",""totalHp"":726354,""isMe"":0,""canPass"":1,""hp"":-1,""id"":16,""state"":0}, {""owner"":1,""heros"":"""",""totalHp"":1089531,""isMe"":0,""canPass"":0,""hp"":-1,""id"":17,""state"":0}, {""owner"":1,""heros"":""101294,101201,101115"",""totalHp"":1089531,""sword"":2214,""isMe"":0,""canPass"":1,""hp"":-1,""id"":18,""state"":2}, {""owner"":1,""heros"":""101043,101305,101062"",""totalHp"":1089531,""sword"":2142,""isMe"":0,""canPass"":1,""hp"":-1,""id"":19,""state"":2}, {""owner"":1,""heros"":"""",""totalHp"":1089531,""isMe"":0,""canPass"":1,""hp"":-1,""id"":20,""state"":0}, {""owner"":1,""heros"":"""",""totalHp"":1815885,""isMe"":0,""canPass"":1,""hp"":-1,""id"":21,""state"":3}, {""owner"":1,""heros"":""101291,101281,101231"",""totalHp"":1815885,""sword"":1125,""isMe"":0,""canPass"":1,""hp"":-1,""id"":22,""state"":2}, {""owner"":1,""heros"":""101211,101101,101091"",""totalHp"":1815885,""sword"":1227,""isMe"":0,""canPass"":1,""hp"":-1,""id"":23,""state"":2}, {""owner"":1,""heros"":"""",""totalHp"":1452708,""isMe"":0,""canPass"":1,""hp"":-1,""id"":24,""state"":2},{""owner"":1,""heros"":""101295,101193,101022"",""totalHp"":1452708,""sword"":9871,""isMe"":0,""canPass"":1,""hp"":-1,""id"":25,""state"":2}, {""owner"":1,""heros"":""101134,101234,101275"",""totalHp"":1452708,""sword"":1211,""isMe"":0,""canPass"":1,""hp"":-1,""id"":26,""state"":2}, {""owner"":1,""heros"":"""",""totalHp"":1452708,""isMe"":0,""canPass"":1,""hp"":-1,""id"":27,""state"":0}, {""owner"":1,""heros"":"""",""totalHp"":1452708,""isMe"":0,""canPass"":1,""hp"":-1,""id"":28,""state"":2}, {""owner"":2,""heros"":""101164,101292,101133"",""totalHp"":7263540,""sword"":7112,""isMe"":0,""canPass"":1,""hp"":-1,""id"":29,""state"":2}],""alliance"":{""totalHp"":7263540,""num"":239,""hp"":-1,""points"":86,""hold"":15},""attacker"": {""totalHp"":7263540,""num"":299,""hp"":-1,""points"":23,""hold"":1},""camp"":2},""cmd"":7315,""systime"":1474887683495}";
		Debuger.Log (all_crystal);
		Dictionary<string, object> dic = Json.Deserialize (all_crystal) as Dictionary<string,object>;
		Dictionary<string, object> dic1 = dic ["data"] as Dictionary<string,object>; 
		LookAllCrystal (dic1);
	}


	//显示天水晶
	private void WorldFightGoHomeHeros(Dictionary<string,object>dic){
		// Opens the recovery panel and rebuilds it from the event: needHeros becomes the
		// recoverable list and HP map, and heros gives one slot per entry.
		goHome.Play (true);
		context.goHome.ResIcon =  DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName ("23", ResourcesKey.icon + string.Empty); 
		context.goHome.ResNum = dic["crystal"].ToString();

		canRecoveryHeroList.Clear ();
		heroHpList.Clear ();
		List<object>needHeroList = dic["needHeros"] as List<object>;
		for (int i = 0; i < needHeroList.Count; ++i) {
			Dictionary<string,object>info = needHeroList [i] as Dictionary<string,object>;
			canRecoveryHeroList.Add (info["id"].ToString());
			// HP arrives as a percentage and is stored as a fraction, so 80 becomes 0.8.
			// Dictionary.Add throws if an id appears twice in needHeros.
			heroHpList.Add (info["id"].ToString(), float.Parse (info["hp"].ToString())/100);
		}
		// Selections are cleared before BringBottom so the bottom list starts with no check marks.
		curHeroList.Clear ();
		BringBottom ();
		//加载英雄数据
		List<object>dicList = dic["heros"] as List<object>;
		List<WorldFightFieldGoHomeItem>worldFightGoHomeList = new List<WorldFightFieldGoHomeItem> ();
		int vipLevel = DataSingleton<VipMgr>.instance.VipLevel(DataSingleton<UserMgr>.instance.GetValue(UserKey.recharge + string.Empty));
		// Slots are numbered from 1. That matches the recovery events' position and is the row key
		// for every medical-house lookup.
		for (int i = 1; i <= dicList.Count; ++i) {
			WorldFightFieldGoHomeItem wffghi = new WorldFightFieldGoHomeItem ();
			wffghi.index = i;
			Dictionary<string,object>info = dicList[i - 1] as Dictionary<string,object>;
			// An empty entry is a free slot. If the VIP level is below that row's condition it is
			// locked and shows the level, so condition 3 at VIP 2 shows 3. Otherwise it is open
			// and empty.
			if (info.Count == 0) {
				//没有信息的如果vip等级不足，则显示未开启
				int chanceVipLevel =  int.Parse (DataSingleton<MedicalHouseMgr>.instance._GetValueByPropertyName (i + string.Empty, MedicalHouseKey.condition + string.Empty));
				if(vipLevel < chanceVipLevel)
				{
					//位置未开启(显示需要VIP开启)
					wffghi.State = (int)WorldGoHomeStateType.unOpen;
					wffghi.VipLimit = chanceVipLevel + string.Empty;
				}
				else
				{
					//解锁了的显示为没有数据的界面
					wffghi.State = (int)WorldGoHomeStateType.common;
					wffghi.HaveHero = false;
				}
			} else {
				//有恢复英雄的信息的话,每次接受到的基础数据状态为恢复中
				SetItemData(wffghi, info["id"].ToString());
				// A filled entry is always set to recovering. CaculateRemainTime may free it at
				// once if its time has already run out.
				wffghi.State = (int)WorldGoHomeStateType.recovering;
				wffghi.beginTime = long.Parse(info["cureTime"].ToString());
				CaculateRemainTime(wffghi);
			}
			worldFightGoHomeList.Add (wffghi);
		}
		//一次给上去
		Tools.CopyContextList<WorldFightFieldGoHomeItem> (worldFightGoHomeList, context.goHome.Items);
	}

	//把底部列表拉出来, 选择英雄后刷新列表
	private void BringBottom(){
		// Sets isBringBottom so OnClickBottom acts, shows the bottom page at the recovery
		// position, and pushes the HP map and current selections. It also clears any selection and
		// hides red points and PvP masks.
		isBringBottom = true;
		MonoSingleton<MainPageMgr>.instance.BringBottomPage(true, this, PosType.worldFightGoHomePos);
		MonoSingleton<MainPageMgr>.instance.Context.pageBottom.RefreshBottom (true);
		MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowHeroHps (heroHpList);
		MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowRecoveryChecks (curHeroList);
		MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ClearSelect ();
		MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowRedPoints (false);
		MonoSingleton<MainPageMgr>.instance.Context.pageBottom.HidePvpMasks ();
	}


	//计算剩余时间
	private void CaculateRemainTime(WorldFightFieldGoHomeItem wffghi){
		// Both instants are built on the same converted epoch, so any zone offset cancels out in
		// the comparison and the difference.
		DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
		//服务器当前时间
		DateTime serverTime = startTime.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
		int recoverTime = int.Parse (DataSingleton<MedicalHouseMgr>.instance._GetValueByPropertyName(wffghi.index + string.Empty, MedicalHouseKey.recoverytime + string.Empty));
		// The end is beginTime in milliseconds plus the slot's recoverytime in seconds, so
		// recoverytime 3600 ends an hour after the start.
		DateTime endTime = startTime.AddMilliseconds (wffghi.beginTime).AddSeconds (recoverTime);
		// At or past the end the slot is freed. Otherwise 5025 seconds left reads 01:23:45.
		if (serverTime >= endTime) {
			//恢复完成，位置空出
			wffghi.State = (int)WorldGoHomeStateType.common;
			wffghi.HaveHero = false;
		} else {
			TimeSpan ts = endTime - serverTime;
			wffghi.RemainTime = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
		}
	}

	/// <summary>
	/// Returns the first open, empty slot in order. Locked and recovering slots are skipped, and
	/// null means none is free.
	/// </summary>
	private WorldFightFieldGoHomeItem GetUsableItem()
	{
		for(int i = 0; i < context.goHome.Items.Count; ++i)
		{
			WorldFightFieldGoHomeItem item = context.goHome.Items.GetItem(i);
			 if(item.State == (int)WorldGoHomeStateType.common && !item.HaveHero){
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Finds the open slot that holds hid but has not started recovering.
	/// </summary>
	private WorldFightFieldGoHomeItem GetOccupyItem(string hid)
	{
		for(int i = 0; i < context.goHome.Items.Count; ++i)
		{
			WorldFightFieldGoHomeItem item = context.goHome.Items.GetItem(i);
			if (item.State == (int)WorldGoHomeStateType.common && item.HaveHero && item.hid == hid){
				return item;
			}
		}
		return null;
	}

	public void OnClickBottom(string hid)
	{
		// Ignored until BringBottom sets isBringBottom, and again after ResetState clears it.
		if (!isBringBottom)
			return;
		MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ClearSelect();
		WorldFightFieldGoHomeItem item = GetOccupyItem(hid);

		// A hero already in an open slot is taken out. Otherwise it goes into the first free slot.
		// With no free slot nothing changes, but the check marks are still re-sent.
		if (item != null)
		{
			// Only HaveHero is cleared. hid stays on the slot, but GetOccupyItem stops matching
			// it.
			item.HaveHero = false;
			curHeroList.Remove(item.hid);
		}
		else
		{
			item = GetUsableItem();
			//加入列表
			if (item != null)
			{
				//填充英雄信息
				SetItemData(item, hid);
				curHeroList.Add(hid);
			}
		}
		MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowRecoveryChecks(curHeroList);
	}

	//设置英雄信息
	private void SetItemData(WorldFightFieldGoHomeItem wffghi, string id){
		wffghi.hid = id;
		// cid must be at least five characters. The three after the first two are the role id, so
		// "1012131" gives "121" and the icon key "101211".
		string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName (wffghi.hid, string.Concat (UserRolesKey.cid, string.Empty));
		string roleId = cid.Substring (2, 3);
		//获取node字段
		string node = string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName (id, string.Concat (UserRolesKey.node, string.Empty)))? "1": DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName (id, string.Concat (UserRolesKey.node, string.Empty));
		Debuger.Log(" id  : " + id);
		Debuger.Log("roleid :  " + roleId);
		wffghi.HeroIcon = DataSingleton<HeroSkinMgr>.instance.GetSkinIcon("10" + roleId + "1");
		wffghi.HeroBg = "head_box0" + DataSingleton<UserRolesMgr>.instance.GetHeroQuByRoleId(roleId) + "b";
		wffghi.HeroBox = "head_box0" + DataSingleton<UserRolesMgr>.instance.GetHeroQuByRoleId (roleId) + node + "a";
		wffghi.HaveHero = true;
		wffghi.ResIcon = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName ("23", string.Concat (ResourcesKey.icon, string.Empty));
		// Crystal cost and the shown time come from the slot's row. Before a start time is known,
		// RemainTime shows the full duration, so 7200 seconds reads 02:00:00.
		wffghi.ResNum = DataSingleton<MedicalHouseMgr>.instance._GetValueByPropertyName (wffghi.index + string.Empty, MedicalHouseKey.usecrystalcleantime + string.Empty);
		int recoverTime = int.Parse (DataSingleton<MedicalHouseMgr>.instance._GetValueByPropertyName (wffghi.index + string.Empty, MedicalHouseKey.recoverytime + string.Empty));
		TimeSpan ts = new TimeSpan (0, 0, recoverTime);
		wffghi.RemainTime = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
	}

	//有没有判断是否可以移入过来
	public bool CanRecovery(string hid){
		// True only for heroes in the latest needHeros that have not started recovering since.
		return canRecoveryHeroList.Contains (hid);
	}

	//快速恢复
	public void OnClickRecover(WorldFightFieldGoHomeItem wffghi)
	{
		// The hid is stored first because OnClickInnerRecover may run later from the dialog
		// callback and reads it then.
		curRecoveryHid = wffghi.hid;
		// Both counts must be integer strings or int.Parse throws.
		int haveRes = int.Parse (context.goHome.ResNum);
		int costRes = int.Parse (wffghi.ResNum);
		//剩余时间获取需要的钻石数量
		if (costRes > haveRes) {
			string costDiam = DataSingleton<MedicalHouseMgr>.instance._GetValueByPropertyName (wffghi.index + string.Empty, MedicalHouseKey.usediamondcleantime + string.Empty);
			MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost (DataSingleton<LocalizationMgr>.instance.GetValue ("提示"), DataSingleton<LocalizationMgr>.instance.GetValue ("天水晶不足,是否花费{0}钻石立即恢复？", costDiam), () => {
				MonoSingleton<CommonPageMgr>.instance.BringCostLimit (CommonPageMgr.CostLimitType.diamLimit, int.Parse (costDiam), OnClickInnerRecover, string.Empty);
			}, DataSingleton<LocalizationMgr>.instance.GetValue ("确定"), null, DataSingleton<LocalizationMgr>.instance.GetValue ("取消"), false, "2", costDiam);	
		} else {
			OnClickInnerRecover ();	
		}
	}

	private void OnClickInnerRecover(){
		Dictionary<string, object> dic = new Dictionary<string, object>();
		// Sends the stored hero id under "rid".
		dic.Add("rid", curRecoveryHid);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7319", dic, true);
	}
}
