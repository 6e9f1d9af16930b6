using UnityEngine;

/// <summary>
/// The siege map's camera rig; its position is kept in FirstInitData so the map reopens where the
/// player left it.
/// </summary>
public class BattleMapControl : MonoBehaviour
{
	public Transform cameraTran;

	void OnDisable()
	{
		if (cameraTran != null && MonoSingleton<FirstInitData>.IsExist())
		{
			MonoSingleton<FirstInitData>.instance.battleMapNowPos = cameraTran.localPosition;
		}
	}
}
