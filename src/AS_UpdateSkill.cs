/*
 * On Enter, flips isAuto on the first skill whose aniName equals skillName, then finishes at once;
 * with no match nothing changes.
 */
using UnityEngine;


public class AS_UpdateSkill : AIState {

	public  string skillName  = string.Empty;
	// Use this for initialization
	protected override void Enter () {

		for(int i = 0; i < _ai._skillManager.skillList.Length; i++){
			if(_ai._skillManager.skillList[i].aniName == skillName){
				_ai._skillManager.skillList[i].isAuto = !_ai._skillManager.skillList[i].isAuto;
				break;
			}
		}

		isStateFinish = true;
	}
	
	// Update is called once per frame
	protected override void Execute () {
		base.Execute();
	}

	protected override void Exit ()
	{
		base.Exit ();
	}
}
