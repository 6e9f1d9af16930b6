/*
 * Each frame, while the level manager exists, writes the world boss total damage into this
 * object's label through a localized format string.
 */
using UnityEngine;

public class WorldBossFightHandleEvent : MonoBehaviour {
	private UILabel label;
	private LevelManager levelManager;

	void Awake()
	{
		label = GetComponent<UILabel>();
		levelManager = MonoSingleton<LevelManager>.instance;
	}

	void Start () {
	
	}
	
	void Update () {
        if (MonoSingleton<LevelManager>.IsExist())
        {
			label.text = DataSingleton<LocalizationMgr>.instance.GetValue("累计伤害:{0}", levelManager.GetWorldBossTotalDamage());
		}
	}
}
