using UnityEngine;

/// <summary>
/// 引导步骤表。A step names the step after it (nextId) and, for a forced tutorial, the step to
/// resume from when the lobby is entered again (nextBigId).
/// </summary>
public class TeachMgr : DataSingleton<TeachMgr>
{
	public override void InitData()
	{
		base.InitData();
		LoadDataSyn("type_teach.txt");
	}

	/// <summary>
	/// The step after stepId; empty for the last step or an unknown id.
	/// </summary>
	public string GetNextStepId(string stepId)
	{
		string next = _GetValueByPropertyName(stepId, TeachKey.nextId);
		return next ?? string.Empty;
	}

	/// <summary>
	/// Where the tutorial goes on from lastStepId: on the first lobby entry the resume step of its
	/// big step (nextBigId), otherwise simply the next step.
	/// </summary>
	public string GetNextBigStepId(string lastStepId, bool isFirstEnterLobby)
	{
		string next = isFirstEnterLobby ? _GetValueByPropertyName(lastStepId, TeachKey.nextBigId) : null;
		if (string.IsNullOrEmpty(next))
		{
			next = GetNextStepId(lastStepId);
		}
		return next ?? string.Empty;
	}
}
