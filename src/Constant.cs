/*
 * Holds static values read across the game. Colours are kept both as Unity Color values and as
 * "rrggbb" strings. Limits, costs and times are defaults that stay in force until the login reply
 * or the type_constant table overwrites them. Every field is public and writable, so the last
 * writer wins.
 */
using UnityEngine;

/// <summary>
/// Game-wide values. Colours are fixed ("rrggbb" strings for NGUI colour tags, Color for widgets
/// and damage text); limits, costs and times are defaults replaced by the login reply
/// (HttpCallBack.UpdateUserData) and by type_constant (ConstantMgr.ApplyToConstant).
/// </summary>
public class Constant
{
	#region 颜色
	public static Color white1 = new Color(1f, 1f, 1f);
	public static Color green1 = new Color(0.24f, 0.86f, 0.24f);
	public static Color blue1 = new Color(0.16f, 0.62f, 1f);
	public static Color purple1 = new Color(0.78f, 0.31f, 1f);
	public static Color orange1 = new Color(1f, 0.55f, 0.1f);

	/// <summary>
	/// The 2 strings are close hex counterparts of the 1 colours. For example, blue1 (0.16, 0.62,
	/// 1) times 255 is about 41, 158, 255, and blue2 is 28 9e ff, that is 40, 158, 255.
	/// </summary>
	public static string white2 = "ffffff";
	public static string green2 = "3cdc3c";
	public static string blue2 = "289eff";
	public static string purple2 = "c850ff";
	public static string orange2 = "ff8c1a";

	public static string white3 = "fff4d0";
	public static string green3 = "00ff00";
	public static string blue3 = "03bce8";
	public static string gray3 = "9a9a9a";
	public static string red1 = "ff3030";
	public static string orange4 = "ffa200";
	public static string newOrange1 = "f08824";
	public static string newOrange2 = "ff9c00";
	public static string newOrange3 = "ffb400";

	//伤害飘字：上/下渐变色。P2M 我方打怪，M2P 怪打我方，Heal 治疗，Cri 暴击
	public static Color colP2M_T = new Color(1f, 1f, 1f);
	public static Color colP2M_B = new Color(1f, 0.85f, 0.3f);
	public static Color colM2P_T = new Color(1f, 0.6f, 0.6f);
	public static Color colM2P_B = new Color(0.9f, 0.1f, 0.1f);
	public static Color colHeal_T = new Color(0.7f, 1f, 0.7f);
	public static Color colHeal_B = new Color(0.1f, 0.8f, 0.1f);
	public static Color colCri_T = new Color(1f, 0.95f, 0.4f);
	public static Color colCri_B = new Color(1f, 0.4f, 0f);
	#endregion

	#region 服务器下发（秒）
	/// <summary>
	/// All values here are seconds.
	/// </summary>
	public static int PvpCdTime = 600;
	public static int PowerBackTime = 360;
	public static int SkillPointCdTime = 300;
	public static int PvpTime = 90;
	public static int GodPvpTime = 90;
	public static int HeartBeatTime = 30;
	public static int hunt_battle_time = 180;
	/// <summary>
	/// These two and several cost fields below are strings, so a reader must parse them before
	/// doing arithmetic.
	/// </summary>
	public static string guild_boss_waitTime = "0";
	public static string guild_into_interval = "0";
	#endregion

	#region 上限与花费
	public static int maxSkillPoint = 10;
	public static int GetPowerLimit = 10;
	public static int MaxFriendCount = 50;
	public static int MaxBlackListCount = 20;
	public static int CorrectSummonerNameConsumpDia = 100;
	public static string modify_user_name_cost = "100";
	public static string modify_guildName_cost = "100";
	public static string create_guild_cost = "100";
	public static int pve_sweep_diam_cost = 1;
	#endregion

	//装备吃装备的经验，ConstantMgr 从 type_constant 119997-119999 读取
	public static int Equip_AddExp_1;
	/// <summary>
	/// Like Equip_AddExp_1, these stay 0 until ConstantMgr sets them, so any read before
	/// type_constant is applied sees zero.
	/// </summary>
	public static int Equip_AddExp_2;
	public static int Equip_AddExp_3;

	/// <summary>
	/// Starts as an empty string rather than null, so it can be concatenated or shown before
	/// anything sets it.
	/// </summary>
	public static string MyGuildProtossRanking = string.Empty;
}
