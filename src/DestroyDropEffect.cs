/*
 * Keeps a spawned effect on TargetGO each frame. It removes the effect after TempTime seconds,
 * when the target AI's hp drops to zero, or when DeatroyCoinsAndEquipment is broadcast. Listeners
 * are added in Awake and removed in OnDestroy.
 */
using UnityEngine;

/// <summary>
/// 物品3秒后销毁
/// </summary>
public class DestroyDropEffect : MonoBehaviour {
	public GameObject TargetGO;
	public AI TargetAI;
	//是否删除对象
	private bool IsDestroyObject;
	public float TempTime = 2f;

	void Start () {
		// Creators set TargetGO after AddComponent, so it is read here in Start rather than in
		// Awake.
		if (TargetGO != null) {
			TargetAI = TargetGO.GetComponentInChildren<AI>();
		}
	}

	void Awake()
	{
		Messenger.AddListener("DeatroyCoinsAndEquipment", DeatroyCoinsAndEquipment);
		Messenger<AI, AI>.AddListener("ChangeModel", ChangeModelChangeTarget);
	}

	void OnDestroy()
	{
		Messenger.RemoveListener("DeatroyCoinsAndEquipment", DeatroyCoinsAndEquipment);
		Messenger<AI, AI>.RemoveListener("ChangeModel", ChangeModelChangeTarget);
	}

	//变身的时候播发的消息改变对象
	void ChangeModelChangeTarget(AI NewAI, AI OldAI)
	{
		// When the followed character transforms, following moves to the new model's root object.
		if (TargetAI != null && TargetGO != null && TargetAI == OldAI) {
			TargetGO = NewAI.GetRootGameObject();
		}
	}

	//有角色拾取硬币后获取消息
	void DeatroyCoinsAndEquipment()
	{
		IsDestroyObject = true;
	}

	void Update () {
		TempTime -= Time.deltaTime;
		if (IsDestroyObject)
		{
			Destroy(this.gameObject);
		}
		//硬币删除掉
		if (TargetAI != null && TargetAI.status != null) {
			if (TargetAI.status.hp <= 0) {
				Spawner.Destroy(gameObject);
				// Destroying the component too stops this Update from running again; return skips
				// the follow step.
				Destroy(this);
				return;
			}
		}
		
		if (TempTime <= 0) {
			Spawner.Destroy(gameObject);
			Destroy(this);
			return;
		}

		if (TargetGO != null) {
			gameObject.transform.position = TargetGO.transform.position;
		}
	}
}
