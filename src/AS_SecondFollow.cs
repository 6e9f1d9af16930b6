/*
 * Moves a secondary character toward its formation point or a double-clicked floor spot. Each
 * Execute, unless a special skill is running, picks the goal from PositionCode and then either
 * runs there or handles arrival. Reaching a floor spot sets needStay and hides the gather marker
 * once no other living player in slots 2 and 3 is still in floor-click mode. Reaching an axis
 * switches to AS_SecondPlayerIdle. While needStay is set and the AI is away from the goal, an
 * enemy within 12 units starts AS_SecondAttack.
 */
using UnityEngine;

public class AS_SecondFollow : AS_SecondBase
{
	private float ringRange = 0f;
	private AI posOneAI;
    private Vector3 targetPosition;
    private GameObject targetObj;
    /// <summary>
    /// Cleared only in Exit, so it persists until this state is left.
    /// </summary>
    private bool needStay;

    private GameObject Axis;
    private GameObject AAxis;
    private GameObject BAxis;
    private GameObject CAxis;
    private GameObject DAxis;
    private GameObject EAxis;
    private GameObject FAxis;

    protected override void BaseAwake()
    {
        base.BaseAwake();
        InitAxis();
    }

    protected override void Enter()
	{
        // Entering drops the current target, so following starts without one.
        _ai._targetObject = null;
        MonoSingleton<AxisControl>.instance.SetSide();
	}

    protected override void Execute()
    {
        if (_ai._skillManager.IsUsingSpecialSkill())
        {
            return;
        }
        SetTargetPosition();

        if (isReachTarget())
        {
            if (this.targetObj == null)
            {
                this.needStay = true;
                this._ai.isDoubleClickFloor = false;
                bool isHideGather = true;
                for (int i = 0; i < MonoSingleton<LevelManager>.instance.PlayerAIs.Length; i++)
                {
                    AI ai = MonoSingleton<LevelManager>.instance.PlayerAIs[i];
                    // Skips the slot-1 character and any code of 4 or more, so only other living
                    // players below 4 can keep the marker shown.
                    if (ai._aniCtrl.PositionCode != 1 && !ai.IsDead() && ai._aniCtrl.PositionCode < 4)
                    {
                        if (ai.isDoubleClickFloor)
                        {
                            isHideGather = false;
                        }
                    }
                }

                if (isHideGather)
                {
                    MonoSingleton<LevelManager>.instance.HideGather();
                }
            }
            else if (!_ai.isDoubleClickFloor)
            {
                this.fsm.GotoState(typeof(AS_SecondPlayerIdle));
            }
        }
        else
        {
            if (this.needStay)
            {
                this._ai._targetObject = this._ai.FindClosestTarget(12f, string.Empty);
                if (this._ai._targetObject != null)
                {
                    this.fsm.GotoState(typeof(AS_SecondAttack));
                    return;
                }
            }
            try
            {
                this._ai._targetObject = null;
                this.fsm.RunToPosition(this.targetPosition);
            }
            catch
            {
            }
        }
    }

    private bool isReachTarget()
    {
        // A disabled navigation agent counts as arrived.
        if (!this._navAgent.enabled)
        {
            return true;
        }
        try
        {
            // Arrival means being within 1 unit of the goal, or, outside floor-click mode, having
            // a remaining path distance above 0 and below 0.3. A remaining distance of exactly 0
            // does not count.
            if (Vector3.SqrMagnitude(this.targetPosition - this._ai.GetPosition()) < 1f || (this._navAgent.remainingDistance < 0.3f && this._navAgent.remainingDistance > 0f && !_ai.isDoubleClickFloor))
            {
                return true;
            }
        }
        catch
        {
            return false;
        }
        return false;
    }

    private void SetTargetPosition()
	{
        // PositionCode 2 aims at DAxis and 3 at FAxis, or at AxisControl's doubleClickFloorPos
        // with no target object in floor-click mode. Any other code leaves the previous goal
        // unchanged.
        if (this._aniCtrl.PositionCode == 2)
        {
            this.targetObj = this._ai.isDoubleClickFloor ? null : this.DAxis;
            this.targetPosition = this._ai.isDoubleClickFloor ? MonoSingleton<AxisControl>.instance.doubleClickFloorPos : this.DAxis.transform.position;
        }
        else if (this._aniCtrl.PositionCode == 3)
        {
            this.targetObj = this._ai.isDoubleClickFloor ? null : this.FAxis;
            this.targetPosition = this._ai.isDoubleClickFloor ? MonoSingleton<AxisControl>.instance.doubleClickFloorPos : this.FAxis.transform.position;
        }
	}

	protected override void Exit()
	{
        needStay = false;
	}

    private void InitAxis()
    {
        // The axis children are looked up by name once, in BaseAwake. If no "Axis" object exists,
        // they all stay null.
        Axis = GameObject.Find("Axis");
        if (Axis != null)
        {
            AAxis = Axis.transform.Find("AAxis").gameObject;
            BAxis = Axis.transform.Find("BAxis").gameObject;
            CAxis = Axis.transform.Find("CAxis").gameObject;
            DAxis = Axis.transform.Find("DAxis").gameObject;
            EAxis = Axis.transform.Find("EAxis").gameObject;
            FAxis = Axis.transform.Find("FAxis").gameObject;
        }
    }
}
