/*
 * Switches one unit between the player and monster sides when its event fires. BeginEvent only
 * raises a flag; Update waits until no movie or awake effect is playing, the game is not over and
 * the fight has started, then performs the switch once and lowers the flag. The switch retags the
 * unit, restores its HP, clears its own and the monsters' targets, swaps its HUD HP bar prefab and
 * may spawn an effect.
 */
using UnityEngine;
using System;

public class ChangeFactions:EventBase{

	//需要变色的
	public GameObject ChangeRole;
	/// <summary>
	/// Raised by BeginEvent and cleared right after the switch, so each BeginEvent yields one
	/// switch even if Update stays blocked for many frames first.
	/// </summary>
	private bool ChangFactionController;
	public GameObject ChangeEffect;
	private bool IsPlayer;
	// Use this for initialization
	void Start () {
	}
	
	//开启事件
	public override void BeginEvent()
	{
		ChangFactionController = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (MonoSingleton<LevelManager>.instance.isPlayMovie)
		{
			return;
		}
		if (MonoSingleton<LevelManager>.instance.IsGameOvers)
		{
			return;
		}
		if (!MonoSingleton<LevelManager>.instance.FightStart)
		{
			return;
		}
		if (MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect())
		{
			return;
		}
		if (ChangFactionController)
		{
			ChangeFationFunction();
			ChangFactionController = false;
		}
	}
	
	//改变阵营
	//原性质为Player，(enemy,neulal)  ->   变为Monster 120
	//原性质Monster，(enemy,nuelal)  ->   变为Player 0
	private void ChangeFationFunction()
	{
		AI TempAI = ChangeRole.GetComponentInChildren<AI>();
		// Any tag other than "Player" is handled as the monster side and turned into a player.
		if (ChangeRole.tag == "Player")
		{
			IsPlayer = true;
		}
		else
		{
			IsPlayer = false;
		}
		//更换阵营
		if (ChangeRole != null && TempAI != null && TempAI.status != null && TempAI.status.hp > 0)
		{
			
			if (IsPlayer)
			{
				//如果变色的单位是玩家为1P或者2P的话  return
				if (TempAI._aniCtrl.PositionCode > 0 && TempAI._aniCtrl.PositionCode <= 3)
				{
					return;
				}
				
				ChangeRole.tag = "Monster";
				TempAI._aniCtrl.PositionCode = 120;
				// Both branches set PositionCode 120; the sides differ by tag and by mobGroup,
				// which is 120 here and 0 for a new player.
				TempAI.data.mobGroup = 120;
				ChangeRole.GetComponentInChildren<AI>()._hpBar.gameObject.SetActive(true);
				ChangeHpBar(ChangeRole, "PlayerToMonster");
			}
			else
			{

				ChangeRole.tag = "Player";
				TempAI._aniCtrl.PositionCode = 120;
				TempAI.data.mobGroup = 0;
				ChangeRole.GetComponentInChildren<AI>()._hpBar.gameObject.SetActive(true);
				ChangeHpBar(ChangeRole, "MonsterToPlayer");
			}
			
			//取消法术锁定
			TempAI._targetObjectForSkill = null;
			//把该兵变为满血
			TempAI.status.hp = TempAI.MaxHp;
			Messenger<AI>.Broadcast("RemoveAllEffect", TempAI);

		
			TempAI._targetObject = null;
			
			//取消他敌方的搜索目标
			AI[] temp = MonoSingleton<LevelManager>.instance.MonsterAIs;
			// Monsters still aimed at this unit drop it before RefreshRoles runs on the level.
			for (int i=0;i<temp.Length;i++)
			{
				if(temp[i]._targetObject == ChangeRole)
				{
					temp[i]._targetObject = null;
				}
			}
			
			//刷新AI目标
			MonoSingleton<LevelManager>.instance.RefreshRoles();
		}
		
		
		// HP was just set to MaxHp, so a unit that was switched passes this check too, while a
		// dead unit gets neither the switch nor the effect.
		if (ChangeEffect != null && TempAI && TempAI.status != null && TempAI.status.hp > 0)
		{
			GameObject Temp = Instantiate(ChangeEffect, ChangeRole.transform.position, ChangeRole.transform.rotation) as GameObject;
			// A DestroyDropEffect already on the prefab is reused instead of adding a second one;
			// either way it gets this AI and a TempTime of 2.
			if (Temp.GetComponent<DestroyDropEffect>() == null)
			{
				DestroyDropEffect effect = Temp.AddComponent<DestroyDropEffect>();
				effect.TargetAI = TempAI;
				effect.TempTime = 2f;
			}
			else
			{
				DestroyDropEffect effect = Temp.GetComponent<DestroyDropEffect>();
				effect.TargetAI = TempAI;
				effect.TempTime = 2f;
			}
		}
			
	}
	
	//更换血条 
	private void ChangeHpBar(GameObject Go, string Types)
	{
		//首先获取挂在场景中所有血的根结点
		GameObject Root = GameObject.Find("HUDRoot");
		//获取要更换的UI
		Transform temp = Go.GetComponentInChildren<HPBar>().gameObject.transform;
		
		//在每一个子结点中找执行血量的跟随Target
		for (int i = 0; i < Root.transform.childCount; ++i)
		{
			// Every HUD child must carry UIFollowTarget. The one following this unit's HPBar is
			// destroyed and rebuilt. Destroy is deferred to the frame's end, so childCount and the
			// indices stay stable in this loop.
			if (Root.transform.GetChild(i).gameObject.GetComponent<UIFollowTarget>().target == temp)
			{
				Destroy(Root.transform.GetChild(i).gameObject);
				if (Types == "MonsterToPlayer")
				{
					ChangeHpBars(Go, "MonsterToPlayer");
				}
				if (Types == "PlayerToMonster")
				{
					ChangeHpBars(Go, "PlayerToMonster");
				}
				
			}
		}
	}
	
	/// <summary>
	/// MonsterToPlayer loads the Npc bar prefab and any other type loads the Enemy one, then the
	/// unit's existing HPBar is re-initialised from it; a unit turned monster also has its slider
	/// hidden. If the load returns null, the bar is left as it was.
	/// </summary>
	private void ChangeHpBars(GameObject go, string Type)
	{
		GameObject TempHpBarPafab = null;
		string path = string.Empty;
		if (Type == "MonsterToPlayer")
		{
			path = "UI/HPBar_Npc";
			TempHpBarPafab = MonoSingleton<ResourceManager>.instance.Load("UI/HPBar_Npc", typeof(GameObject), false, false) as GameObject;
		}
		else
		{
			path = "UI/HPBar_Enemy";
			TempHpBarPafab = MonoSingleton<ResourceManager>.instance.Load("UI/HPBar_Enemy", typeof(GameObject), false, false) as GameObject;
		}
		if (TempHpBarPafab != null)
		{
			AI owner = go.GetComponentInChildren<AI>();
			HPBar TempHpbar = owner._hpBar;
			TempHpbar.Init(TempHpBarPafab,path);	
			
			//如果更换为敌人则把自己血条给影藏
			if (Type == "PlayerToMonster")
			{
				NGUITools.SetActive(TempHpbar.uiSlider.gameObject, false);
			}
		}
	}
}
