/*
 * Holds party state between scenes: three character ids, names, hp values and position codes. It
 * also keeps the values shown on the level result panel, such as kills, times, stars and picked-up
 * items. ClearSaveData resets only the ids, transform data, hp values and position codes. Names
 * and result values keep their contents.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveLevelData : MonoSingleton<SaveLevelData> {
	/// <summary>
	/// 保存上一次进度场景时候的角色Id
	/// </summary>
	public string player1Id;
	public string player2Id;
	public string player3Id;

	/// <summary>
	/// 保存角色位置信息
	/// </summary>
	public int FirstRoleHp;
	public int SecondRoleHp;
	public int ThirdRoleHp;

	public int FirstPositonCode;
	public int SecondPositonCode;
	public int ThirdPositonCode;

	/// <summary>
	/// 保存角色的名字
	/// </summary>
	//角色一的名字
	public string FirstPlayerName = string.Empty;
	public string SecondPlayerName = string.Empty;
	public string ThirdPlayerName = string.Empty;

	/// <summary>
	/// 这段代码都是保存结算面板的数值的
	/// </summary>
	//记录角色杀死怪物的次数
	public KillPlayerModel[] killPlayerModels;
	//记录本次关卡的耗时
	public float GameOverMaxTime;
	//记录本次关卡所耗费的时间
	public float CurrentPassTime;
	//记录当前时间
	public float CurentTime;
	//用于记录杀怪凭证
	public bool FirstStar;
	public bool SecondStar;
	public bool ThirdStar;
	//杀死怪物的总数
	public int KillMonsterNumber;
	public int FirstKillMonsterNumber;
	public int SecondKillMonsterNumber;
	public int ThirdKillMonsterNumber;
	//过怪物的总数
	public int PassMonsterNumber;
	//记录本次关卡的杀怪所耗费的时间
	public float KillMonsterTime;
	//记录本次关卡的到达目的地的时间与十秒时间的差值
	public float ReachTargetTime;
	//三个角色是否达到速通要求
	public bool IsReachTargetF;
	public bool IsReachTargetS;
	public bool IsReachTargetT;
	//记录角色血量低于30%是否超过2秒
	public int CurrentHeroBloodLowValue;
	//捡起物品的数量
	public int PickedUpGoodsNumber;
	//捡起宝箱的数量
	public int PickedUpChestNumber;
	//攻略条件数据
	public ConditionTypeModel[] conditionTypeModel;
	//是否开启自动战斗
	public int IsAutoFight;
	//是否需要变形数据
	public Dictionary<string,ChangeModelData> changeModelDatas;
	//当前: 处于停止不动状态，移动状态
	public int CurrentPlayerState;
	/// <summary>
	/// 清空数据,在问鼎争霸中要用到
	/// </summary>
	public void ClearSaveData() {
		// After clearing, ids are null rather than empty strings, while the name fields start out
		// as string.Empty.
		player1Id = null;
		player2Id = null;
		player3Id = null;
		// Set to null, not to an empty dictionary, so readers must check it before use.
		changeModelDatas = null;
		FirstPositonCode = 0;
		FirstRoleHp = 0;
		SecondPositonCode = 0;
		SecondRoleHp = 0;
		ThirdPositonCode = 0;
		ThirdRoleHp = 0;
	}

	/// <summary>
	/// Nothing is released when the singleton is.
	/// </summary>
	protected override void OnRelease()
	{
		
	}
}
