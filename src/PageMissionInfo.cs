/*
 * Drives the pre-battle info page for the mission named by missionId. OnPreBringIn reads that
 * mission's row from the scene-type table to fill the shared page context (text, rewards,
 * monsters, stars), then calls RefreshMopUpData and RefreshHeroIcons. Messenger events rerun those
 * refreshes when the team, user data or elite reset change. OnClickFight stores the scene data in
 * GameControl and sends request "2011", and a successful "ReducePowerSuccess" message then loads
 * the terrain level. Sweeping and elite resets check power, bag space, tickets and diamonds
 * through CommonPageMgr prompts before sending their own requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using EZData;

public class PageMissionInfo : TweenPage
{
	/// <summary>
	/// Not created here: Awake takes the instance held by the main page manager's context, so other
	/// code reading that context sees the same values.
	/// </summary>
	public PageMissionInfoContext Context;
	public GameObject BtnEffect;
	/// <summary>
	/// Must be set before the page is brought in. Every lookup on this page keys on it, and its
	/// first character is parsed as an integer for the double-reward check.
	/// </summary>
	public string missionId;

	private string sceneName;	// 场景路径
	private string terrainName;	// 地形
	private int ReducePower;
	private GameType gameType;
	private bool isUpdatePowerSuccess = false;
	/// <summary>
	/// Set once the first successful power reply has started loading the terrain. It is only ever
	/// set to true in this class, so after that ReduceUserPower sends nothing and further replies
	/// load nothing.
	/// </summary>
	private bool hasLoad = false;
	
	protected override void Awake ()
	{
		base.Awake();

		// Registers this page in the main page manager's context so code holding that context can
		// reach it.
		MonoSingleton<MainPageMgr>.instance.Context.pageMissionInfo = this;

		Context = MonoSingleton<MainPageMgr>.instance.Context.pageMissionInfoCtx;

		// Both "RefreshMopUpData" and "UpdateUserData" rerun the sweep figures, and an elite reset
		// reruns the whole bring-in. Each listener added here is removed in OnDestroy with the
		// same name and handler, so a destroyed page stays subscribed to nothing.
		Messenger<bool>.AddListener( "ReducePowerSuccess", ReducePowerSuccess );
		Messenger.AddListener( "ChangeLobbyHero" , RefreshHeroIcons );
		Messenger.AddListener( "RefreshMopUpData" , RefreshMopUpData );
		Messenger.AddListener( "UpdateUserData" , RefreshMopUpData );
		Messenger.AddListener( "OnResetElitMission" , OnPreBringIn );
	}
    	
	private void OnDestroy()
	{
		Messenger<bool>.RemoveListener( "ReducePowerSuccess", ReducePowerSuccess );
		Messenger.RemoveListener( "ChangeLobbyHero" , RefreshHeroIcons );
		Messenger.RemoveListener( "RefreshMopUpData" , RefreshMopUpData );
		Messenger.RemoveListener( "UpdateUserData" , RefreshMopUpData );
		Messenger.RemoveListener( "OnResetElitMission" , OnPreBringIn );
	}

	
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Recomputes the sweep figures from three inputs: the user's record of this mission, the
	/// mission's fight limit (times) and its power cost.
	/// </summary>
	private void RefreshMopUpData()
	{
		UserMissionInfo missionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo( missionId );
		Context.HaveThreeStar = missionInfo.star == 3;
		// The count of item "121998" is shown as is; OnClickSweep reads the same item as the sweep
		// tickets it needs.
		Context.SweepTime = DataSingleton<UserMgr>.instance.GetItemCtn( "121998" ) + string.Empty;
		
		int missionCanFightTime = int.Parse( DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName( missionId , SceneTypeKey.times.ToString() ) );
		// For example, times 3 and fightTime 1 leave 2 fights, shown as "2/3".
		int missionLeftFightTime = missionCanFightTime - missionInfo.fightTime;
		Context.FightTime = missionLeftFightTime + "/" + missionCanFightTime;
		
		// Only an elite mission with no fights left offers a reset, for example at fightTime 3 of
		// 3.
		if( missionLeftFightTime == 0 && Tools.IsMissionElite( missionId ) )
		{
			Context.IsCanResetElite = true;
		}
		else
		{
			Context.IsCanResetElite = false;
		}
		
		int userPower = int.Parse( DataSingleton<UserMgr>.instance.GetValue( UserKey.power.ToString() ) );
		int missionPowerVal = int.Parse( DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName( missionId , SceneTypeKey.cost.ToString() ) );
		// This is how many sweeps the current power pays for. Integer division rounds down, so 25
		// power at cost 6 gives 4.
		int powerMopUpTimes = Mathf.Max( 0 , userPower / missionPowerVal );
		
		// Remaining fights are capped at 10 per sweep.
		int mopUpTimeByLeftTime = Mathf.Min( missionCanFightTime - missionInfo.fightTime , 10 );
		
		// CanSweep is decided before the power cap below. A three-star mission with fights left
		// therefore stays sweepable even when power covers none, and OnClickSweep checks power
		// itself.
		Context.CanSweep = mopUpTimeByLeftTime > 0  && Context.HaveThreeStar;
		mopUpTimeByLeftTime = Mathf.Min( mopUpTimeByLeftTime , powerMopUpTimes );

		// A floor of 1 keeps the sweep count from showing 0. For example, 2 fights left and 4
		// power-paid runs give 2, while 0 of either gives 1.
		if( mopUpTimeByLeftTime == 0 )
		{
			mopUpTimeByLeftTime = 1;
		}
		
		Context.MaxSweepTime = mopUpTimeByLeftTime + string.Empty;
	}

	protected override void OnPreBringIn()
	{
		base.OnPreBringIn();

		int currentMissionId = int.Parse( DataSingleton<UserMgr>.instance.GetCurrentMission( MissionType.Normal ) );
		
		// Whether mission "10112" is won decides both the start-button ring effect and the later
		// team tutorial check.
		UserMissionInfo missionXiaoguai = DataSingleton<UserMgr>.instance.GetMissionInfo("10112");
		
		// The double-reward flag is looked up by the first digit of missionId, so an id starting
		// with "1" checks 1.
		Context.IsShowDoubleReward = Tools.IsOpenDoubleReward( int.Parse( missionId.Substring( 0 , 1 ) ) );
		if( !missionXiaoguai.hasWin )
		{
			// The ring plays while 10112 is not won and the current mission is past 10103, or is
			// exactly 10103 while the "ShowSceneRingEffect" key does not exist. In every other
			// case BtnEffect is hidden.
			if( int.Parse( DataSingleton<UserMgr>.instance.CurrentMission ) > 10103 ||  (int.Parse( DataSingleton<UserMgr>.instance.CurrentMission ) == 10103 && !PlayerPrefs.HasKey( "ShowSceneRingEffect") ) )
			{
				UIPlayTween btnEffectTween = BtnEffect.transform.FindChild( "ring_start" ).gameObject.GetComponent<UIPlayTween>();
				btnEffectTween.resetOnPlay = true;
				btnEffectTween.Play( true );
				
				if( BtnEffect )
				{
					BtnEffect.SetActive( true );
				}
			}
			else
			{
				if( BtnEffect )
				{
					BtnEffect.SetActive( false );
				}
			}
		}
		else
		{
			if( BtnEffect )
			{
				BtnEffect.SetActive( false );
			}
		}

		if( PlayerPrefs.HasKey( "ShowSceneRingEffect") )
		{
			PlayerPrefs.SetString( "ShowSceneRingEffect" , "1" );
		}
		
		isUpdatePowerSuccess = false;
		
		Dictionary<string , string> missionInfo = DataSingleton<SceneTypeMgr>.instance.GetValuesById( missionId );

		string chapter = DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName( missionId , SceneTypeKey.chapter );
		
		string scenetype = DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName( missionId , SceneTypeKey.scenetype );
		// scenetype must be the exact name of a GameType member; otherwise Enum.Parse throws
		// ArgumentException.
		gameType = (GameType)System.Enum.Parse( typeof( GameType ) , scenetype );
		
		string checkpoint = DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName( missionId , SceneTypeKey.checkpoint );
		
		// The scene path joins scenetype, chapter and checkpoint, so chapter "2" and checkpoint
		// "5" give scenetype + "2.5". OnClickFight hands the result to GameControl.
		sceneName = scenetype + chapter + "." + checkpoint;

		terrainName = DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName( missionId , SceneTypeKey.terrain );

		int power = int.Parse( DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName( missionId , SceneTypeKey.cost.ToString() ) );
		
		Context.Descript = DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName( missionId , SceneTypeKey.descript );
		Context.Name = DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName( missionId , SceneTypeKey.name );
		Context.Power = power + string.Empty;
		// Gold and magic stone amounts get an "x" prefix, so 300 shows as "x300".
		Context.Gold = "x" + DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName( missionId , SceneTypeKey.dropGold );
		Context.MagicStone = "x" +DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName( missionId , SceneTypeKey.magicstone );
		Context.NeedFightVal = DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName( missionId , SceneTypeKey.fightVal );
		
		Context.TaskName1 = DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName( missionId , SceneTypeKey.taskName1 );
		Context.TaskName2 = DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName( missionId , SceneTypeKey.taskName2 );
		Context.TaskName3 = DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName( missionId , SceneTypeKey.taskName3 );
		
		// The task list and the stars share one switch, the isStar column equal to "1". A mission
		// with all three task names empty hides both regardless.
		Context.IsShowTask =  ( DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName( missionId , SceneTypeKey.isStar ) ==  "1" );
		Context.IsShowStar = ( DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName( missionId , SceneTypeKey.isStar ) == "1" );
		
		if( string.IsNullOrEmpty( Context.TaskName1 ) && string.IsNullOrEmpty( Context.TaskName2 ) && string.IsNullOrEmpty( Context.TaskName3 ) )
		{
			Context.IsShowTask = false;
			Context.IsShowStar = false;
		}
		
		#region dropItem
		
		// The reward list is cleared and rebuilt from up to five columns, dropItem1 to dropItem5;
		// empty columns are skipped.
		Context.RewardCollection.Clear();
		
		List<string> rewardIds = new List<string>();
		for( int i = 1 ; i <= 5 ; i ++ )
		{
			string dropItem = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName( missionId , "dropItem" + i );
			if( !string.IsNullOrEmpty( dropItem ) )
			{
				// Each entry splits on "&" with the id first and the count third, and the second
				// field is not read. An entry with fewer than three fields throws
				// IndexOutOfRangeException.
				string[] itemConfig = dropItem.Split(new char[]{'&'});
				
				string cid = itemConfig[ 0 ];
				string count = itemConfig[ 2 ];
				
				// The id's data type picks the table that supplies the icon, name and description.
				// A type matching none of the four branches leaves all three empty.
				DataIdType dataidType = Tools.GetDataIdType( cid , false );
				string icon = string.Empty;
				string name = string.Empty;
				string des = string.Empty;
				
				if( dataidType == DataIdType.Equip )
				{
					icon = DataSingleton<EquipMgr>.instance._GetValueByPropertyName( cid , EquipKey.icon.ToString() );
					name = DataSingleton<EquipMgr>.instance._GetValueByPropertyName( cid , EquipKey.name.ToString() );
					des = DataSingleton<EquipMgr>.instance._GetValueByPropertyName( cid , EquipKey.descp.ToString() );
				}
				else if( dataidType == DataIdType.Prop )
				{
					icon = DataSingleton<ItemMgr>.instance._GetValueByPropertyName( cid , ItemKey.image.ToString() );
					name = DataSingleton<ItemMgr>.instance._GetValueByPropertyName( cid , ItemKey.name.ToString() );
					des = DataSingleton<ItemMgr>.instance._GetValueByPropertyName( cid , ItemKey.describe.ToString() );
				}
				else if( dataidType == DataIdType.Package )
				{
					icon = DataSingleton<PackageMgr>.instance._GetValueByPropertyName( cid , PackageKey.icon.ToString() );
					name = DataSingleton<PackageMgr>.instance._GetValueByPropertyName( cid , PackageKey.name.ToString() );
					des = DataSingleton<PackageMgr>.instance._GetValueByPropertyName( cid , PackageKey.describe.ToString() );
				}
				else if( dataidType == DataIdType.Hero )
				{
					icon = Tools.GetIconByDataId( cid );
					name = Tools.GetNameByDataId( cid );
					des = Tools.GetDesByDataId( cid );
				}
				
				MissionRewardItem rewardItem = new MissionRewardItem();
				
				// Only hero rewards carry a star level, taken from the role table.
				if( dataidType == DataIdType.Hero )
				{
					rewardItem.IsHero = true;
					rewardItem.StarLv = DataSingleton<RoleMgr>.instance._GetValueByPropertyName( cid , RoleKey.star );
				}
				else
				{
					rewardItem.IsHero = false;
				}
				
				rewardItem.Icon = icon;
				rewardItem.Name = name;
				rewardItem.Descript = des;
				rewardItem.Count = count;
				rewardItem.cid = cid;
				Context.RewardCollection.Add( rewardItem );
				
				rewardIds.Add( cid );
			}
		}
		
		#endregion
		
		// Monster icons come from the xiaoguaiId, jingyingId and bossId columns in that order,
		// each a comma-separated id list. An id whose icon is already listed is dropped, so only
		// the first id per icon is kept.
		List<string> monsterIds = new List<string>();
		List<string> monsterIcons = new List<string>();
		string[] monsterslist = new string[]{"xiaoguaiId","jingyingId","bossId"};
		foreach( var item in monsterslist )
		{
			string idStr = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName( missionId , item );
			
			if( string.IsNullOrEmpty( idStr ) )
			{
				continue;
			}
			
			string[] monsterIdItems = idStr.Split( new char[]{ ','} );
			foreach( var validId in monsterIdItems )
			{
				string monsterIcon = DataSingleton<MonsterMgr>.instance._GetValueByPropertyName( validId , MonsterKey.icon.ToString() );
				if( !monsterIcons.Contains( monsterIcon ) )
				{
					monsterIcons.Add( monsterIcon );
					monsterIds.Add( validId );
				}

			}
		}

		// Trimming from the front keeps the last five, so the boss entries, read last, survive.
		// With seven distinct icons the first two are dropped.
		while( monsterIds.Count > 5 )
		{
			monsterIds.RemoveAt( 0 );
			monsterIcons.RemoveAt( 0 );
		}
		
		// Existing monster slots are hidden first, then reused in order. New slots are added only
		// when there are more icons than slots, and this method never removes slots, so leftover
		// slots stay hidden.
		for( int i = 0 ; i < Context.MonsterCollection.Count ; i ++)
		{
			Context.MonsterCollection.GetItem( i ).IsShow = false;
		}
		
		for( int i = 0 ; i < monsterIcons.Count ; i++ )
		{
			string iconStr = monsterIcons[ i ];
			
			MonsterItemContext item = null;
			if( i < Context.MonsterCollection.Count )
			{
				item = Context.MonsterCollection.GetItem( i );
			}
			else
			{
				item = new MonsterItemContext();
				Context.MonsterCollection.Add( item );
			}
			
			item.IsShow = true;
			item.Icon = iconStr;
			item.monsterId = monsterIds[ i ];
		}

		RefreshMopUpData();

		UserMissionInfo currentMission = DataSingleton<UserMgr>.instance.GetMissionInfo( missionId );
		
		// Three star slots are added only when fewer than three exist; only the first three are
		// read.
		if( Context.Stars.Count < 3 )
		{
			for( int i = 0 ; i < 3 ; i ++ )
			{
				Context.Stars.Add( new MissionStarItem() );
			}
		}
		
		for( int i = 0 ; i < 3 ; i ++ )
		{
			MissionStarItem item = Context.Stars.GetItem( i );
			
			// Stars fill from the left: a record of 2 stars shows slots 0 and 1 and hides slot 2.
			if( i < currentMission.star )
			{
				item.IsShow = true;
			}
			else
			{
				item.IsShow = false;
			}
		}

		RefreshHeroIcons();
		
		// Once the "heroHelp_4" step is saved, the team tutorial check below is skipped.
		if( DataSingleton<UserMgr>.instance.saveSteps.Contains( "heroHelp_4" ) )
		{
		    return;
		}
		
		int openLv = (int)DataSingleton<ConstantMgr>.instance.GetValue( "strikePos1OpenLv" );
		UserMissionInfo userOpenLvMissionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo( openLv + string.Empty );
		
		// The "heroHelp_1" tutorial event fires only after 10112 is won, when IdDataDic holds at
		// least four entries and neither assist position 4 nor 5 has a hero. An id of "0" counts
		// as empty in this check.
		if( missionXiaoguai.hasWin )
		{
			int openHeroAmount = 0;
			for( int i = 0 ; i < 3 ; i ++ )
			{
				string hid = DataSingleton<UserRolesMgr>.instance.GetValueByPos( i + 1 , UserRolesKey.id.ToString() , PosType.pos );
				if( !string.IsNullOrEmpty( hid ) && hid != "0")
				{
					openHeroAmount ++;
				}
			}
			
			int openAssistHeroAmount = 0;
			for( int i = 4 ; i <= 5 ; i ++ )
			{
				string hid = DataSingleton<UserRolesMgr>.instance.GetValueByPos( i , UserRolesKey.id.ToString() , PosType.pos );
				if( !string.IsNullOrEmpty( hid ) && hid != "0")
				{
					openAssistHeroAmount ++;
				}
			}
			
			if( DataSingleton<UserRolesMgr>.instance.IdDataDic.Count >= 4 && openAssistHeroAmount == 0 )
			{
				MonoSingleton<TeachManager>.instance.ReceiveEvent( "heroHelp_1" );
			}
		}
	}

	/// <summary>
	/// Fills the team strip from the user's hero positions and updates the fight value and slot
	/// locks. It does nothing while the page is hidden, and OnCloseHigherPage calls it again once a
	/// page above closes.
	/// </summary>
	private void RefreshHeroIcons()
	{
		if( !IsShow )
		{
			return;
		}
		
		// Slots are created lazily on first use: three for main heroes and two for assist heroes.
		if( Context.HeroCollection.Count == 0 )
		{
			for( int i = 0 ; i < 3 ; i ++ )
			{
				HeroBottomCtx ctx = new HeroBottomCtx();
				Context.HeroCollection.Add( ctx );
			}
		}
		
		if( Context.AssistHeroCollection.Count == 0 )
		{
			for( int i = 0 ; i < 2 ; i ++ )
			{
				HeroBottomCtx ctx = new HeroBottomCtx();
				ctx.IsShow = false;
				Context.AssistHeroCollection.Add( ctx );
			}
		}
		
		PosType posType = PosType.pos;
		
		int fightVal = DataSingleton<RoleMgr>.instance.GetUserFightVal( posType );
		Context.FightVal = fightVal + string.Empty;
		
		for( int i = 0 ; i < 3 ; i ++ )
		{
			HeroBottomCtx ctx = Context.HeroCollection.GetItem( i );
			ctx.IsShow = false;
		}
		
		// Main heroes are packed to the front. With position 1 empty and positions 2 and 3 filled,
		// slots 0 and 1 show them, and slot 2 stays hidden from the loop above.
		int haveHeroCount = 0;
		for( int i = 0 ; i < 3 ; i ++ )
		{
			HeroBottomCtx ctx = Context.HeroCollection.GetItem( haveHeroCount );
			
			string hid = DataSingleton<UserRolesMgr>.instance.GetValueByPos( i + 1 , UserRolesKey.id.ToString() , posType );

			if( !string.IsNullOrEmpty( hid ) )
			{
				ctx.IsShow = true;
				ctx.SetHeroInfo( hid , false );
				haveHeroCount ++;
			}
		}
		
		// Assist slots are not packed: the index advances every time, so slot 0 always mirrors
		// position 4 and slot 1 mirrors position 5.
		int haveAssistHeroCount = 0;
		for( int i = 4 ; i <= 5 ; i ++ )
		{
			HeroBottomCtx ctx = Context.AssistHeroCollection.GetItem( haveAssistHeroCount );
			string hid = DataSingleton<UserRolesMgr>.instance.GetValueByPos( i , UserRolesKey.id.ToString() , posType );
			
			if( !string.IsNullOrEmpty( hid ) )
			{
				ctx.IsShow = true;
				ctx.SetHeroInfo( hid , false );
			}
			else
			{
				ctx.IsShow = false;
			}
			
			haveAssistHeroCount ++;
		}
		
		string userExp = DataSingleton<UserMgr>.instance.GetValue( UserKey.exp.ToString() );
		// The user level is derived from total experience through the experience table.
		int userLevel = DataSingleton<ExpMgr>.instance.GetUserLevel( int.Parse( userExp ) );

		#region

		int openLv = 0;
		openLv = (int)DataSingleton<ConstantMgr>.instance.GetValue( "strikePos1OpenLv" );
		UserMissionInfo userOpenLvMissionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo( openLv + string.Empty );
		// Slot 4 stays locked until the mission whose id equals the strikePos1OpenLv constant is
		// won. Here the constant is read as a mission id, not as a level.
		Context.IsLock4 = !userOpenLvMissionInfo.hasWin;

		// The lock label is only written while the slot is locked; once unlocked, the old text
		// stays and IsLock4 is false.
		if( Context.IsLock4 )
		{
			Context.LockLevel4 = DataSingleton<LocalizationMgr>.instance.GetValue( "第二章解锁" );
		}

		int openLv5 = 0;
		openLv5 = (int)DataSingleton<ConstantMgr>.instance.GetValue( "strikePos2OpenLv" );
		// Slot 5 unlocks by user level instead. With strikePos2OpenLv 20, a level 19 user sees the
		// label formatted with 20.
		if( userLevel < openLv5 )
		{
			Context.IsLock5 = true;
			Context.LockLevel5 = DataSingleton<LocalizationMgr>.instance.GetValue( "{0}级解锁" , openLv5.ToString() );
		}
		else
		{
			Context.IsLock5 = false;
		}

		#endregion
	}

	public override void OnCloseHigherPage( TweenPage higherPage )
	{
		base.OnCloseHigherPage( higherPage );
		// A page opened above this one, such as the team change page from OnClickTeam, can move
		// heroes, so the strip is rebuilt when that page closes.
		RefreshHeroIcons();
	}
	
	public void OnClickTeam()
	{
		MonoSingleton<MainPageMgr>.instance.BringHeroChangePage( true , PosType.pos );
	}
	
	/// <summary>
	/// Checks run in order: power, then bag space, then tickets. The first check that fails shows
	/// its prompt and stops the sweep.
	/// </summary>
	public void OnClickSweep( int mopUpTimes = 1 )
	{
		UserMissionInfo missionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo( missionId );
		
		int userPower = int.Parse( DataSingleton<UserMgr>.instance.GetValue( UserKey.power.ToString() ) );
		int missionPowerVal = int.Parse( DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName( missionId , SceneTypeKey.cost.ToString() ) );
		
		// tili is how many runs the current power pays for; 25 power at cost 6 gives 4. Asking for
		// 5 then opens the power prompt with the full cost of 30.
		int tili = Mathf.Max( 0 , userPower / missionPowerVal );
		
		if( tili < mopUpTimes )
		{
			MonoSingleton<CommonPageMgr>.instance.BringCostLimit( CommonPageMgr.CostLimitType.powerLimit , missionPowerVal * mopUpTimes );
			return;
		}
		
		int missionCanFightTime = int.Parse( DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName( missionId , SceneTypeKey.times.ToString() ) );
		
		int userExp = int.Parse( DataSingleton<UserMgr>.instance.GetValue( UserKey.exp.ToString() ) );
		string currentUserLevel = DataSingleton<ExpMgr>.instance.GetUserLevel( userExp ) + string.Empty;
		int equipLimit = DataSingleton<ExpMgr>.instance.GetEquipUpLimit();
		
		int bagAmount = DataSingleton<UserEquipMgr>.instance.GetBagEquipmentNumber();
		// Only a bag holding more equipment than the limit blocks; a bag exactly at the limit
		// passes.
		if( bagAmount > equipLimit )
		{
			MonoSingleton<CommonPageMgr>.instance.BringBagFullAlert();
			return;
		}
		
		// times caps the run count, together with the fixed 10 in OnClickSweepInner.
		int times = 10;
		
		int mopUpTiket = Mathf.Max( 0 , DataSingleton<UserMgr>.instance.GetItemCtn( "121998" ) );
		// Missing tickets are paid in diamonds, so 5 runs with 2 tickets cost 3 times
		// pve_sweep_diam_cost. The request goes out only after the cost prompt is confirmed and
		// the diamond check then passes.
		if( mopUpTiket < mopUpTimes )
		{
			MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost( DataSingleton<LocalizationMgr>.instance.GetValue( "扫荡" ) , DataSingleton<LocalizationMgr>.instance.GetValue( "扫荡券不足，是否花费钻石继续扫荡？" ) ,
				() =>
				{
					MonoSingleton<CommonPageMgr>.instance.BringCostLimit( CommonPageMgr.CostLimitType.diamLimit , Constant.pve_sweep_diam_cost * ( mopUpTimes - mopUpTiket ) , () =>
					{
						OnClickSweepInner( mopUpTimes , tili , times );
					});
				}
			 , DataSingleton<LocalizationMgr>.instance.GetValue( "确定" ) , null , DataSingleton<LocalizationMgr>.instance.GetValue( "取消" ) , false , "2" , (Constant.pve_sweep_diam_cost * ( mopUpTimes - mopUpTiket )) + string.Empty );
			return;
		}
		
		OnClickSweepInner( mopUpTimes , tili , times );
	}
	
	private void OnClickSweepInner( int mopUpTimes , int tili , int times )
	{
		// The count sent is the smallest of 10, the requested runs, the power-paid runs and times,
		// so 8 requested with 5 payable sends 5.
		int realTimes = Mathf.Min( new int[]{ 10 , mopUpTimes , tili , times } );

		Dictionary<string , object> param = new Dictionary<string, object>();
		param.Add( "count" , realTimes );
		param.Add( "id" , missionId );
		MonoSingleton<HttpRequestControl>.instance.SendRequest( "2034" , param , true );
	}

	public void OnClickFight()
	{
		// At least one of positions 1 to 3 must hold a hero; with none, the alert offers
		// OnClickTeam to adjust the team.
		int fightHeroCount = 0;
		for( int i = 1 ; i <= 3 ; i ++ )
		{
			string hid = DataSingleton<UserRolesMgr>.instance.GetValueByPos( i , UserRolesKey.id + string.Empty , PosType.pos );
			if( !string.IsNullOrEmpty( hid ) )
			{
				fightHeroCount ++;
			}
		}
		
		if( fightHeroCount == 0 )
		{
			MonoSingleton<CommonPageMgr>.instance.BringAlertPage( DataSingleton<LocalizationMgr>.instance.GetValue( "队伍没有英雄" ) , DataSingleton<LocalizationMgr>.instance.GetValue( "至少要一名英雄上阵" ) , OnClickTeam , DataSingleton<LocalizationMgr>.instance.GetValue( "调整阵型" ) , true );
			return;
		}
		
		// GameControl gets the scene, terrain, mission and game type before the power check, so
		// these are set even when the power prompt follows.
		MonoSingleton<GameControl>.instance.sceneName = sceneName;
		MonoSingleton<GameControl>.instance.terrainName = terrainName;		// 地形

		MonoSingleton<GameControl>.instance.missionId = missionId;
		
		MonoSingleton<GameControl>.instance.gameType = gameType;
		
		int powerValue = int.Parse( DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName( missionId , SceneTypeKey.cost.ToString() )  );
		
		int userPower = int.Parse( DataSingleton<UserMgr>.instance.GetValue( UserKey.power.ToString() ) );
		// Power equal to the cost is enough. The bag check then runs before the power request is
		// sent.
		if( userPower >= powerValue )
		{
			int userExp = int.Parse( DataSingleton<UserMgr>.instance.GetValue( UserKey.exp.ToString() ) );
			string currentUserLevel = DataSingleton<ExpMgr>.instance.GetUserLevel( userExp ) + string.Empty;
			int equipLimit = DataSingleton<ExpMgr>.instance.GetEquipUpLimit();
			
			int bagAmount = DataSingleton<UserEquipMgr>.instance.GetBagEquipmentNumber();
			if( bagAmount > equipLimit )
			{
				MonoSingleton<CommonPageMgr>.instance.BringBagFullAlert();
				return;
			}
			
			ReduceUserPower();
		}
		else
		{
			MonoSingleton<CommonPageMgr>.instance.BringCostLimit( CommonPageMgr.CostLimitType.powerLimit , powerValue );
		}
	}
	
	public void OnClickPageIcon( MainPageKey mainPageKey )
	{
		MonoSingleton<GameControl>.instance.mainPageKey = mainPageKey;
		MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync( "MainGUI" );
	}

	/// <summary>
	/// Sends request "2011" for this mission. ReducePowerSuccess, subscribed in Awake, loads the
	/// terrain once a success message arrives.
	/// </summary>
	private void ReduceUserPower()
	{
		if( !hasLoad )
		{
			Dictionary<string,object> parameters = new Dictionary<string, object>();
			parameters.Add("cpid" , missionId );
			MonoSingleton<HttpRequestControl>.instance.SendRequest( "2011" , parameters , true );
		}
	}

	private void ReducePowerSuccess( bool isSuccess )
	{
		if( isSuccess )
		{
			// The hasLoad guard makes repeated success messages load the terrain only once.
			if( !hasLoad )
			{
				hasLoad = true;
				isUpdatePowerSuccess = true;
				MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync( terrainName );
			}
		}
		else
		{
			isUpdatePowerSuccess = false;
		}
	}

	public void OnClickReset()
	{
		// The reset cap is the VIP jyMission total plus the jyMission value of IAP entries "1" and
		// "2" while each is active. VIP 2 with only "1" active at 1 gives 3.
		int resetMaxNum = int.Parse( DataSingleton<VipMgr>.instance.VipTotalValue( VipKey.jyMission ) );
		if (DataSingleton<UserIAPMgr>.instance.IsIAPActive("1"))
		{
			resetMaxNum += int.Parse(DataSingleton<IAPMgr>.instance._GetValueByPropertyName("1", IAPKey.jyMission));
		}
		if (DataSingleton<UserIAPMgr>.instance.IsIAPActive("2"))
		{
			resetMaxNum += int.Parse(DataSingleton<IAPMgr>.instance._GetValueByPropertyName("2", IAPKey.jyMission));
		}
		
		UserMissionInfo mission = DataSingleton<UserMgr>.instance.GetMissionInfo( missionId );
		int useResetTime = mission.resetCount;
		
		// At the cap, the refresh-limit prompt decides: a true return stops here, and false lets
		// the reset continue.
		if( useResetTime >= resetMaxNum )
		{
			if( MonoSingleton<CommonPageMgr>.instance.BringCostLimit( CommonPageMgr.CostLimitType.refreshLimit ) )
			{
				return;
			}
		}
		
		// The price is for the next reset, number useResetTime + 1, from the eliteResetCost
		// column.
		int cost = DataSingleton<BuyPowerMgr>.instance.GetCost( useResetTime + 1 , BuyPowerKey.eliteResetCost );
		
		// A true return from the diamond check stops the reset.
		if( MonoSingleton<CommonPageMgr>.instance.BringCostLimit( CommonPageMgr.CostLimitType.diamLimit , cost ) )
		{
			return;
		}
		
		// The confirm text shows the cost and the remaining resets; with a cap of 3 and 1 used it
		// shows 2/3. Request "2048" with the mission id is sent only on confirm.
		MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageTwo( string.Empty , DataSingleton<LocalizationMgr>.instance.GetValue( "您确定花费{0}钻石重置该副本？" + "\n" + " 今日剩余重置次数:{1}/{2}" , cost , resetMaxNum - useResetTime , resetMaxNum )
		, () =>
		{
			Dictionary<string , object> param = new Dictionary<string, object>();
			param.Add( "ckid" , missionId );
			MonoSingleton<HttpRequestControl>.instance.SendRequest( "2048" , param , true );
		}
		, "确定" , null , "取消" , true );
	}
}
