using UnityEngine;

public class AS_FirstAttack : AIState
{
	public string SelectGameObjectName;
	// Use this for initialization
	void Start () 
	{
	}

    protected override void Enter()
    {
    }
	// Update is called once per frame
	void Update () 
	{
	}

    protected override void Execute()
    {
        // Searches within 12 units for objects named SelectGameObjectName before attacking.
        _ai._targetObject = _ai.FindClosestTarget(12,SelectGameObjectName);
        base.Execute();
        fsm.AIAttack();
    }
}
