/*
 * Keeps targetAI disarmed by setting IsDisarm every frame until needTime elapses or the end check
 * fires, then clears it. A ResistAction message naming the target ends the effect at once. Update
 * clears the flag and destroys the object as soon as the end check is true.
 */
using System.Collections;
using UnityEngine;
// 使目标缴械
public class EffectDisarm : EffectTargetBase
{
	public Texture StopIcon;
	private void Awake()
	{
		Messenger<AI>.AddListener("ResistAction", ResistAction);
	}

	protected override void OnDestroy()
	{
		Messenger<AI>.RemoveListener("ResistAction", ResistAction);
		base.OnDestroy();
	}

	private void ResistAction(AI _ai)
	{
		if (targetAI == _ai)
		{
			EndEffect();
			Destroy(this.gameObject);
		}
	}

	protected override void Start()
    {
        base.Start();
        IsCanBePurify = true;
        StartCoroutine("OnUpdate");		// 控制目标的属性改变
    }
	
	IEnumerator OnUpdate()
	{
		while(Time.time - beginTime < needTime && IsNeedDestroy() == false)
		{
			UpdateEffect();	
			yield return null;
		}
		EndEffect();
	}
	
	private void Update()
	{
		if (IsNeedDestroy())
		{
			EndEffect();	// 结束剩余的操作
			Destroy(this.gameObject);	         // 结束销毁自己
			return;
		}        
		SetEffectPosition();
	}
	
	protected override void EndEffect()
	{
		if(targetAI != null)
			targetAI.IsDisarm= false;	
	}
	
	void UpdateEffect()
	{
		if(targetAI != null)
			targetAI.IsDisarm= true;	
	}
}
