using UnityEngine;

/// <summary>
/// 称号表, plus the player's title state from the server: the worn title and the owned ones.
/// </summary>
public class TitleMgr : DataSingleton<TitleMgr>
{
	/// <summary>
	/// Id of the worn title; "0" when none is worn.
	/// </summary>
	public string CurTitle = "0";

	/// <summary>
	/// JSON array of the owned title ids.
	/// </summary>
	public string ObtainTitleList = "[]";

	public override void InitData()
	{
		base.InitData();
		LoadDataSyn("type_title.txt");
	}
}
