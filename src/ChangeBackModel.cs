/*
 * Runs a timed transformation on a changed-model character and reverts it to OriginalGo when the
 * timer ends. Start finds the child AI, works out effect heights, builds a countdown bar on the
 * HUD, seeds the AI's change-time fields and may fire the born skill. Update advances the timer
 * unless an awake effect is playing, mirrors the remaining time into the bar and the AI, and at
 * timeout hands hp, data, cooldowns and ring values back to the original, moves it into place,
 * broadcasts ChangeModel and destroys this object a frame later. Setting IsCarryON restarts the
 * countdown; isCarryOff guards the revert so it runs once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ChangeBackModel : MonoBehaviour
{
	public GameObject OriginalGo;
	public float ChangeBackModelTime;
	public bool isHintPowerBar;
	public GameObject BeginEffects;
	public EffectBaseY BeginEffectBaseY;
	public GameObject EndEffect;
	public EffectBaseY EndEffectBaseY;
	public bool IsCarryON = false;
	public bool isCarryOff = false;
	public int CurrentHp;
	public int MaxHp;
	public float HoldOnTime;
	private float TempTime;
	private GameObject beginE;
	private GameObject endE;
	private float BeginBaseY;
	private float EndBaseY;
	public bool BeginEffectIsFollow;
	public bool EndEffectIsFollow;
	public string ChangeModelSkillName;
	private AI tAI;
	private OrbitGameObject OGO;
	private HPBar TimeSlider;
	private GameObject hpBarPrefab;
	private UIFollowTarget uft;
	public GameObject Hp;
	private UISlider TimeHp;
	private ChangePosition cpo;
	
	public AIPropertyModel aiPropertyModel;
	
	// Use this for initialization
	void Start()
	{
		// The AI may already be cached by TryUseBornSkill, which can be called before Start and
		// resolves it the same way.
		if (tAI == null) {
			tAI = this.gameObject.GetComponentInChildren<AI>();
		}
		// Effect heights come from the scaled nav-agent height: with height 2 and scale y 1.5,
		// Center gives 1.5 and Top gives 3. Any other base leaves the offset at 0.
		if (BeginEffectBaseY == EffectBaseY.Center)
		{
			BeginBaseY = tAI._navAgent.height * tAI._aniCtrl.transform.localScale.y / 2;
		}
		if (BeginEffectBaseY == EffectBaseY.Top)
		{
			BeginBaseY = tAI._navAgent.height * tAI._aniCtrl.transform.localScale.y;
		}
		if (EndEffectBaseY == EffectBaseY.Center)
		{
			EndBaseY = tAI._navAgent.height * tAI._aniCtrl.transform.localScale.y / 2;
		}
		if (EndEffectBaseY == EffectBaseY.Top)
		{
			EndBaseY = tAI._navAgent.height * tAI._aniCtrl.transform.localScale.y;
		}
		cpo = ChangePosition.instance;
		string texRUrl = string.Empty;
		if (this.gameObject.CompareTag("Player"))
		{
			hpBarPrefab = ResourceManager.instance.Load("UI/BlueBar_Friend", typeof(GameObject), false, false) as GameObject;
			texRUrl = "UI/BlueBar_Friend";
		}
		else
		{
			hpBarPrefab = ResourceManager.instance.Load("UI/BlueBar_Enemy", typeof(GameObject), false, false) as GameObject;
			texRUrl = "UI/BlueBar_Enemy";
		}
	
		// The bar is instantiated under the HUD root first and its bundle is unloaded only
		// afterwards, by the same path used to load it.
		Hp = NGUITools.AddChild(HUDRoot.go, hpBarPrefab);
		AssetBundleLoadMgr.instance.Unload(texRUrl);
		Hp.transform.localScale = new Vector3(1f, 1f, 1f);
		Hp.name = "ChangeHpBar";
		uft = Hp.GetComponent<UIFollowTarget>();
		if (uft == null)
		{
			Hp.AddComponent<UIFollowTarget>();
			uft = Hp.GetComponent<UIFollowTarget>();
		}
		// The bar follows the AI's talk bubble, so it tracks the character rather than this root
		// object.
		uft.target = tAI.talkPopo.transform;
		TimeHp = uft.GetComponentInChildren<UISlider>();
		if (TimeHp != null)
		{
			TimeHp.gameObject.transform.position += new Vector3(0, -0.03f, 0);
		}
		// When set, the countdown bar is hidden and the AI's own hp bar is shown in its place.
		if (isHintPowerBar)
		{
			Debug.Log("隐藏能量");
			Hp.SetActive(false);
			tAI._hpBar.gameObject.SetActive(true);
			NGUITools.SetActive(tAI._hpBar.uiSlider.gameObject, true);
		}
		else
		{
			Debug.Log("显示能量");
		}
		
		if (cpo != null) {
			// The camera target moves to this object only for position code 1, and only while no
			// other code holds the camera.
			if (!cpo.ControllerChangeTarget && tAI._aniCtrl.PositionCode == 1)
			{
				cpo.CurrentTarget = this.gameObject;
			}
		}

		// Both change-time fields start at the full duration; Update then lowers ChangeTime every
		// frame.
		tAI.MaxChangeTime = ChangeBackModelTime;
		tAI.ChangeTime = ChangeBackModelTime;
		tAI.CommonSkillOrder = 0;
		TryUseBornSkill();
	}

	void DestroyComeOnEffect()
	{
		if (tAI._aniCtrl._effectCtrl.DestroyGoList != null&&tAI._aniCtrl._effectCtrl.DestroyGoList.Count>0)
		{
			for (int i = 0; i < tAI._aniCtrl._effectCtrl.DestroyGoList.Count; i++)
			{
				DestroyImmediate(tAI._aniCtrl._effectCtrl.DestroyGoList[i]);
			}
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		// Restart request: the timer and the revert guard are cleared and the begin effect is
		// spawned at its base height.
		if (IsCarryON)
		{
			TempTime = 0;
			IsCarryON = false;
			isCarryOff = false;
			if (BeginEffects != null)
			{
				beginE = Instantiate(BeginEffects, this.gameObject.transform.position + new Vector3(0, BeginBaseY, 0), this.gameObject.transform.rotation) as GameObject;
			}
			
		}
		// The countdown pauses while an awake effect plays, so the transformation is not shortened
		// by it.
		if (!LevelManager.instance.IsPlayAwakeEffect())
		{
			TempTime += Time.deltaTime;
		}
		// While the AI is fading out in death, HoldOnTime is frozen at its last value. Otherwise
		// it is the time left, floored at 0; with 10 s total and 7.5 s elapsed it is 2.5 and the
		// bar shows 0.25.
		if (!tAI.IsFadeDie())
		{
			if (ChangeBackModelTime - TempTime > 0f)
			{
				HoldOnTime = ChangeBackModelTime - TempTime;
			}
			else
			{
				HoldOnTime = 0f;
			}
		}	
		tAI.ChangeTime = HoldOnTime;
		if (TempTime > 0f && TempTime < ChangeBackModelTime)
		{
			if (TimeHp != null)
			{
				TimeHp.value = HoldOnTime / ChangeBackModelTime;
			}
			if (beginE != null && BeginEffectIsFollow)
			{
				beginE.transform.position = this.gameObject.transform.position + new Vector3(0, BeginBaseY, 0);
			}
			// A death during the countdown removes only the bar and effects; the component keeps
			// running until the timer ends.
			if (tAI.status.hp <= 0)
			{
				DestroyImmediate(Hp);
				if (beginE)
				{
					DestroyImmediate(beginE);
				}
				DestroyComeOnEffect();
			}
		}
		// At timeout the revert is held back frame after frame while the AI is landified, locked
		// or using a special skill.
		if (TempTime >= ChangeBackModelTime && !isCarryOff)
		{
			if(tAI.isLandification || tAI.isLock)
			{
				return;
			}  
			if (!tAI._skillManager.IsUsingSpecialSkill())
			{
				// A dead form is not reverted: only this component is removed after cleanup, and
				// the object itself stays.
				if (this.gameObject.GetComponentInChildren<AI>().status.hp <= 0)
				{
					LevelManager.instance.RefreshRoles();
					DestroyImmediate(Hp);
					Debug.Log("摧毁血条");
					if (beginE)
					{
						DestroyImmediate(beginE);
					}
					DestroyComeOnEffect();
					Destroy(this);
					return;
				}
			
				if (EndEffect != null)
				{
					endE = Instantiate(EndEffect, this.gameObject.transform.position + new Vector3(0, EndBaseY, 0), this.gameObject.transform.rotation) as GameObject;
					if (endE != null)
					{
						endE.transform.position = this.gameObject.transform.position + new Vector3(0, EndBaseY, 0);
						Destroy(endE, 2);
					}
				}
				if (OriginalGo != null)
				{
					OriginalGo.SetActive(true);
				}

				// A following end effect gets a DestroyDropEffect pointed at the original object.
				if (EndEffect != null && EndEffectIsFollow)
				{
					endE.AddComponent<DestroyDropEffect>();
					DestroyDropEffect EndEffectIsDropType = endE.GetComponent<DestroyDropEffect>();
					EndEffectIsDropType.TargetGO = OriginalGo;
				}
                // The original's skill manager is rebound to its own AI, and its reading and awake
                // skill states are cleared before it becomes active again.
                AI aiTarget = OriginalGo.GetComponentInChildren<AI>();
                SkillManager skillManager = OriginalGo.GetComponentInChildren<SkillManager>();
				skillManager._ai = aiTarget;
				aiTarget.ReadingSkillState = false;
				aiTarget.CAwakeSKillState = false;
                // Layer 12 is the layer AwakeUpEffectEnd puts this form on; the original is
                // returned to layer 0 if it carries it.
                if (OriginalGo.layer == 12)
                {
                    NGUITools.SetLayer(OriginalGo, 0);
                }
                if (tAI._targetObject != null)
                {
                    aiTarget._targetObject = tAI._targetObject;
                }
                if (OriginalGo.tag == "Player")
                {
					ChangePosition cp = ChangePosition.instance;
					int tempPos = tAI._aniCtrl.PositionCode;
					aiTarget._aniCtrl.PositionCode = tempPos;
                    Messenger<AI, AI>.Broadcast("ChangeModel", aiTarget, tAI);
					if (this.gameObject.name == "Player1" || this.gameObject.name == "Player2" || this.gameObject.name == "Player3")
					{
						// The slot number is the name's last character, so "Player2" sends 2 with
						// false to the change-model button.
						Messenger<int, bool>.Broadcast("ChangeModelUIBtn", int.Parse(this.gameObject.name.Substring(this.gameObject.name.Length - 1, 1)), false);
					}
					if (this.gameObject.name == "Player1")
					{
						cp.Player1 = OriginalGo;
					}
					if (this.gameObject.name == "Player2")
					{
						cp.Player2 = OriginalGo;
					}
					if (this.gameObject.name == "Player3")
					{
						cp.Player3 = OriginalGo;
					}
					if (LevelManager.instance.PlayerState.ContainsKey(this.gameObject.name))
					{
						LevelManager.instance.PlayerState[this.gameObject.name] = 0;
					}
				}
				else if (OriginalGo.tag == "Monster")
				{
                    Messenger<AI, AI>.Broadcast("ChangeModel", aiTarget, tAI);
				}
				// Hp carries over as it is now. The data is rebuilt with the talent removed, but
				// the original's own height is kept, while speed and buff gains come from the
				// changed form.
				aiTarget.status.hp = tAI.status.hp;
				float originalHeight = aiTarget.data.height;
				if (!isCarryOff)
				{
					aiTarget.data = tAI.data.CloneAIDataByTalent(tAI, false);
				}
				aiTarget.data.height = originalHeight;
				aiTarget.data.spe = tAI.data.spe;
				aiTarget.data.GainBuffValues = tAI.data.GainBuffValues;
				aiTarget.CurrentSkillCD = tAI.CurrentSkillCD;
				aiTarget.RingValue = tAI.RingValue;
				aiTarget.toSmallRingWaitTime = tAI.toSmallRingWaitTime;
				aiTarget.ChangeRingValue = tAI.ChangeRingValue;
				aiTarget.IsReachTarget = tAI.IsReachTarget;
				// Only the skill with index 1 inherits the pending cooldown: a CD of 4 with
				// startCoolTime 12 sets coolFinishTime to 16. A CD of 0 leaves every skill
				// unchanged.
				for (int i = 0; i < aiTarget._skillManager.skillList.Length; i++)
				{
					SkillData currentSkillData = aiTarget._skillManager.skillList[i];
					if (aiTarget.CurrentSkillCD != 0 && currentSkillData.skillIndex == 1)
					{
						currentSkillData.coolFinishTime = aiTarget.CurrentSkillCD + currentSkillData.startCoolTime;
					}
				}
				
			
				if (cpo != null)
				{
					if (tAI._aniCtrl.PositionCode == 1)
					{
						cpo.CurrentTarget = OriginalGo;
						cpo.OldPositon = this.gameObject.transform.position;
					}
				}
				// The nav agent is switched off while the transform is moved, so the agent does
				// not hold the original at its old spot, and then switched back on.
				NavMeshAgent orginNav = OriginalGo.GetComponent<NavMeshAgent>();
				orginNav.enabled = false;
				OriginalGo.transform.position = this.gameObject.transform.position;
				OriginalGo.transform.rotation = this.gameObject.transform.rotation;
				orginNav.enabled = true;
				DestroyImmediate(Hp);
				Debug.Log("摧毁血条");
				// Destruction waits a frame, and isCarryOff blocks the revert from running again
				// in the meantime.
				StartCoroutine(WaitDestroyGo());
				isCarryOff = true;
			}
		}
	}

	/// <summary>
	/// After one frame the object is destroyed first, and the nav priorities, role list and follow
	/// targets are refreshed only after it is gone.
	/// </summary>
	IEnumerator WaitDestroyGo()
	{
		yield return null;
		DestroyImmediate(this.gameObject);
		ChangePosition.instance.SetNavAvoidancePriority();
		LevelManager.instance.RefreshRoles();
		Messenger.Broadcast("ResetTargetFollowObject");
	}

	/// <summary>
	/// Assigns the model to the AI after a 0.03 s delay rather than at once.
	/// </summary>
	IEnumerator ChangeAIPropertyModel(AIPropertyModel aiPropertyModel, AI TargetAi)
	{
		yield return new WaitForSeconds(0.03f);

		TargetAi.aIPropertyModel = aiPropertyModel;
	}
	
	/// <summary>
	/// Picks the hero's skill levels by game type and fires the born skill only when at least five
	/// levels exist and getSkillLvBySAttack2 returns more than 0. Teaching heroes fall back to a
	/// fixed level set and fire it straight away. A second model change always fires it and,
	/// outside the PVP-style modes, locks the camera onto this AI while remembering the old target.
	/// An empty heroID returns before anything else; otherwise AwakeUpEffectEnd runs last.
	/// </summary>
	public void TryUseBornSkill()
	{
		if (tAI == null)
		{
			tAI = this.gameObject.GetComponentInChildren<AI>();
		}
		string temp = tAI.data.heroID;
		if (string.IsNullOrEmpty(temp))
			return;
		if (!tAI.IsChangeModelSecond)
		{
			int[] sklv = null;
			if (tAI.data.isTeachHero)
			{
				sklv = DataSingleton<TeachSceneMgr>.instance.GetSkillLevel(temp);
				if (sklv == null)
				{
					sklv = new int[] { 60, 60, 0, 0, 30, 0 };
				}
				UseBornSkill();
			}
			else
			{
				if (GameControl.instance.gameType != GameType.Teach_Guild)
				{
					if (GameControl.instance.gameType != GameType.Guild_Pvp)
					{
                        if (GameControl.instance.gameType == GameType.LightFight)
						{
							sklv = DataSingleton<UserRolesMgr>.instance.GetSkillLevels01(temp);
						}
						else
						{
							sklv = DataSingleton<UserRolesMgr>.instance.GetSkillLevels(temp, tAI.data.isPvpEnemy);
						}
					}
					else
					{
						sklv = DataSingleton<GuildPvpMgr>.instance.GetSkillLevels(tAI);
					}
				}
				else if (tAI._aniCtrl.PositionCode == 10)
				{
					string temID = DataSingleton<TeachSceneMgr>.instance.GetIdByHcid(temp);
					sklv = DataSingleton<TeachSceneMgr>.instance.GetSkillLevel(temID);
				}
				// In Teach_Guild, a hero that is not a teaching hero always ends up with the
				// user's skill levels, whatever the position code.
				if (GameControl.instance.gameType == GameType.Teach_Guild && !tAI.data.isTeachHero)
				{
					sklv = DataSingleton<UserRolesMgr>.instance.GetSkillLevels(temp, tAI.data.isPvpEnemy);
				}
			}

			if (sklv.Length >= 5 && DataSingleton<UserRolesMgr>.instance.getSkillLvBySAttack2(sklv, temp, tAI.data.isPvpEnemy) > 0)
			{
				UseBornSkill();
			}
		}
		else
		{
			UseBornSkill();
			if (GameControl.instance.gameType != GameType.PVP && GameControl.instance.gameType != GameType.GuildProtoss
				&& GameControl.instance.gameType != GameType.New_Pvp && GameControl.instance.gameType != GameType.Friend_Pvp
				&& GameControl.instance.gameType != GameType.Lord_Pvp)
			{
				if (cpo == null)
				{
					cpo = ChangePosition.instance;
				}
				cpo.ControllerChangeTarget = true;
				cpo.OldTarget = cpo.CurrentTarget;
				cpo.CurrentTarget = tAI.GetRootGameObject();
			}
		}
		AwakeUpEffectEnd(tAI);
	}


	/// <summary>
	/// Uses the first skill whose animation name equals ChangeModelSkillName, picking the closest
	/// target first if the current one is missing or inactive. An empty name does nothing.
	/// </summary>
	void UseBornSkill()
	{
		if (!string.IsNullOrEmpty(ChangeModelSkillName))
		{
			SkillManager skillManager = this.gameObject.GetComponentInChildren<SkillManager>();
			EffectController sceneEffect = skillManager._ai._aniCtrl._effectCtrl;
			for (int i = 0; i < skillManager.skillList.Length; i++)
			{
                string skillName = skillManager.skillList[i].aniName;
				if (skillName == ChangeModelSkillName)
				{
					if (tAI == null)
					{
						tAI = this.gameObject.GetComponentInChildren<AI>();
					}
					if (tAI._targetObject == null || !tAI._targetObject.activeSelf || !tAI._targetObject.activeInHierarchy)
					{
						tAI._targetObject = tAI.FindClosestTarget(0f, string.Empty);
					}
					skillManager.UseSkill(skillManager.skillList[i].skillIndex, false);
					break;
				}
			}
		}
	}
    /// <summary>
    /// Skipped in the PVP-style modes, for teaching heroes in Teach_Guild, and in LightFight above
    /// position code 3. Otherwise this object goes to layer 12. If the change skill has a Skill
    /// signal and, for players, a nonzero level, its frame is sent as a delay in seconds. If not,
    /// the awake effect is ended at once and the level flag is cleared.
    /// </summary>
    private void AwakeUpEffectEnd(AI ai)
    {
		if (GameControl.instance.gameType == GameType.PVP || GameControl.instance.gameType == GameType.GuildProtoss
			|| GameControl.instance.gameType == GameType.Friend_Pvp || GameControl.instance.gameType == GameType.Lord_Pvp
			|| GameControl.instance.gameType == GameType.New_Pvp)
		{
			return;
		}
		if (GameControl.instance.gameType == GameType.Teach_Guild && ai.data.isTeachHero)
		{
			return;
		}
		if (GameControl.instance.gameType == GameType.LightFight && ai._aniCtrl.PositionCode > 3)
		{
			return;
		}

		NGUITools.SetLayer(this.gameObject, 12);
		SkillManager skillManager = ai._skillManager;
		AnimationController animCtrl = ai._aniCtrl;

		bool hasSignalDataInChangeMode = false;
		float signalFrames = 0;
		bool isSkillLearned = true;

		if (ai.IsPlayer())
		{
			for (int i = 0, max = skillManager.skillList.Length; i < max; ++i)
			{
                if (skillManager.skillList[i].aniName == ChangeModelSkillName && skillManager.skillList[i].skillLevel == 0)
				{
					isSkillLearned = false;
					break;
				}
			}
		}

		if (isSkillLearned)
		{
			// With several matching signals the last one wins. The frame count is divided by
			// FramesPerSecond, so 15 frames at 30 per second would send 0.5 s.
			for (int i = 0; i < animCtrl.signalDataList.Length; i++)
			{
                if (animCtrl.signalDataList[i].aniName == ChangeModelSkillName && animCtrl.signalDataList[i].signalType == SignalType.Skill)
				{
					hasSignalDataInChangeMode = true;
					signalFrames = float.Parse(animCtrl.signalDataList[i].signalFrames);
				}
			}
		}

		if (hasSignalDataInChangeMode)
		{
			Messenger<AI, float>.Broadcast("WaitPlayAwakeEffect", skillManager._ai,  signalFrames / AnimationController.FramesPerSecond);
		}
		else
		{
			Messenger<AI, bool>.Broadcast("AwakeUpEffect", skillManager._ai, false);
			LevelManager.instance.IsPlayAwakeEffects = false;
		}
	}
		
		
}
