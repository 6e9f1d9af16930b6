/*
 * Drives the guild boss page, which shows up to three boss scenes per page taken from config IDs
 * starting at 10100. It fills the shared FightBossContext with one BossSceneInfor per scene, plus
 * the paging buttons and the material text. BrushGuildBossData is the central refresh: it runs
 * when the page is brought in and on the BrushGuildBossData message, and it is also passed as the
 * open-success alert's callback. Each refresh rebuilds the list and restarts a coroutine that sets
 * up the red points on the card objects once the grid has children. Awake adds the message
 * listeners and OnDestroy removes them, so the two must stay paired.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PageFightBoss : TweenPage {
	/// <summary>
	/// Shared context owned by MainPageMgr; everything this page shows is written into it.
	/// </summary>
	private FightBossContext fightBossContext; 
		public UIGrid grid;
		/// <summary>
		/// Zero-based page index. Each page covers three consecutive config IDs, so page 1 covers
		/// 10103 to 10105.
		/// </summary>
		public int PageNumber = 0;
		string GuildID;
		List<string> Ids = new List<string>();
		/// <summary>
		/// One flag per scene offset 1 to 3, so request 7220 is sent at most once per scene when
		/// its countdown reaches zero. Nothing in this class sets them back to true, so later
		/// expiries of the same scene send nothing.
		/// </summary>
		bool RestTime1=true;
		bool RestTime2=true;
		bool RestTime3=true;
		protected override void Awake(){
				base.Awake ();
				fightBossContext = MonoSingleton<MainPageMgr>.instance.Context.fightBossContext;
				MonoSingleton<MainPageMgr>.instance.Context.pageFightBoss =this;
				// GuildID is read once here, so every scene status lookup on this page uses the
				// guild the player was in at Awake.
				GuildID = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.id);
				// These listeners are removed in OnDestroy using the same method groups; if they
				// stayed registered, the messages would call into a destroyed page.
				Messenger.AddListener("InGuildBossFight",InGuildBossFight);
				Messenger.AddListener("BrushGuildBossData",BrushGuildBossData);

		}
		void OnDestroy()
		{
				Messenger.RemoveListener ("InGuildBossFight", InGuildBossFight);
				Messenger.RemoveListener ("BrushGuildBossData", BrushGuildBossData);
		}
		void InGuildBossFight()
		{
				Debuger.Log ("InGuildBossFight");
				MonoSingleton<MainPageMgr>.instance.BringPageGuildBossReWard (true);
		}
		void OpenGuildBossFight()
		{
				// Shows the localized success alert and hands it BrushGuildBossData as its action,
				// so the list can be rebuilt with the new scene state.
				MonoSingleton<CommonPageMgr>.instance.BringAlertPage (DataSingleton<LocalizationMgr>.instance.GetValue ("战队提示"), 
			DataSingleton<LocalizationMgr>.instance.GetValue ("恭喜你，战队Boss战开启成功。"), new System.Action(BrushGuildBossData));
		}
		protected override void OnPreBringIn(){
			base.OnPreBringIn ();
				// Rebuilding before the page appears keeps the cards from showing data left over
				// from an earlier visit.
				BrushGuildBossData ();
		}
		public void TipsInfor(string ItemID){
				// Fills the equipment tip fields of the shared context from the item's data ID.
				fightBossContext.EquipName = Tools.GetNameByDataId (ItemID);
				fightBossContext.EquipDescript = Tools.GetDesByDataId (ItemID);
		}
		public override void OnClickBack(){
				base.OnClickBack ();
				MonoSingleton<MainPageMgr>.instance.BringPageFightBoss (false);
		}
		public void BrushGuildBossData()
		{
				// Ids collects only the IDs that exist in the config table, so a last page may
				// hold fewer than three. With PageNumber 1 the loop checks 10103, 10104 and 10105.
				Ids.Clear ();
				for (int i = 0; i < 3; i++) {
						if (DataSingleton<TypeGuildfbMgr>.instance.IdDataDic.ContainsKey((10100+i+(PageNumber*3)).ToString())) {
								Ids.Add ((10100+i+(PageNumber*3)).ToString());
						}
				}
				// The left button shows on every page except the first.
				if (PageNumber == 0) {
						fightBossContext.LeftBtn = false;
				} else {
						fightBossContext.LeftBtn = true;
				}
				// The right button shows while the table holds more entries than the pages so far
				// cover. With 7 entries, page 1 covers 6, so the button shows; page 2 covers 9, so
				// it hides. This counts entries and expects the IDs to run consecutively from
				// 10100.
				if ( DataSingleton<TypeGuildfbMgr>.instance.IdDataDic.Count > ((PageNumber+1)*3)) {
						fightBossContext.RightBtn = true;
				} else {
						fightBossContext.RightBtn = false;
				}
				// The list is cleared and refilled with new objects on every refresh rather than
				// updated in place.
				fightBossContext.BossList.Clear ();
				for (int i = 0; i < Ids.Count; i++) {
						BossSceneInfor bsi = new BossSceneInfor ();
						BindBossSceneData (bsi, int.Parse (Ids [i]));
						fightBossContext.BossList.Add (bsi);
				}
				// Any running red-point coroutine is stopped before a new one starts, so only the
				// newest ID list is applied. The string form of StartCoroutine is needed for
				// StopCoroutine by name to find it.
				StopCoroutine ("RefreshRedPoint");
				StartCoroutine ("RefreshRedPoint",Ids);

				fightBossContext.GuildMaterial = DataSingleton<GuildMgr>.instance.GetValue (GuildKey.material);
				// The material cap and the daily share both come from the guild's level bracket,
				// which is looked up by contribution.
				string CurGuildLv = DataSingleton<GuildMgr>.instance.GetValue (GuildKey.contribution);
				int CurLv = int.Parse (CurGuildLv);
				string GuildMaterialMAX = DataSingleton<TypeGuildMgr>.instance.GetGuildInforByContribution (CurLv, TypeGuildKey.maxnum);
				string PerDayMaterial = DataSingleton<TypeGuildMgr>.instance.GetGuildInforByContribution (CurLv, TypeGuildKey.everyday);
				string CurCVVal = DataSingleton<GuildMemberMgr>.instance.GetUInfor (GuildMemberKey.dailyMaterial);
				// The same per-day value fills both {1} and {3}: the daily cap, and the
				// denominator of the player's own daily contribution.
				string Infors = DataSingleton<LocalizationMgr>.instance.GetValue ("战队成员每消耗6点体力，战队获得1点战队物资增援。\n战队物资可以用来提升战队上限，并召唤战队BOSS！\n战队物资储存上限：[03bce8]{0}[-]点，每个成员每日最多贡献[03bce8]{1}[-]点~\n你今日贡献的战队物资：[03bce8]{2}/{3}[-]",
				GuildMaterialMAX, PerDayMaterial, CurCVVal, PerDayMaterial);
				fightBossContext.MaterialInfor = Infors;
		}
	/// <summary>
	/// Waits one frame at a time until the grid has children, because the cards may not exist yet
	/// right after the list is rebuilt. Card j is then paired with the ID at index j of the list.
	/// </summary>
	IEnumerator RefreshRedPoint(List<string> index){
		List<Transform> cards = grid.GetChildList();
		while(cards.Count==0){
			yield return null;
			cards = grid.GetChildList();
		}

		// The job code is read once for all cards; only codes 1 and 2 get the scene ID and
		// red-point ID written into the method parameters.
		int	 Post  = int.Parse(DataSingleton<GuildMemberMgr>.instance.GetUInfor(GuildMemberKey.job));
		// Red-point IDs run upward from 70, one per card that has a red-point child, so the first
		// three such cards get 70, 71 and 72. A card without that child does not use up an ID.
		int redPointId = 70;
			for (int j = 0; j < cards.Count; j++){
					Transform tr = cards[j].FindChild("Btn/ComeIn/redPoint");
					if (tr != null){
						RedPointControl rpc = tr.GetComponent<RedPointControl>();
						if (rpc != null){
							// 1=团长 2=副团长 3=精英 4=成员
							rpc.redPointData.ID = redPointId;
							
							//红点检测
								if (Post == 1 || Post == 2){
								rpc.redPointData.methodParams[0] = index[j];
								rpc.redPointData.methodParams[1] = redPointId + "" +"";
								Debuger.Log("rpc.redPointData.methodParams[j] : " + rpc.redPointData.methodParams[0]);
							}
						}
						redPointId++;
					}else{
						Debuger.LogError("RedPoint is null : " + j);
					}
			}
		
		// Broadcast only after every card is set, so listeners re-evaluate with the new IDs and
		// parameters.
		Messenger.Broadcast("RefreshRedPoints");
	}
	/// <summary>
	/// Fills one BossSceneInfor from the scene's config row, the monster table, and the player's
	/// and guild's data. A blank reqlv or guildlv counts as 0, and a missing or non-numeric entry
	/// count counts as 0. The enterNum, resetCost, job, contribution, exp and material values are
	/// parsed directly and throw on non-numeric text.
	/// </summary>
	void BindBossSceneData( BossSceneInfor TempBsi,int IndexSceneID){
		string bossID=DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(IndexSceneID.ToString(),TypeGuildfbKey.bossId.ToString());
		string SceneID=DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(IndexSceneID.ToString(),TypeGuildfbKey.id.ToString());
		TempBsi.BossSceneID=SceneID;
		string BossName=DataSingleton<MonsterMgr>.instance._GetValueByPropertyName(bossID,MonsterKey.name.ToString());
		TempBsi.BossName=BossName;
		string ImageName=DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(IndexSceneID.ToString(),TypeGuildfbKey.image.ToString());
		TempBsi.SceneBg=MonoSingleton<ResourceManager>.instance.Load("Textures/"+ImageName,
			typeof(Texture2D),false,true) as Texture2D;

		int MemberLevel=0;
		if(!string.IsNullOrEmpty(DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(IndexSceneID.ToString(),TypeGuildfbKey.reqlv.ToString()))){
			MemberLevel=int.Parse(DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(IndexSceneID.ToString(),TypeGuildfbKey.reqlv.ToString()));
		}
		int GuildLevel=0;
		if(!string.IsNullOrEmpty(DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(IndexSceneID.ToString(),TypeGuildfbKey.guildlv.ToString()))){
			GuildLevel=int.Parse(DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(IndexSceneID.ToString(),TypeGuildfbKey.guildlv.ToString()));
		}
		int CurCount=0;
		if (!int.TryParse (DataSingleton<Guild_fb_dekMgr> .instance.GetUserValue(IndexSceneID.ToString(),Guild_fb_dekKey.dekCount),out CurCount)) {
			CurCount=0;
		}
		string MaxCount = DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(IndexSceneID.ToString(),TypeGuildfbKey.enterNum.ToString());

		int PostJob = int.Parse(DataSingleton<GuildMemberMgr>.instance.GetUInfor(GuildMemberKey.job));
		string guildlv = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.contribution);
		int CurLv = int.Parse(guildlv);
		int GuildLv = DataSingleton<TypeGuildMgr>.instance.GuildLevelByContribution(CurLv);
		string UserLv = DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString());
		int UserCurLv = int.Parse(UserLv);
		int Level = DataSingleton<ExpMgr>.instance.GetUserLevel(UserCurLv);

		TempBsi.MemberLevel =MemberLevel.ToString();
		TempBsi.GuldMinLevelS=GuildLevel;
		TempBsi.GuldMinLevel = DataSingleton<LocalizationMgr>.instance.GetValue("未解锁：需要战队{0}级", GuildLevel.ToString());
		// Remaining entries are the configured maximum minus those used: enterNum 3 with dekCount
		// 1 shows "2".
		TempBsi.FightNumber = (int.Parse(MaxCount)-CurCount).ToString();
		string status = DataSingleton<Guild_fbMgr>.instance.GetGuildSceneInfor (IndexSceneID.ToString(), GuildID, Guild_fbKey.status);
		string Guildcost = DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName (IndexSceneID.ToString(), TypeGuildfbKey.resetCost.ToString());
		int dataMat = int.Parse (DataSingleton<GuildMgr>.instance.GetValue (GuildKey.material));
		// This only changes the colour. It is red when guild material is below resetCost, for
		// example 40 against 50; equal amounts show white.
		if ( dataMat < int.Parse(Guildcost))
		{
			TempBsi.MaterialColor=Color.red;
		}
		else
		{
			TempBsi.MaterialColor=Color.white;
		}
		// The card is open once the guild level reaches the scene's guildlv; a blank guildlv
		// counts as 0, so the card is open at any level.
		TempBsi.IsOpen = GuildLv >= GuildLevel;

	}
		/// <summary>
		/// Builds a scene's countdown text. Status "1" counts down from startTime by duration hours
		/// plus the wait time; any other status counts down the wait time alone, measured from
		/// waitTime. Timestamps are in milliseconds, and the elapsed difference is converted to
		/// seconds. With duration 1, a wait of 300 and 600000 ms elapsed: 3600 + 300 - 600 = 3300
		/// seconds.
		/// </summary>
		string GetFightTime(string SceneID){
			string time = string.Empty;
			string StartTime = DataSingleton<Guild_fbMgr>.instance.GetGuildSceneInfor (SceneID, GuildID, Guild_fbKey.startTime);
			string Duration = DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName (SceneID, TypeGuildfbKey.duration.ToString());
			string SceneStatus = DataSingleton<Guild_fbMgr>.instance.GetGuildSceneInfor(SceneID, GuildID , Guild_fbKey.status);
			//SceneStatus=1则进行读秒战斗时间，否则则读秒休息时间
			if(SceneStatus!="1"){
				StartTime = DataSingleton<Guild_fbMgr>.instance.GetGuildSceneInfor(SceneID, GuildID , Guild_fbKey.waitTime);
			}
			long StartTimeTemp=0;
			// A non-numeric start time counts as 0, but an empty one still skips the countdown and
			// returns an empty string.
			if(!long.TryParse(StartTime,out StartTimeTemp)){
				StartTimeTemp=0;
			}

			if (!string.IsNullOrEmpty (StartTime)) {
					float Seconds = 0;
					if (SceneStatus == "1") {
							Seconds = (float.Parse (Duration) * 60*60)
									+ (float.Parse (Constant.guild_boss_waitTime))
									- (MonoSingleton<ServerTimeMgr>.instance.ServerTime - StartTimeTemp)/1000f;
					} else {
							Seconds = (float.Parse (Constant.guild_boss_waitTime))
									- (MonoSingleton<ServerTimeMgr>.instance.ServerTime - StartTimeTemp)/1000f;
					}
					Tools tool = new Tools ();
					if (Seconds <= 0) {
						// Subtracting 10099 maps scene IDs 10100, 10101 and 10102 to offsets 1, 2
						// and 3; any other scene sends nothing here.
						if (int.Parse (SceneID) - 10099 == 1 && RestTime1 == true) {
								MonoSingleton<HttpRequestControl>.instance.SendRequest ("7220");
								RestTime1 = false;
						}
						if (int.Parse (SceneID) - 10099 == 2 && RestTime2 == true) {
								MonoSingleton<HttpRequestControl>.instance.SendRequest ("7220");
								RestTime2 = false;
						}
						if (int.Parse (SceneID) - 10099 == 3 && RestTime3 == true) {
								MonoSingleton<HttpRequestControl>.instance.SendRequest ("7220");
								RestTime3 = false;
						}
					}
					time = tool.GetTimesBySecond (Seconds, true);
			}
		return time;
}
	void Start () {
	
	}
	/// <summary>
	/// True when the player's job is 1 or 2, the boss status is "0", the team level meets guildlv,
	/// and material covers resetCost.
	/// </summary>
	public bool PresidentRefreshPoint(int IndexSceneID){
		//1团长 2副团长 3精英 4成员
		int Post = int.Parse(DataSingleton<GuildMemberMgr>.instance.GetUInfor(GuildMemberKey.job));
		// Status comes from this guild's scene data; any value other than "0" returns false before
		// the level and material are checked.
		string SceneStatus = DataSingleton<Guild_fbMgr>.instance.GetGuildSceneInfor(IndexSceneID.ToString(), GuildID , Guild_fbKey.status);
		Debuger.Log ("PresidentRefreshPoint : " + IndexSceneID+" SceneStatus : "+SceneStatus);
		if ((Post == 1 || Post == 2 ) && SceneStatus == "0") {
				int Guildlv = 0;
				// A blank guildlv counts as level 0, so only the material check then decides.
				if (!string.IsNullOrEmpty (DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName (IndexSceneID.ToString (), TypeGuildfbKey.guildlv.ToString ()))) {
						Guildlv = int.Parse (DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName (IndexSceneID.ToString (), TypeGuildfbKey.guildlv.ToString ()));
				}
				
				string GuildLevel = DataSingleton<GuildMgr>.instance.GetValue (GuildKey.contribution);
				int CurLv = int.Parse (GuildLevel);
				int guildLevel = DataSingleton<TypeGuildMgr>.instance.GuildLevelByContribution (CurLv);
				Debuger.Log("lv 1: "+Guildlv+" lv2 : "+guildLevel);
				if (guildLevel >= Guildlv) {
						string cost = DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName (IndexSceneID.ToString (), TypeGuildfbKey.resetCost.ToString ());
						// get Material count
						int materialCount = int.Parse (DataSingleton<GuildMgr>.instance.GetValue (GuildKey.material));
								Debuger.Log (" 1: "+cost+" 2 : "+materialCount);
								// Equal material is enough: a cost of 50 with 50 material returns
								// true.
								if (materialCount >= int.Parse(cost)) {
										return true;
								}
				}
		}
		return false;
	}
}
