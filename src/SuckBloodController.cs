using UnityEngine;

/// <summary>
/// Lifesteal for one AI, lasting remainTime seconds. It listens for SkillSuckBlood damage events
/// tagged with targetAI.
/// </summary>
public class SuckBloodController : MonoBehaviour {
	
	public AI targetAI;
	public float suckBloodPercentage;
	public float remainTime;

	protected float startTime;

	// Use this for initialization
	void Awake () {
		// The listener is added in Awake and removed in OnDestroy, so it does not outlive
		// the Destroy below.
		Messenger<int, AI>.AddListener("SkillSuckBlood", SkillSuckBlood);
		
		startTime = Time.time;
	}
	
	protected void SkillSuckBlood(int _damage, AI _ai){
		if(_ai == null || _ai != targetAI){
			return;
		}
		
		// The heal is the damage times the percentage, capped at the missing hp. For example, 200
		// damage at 0.25 with 30 hp missing heals 30.
		int damage = (int)(_damage * suckBloodPercentage);
		if (targetAI.status.hp <= 0)
			return;
		int blood = Mathf.Min(_ai.status.maxhp - _ai.status.hp, damage);
		
		if(blood <= 0){
			return;
		}
		
		int hp = _ai.status.hp + blood;
		
		_ai.UpdateHP(hp);
		
		targetAI.ShowReduceBlood(DataSingleton<LocalizationMgr>.instance.GetValue("hint_heal") + @" " + blood, Color.white, Constant.colHeal_T, Constant.colHeal_B, 0.1f);
	}
	
	// Update is called once per frame
	void Update () {
		// Expiry is only checked on even frames. A startTime of 0 means expiry never triggers.
		if (Time.frameCount%2 == 0 && startTime != 0 && Time.time - startTime > remainTime && this != null)
		{
			Destroy(this);
		}
	}

	void OnDestroy () {
		Messenger<int, AI>.RemoveListener("SkillSuckBlood", SkillSuckBlood);
	}
}
