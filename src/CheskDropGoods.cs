/*
 * Applies one randomly chosen effect when a character reaches a chest: speed up, slow down, heal
 * or summon a monster. Start weighs the four rates in cheskDropModel as whole percentages and
 * picks one effect once, so cheskDropModel and ReachPlayer must be set before the first frame.
 * Speed effects are broadcast as a buff for a listener to apply. Healing and summoning spawn
 * effect objects that a DestroyDropEffect keeps on their target for three seconds. Update removes
 * this object three seconds after it starts.
 */
using UnityEngine;

/// <summary>
/// 角色获取宝箱后掉落的物品
/// </summary>
public class CheskDropGoods : MonoBehaviour {
	[HideInInspector]
	public CheskDropModel cheskDropModel;
	private LevelManager lm;
	private float TempTime;
	private int OperateType;
	
	[HideInInspector]
	public GameObject ReachPlayer;
	private Vector3 EffectPosition;

	// Use this for initialization
	void Start () {
		lm = MonoSingleton<LevelManager>.instance;
		// Each rate is scaled to an integer percent; for rates 0.3, 0.2, 0.1 and 0.4 the total is
		// 100.
		int TotalRate = (int)((cheskDropModel.AddWalkSpeedRate + cheskDropModel.ReduceWalkSpeedRate + cheskDropModel.AddLifeValueRate + cheskDropModel.CreateMonsterRate) * 100);
		int PAWalkSpeed = (int)(cheskDropModel.AddWalkSpeedRate * 100);
		int PRWalkSpeed = (int)(cheskDropModel.ReduceWalkSpeedRate * 100);
		int PALifeValueRate = (int)(cheskDropModel.AddLifeValueRate * 100);
		int PCreateMonsterRate = (int)(cheskDropModel.CreateMonsterRate * 100);
		// Unity's integer Random.Range excludes its max, so RandomN runs from 0 to TotalRate
		// inclusive.
		int RandomN = Random.Range(0, TotalRate+1);
		Debuger.Log("RandomN=" + RandomN + ";TotalRate=" + TotalRate + ";PAWalkSpeed=" + PAWalkSpeed 
		            + ";PRWalkSpeed=" + PRWalkSpeed + ";PALifeValueRate=" + PALifeValueRate + ";PALifeValueRate=" + PALifeValueRate
		            + ";PCreateMonsterRate=" + PCreateMonsterRate);
		// Buckets follow the order of the rates; with the example above, 0-29 speeds up, 30-49
		// slows down, 50-59 heals and 60-100 summons.
		if (RandomN >= 0 && RandomN < PAWalkSpeed) {
			OperateType = 1;
		}
		if (RandomN >= PAWalkSpeed && RandomN < PAWalkSpeed+PRWalkSpeed) {
			OperateType = 2;
		}
		if (RandomN >= PAWalkSpeed+PRWalkSpeed && RandomN < PAWalkSpeed+PRWalkSpeed+PALifeValueRate) {
			OperateType = 3;
		}
		// The last bucket takes every value from the sum of the first three upward, so it also
		// absorbs the extra top value.
		if (RandomN >= PAWalkSpeed+PRWalkSpeed+PALifeValueRate && RandomN <= TotalRate+1) {
			OperateType = 4;
		}

		switch (OperateType) {
		case 1:
			ChangeWalkSpeed(true);
			break;
		case 2:
			ChangeWalkSpeed(false);
			break;
		case 3:
			AddBoodValue();
			break;
		case 4:
			CreateMonster();
			break;
		}
	}
	/// <summary>
	/// 角色加速、减速
	/// </summary>
	/// <param name="WalkSpeedType">true加速，false减速.</param>
	void ChangeWalkSpeed(bool WalkSpeedType) {
		ChestSkillModel chestSkillModel = new ChestSkillModel();
		if (WalkSpeedType) {
			chestSkillModel.WalkEffect = cheskDropModel.AddWalkEffect;
			chestSkillModel.WalkEffectBaseY = cheskDropModel.AddWalkEffectBaseY;
			chestSkillModel.WalkSpeedMutiple = cheskDropModel.AddWalkSpeedMutiple;
			chestSkillModel.WalkSpeedTime = cheskDropModel.AddWalkSpeedTime;
			chestSkillModel.WalkSpeedRange = cheskDropModel.AddWalkEffectRange;
			chestSkillModel.WalkSpeedType = true;
		} else {
			chestSkillModel.WalkEffect = cheskDropModel.ReduceWalkEffect;
			chestSkillModel.WalkEffectBaseY = cheskDropModel.ReduceWalkEffectBaseY;
			chestSkillModel.WalkSpeedMutiple = cheskDropModel.ReduceSpeedMutiple;
			chestSkillModel.WalkSpeedRange = cheskDropModel.ReduceSpeedRange;
			chestSkillModel.WalkSpeedTime = cheskDropModel.ReduceWalkSpeedTime;
			chestSkillModel.WalkSpeedType = false;
		}
		// Needs ReachPlayer, the character that reached the chest, to carry an AI in its children.
		chestSkillModel.SkillAI = ReachPlayer.GetComponentInChildren<AI>();
		// Only the model is sent; the listener of AddWalkSpeedBuff applies the multiple, time and
		// range.
		Messenger<ChestSkillModel>.Broadcast("AddWalkSpeedBuff", chestSkillModel);
	}

