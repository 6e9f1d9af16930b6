/*
 * Drives a board-game map page. It builds a parent-linked tree of board boxes from the box table's
 * preId links, places a hero model on the box the player is stored as stopped on, and replays
 * server-sent move lists one box at a time. Button handlers send HTTP requests for dice, items,
 * resets and medic. Responses come back through the Messenger events registered in Awake, which
 * refresh the bound Context and start the ExcuteOnThrowDice or ExcuteEvents coroutines. Progress
 * such as the stop box, greyed-out grids, pending event list and dice point lives in the shared
 * UserMidasMgr singleton, while isMoving and clickMaskPanel block input during a move.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// 神殿miage。
/// </summary>
public class PageMidas : TweenPage
{
    /// <summary>
    /// Direction names used only by GetInvertDirect; the box table itself stores facings as the
    /// integers that GetDirectAngle reads.
    /// </summary>
    private const string D_Up = "up";

    private const string D_Down = "down";

    private const string D_Left = "left";

    private const string D_Right = "right";
    
    public static string icon_normal = "square_03";

    public static string icon_start = "square_star";

    public static string icon_end = "square_end";
    //格子无效，不可移动至该格子
    public static string icon_disable = "square_00";

    //boss
    public static string icon_boss = "square_09";
    //pvp
    public static string icon_pvp = "square_10";

    // 捷径
    public static string icon_byroad = "square_14";

    public static string icon_up = "square_01";

    public static string icon_down = "square_02";

    public static string icon_upRight = "square_20";

    public static string icon_downRight = "square_21";

    /// <summary>
    /// Ids of the start and finish boxes: RefreshBoxes never greys them out, OnMidasReset puts the
    /// hero back on beginId, and RefreshEndReward reads the finish rewards from endId's para1.
    /// </summary>
    const string beginId = "100";
        const string endId = "146";

	/// <summary>
	/// Data-binding context fetched from MainPageMgr in Awake; every count and window flag shown on
	/// this page is written through it.
	/// </summary>
	public PageMidasContext Context;

	/// <summary>
	/// 骰子。
	/// </summary>
	public Dice dice;

	/// <summary>
	/// 地图界面。
	/// </summary>
	public UIPanel mapPanel;

	/// <summary>
	/// 模型父节点。
	/// </summary>
	public GameObject modelParent;
	/// <summary>
	/// Hero model instance recreated by InitHero. Walking moves modelParent, while facing is
	/// applied to this model, so it must exist before any SetHeroAngle call.
	/// </summary>
	GameObject heroModel;

	DragMidasMap dragMidasMap;

	/// <summary>
	/// 道具栏。
	/// </summary>
	public UIPlayTween itemPanelTween;

	/// <summary>
	/// 遥控骰子栏。
	/// </summary>
	public UIPlayTween remoteDicePanelTween;

	/// <summary>
	/// 英雄阵容界面。
	/// </summary>
	public UIPlayTween teamPanelTween;

	public UIPlayTween pvePanelTween;

	/// <summary>
	/// 结束奖励界面。
	/// </summary>
	public UIPlayTween endRewardPanelTween;

	public UIPlayTween rewardPanelTween;

	public GameObject clickMaskPanel;

	/// <summary>
	/// Root of the box tree, built once in Awake by GetBiTree and searched by GetWayBoxIds.
	/// </summary>
	BiTree<string> rootTree;

	/// <summary>
	/// Current page mode. RefreshMidasGUI sets it from the stop box and HandleEvent sets it on
	/// fight boxes; dice clicks and item windows branch on it.
	/// </summary>
	MidasStateType midasStateType;

	/// <summary>
	/// Last response stored by MidasUseItem; UpdateObtains applies its "obtains" entry once and
	/// then clears it.
	/// </summary>
	Dictionary<string, object> curData;

	/// <summary>
	/// 连续点击骰子按钮的次数。
	/// </summary>
	int clickDiceCount;

	/// <summary>
	/// True while ExcuteEvents is replaying moves; ClickDiceButton ignores clicks during that time.
	/// </summary>
	bool isMoving;

	/// <summary>
	/// Tracks the team window state so BringTeamWindow can skip repeated open or close calls.
	/// </summary>
	bool isShowTeamWindow = false;

	bool isShowEndRewardWindow = false;

	/// <summary>
	/// 神殿GM，点击棋盘。
	/// </summary>
	/// <value>The acm.</value>
	private static System.Action acm;

	List<string> boxesIds = new List<string>();

	/// <summary>
	/// True whenever the stored state value is anything other than "0".
	/// </summary>
	bool isReturnBack
	{
		get
		{
			string stateStr = DataSingleton<UserMidasMgr>.instance.GetValue(UserMidasKey.state.ToString());
			return stateStr != "0";
		}
	}

	/// <summary>
	/// Box the hero currently stands on. It is updated by InitHero and after each finished
	/// MoveToNext step, and sent with the ShowMidasReward broadcast after a fight.
	/// </summary>
	private string currentBoxId = string.Empty;
		

	# region 各种Unity生命周期

	/// <summary>
	/// Registers this page in MainPageMgr and subscribes seven Messenger handlers; OnDestroy
	/// removes the same seven, so any listener added here must also be removed there. The box tree
	/// is built here once because it depends only on MidasMgr's box table.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		Context = MonoSingleton<MainPageMgr>.instance.Context.pageMidasContext;
		MonoSingleton<MainPageMgr>.instance.Context.pageMidas = this;
		Messenger<string>.AddListener("OnClickBottom", OnClickBottom);
		Messenger.AddListener("OnThrowDice", OnThrowDice);
		Messenger<string, Dictionary<string, object>>.AddListener("MidasUseItem", MidasUseItem);
		Messenger<int>.AddListener("MidasSettlement", MidasSettlement);
		Messenger.AddListener("OnMidasReset", OnMidasReset);
		Messenger<string>.AddListener("OnOpenMidasBox", OnOpenMidasBox);
		Messenger.AddListener("UpdateSummonerInformation", UpdateSummonerInformation);

		dragMidasMap = mapPanel.GetComponent<DragMidasMap>();
		currentBoxId = beginId;
		rootTree = GetBiTree();
	}
	void OnDestroy()
	{
		Messenger<string>.RemoveListener("OnClickBottom", OnClickBottom);
		Messenger.RemoveListener("OnThrowDice", OnThrowDice);
		Messenger<string, Dictionary<string, object>>.RemoveListener("MidasUseItem", MidasUseItem);
		Messenger<int>.RemoveListener("MidasSettlement", MidasSettlement);
		Messenger.RemoveListener("OnMidasReset", OnMidasReset);		
		Messenger<string>.RemoveListener("OnOpenMidasBox", OnOpenMidasBox);
        Messenger.RemoveListener("UpdateSummonerInformation", UpdateSummonerInformation);
	}

	/// <summary>
	/// 更新召唤师信息。
	/// </summary>
	void UpdateSummonerInformation()
	{
		// Count strings get an "x" prefix for display. The medic count is also copied into the
		// team window context so the fight window shows the same value.
		Context.TurtlesCount = "x" + DataSingleton<UserMgr>.instance.GetItemCtn("123004");
		Context.DiceCount = "x" + DataSingleton<UserMgr>.instance.GetItemCtn("123001");
		Context.RemoteDiceCount = "x" + DataSingleton<UserMgr>.instance.GetItemCtn("123002");
		Context.MedicCount = "x" + DataSingleton<UserMgr>.instance.GetItemCtn("123003");

		MidasTeamContext midasTeamContext = MonoSingleton<MainPageMgr>.instance.Context.pageMidasContext.midasTeamContext;
		midasTeamContext.MedicCount = Context.MedicCount;
	}

	/// <summary>
	/// Before the page slides in, the dice is hidden and the mode, counts, box states and turtle
	/// round count are reloaded from user data.
	/// </summary>
	protected override void OnPreBringIn()
	{
		base.OnPreBringIn();
		dice.gameObject.SetActive(false);
		RefreshMidasGUI();
		RefreshBoxes();
		Messenger.Broadcast("RefreshRedPoints");
		SetTurtlesState();
	}

	public override void OnCloseHigherPage(TweenPage higherPage)
	{
		base.OnCloseHigherPage(higherPage);
		// Sends a heartbeat request whenever a page opened on top of this one closes.
		MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);
	}

	protected override void OnBringIn()
	{
		base.OnBringIn();
		clickMaskPanel.SetActive(false);
		// An empty pvpBoxId places the hero on the saved stop box and nothing more. Otherwise the
		// hero starts on pvpBoxId, and ContinueEventMove replays the eventList still held in
		// UserMidasMgr.
		if(string.IsNullOrEmpty(DataSingleton<UserMidasMgr>.instance.pvpBoxId))
		{
		RefreshMidasGUI();
		string stopBoxId = DataSingleton<UserMidasMgr>.instance.GetValue(UserMidasKey.stop.ToString());
		InitHero(stopBoxId);
		}
		else
		{
			RefreshMidasGUI();
			string stopBoxId = DataSingleton<UserMidasMgr>.instance.pvpBoxId;
			InitHero(stopBoxId);
			ContinueEventMove();
		}
	}

	protected override void OnPreBringOut()
	{
		base.OnPreBringOut();
		// 关掉所有窗口
		BringOutAllWindow();
		// The bottom page is closed only when it exists and is showing.
		if (MonoSingleton<MainPageMgr>.instance.pageBottom != null && MonoSingleton<MainPageMgr>.instance.pageBottom.IsShow)
		{
			MonoSingleton<MainPageMgr>.instance.BringBottomPage(false, this, PosType.pos);
		}
	}

	#endregion
		
	#region 格子

	/// <summary>
	/// Scratch map from box id to the node already created for it. It is shared across the
	/// GenerateTrees calls of one GetBiTree run, so later branches join existing nodes instead of
	/// duplicating them.
	/// </summary>
	private static Dictionary<string, BiTree<string>> biTreeDic = new Dictionary<string, BiTree<string>>();
				
	/// <summary>
	/// 获取从结束格子向上递归树。
	/// </summary>
	/// <returns>The bi tree.</returns>
	static BiTree<string> GetBiTree()
	{
		
		// Builds the tree bottom-up. The chain from box "148" is walked through preId links up to
		// the root, which is returned. Each branch end ("206", "306", "406") is then walked up
		// until it reaches a node already in biTreeDic and attaches there. Order matters, because
		// a branch can only join nodes created by earlier calls. The map is cleared again
		// afterwards, leaving the nodes reachable only through the tree.
		biTreeDic.Clear();
		// 一条线路的 end
		BiTree<string> endTree = new BiTree<string>("148");
		BiTree<string> beginTree = GenerateTrees(endTree);
		BiTree<string> rightUpTree = new BiTree<string>("206");
		BiTree<string> rightDownTree = new BiTree<string>("306");
		BiTree<string> rightDownDownTree = new BiTree<string>("406");
		GenerateTrees(rightUpTree);
		GenerateTrees(rightDownTree);
		GenerateTrees(rightDownDownTree);
		biTreeDic.Clear();
		return beginTree;
	}
				
	/// <summary>
	/// 是否是主线路
	/// </summary>
	/// <returns><c>true</c>, if the box is on the main way, <c>false</c> otherwise.</returns>
	/// <param name="id">Box identifier.</param>
	static bool IsMainWay(string id)
	{
        //判断是否为主干道路线
        if (id.IndexOf("1") == 0)
        {
            // Main-line ids are those whose first character is '1', so "146" is main line and
            // "206" is not.
            return true;
        }
        else
        {
            return false;
        }
	}
				
	/// <summary>
	/// 从给定格子向上生成父节点树。
	/// </summary>
	/// <returns>The root tree.</returns>
	/// <param name="tree">Tree.</param>
	static BiTree<string> GenerateTrees(BiTree<string> tree)
	{
		// Reads the parent box id from the table. "0" or an empty value marks the root, so
		// recursion stops and this node is returned as the root.
		string preId = DataSingleton<MidasMgr>.instance._GetValueByPropertyName(tree.val, MidasKey.preId.ToString());
		BiTree<string> prarentTree = null;
		if (preId == "0" || string.IsNullOrEmpty(preId))
		{
			return tree;
		}
		bool isFind = false;
		// Reuses the node if an earlier chain created it; that shared node is where a branch
		// merges.
		if (biTreeDic.ContainsKey(preId))
		{
			prarentTree = biTreeDic[preId];
			isFind = true;
		}
		else
		{
			prarentTree = new BiTree<string>(preId);
			biTreeDic.Add(preId, prarentTree);
		}
        // A branch box whose parent is on the main line hangs on the right, and every other link
        // goes on the left. If box "206" had preId "105", node 105 would get rChild 206 and keep
        // its main-line child on the left.
        if (!IsMainWay(tree.val) && IsMainWay(preId))
        {
            //这一步必须，设置父节点的右节点为子节点，否则找不到正确路线
			prarentTree.rChild = tree;
		}
        else
        {
            //设置父节点的左节点
			prarentTree.lChild = tree;
		}

		// Children point up through parent; GetWayBoxIds walks these links.
		tree.parent = prarentTree;
		////如果被查到过，则不再额外查一遍
		if (!isFind)
		{
			// A new parent still needs its own ancestors, so recursion continues. A reused parent
			// already has them, so this call ends and returns the child rather than the root.
			return GenerateTrees(prarentTree);
		}
		else
		{
			return tree;
		}
	}
				
	/// <summary>
	/// 刷新神殿GUI。
	/// </summary>
	void RefreshMidasGUI()
	{
		// The mode is recomputed from the stop box, and the dice button shows only in dice mode.
		midasStateType = this.GetMidasStateType();
		Context.IsShowDiceOrFight = midasStateType == MidasStateType.dice;

		Context.KeyCount = "x" + DataSingleton<UserMgr>.instance.GetValue(UserKey.relicKey.ToString());
		Context.MedicCount = "x" + DataSingleton<UserMgr>.instance.GetItemCtn("123003");
		Context.TurtlesCount = "x" + DataSingleton<UserMgr>.instance.GetItemCtn("123004");
		Context.SpeedCount = "x" + DataSingleton<UserMgr>.instance.GetItemCtn("123005");
		Context.DiceCount = "x" + DataSingleton<UserMgr>.instance.GetItemCtn("123001");
		Context.RemoteDiceCount = "x" + DataSingleton<UserMgr>.instance.GetItemCtn("123002");
		// Remaining resets equal the VIP total relicLimit minus relicResetCount; a limit of 5 with
		// 2 used shows "3". Both values must parse as integers.
		int count = int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.relicLimit)) - int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.relicResetCount.ToString()));
		Context.ResetCount = string.Empty + count;
	}

	void RefreshBoxes()
	{
		// grids is a JSON array of box ids to grey out. A missing value leaves the list empty, so
		// every box is enabled.
		string gridsJson = DataSingleton<UserMidasMgr>.instance.GetValue(UserMidasKey.grids.ToString());
		List<string> disableBoxIds = new List<string>();
		if (!string.IsNullOrEmpty(gridsJson))
		{
			List<object> grids = Json.Deserialize(gridsJson) as List<object>;
			foreach (object id in grids)
			{
				disableBoxIds.Add(id.ToString());
			}
		}


		// Walks every row of the box table, so a map child under Maps/ is needed for every table
		// id, or GetComponent is reached through a null transform.
		foreach (Dictionary<string, string> boxDic in DataSingleton<MidasMgr>.instance.IdDataDic.Values)
		{
			string id = boxDic[MidasKey.id.ToString()];
			
			Transform boxTrans = GetBox(id);
			MidasBox midasBox = boxTrans.GetComponent<MidasBox>();
			string eventType = boxDic[MidasKey.eventType.ToString()];
			if (disableBoxIds.Contains(id))
			{
				// The start and finish boxes stay enabled even when listed.
				if (id != beginId && id != endId)
				{
					midasBox.SetDisable(true);
				}
			}
			else
			{
				midasBox.SetDisable(false);
				// Fight icons are set only on enabled boxes; a greyed-out fight box keeps its
				// disabled look.
				if(eventType == MidasEventType.pvpfight.ToString())
				{
					midasBox.SetPvp();
				}
				else if(eventType == MidasEventType.pvefight.ToString())
				{
					midasBox.SetBoss();
				}
				else
				{
				}
			}

			// Gain boxes show their first reward whether or not they are disabled. para1 is a
			// ';'-separated list of '&'-separated fields, with the id in field 0 and the count in
			// field 2. So "A&B&5;C&D&7" shows reward A with count 5.
			if (eventType == MidasEventType.gain.ToString())
			{
				string paras = boxDic[MidasKey.para1.ToString()];
				if (string.IsNullOrEmpty(paras))
				{
					continue;
				}
				string reward = paras.Split(new char[] {';'})[0];

				string rewardId = reward.Split(new char[]{'&'})[0];
				string rewardCtn = reward.Split(new char[]{'&'})[2];

				midasBox.SetReward(rewardId, int.Parse(rewardCtn));
					
			}
				
		}
	}
		
	void SetBoxIcon(string boxId)
	{
	}
		
	/// <summary>
	/// 获取神殿状态类型。
	/// </summary>
	/// <returns>The midas state type.</returns>
	MidasStateType GetMidasStateType()
	{
		//看看当前的格子是不是可以投骰子格子
		string stopBoxId = DataSingleton<UserMidasMgr>.instance.GetValue(UserMidasKey.stop.ToString());
		string gridsJson = DataSingleton<UserMidasMgr>.instance.GetValue(UserMidasKey.grids.ToString());

		List<object> grids = Json.Deserialize(gridsJson) as List<object>;
		List<string> disableBoxIds = new List<string>();
		for (int i = 0; i < grids.Count; i++)
		{
			disableBoxIds.Add(grids[i].ToString());
		}
		// A stop box listed in grids counts as done, so the mode is dice even on a fight box. An
		// unlisted fight box gives pve or pvp, and any other box gives dice.
		if (disableBoxIds.Contains(stopBoxId))
		{
			return MidasStateType.dice;
		}

		string eventStr = DataSingleton<MidasMgr>.instance._GetValueByPropertyName(stopBoxId, MidasKey.eventType.ToString());
		if (eventStr == MidasEventType.pvefight.ToString())
		{
			return MidasStateType.pve;
		}
		else if (eventStr == MidasEventType.pvpfight.ToString())
		{
			return MidasStateType.pvp;
		}
		return MidasStateType.dice;
	}

	void InitHero(string stopBoxId)
	{
		//获取格子
		currentBoxId = stopBoxId;
		// Resets the parent rotation and destroys any previous model, so only one hero sits under
		// modelParent.
		modelParent.transform.localRotation = Quaternion.identity;
		if (heroModel != null)
		{
			GameObject.Destroy(heroModel);
		}

		string head = DataSingleton<UserMgr>.instance.GetValue(UserKey.head.ToString());
		string hid = string.Empty;
		// The head value is split on '&' and its first part is used as the hero id; a value
		// without '&' leaves the id empty.
		if (head.Contains("&"))
		{
			hid = head.Split(new char[] { '&' })[0].ToString();
		}


		// The model is created, reparented to modelParent and given a zero local transform, so
		// placing the hero only needs to move modelParent.
		heroModel = HeroCreator.CreateShowHero(hid, 0, mapPanel);
		heroModel.transform.parent = modelParent.transform;
		heroModel.transform.localPosition = Vector3.zero;
		heroModel.transform.localRotation = Quaternion.identity;
		heroModel.transform.localScale = Vector3.one;
		GameObject.Destroy(heroModel.transform.Find("yinying").gameObject);

		HeroPlayIdle();
		// Position and facing come from the stop box and its table direct value, then the map
		// scrolls to the hero.
		modelParent.transform.localPosition = GetTargetHeroLocalPosition(stopBoxId);
		int direct = int.Parse(DataSingleton<MidasMgr>.instance._GetValueByPropertyName(stopBoxId, MidasKey.direct.ToString()));
		this.SetHeroAngleImme(direct);
		dragMidasMap.FocusOnHero();
	}

	void HeroPlayRun()
	{
		// Both animation helpers do nothing until InitHero has created a model, and both loop
		// their clip.
		if (heroModel == null)
		{
			return;
		}
		Animation anim = heroModel.GetComponentInChildren<Animation>();
		anim.Play("run");
		anim.wrapMode = WrapMode.Loop;
	}

	void HeroPlayIdle()
	{
		if (heroModel == null)
		{
			return;
		}
		Animation anim = heroModel.GetComponentInChildren<Animation>();
		anim.Play("pose_1");
		anim.wrapMode = WrapMode.Loop;
	}

	string GetInvertDirect(string direct)
	{
		// Returns the opposite direction name; any other string comes back unchanged.
		if (direct == D_Left)
		{
			direct = D_Right;
		}
		else if (direct == D_Right)
		{
			direct = D_Left;
		}
		else if (direct == D_Up)
		{
			direct = D_Down;
		}
		else if (direct == D_Down)
		{
			direct = D_Up;
		}
		return direct;
	}

	void ContinueEventMove()
	{
		// Stopping by name first keeps only one ExcuteEvents replay running at a time.
		StopCoroutine("ExcuteEvents");
		StartCoroutine("ExcuteEvents");
	}

	#endregion

	#region 点击事件

	/// <summary>
	/// 点击骰子按钮。
	/// </summary>
	public void ClickDiceButton()
	{
		// In dice mode a click sends request 7003 unless a move is playing. In pve or pvp mode it
		// reopens the team window for that fight type instead.
		if (midasStateType == MidasStateType.dice)
		{
            //根据格子事件类型做出不同的处理。
            //掷骰子事件
			if (!isMoving)
			{
				MonoSingleton<HttpRequestControl>.instance.SendRequest("7003", null, true);

				if (Context.IsTurtles)
				{
					// While turtle mode is on, every third dice click zeroes TurtlesRoundCount
					// locally and restarts the click count. Clicks 1 and 2 leave both alone, and
					// click 3 resets both to 0.
					clickDiceCount++;
					if(clickDiceCount == 3)
					{
						Context.TurtlesRoundCount = 0;
						clickDiceCount = 0;
					}
					Debuger.Log("普通骰子次数 ——" + clickDiceCount + "目前的TurtlesRoundCount ——" + Context.TurtlesRoundCount);
				}
			}
		}
		else if (midasStateType == MidasStateType.pve)
		{
			//打怪事件
			BringPveWindow(true, true);
		}
		else if (midasStateType == MidasStateType.pvp)
		{
            //pvp事件
			BringPveWindow(false, true);
		}
	}

	void OnThrowDice()
	{
		// Restarts the throw sequence, so a second trigger replaces the first rather than
		// overlapping it.
		StopCoroutine("ExcuteOnThrowDice");
		StartCoroutine("ExcuteOnThrowDice");
	}

    //根据神殿状态更新乌龟BUIDL
	void SetTurtlesState()
	{
		// Turtle mode is on when the stored prop equals the item id whose count feeds
		// TurtlesCount. The round count is read from num while that mode is on or while a positive
		// count is left over.
		bool isTurtles = DataSingleton<UserMidasMgr>.instance.GetValue(UserMidasKey.prop.ToString()) == "123004";
		Context.IsTurtles = isTurtles;

		if (isTurtles || Context.TurtlesRoundCount > 0)
		{
			//判断是否是被乌龟卡请求的
			int roundCount = int.Parse(DataSingleton<UserMidasMgr>.instance.GetValue(UserMidasKey.num.ToString()));
			Context.TurtlesRoundCount = roundCount;
		}
	}


	#endregion

	#region 携程

	IEnumerator ExcuteOnThrowDice()
	{
		// Blocks clicks (OnClickBack also checks this mask) and map dragging for the whole
		// sequence. The sequence plays the dice with the server's dicePoint, replays the moves,
		// then applies obtains from the stored response. Each step is awaited, so obtains only
		// show after the hero arrives.
		clickMaskPanel.SetActive(true);
		dragMidasMap.isCanDrag = false;
		StopCoroutine("WaitDiceMove");
		yield return StartCoroutine("WaitDiceMove", DataSingleton<UserMidasMgr>.instance.dicePoint);
		StopCoroutine("ExcuteEvents");
		yield return StartCoroutine("ExcuteEvents");
        //道具获得更新
		dragMidasMap.isCanDrag = true;
		clickMaskPanel.SetActive(false);
		UpdateObtains();
	}

	IEnumerator ExcuteEvents()
	{
		// Each eventList entry is a dictionary with an "id" box and optionally an "event" plus its
		// data. The hero walks to each box in order, and that box's event is handled on arrival
		// before the next step.
		isMoving = true;
		string boxId = string.Empty;
		yield return null;

		HeroPlayRun();

		// 移动
		for (int i = 0; i < DataSingleton<UserMidasMgr>.instance.eventList.Count; i++)
		{
			Dictionary<string, object> boxEvent = DataSingleton<UserMidasMgr>.instance.eventList[i] as Dictionary<string, object>;
			boxId = boxEvent["id"].ToString();

			StopCoroutine("MoveToNext");
			yield return StartCoroutine("MoveToNext", boxId);

			// 处理事件
			HandleEvent(boxEvent);
		}
		// After the last step the hero idles facing direction 5 (180 degrees). The consumed event
		// list and pvpBoxId are then cleared, so a later OnBringIn does not replay them.
		HeroPlayIdle();
		SetHeroAngleImme(5);

		DataSingleton<UserMidasMgr>.instance.eventList.Clear();
		DataSingleton<UserMidasMgr>.instance.pvpBoxId = string.Empty;
		isMoving = false;
		//更新乌龟BUFF
		this.SetTurtlesState();
	}

	IEnumerator AdjustFinalDir(string boxId)
	{
		int direct = int.Parse(DataSingleton<MidasMgr>.instance._GetValueByPropertyName(boxId, MidasKey.direct.ToString()));
		Vector3 targetAngles = GetDirectAngle(direct);
		Quaternion targetQ = Quaternion.Euler(targetAngles);
		// Turns gradually through SetHeroAngleLerp until within 0.1 degrees of the box's facing,
		// then snaps to it exactly.
		while (Quaternion.Angle(heroModel.transform.localRotation, targetQ) > 0.1f)
		{
			SetHeroAngleLerp(direct);
			yield return null;
		}
		heroModel.transform.localRotation = targetQ;
	}

	#endregion

	public override void OnClickBack()
	{
		base.OnClickBack();
		// Leaving is blocked while the click mask is up, which is during a throw sequence.
		if (!clickMaskPanel.activeSelf)
		{
			MonoSingleton<MainPageMgr>.instance.BringPageMidas(false);
		}
	}

	IEnumerator WaitDiceMove(int nextDic)
	{
		// The dice plays for one second and the rolled number shows for one more, then both are
		// hidden. That is two seconds before movement starts.
		dice.gameObject.SetActive(true);
		dice.Play(nextDic);
		yield return new WaitForSeconds(1);
		Context.IsShowDiceText = true;
		Context.DiceText = DataSingleton<UserMidasMgr>.instance.dicePoint.ToString();
		yield return new WaitForSeconds(1f);
		dice.gameObject.SetActive(false);
		Context.IsShowDiceText = false;
	}

	/// <summary>
	/// 重置按钮。
	/// </summary>
	public void OnClickReset()
	{

		// When the used resets reach the VIP level's relicLimit, only a VIP offer is shown.
		// Otherwise the cost is read from the BuyPower row for the next reset; with 2 used, row
		// "3" is read. The prompt shows remaining resets as limit minus used.
		int resetCount = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.relicResetCount.ToString()));
		int vipLevel = DataSingleton<VipMgr>.instance.VipLevel();
		int vipLimit = int.Parse(DataSingleton<VipMgr>.instance._GetValueByPropertyName(vipLevel.ToString(), VipKey.relicLimit.ToString()));

		if (resetCount >= vipLimit)
		{
			MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(
					DataSingleton<LocalizationMgr>.instance.GetValue("重置幸运游戏"),
					DataSingleton<LocalizationMgr>.instance.GetValue("今日重置次数已用完，提升VIP等级可增加重置次数"), 
					() => 
			{
				MonoSingleton<MainPageMgr>.instance.BringPageIAP(true,1);
			}, DataSingleton<LocalizationMgr>.instance.GetValue("VIP特权"), true, false);
		}
		else
		{
			int needDiam = int.Parse(DataSingleton<BuyPowerMgr>.instance._GetValueByPropertyName((resetCount + 1).ToString(), BuyPowerKey.relicResetCost.ToString()));
			System.Action ResetSend = () => 
			{
				// The diamond balance is checked when the player confirms, not when the prompt
				// opens, and request 7006 is sent only if the balance covers the cost.
				int diam = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam.ToString()));
				if (diam < needDiam)
				{
					MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty,
						DataSingleton<LocalizationMgr>.instance.GetValue("钻石不足"), null, "确定",
						true, true);
					return;
				}

				MonoSingleton<HttpRequestControl>.instance.SendRequest("7006", null, true);


			};
			MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost(
				string.Empty, 
				DataSingleton<LocalizationMgr>.instance.GetValue("是否花费{0}钻石重置？\n 今日剩余重置次数：{1}/{2}", needDiam, vipLimit - resetCount, vipLimit), 
				ResetSend, 
				DataSingleton<LocalizationMgr>.instance.GetValue("确定"), 
				null, 
				DataSingleton<LocalizationMgr>.instance.GetValue("取消"), 
				false, "2", needDiam + string.Empty);
		}
	}

		
	/// <summary>
	/// 获取两个格子之间的道路。
	/// </summary>
	/// <returns>The way box identifiers.</returns>
	/// <param name="currentBoxId">Current box identifier.</param>
	/// <param name="targetBoxId">Target box identifier.</param>
	List<string> GetWayBoxIds(string currentBoxId, string targetBoxId)
	{
		// Returns the ids between two boxes. The list is empty when the current box is not in the
		// tree or when the target is found in neither direction.
		List<string> ids = new List<string>();
		BiTree<string> currentTree = rootTree.SearchInChild(currentBoxId);
		//怪：神殿格子有一个不在表内（当前这个格子有多余的下标）;
		if (currentTree == null)
		{
			return ids;
		}

		//是否反向查找。
		bool isReverse = false;
		//目标格子的节点
		BiTree<string> beginTree = currentTree.SearchInChild(targetBoxId);
        //是返回false用searchInParent
		if (beginTree == null)
		{
			beginTree = currentTree.SearchInParent(targetBoxId);
			isReverse = true;
		}
		else
		{
			isReverse = false;
		}

		//没有基础线路就返回空
		if (beginTree == null)
		{
			return ids;
		}

		// A reverse walk climbs from the current box and adds each ancestor up to and including
		// the target. On a chain 100-101-102-103, going from current 103 to target 101 gives [102,
		// 101].
		if (isReverse)
		{
			// currentTree -> targetTree
			BiTree<string> addTree = currentTree;
			while (addTree.parent != null)
			{
				addTree = addTree.parent;
				ids.Add(addTree.val);
				if (addTree == beginTree)
				{
					break;
				}
			}
		}
		else
		{
			// 从目标格子向上回溯到当前格子
			BiTree<string> addTree = beginTree;

			while (addTree.parent != null)
			{
				addTree = addTree.parent;
				ids.Insert(0, addTree.val);
				if (addTree == currentTree)
				{
					break;
				}
			}

		}
		return ids;

	}
		
	IEnumerator MoveToNext(string boxId)
	{
		Transform boxTrans = GetBox(boxId);
		// A box missing from the map ends the step without moving and without updating
		// currentBoxId.
		if (!boxTrans)
		{
			yield break;
		}
		Vector3 targetPos = GetTargetHeroLocalPosition(boxId);
		string direct = DataSingleton<MidasMgr>.instance._GetValueByPropertyName(boxId, MidasKey.direct.ToString());

		// 移动
		while (Vector3.SqrMagnitude(targetPos - modelParent.transform.localPosition) > 1)
		{
			// Moves at 300 units per second, turning toward the travel direction each frame, until
			// the squared distance is at most 1. It then snaps onto the target and records the
			// box.
			SetHeroAngle(modelParent.transform.localPosition, targetPos);
			modelParent.transform.localPosition = Vector3.MoveTowards(modelParent.transform.localPosition, targetPos, Time.deltaTime * 300f);
			yield return null;
		}
		currentBoxId = boxId;
		modelParent.transform.localPosition = targetPos;
	}

	void PortalToNext(string boxId)
	{
		// A portal target is reached instantly, with the facing taken from the table and no
		// walking.
		modelParent.transform.localPosition = GetTargetHeroLocalPosition(boxId);
		int direct = int.Parse(DataSingleton<MidasMgr>.instance._GetValueByPropertyName(boxId, MidasKey.direct.ToString()));
		this.SetHeroAngleImme(direct);
	}

	private Vector3 GetTargetHeroLocalPosition(string boxId)
	{
		Vector3 tergetPos = Vector3.zero;
		Transform boxTrans = GetBox(boxId);

		// The hero stands 200 units lower on z than the box's local position.
		tergetPos = boxTrans.localPosition - new Vector3(0, 0, 200);
		return tergetPos;
	}


	/// <summary>
	/// 处理神殿事件。
	/// </summary>
	void HandleEvent(Dictionary<string, object> boxEvent)
	{
		// The box is greyed out as soon as it is reached, even when the entry carries no event.
		string boxId = boxEvent["id"].ToString();
		MidasBox midasBox = GetMidasBox(boxId);
		midasBox.SetDisable(true);

		if (!boxEvent.ContainsKey("event"))
		{
			return;
		}
		string eventName = boxEvent["event"].ToString();

		Debuger.Log("eventName:" + eventName);

		// The event name must match a MidasEventType member, or Enum.Parse throws.
		MidasEventType eventType = (MidasEventType)System.Enum.Parse(typeof(MidasEventType), eventName);
		switch (eventType)
		{
			case MidasEventType.randommove:
				
				break;
			case MidasEventType.gain:
				// A gain entry carries "rewards" as "id&count", so "A&3" shows item A with amount
				// 3.
				string rewardsStr = boxEvent["rewards"].ToString();
				string itemId = rewardsStr.Split(new char[] { '&' })[0];
				int itemCtn = int.Parse(rewardsStr.Split(new char[] { '&' })[1]);
				BaseItemContext item = new BaseItemContext();
				item.CID = itemId;
				item.Amount = itemCtn + string.Empty;
				MonoSingleton<MainPageMgr>.instance.BringPageGetReward(true, new List<BaseItemContext>{item});
				break;
			case MidasEventType.pvefight:
				// A fight box switches the page out of dice mode and opens the team window, while
				// the replay loop in ExcuteEvents goes on to the next entry.
				midasStateType = MidasStateType.pve;
				Context.IsShowDiceOrFight = false;
				BringPveWindow(true, true);
				break;
			case MidasEventType.pvpfight:
				midasStateType = MidasStateType.pvp;
				Context.IsShowDiceOrFight = false;
				BringPveWindow(false, true);
				// For pvp, opponent users and roles are loaded from oppon when it is present.
				// BringPveWindow above has already loaded them through InitPvpEnemy, which also
				// loads talents.
				string opponsStr = DataSingleton<UserMidasMgr>.instance.GetValue(UserMidasKey.oppon.ToString());
				if (!string.IsNullOrEmpty(opponsStr))
				{
					Dictionary<string, object> opponDic = Json.Deserialize(opponsStr) as Dictionary<string, object>;
					List<object> users = opponDic["users"] as List<object>;
					DataSingleton<PvpUserMgr>.instance.ApplyDataBase(users);
					List<object> roles = opponDic["roles"] as List<object>;
					DataSingleton<PvpUserRolesMgr>.instance.ApplyDataBase(roles);
				}
				break;
			case MidasEventType.portal:
				// A portal entry names a "target" box, and the hero jumps there.
				string target = boxEvent["target"].ToString();
				PortalToNext(target);
				break;
			case MidasEventType.byroad:
				break;
			case MidasEventType.start:
				break;
			case MidasEventType.end:
				BringEndRewardWindow(true);
				break;
			default:
				break;
		}
	}

	void SetHeroAngleLerp(int direct)
	{
		Vector3 targetAngles = Vector3.zero;

		targetAngles = GetDirectAngle(direct);

		Quaternion targetQ = Quaternion.Euler(targetAngles);
		// Turns at most 600 degrees per second toward the facing for the given direction.
		heroModel.transform.localRotation = Quaternion.RotateTowards(heroModel.transform.localRotation, targetQ, 600 * Time.deltaTime);
	}

	void SetHeroAngleImme(int direct)
	{
		var targetAngles = Vector3.zero;

		targetAngles = GetDirectAngle(direct);

		Quaternion targetQ = Quaternion.Euler(targetAngles);

		heroModel.transform.localRotation = targetQ;
	}

	/// <summary>
	/// 格子的方向都在格子表里，1朝左上，2朝上，3朝右上，4朝右下，5朝下，6朝左下
	/// </summary>
	/// <param name="direct"></param>
	/// <returns></returns>
	Vector3 GetDirectAngle(int direct)
	{
		// Directions 1 and 6 map to -90 degrees around y, 3 and 4 to 90, 2 to 0 and 5 to 180. Any
		// other value gives zero rotation.
		var targetAngles = Vector3.zero;

		if (direct == 1 || direct == 6)
		{
			targetAngles = new Vector3(0, -90, 0);
		}
		else if (direct == 3 || direct == 4)
		{
			targetAngles = new Vector3(0, 90, 0);
		}
		else if (direct == 2)
		{
			targetAngles = new Vector3(0, 0, 0);
		}
		else if (direct == 5)
		{
			targetAngles = new Vector3(0, 180, 0);
		}
		return targetAngles;

	}

	void SetHeroAngle(Vector3 startPos, Vector3 endPos)
	{
		int direct = GetDirect(startPos, endPos);

		SetHeroAngleLerp(direct);
	}

	int GetDirect(Vector3 startPos, Vector3 endPos)
	{
		// Classifies the move in the xy plane by its angle from up. Under 30 degrees gives 2,
		// above 150 gives 5, and in between the sign of x picks 3 or 1 (30 to 90) or 4 or 6 (90 to
		// 150). A move of (1, 1) is 45 degrees with positive x, so it gives 3, which
		// GetDirectAngle turns into 90 degrees.
		Vector3 d = endPos - startPos;
		d.z = 0;
		d = d.normalized;
		float degree = Vector3.Angle(d, Vector3.up);

		if (degree < 30f)
		{
			return 2;
		}
		else if (degree < 90f && degree >= 30f)
		{
			if (d.x > 0)
			{
				return 3;
			}
			else
			{
				return 1;
			}
		}
		else if (degree >= 90 && degree < 150)
		{
			if (d.x > 0)
			{
				return 4;
			}
			else
			{
				return 6;
			}
		}
		else if (degree > 150)
		{
			return 5;
		}
		return 0;
	}

	public Transform GetBox(string id)
	{
		// Boxes are children of mapPanel under "Maps/", named by their id; a missing one returns
		// null.
		Transform box = mapPanel.transform.FindChild("Maps/" + id);
		return box;
	}

	public MidasBox GetMidasBox(string id)
	{
		Transform boxTrans = GetBox(id);
		return boxTrans.GetComponent<MidasBox>();
	}


	void Update()
	{
			// Pressing the 1 key opens the end reward window.
			if (Input.GetKeyDown("1"))
			{
				BringEndRewardWindow(true);
			}

	}

	#region 道具

	public void BringTurtleWindow()
	{
		// Items can be picked only in dice mode; otherwise a message box is shown instead.
		if (midasStateType != MidasStateType.dice)
		{
			MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty,
						DataSingleton<LocalizationMgr>.instance.GetValue("处于战斗状态，无法使用道具"), null, "确定",
						true, true);
			return;
		}
		InitItemWindow(true);
	}

	public void BringSpeedWindow()
	{
		if (midasStateType != MidasStateType.dice)
		{
			MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty,
						DataSingleton<LocalizationMgr>.instance.GetValue("处于战斗状态，无法使用道具"), null, "确定",
						true, true);
			return;
		}
		InitItemWindow(false);
	}

	/// <summary>
	/// 初始化道具窗口。
	/// </summary>
	/// <param name="isTurtleOrSpeed"></param>
	public void InitItemWindow(bool isTurtleOrSpeed)
	{
		// IsShowTurtleOrSpeed records which card the window shows, and UseItem reads it back to
		// choose the request.
		Context.IsShowTurtleOrSpeed = isTurtleOrSpeed;
		if (isTurtleOrSpeed)
		{
			Context.midasItemContext.ItemTitle = DataSingleton<LocalizationMgr>.instance.GetValue("乌龟卡");
			Context.midasItemContext.ItemCount = Context.TurtlesCount;
			Context.midasItemContext.ItemDescriptUp = DataSingleton<LocalizationMgr>.instance.GetValue("使用后，之后3次投骰子点数必定为1");
			Context.midasItemContext.ItemDescriptDown = DataSingleton<LocalizationMgr>.instance.GetValue("（不可与[{0}]极速卡[-][{0}]遥控骰子[-]叠加使用）", Constant.orange2);
			Context.midasItemContext.Icon = "button_chess02";
		}
		else
		{
			Context.midasItemContext.ItemTitle = DataSingleton<LocalizationMgr>.instance.GetValue("极速卡");
			Context.midasItemContext.ItemCount = Context.SpeedCount;
			Context.midasItemContext.ItemDescriptUp = DataSingleton<LocalizationMgr>.instance.GetValue("使用后，之后3次投骰子点数必定为6");
			Context.midasItemContext.ItemDescriptDown = DataSingleton<LocalizationMgr>.instance.GetValue("（不可与[{0}]乌龟卡[-][{0}]遥控骰子[-]叠加使用）", Constant.orange2);
			Context.midasItemContext.Icon = "button_chess03";
		}
		itemPanelTween.Play(true);
	}

	public void BringOutItemWindow()
	{
		itemPanelTween.Play(false);
	}

	public void UseItem()
	{
		Dictionary<string, object> sendDic = new Dictionary<string, object>();
		// Turtle card without stock shows a purchase prompt that sends request 7328 and stops;
		// with stock it sends itemType 2. Speed card without stock only shows a tip; with stock it
		// sends itemType 3. Both use request 7005, as the remote dice does with itemType 1.
		if (Context.IsShowTurtleOrSpeed)
		{
			// 有乌龟卡
			if (DataSingleton<UserMgr>.instance.GetItemCtn("123004") <= 0)
			{
				// 没乌龟卡，买
				string itemName = DataSingleton<ItemMgr>.instance._GetValueByPropertyName("123004", ItemKey.name.ToString());
				// The purchase price comes from the diam_cost_buyCard constant and is shown on the
				// prompt.
				int needCtn = int.Parse(DataSingleton<ConstantMgr>.instance.GetValue("diam_cost_buyCard").ToString());
				// 购买
                Dictionary<string, object> SendValue = new Dictionary<string,object>();
                SendValue.Add("item","123004");
				MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost(DataSingleton<LocalizationMgr>.instance.GetValue("购买{0}", itemName),
						DataSingleton<LocalizationMgr>.instance.GetValue("是否购买{0}？", itemName), () => 
                        {
                          MonoSingleton<HttpRequestControl>.instance.SendRequest("7328", SendValue, true);

                        }, DataSingleton<LocalizationMgr>.instance.GetValue("确定")
						, null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"), true, "2", needCtn.ToString());
				return;
			}
			else
			{
				sendDic.Add("itemType", 2);
			}
		}
		else
		{
			// 有极速卡
			if (DataSingleton<UserMgr>.instance.GetItemCtn("123005") <= 0)
			{
				// 没极速卡
				MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("{0}不足", DataSingleton<ItemMgr>.instance._GetValueByPropertyName("123005", ItemKey.name.ToString())));
				return;
			}
			else
			{
				sendDic.Add("itemType", 3);
			}
		}

		MonoSingleton<HttpRequestControl>.instance.SendRequest("7005", sendDic, true);
	}

	#endregion

	#region 遥控骰子

	public void BringRemoteDiceWindow(bool isBringIn)
	{
		if (isBringIn)
		{
			// Only opening is checked against the mode, so closing always runs, including from
			// BringOutAllWindow.
			if (midasStateType != MidasStateType.dice)
			{
				MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty,
						DataSingleton<LocalizationMgr>.instance.GetValue("处于战斗状态，无法使用道具"), null, "确定",
						true, true);
				return;
			}
			Context.remoteDiceWindowContext.RemoteDiceCount = Context.RemoteDiceCount;
		}
		remoteDicePanelTween.Play(isBringIn);
	}

	public void UserRemoteDice(int point)
	{
		Debuger.Log("UserRemoteDice");
		Dictionary<string, object> sendDic = new Dictionary<string, object>();
		// Sends the chosen point with itemType 1; the response comes back through MidasUseItem.
		sendDic.Add("itemType", 1);
		sendDic.Add("dicePoint", point);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7005", sendDic, true);
	}

	#endregion

	#region 英雄阵容选择界面

	public void BringTeamWindow(bool isBringIn)
	{
		// A repeat call with the current state does nothing, so the tween and bottom page toggle
		// only on a real change.
		if (isShowTeamWindow == isBringIn)
		{
			return;
		}

		teamPanelTween.Play(isBringIn);
		// Opening shows the bottom page in relic mode and fills the six slots from local relicPos
		// data; closing saves that team.
		MonoSingleton<MainPageMgr>.instance.BringBottomPage(isBringIn, this, PosType.relicPos);

		if (isBringIn)
		{
			MonoSingleton<MainPageMgr>.instance.Context.pageBottom.RefreshBottom(true);
			MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowTeamChecks(true, UserRolesKey.relicPos, 2);

			// 取本地数据
			int fightVal = 0;
			RefreshTeam(Context.midasTeamContext.HeroCollection, ref fightVal);
			Context.midasTeamContext.FightVal = fightVal.ToString();
		}
		else
		{
			SaveTeam();
		}

		isShowTeamWindow = isBringIn;
	}
	 
	void SaveTeam()
	{
		DataSingleton<UserRolesMgr>.instance.SaveTeam(PosType.relicPos);
	}

	/// <summary>
	/// 刷新队伍。
	/// </summary>
	/// <param name="heroCollection">Hero collection.</param>
	void RefreshTeam(EZData.Collection<MidasHeroIcon> heroCollection, ref int outFightVal)
	{
		int total = 0;

		// 设置英雄槽
		if (heroCollection.Count == 0)
		{
			// The six slot icons are created the first time only, then reused on every refresh.
			for (int i = 0; i < 6; i++)
			{
				MidasHeroIcon midasHeroIcon = new MidasHeroIcon();
				heroCollection.Add(midasHeroIcon);
				midasHeroIcon.IsShow = false;
			}
		}

		for (int i = 0; i < 6; i++)
		{
			MidasHeroIcon midasHeroIcon = heroCollection.GetItem(i);
			// Slot positions run from 1 to 6. Empty slots are hidden, and the fight values of
			// filled slots are summed into outFightVal.
			string hid = DataSingleton<UserRolesMgr>.instance.GetHidByPos(i + 1, PosType.relicPos.ToString(), false);
			if (string.IsNullOrEmpty(hid))
			{
				midasHeroIcon.IsShow = false;
				continue;
			}
			SetHeroIcon(midasHeroIcon, hid);
			total += DataSingleton<RoleMgr>.instance.GetFightVal(hid, false, string.Empty, false);
		}
		outFightVal = total;

		MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowTeamChecks(true, UserRolesKey.relicPos, 2);
	}

	void SetHeroIcon(MidasHeroIcon midasHeroIcon, string hid)
	{
		midasHeroIcon.IsShow = true;
		midasHeroIcon.SetHeroInfo(hid, false);
	}

	void UpHero(string hid)
	{
		// Places the hero into the first free slot, meaning empty or "0"; when all six are taken
		// nothing changes.
		for (int i = 0; i < 6; i++)
		{
			string oldHid = DataSingleton<UserRolesMgr>.instance.GetHidByPos(i + 1, PosType.relicPos.ToString(), false);
			if (string.IsNullOrEmpty(oldHid) || oldHid == "0")
			{
				DataSingleton<UserRolesMgr>.instance.IdDataDic[hid][UserRolesKey.relicPos.ToString()] = (i + 1).ToString();
				int fightVal = 0;
				RefreshTeam(Context.midasTeamContext.HeroCollection, ref fightVal);
				Context.midasTeamContext.FightVal = fightVal.ToString();

				break;
			}
		}
	}

	public void DownHero(string hid)
	{
		// Position "0" means the hero is off the team.
		DataSingleton<UserRolesMgr>.instance.IdDataDic[hid][UserRolesKey.relicPos.ToString()] = "0";
		int fightVal = 0;
		RefreshTeam(Context.midasTeamContext.HeroCollection, ref fightVal);
		Context.midasTeamContext.FightVal = fightVal.ToString();
	}

	void OnClickBottom(string hid)
	{
		// Bottom-bar hero clicks matter only while this page and its team window are open. A hero
		// with a position is removed, and any other hero is added.
		if (!IsShow || !isShowTeamWindow)
		{
			return;
		}

		string pos = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.relicPos.ToString());

		if (!string.IsNullOrEmpty(pos) && pos != "0")
		{
			DownHero(hid);
		}
		else
		{
			UpHero(hid);
		}
	}

	/// <summary>
	/// 打开pve界面。
	/// </summary>
	public void BringPveWindow(bool isPve, bool isBringIn)
	{
		MidasTeamContext context = MonoSingleton<MainPageMgr>.instance.Context.pageMidasContext.midasTeamContext;
		if (isBringIn)
		{
			// On open, records pve or pvp for the team window and copies the medic count; pvp also
			// loads the opponent.
			context.IsShowPveOrPvp = isPve;
			context.MedicCount = Context.MedicCount;
			if (!isPve)
			{
				InitPvpEnemy();
			}
		}

		BringTeamWindow(isBringIn);
	}

	void InitPvpEnemy()
	{
		string opon = DataSingleton<UserMidasMgr>.instance.GetValue(UserMidasKey.oppon.ToString());
		Debuger.Log("oppon:" + opon);
		Dictionary<string, object> opponentData = Json.Deserialize(opon) as Dictionary<string, object>;
		// An empty or non-object oppon leaves the previous opponent data in place.
		if (opponentData == null)
		{
			return;
		}
		List<object> users = opponentData["users"] as List<object>;
		DataSingleton<PvpUserMgr>.instance.ApplyDataBase(users);
		List<object> roles = opponentData["roles"] as List<object>;
		DataSingleton<PvpUserRolesMgr>.instance.ApplyDataBase(roles);
		List<object> tals = opponentData["talents"] as List<object>;
		DataSingleton<PvpUserTalentMgr>.instance.ApplyDataBase(tals);
	}

	/// <summary>
	/// 是否有成员在阵容中。
	/// </summary>
	/// <returns><c>true</c>, if a hero is in the team, <c>false</c> otherwise.</returns>
	bool HasTeamMember()
	{
		// True when any role's relicPos is not "0".
		Dictionary<string, Dictionary<string, string>>.ValueCollection valueCollection = DataSingleton<UserRolesMgr>.instance.IdDataDic.Values;
		foreach (Dictionary<string, string> roleData in valueCollection)
		{
			if (roleData[UserRolesKey.relicPos.ToString()] != "0")
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// pve开战。
	/// </summary>
	public void PveFight()
	{
		// Both fights need a team member and stop silently when Tools.IsEquipmentFull is true.
		// After that the team is saved, the game type and scene names are set, and the chess level
		// loads.
		if (!HasTeamMember())
		{
			MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty,
						DataSingleton<LocalizationMgr>.instance.GetValue("请先上阵英雄"), null, "确定",
						true, true);
			return;
		}
		if (Tools.IsEquipmentFull())
		{
			return;
		}
		Debuger.Log("PveFight");
		DataSingleton<UserRolesMgr>.instance.SaveTeam(PosType.relicPos);
		MonoSingleton<GameControl>.instance.gameType = GameType.Midas_Pve;
		MonoSingleton<GameControl>.instance.sceneName = "chess1.1";
		MonoSingleton<GameControl>.instance.terrainName = "chess01_01";

		MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("chess01_01");
	}

	/// <summary>
	/// pvp开战。
	/// </summary>
	public void PvpFight()
	{
		if (!HasTeamMember())
		{
			MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty,
						DataSingleton<LocalizationMgr>.instance.GetValue("请先上阵英雄"), null, "确定",
						true, true);
			return;
		}
		if (Tools.IsEquipmentFull())
		{
			return;
		}

		SaveTeam();

		Debuger.Log("PvpFight");

		MonoSingleton<GameControl>.instance.gameType = GameType.Midas_Pvp;
		MonoSingleton<GameControl>.instance.sceneName = "chess1.2";
		MonoSingleton<GameControl>.instance.terrainName = "chess01_01";
		// Only the first id that PvpUserMgr's table enumerates is used as the opponent.
		foreach (string id in DataSingleton<PvpUserMgr>.instance.IdDataDic.Keys)
		{
			MonoSingleton<GameControl>.instance.pvpUserId = id;
				Debuger.Log("pvpUserId:" + id);
			break;
		}
		MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("chess01_01");
	}

	/// <summary>
	/// 使用战斗药剂。
	/// </summary>
	public void UseFightMedic()
	{
		Debuger.Log("UseFightMedic");
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7007", null, true);
	}

	#endregion

	#region 终点奖励界面

	/// <summary>
	/// 开启终点奖励界面。
	/// </summary>
	/// <param name="isBringIn"></param>
	public void BringEndRewardWindow(bool isBringIn)
	{
		if (isBringIn)
		{
			// Restarting the coroutine clears and refills the reward list each time the window
			// opens.
			StopCoroutine("RefreshEndReward");
			StartCoroutine("RefreshEndReward");
		}
		endRewardPanelTween.Play(isBringIn);
	}

	IEnumerator RefreshEndReward()
	{
		Context.endRewardContext.RewardCollection.Clear();
		Context.endRewardContext.Effect = "0";
		Context.endRewardContext.Effect = "1";
		int rewardCtn = 0;
		// Rewards are ';'-separated "id&count" pairs from endId's para1, added one at a time half
		// a second apart. "A&1;B&2" shows A at once and B half a second later.
		string rewards = DataSingleton<MidasMgr>.instance._GetValueByPropertyName(endId, MidasKey.para1.ToString());
		string[] rewardPars = rewards.Split(new char[] { ';' });
		rewardCtn = rewardPars.Length;
		int index = 0;
		foreach (string rewardPair in rewardPars)
		{
			string itemId = rewardPair.Split(new char[] { '&' })[0];
			string itemCtn = rewardPair.Split(new char[] { '&' })[1];


			MidasBoxRewardContext mbrc = new MidasBoxRewardContext();
			// Pressing a reward shows its name and description, and releasing it hides them.
			mbrc.ActionPressDown = (MidasBoxRewardContext rewardCtx) => 
			{
				Context.endRewardContext.IsShowRewardInfo = true;
				Context.endRewardContext.EquipName = Tools.GetNameByDataId(rewardCtx.ItemId);
				Context.endRewardContext.EquipDescript = Tools.GetDesByDataId(rewardCtx.ItemId);
			};
			mbrc.ActionPressUp = (MidasBoxRewardContext rewardCtx) =>
			{
				Context.endRewardContext.IsShowRewardInfo = false;
			};
			mbrc.ItemId = itemId;
			mbrc.Icon = Tools.GetIconByDataId(itemId);
			mbrc.Count = itemCtn;
			mbrc.IsShow = true;
			mbrc.PlayTweenEffect = "1";
			index++;
			Context.endRewardContext.RewardCollection.Add(mbrc);
			yield return new WaitForSeconds(0.5f);
		}

	}

	#endregion

	#region 网络请求回调

	void MidasUseItem(string itemId, Dictionary<string, object> data)
	{
		// Keeps the response for UpdateObtains, then reacts by item. "0" and the item whose count
		// feeds RemoteDiceCount play the throw, which applies obtains after the move. The two card
		// items apply obtains at once, close the item window and show a tip.
		curData = data;
		//根据服务器值刷新游戏的当前状态
		RefreshMidasGUI();
		if (itemId == "123002" || itemId == "0")
		{
			OnThrowDice();
		}
		else if (itemId == "123004")
		{
			UpdateObtains();
			BringOutItemWindow();
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("已使用乌龟卡"));
		}
		else if (itemId == "123005")
		{
			UpdateObtains();
			BringOutItemWindow();
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("已使用极速卡"));
		}
		SetTurtlesState();
	}

	void UpdateObtains()
	{
		// Runs once per stored response: obtains are applied, the GUI is refreshed and curData is
		// cleared.
		if (curData != null)
		{
			if (curData.ContainsKey("obtains"))
			{
				Dictionary<string, object> obtains = curData["obtains"] as Dictionary<string, object>;
				DataSingleton<UserMidasMgr>.instance.obtainDic = obtains;
				DataSingleton<UserMidasMgr>.instance.ApplyObtainData();
			}
			RefreshMidasGUI();
			curData = null;
		}
	}

	void MidasSettlement(int relicKey)
	{
		// After a fight settles, the team window closes, the reward is broadcast with the current
		// box, and the remaining move list resumes.
		BringPveWindow(false, false);
		RefreshMidasGUI();
		Messenger<string, int, string>.Broadcast("ShowMidasReward", "12", relicKey, currentBoxId);
		ContinueEventMove();
	}

	void OnMidasReset()
	{
		// After a reset, counts and box states are reloaded, and the hero returns to beginId
		// facing direction 3.
		MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("幸运游戏已重置！"));
		RefreshMidasGUI();
		RefreshBoxes();
		InitHero(beginId);
		SetHeroAngleImme(3);
	}

	/// <summary>
	/// Closes every side window; BringTeamWindow's state guard turns its call into a no-op when the
	/// team window is already closed.
	/// </summary>
	void BringOutAllWindow()
	{
		// 终点奖励界面
		BringEndRewardWindow(false);
		// 道具栏
		BringOutItemWindow();
		//战斗窗口
		BringPveWindow(false, false);
		//遥控窗口
		BringRemoteDiceWindow(false);
		//队伍选择器
		BringTeamWindow(false);
	}

	void OnOpenMidasBox(string reweard)
	{
		RefreshMidasGUI();
	}

	public void BringRewardWindow(bool isBringIn, string itemId = "", int count = 0)
	{
		// The icon, name and count are filled in after the tween starts, and closing leaves them
		// as they were.
		rewardPanelTween.Play(isBringIn);
		if (isBringIn)
		{
			string icon = Tools.GetIconByDataId(itemId);
			string name = Tools.GetNameByDataId(itemId);
			Context.rewardContext.Icon = icon;
			Context.rewardContext.Count = count.ToString();
			Context.rewardContext.Name = name;
		}
	}

	#endregion
}
