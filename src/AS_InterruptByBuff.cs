/// <summary>
///被Buff打断
/// </summary>
public class AS_InterruptByBuff : AIStateBase
{

    /// <summary>
    /// Set by the "StopAllFight" message and never cleared here. After that, GlobalExecute reports
    /// true on every call that passes the game-over and shape-change checks.
    /// </summary>
    private bool ConstantResult;

	protected override void BaseAwake()
	{
        base.BaseAwake();
        Messenger.AddListener("StopAllFight", this.StopAllFight);
	}

    private void OnDestroy()
    {
        Messenger.RemoveListener("StopAllFight", this.StopAllFight);
    }

    public override bool GlobalExecute()
    {
        if (MonoSingleton<LevelManager>.instance.IsGameOvers)
        {
            return false;
        }
        if (this._ai.IsChangeModel || this._ai.IsChangeModelSecond)
        {
            if (_ai._skillManager.GetUsingSkillIndex() == 2)//换形技能
            {
                return false;
            }
        }
        if (this.ConstantResult)
        {
            return true;
        }
        // A feared AI with no target that is not lifted off reports false and nothing is
        // cancelled. Any other case cancels a running skill and stops its effects, then reports
        // true.
        if (this._ai.IsFear && this._ai.IsNullTarget&&!this._ai.isLiftOff)
        {
            return false;
        }
        if (this._ai._skillManager.IsUsingSkill())
        {
            this._ai._skillManager.CancelSkill(true);
            this._ai._aniCtrl.StopAllEffects();
        }
        return true;
    }

    private void StopAllFight()
    {
        if (this.fsm != null)
        {
            this.fsm.Idle();
        }
        this.ConstantResult = true;
    }

}