	/// <summary>
	/// 增加角色血量
	/// </summary>
	void AddBoodValue() {
		if (cheskDropModel.AddLifeValueEffect != null && ReachPlayer != null) {
			GameObject effectGo = Spawner.Spawn(cheskDropModel.AddLifeValueEffect, ReachPlayer.transform.position, ReachPlayer.transform.rotation);
			DestroyDropEffect destroyDropEffect = effectGo.AddComponent<DestroyDropEffect>();
			// Fields are set after AddComponent; DestroyDropEffect reads TargetGO in Start, which
			// runs after this.
			destroyDropEffect.TempTime = 3f;
			destroyDropEffect.TargetGO = ReachPlayer;
			AI targetAi = ReachPlayer.GetComponentInChildren<AI>();
			// Dead characters are not healed.
			if (targetAi && targetAi.status && targetAi.status.hp > 0) {
				// The heal is a share of MaxHp, capped at MaxHp: with MaxHp 1000 and a multiple of
				// 0.2, hp 900 becomes 1100 and is then set back to 1000.
				targetAi.status.hp = targetAi.status.hp + (int)(targetAi.MaxHp * cheskDropModel.AddLifeValueMutiple);
				if (targetAi.status.hp >= targetAi.MaxHp) {
					targetAi.status.hp = targetAi.MaxHp;
				}
			}
		}
	}
	/// <summary>
	/// 召唤怪物
	/// </summary>
	void CreateMonster() {
		if (cheskDropModel.MonsterGo != null) {
			GameObject monsterGo = Instantiate(cheskDropModel.MonsterGo, transform.position, transform.rotation) as GameObject;
			GameObject effectGo = null;
			if (null != cheskDropModel.CreateMonsterEffect) {
				effectGo = Instantiate(cheskDropModel.CreateMonsterEffect, transform.position, transform.rotation) as GameObject;
			}
			if (effectGo != null) {
				DestroyDropEffect destroyDropEffect = effectGo.AddComponent<DestroyDropEffect>();
				destroyDropEffect.TargetGO = monsterGo;
				destroyDropEffect.TempTime = 3f;
			}
			// Called after the monster is instantiated so the level manager's role refresh can
			// include it.
			lm.RefreshRoles();
			//生成的Boss出生时要有动画，如果是召唤NPC就不需要这段代码
			AI TargetAI = monsterGo.GetComponentInChildren<AI>();
			TargetAI.IsPlayBorn = true;
		}
	}

	// Update is called once per frame
	void Update () {
		TempTime += Time.deltaTime;
		// Lifetime is fixed at three seconds, independent of the effect chosen in Start.
		if (TempTime >= 3) {
			Destroy (gameObject);
		}
	}
}
