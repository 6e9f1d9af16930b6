/*
 * Static helpers shared across the game, reading data from singleton table managers through
 * `_GetValueByPropertyName`. They cover weighted random picks, combat formulas that map a raw stat
 * onto `x/(x+1115)` and cap it with a value from `ConstantMgr`, login input checks, and builders
 * for hero frame, star and colored-name resources. Several helpers write results onto an `AI` for
 * later calls to read. `SetAiSkillSerialData` fills `CommonSerialData`, which
 * `GetSkillDataByIndex` then splits to resolve basic attacks. `DistributionGoodsByAI` sets the
 * climb-tower drop fields, which `RecordClimbReward` adds into the level's reward totals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using System.Data;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;
using System.Security.Cryptography.X509Certificates;
using System.Linq;


	public partial class Tools
	{
		static private	int ClickNumber=0;
		private static string[] forceMissionId = new string[]{"10100", "10101", "10102", "10103", "10104"};
		private static DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		/// <summary>
		/// These dictionaries start as null, and the `Comparison` fields below have no initializer,
		/// so they are also null until some code assigns them.
		/// </summary>
		private static Dictionary<string ,int> parameterPlayerRoleControl_finalSpeRank=null;
		private static Dictionary<string ,int> parameterPlayerRoleControl_finalSpe=null;
		private static Dictionary<string ,int> parameterPlayerRoleControl_finalSpe2=null;
		private static Dictionary<string ,int> parameterPlayerRoleControl_finalSpe22=null;

		
		private static Comparison<System.Object>	cmp_parameterPlayerRoleControl_finalSpeRank;
		
		private static Comparison<System.Object>	cmp_parameterPlayerRoleControl_finalSpe;
		
		private static Comparison<System.Object>	cmp_parameterPlayerRoleControl_finalSpe2;
		
		private static Comparison<Dictionary<string,System.Object>>	cmp_GlobalMailDate;

		
		private static Comparison<GuildTotalKillData>						cmp_GetDynamicActOrder;
		
		private static Comparison<DefRankData>                              cmp_TeachingTeamYW;
		
		private static Comparison<System.Object>	cmp_GetSkillsKey;
		
		private static Comparison<System.Object>	cmp_GetSkillsValue;

		private static Dictionary<string ,int> parameterPlayerRoleControl_GetValuesKey=null;
		private static Dictionary<string ,int> parameterPlayerRoleControl_GetValueValue=null;
		private static Dictionary<string ,int> parameterPlayerRoleControl_GetValuesValue=null;

		/// <summary>
		/// Returns true when the last two decimal digits of the id are 10 or more: "20315" gives
		/// 15, so true; "20305" gives 5, so false. The id must be numeric text, or `int.Parse`
		/// throws.
		/// </summary>
		public static bool isHaloSkill(string skillId){
			return ((int.Parse(skillId) % 100)>=10);
		}

		#region 题库
		/// <summary>
		/// Get the specified probs.
		/// 加权概率
		/// </summary>
		/// <param name="probs">Probs.</param>
		public static int Choose (float[] probs) {
			
			// Roulette selection: sum all weights, scale a random value in [0,1] by that sum, then
			// walk the weights, subtracting each until the point falls inside one. With {1,3},
			// total 4, and a random value of 0.5 the point is 2; it is not below 1, so it becomes
			// 1, which is below 3, and index 1 is returned. The last index is the fallback when
			// `Random.value` is exactly 1 or all weights are zero. An empty array returns -1.
			float total = 0;
			
			foreach (float elem in probs) {
				total += elem;
			}
			
			float randomPoint = UnityEngine.Random.value * total;
			
			for (int i= 0; i < probs.Length; i++) {
				if (randomPoint < probs[i]) {
					return i;
				}
				else {
					randomPoint -= probs[i];
				}
			}
			return probs.Length - 1;
		}
		#endregion
		#region 字体设置

		/// <summary>
		/// Swaps a label's bitmap font for the Cantonese variant, but only when the asset loader
		/// exists and the server language is Cantonese. The font is matched by name, and each swap
		/// happens only if its replacement font has been loaded.
		/// </summary>
		public static void getUIFontByLanguage(UILabel label){
			if(AssetBundleLoadMgr.IsExist()){
				if(AssetBundleLoadMgr.instance.serverSetting.language==languageType.Cantonese){
					if(label.bitmapFont.name=="label-fzlt"&&AssetBundleLoadMgr.instance.CTfont!=null){
                        label.bitmapFont = AssetBundleLoadMgr.instance.CTfont;
                    }
                    if (label.bitmapFont.name == "MicrosoftYaHeiGB" && AssetBundleLoadMgr.instance.XTfont != null)
                    {
                        label.bitmapFont = AssetBundleLoadMgr.instance.XTfont;
                    }
				}
			}
		}
		#endregion

		/// <summary>
		/// The raw stat goes through a saturating curve and then has the flat proportion added:
		/// harmReduce 1115 with prop 0.1 gives 0.5 + 0.1 = 0.6, which is then capped by
		/// "harmReduceRateMax".
		/// </summary>
		public static float GetBaseHarmReduce(float harmReduce, float harmReduceProp)
		{
			float harmReduceValue = 0f;
			harmReduceValue = harmReduce / (harmReduce + 1115f); 
			harmReduceValue = Mathf.Min(harmReduceValue + harmReduceProp, DataSingleton<ConstantMgr>.instance.GetValue ("harmReduceRateMax"));
			return harmReduceValue;
		}

		/// <summary>
		/// With a shield, the damage is truncated to an int before the shield's `GetDamage` sees
		/// it, so any fractional part is lost; without a shield the damage passes through
		/// unchanged.
		/// </summary>
		public static float GetShieldReduce(AI _targetAI, float _damage)
		{
			float resultDamge = _damage;
			if (_targetAI.data.effectShield != null) 
			{
				resultDamge = _targetAI.data.effectShield.GetDamage((int)_damage, SkillDamageTypes.None);
			}
			return resultDamge;
		}

		/// <summary>
		/// Order matters: the percentage reduction is applied first, and the shield absorbs only
		/// what remains. For 1000 damage with a 0.6 reduction, 400 reaches the shield.
		/// </summary>
		public static float GetShieldReduceAndHarmReduce(AI _targetAI, float _damage)
		{
			float harmReduce = _targetAI.data.GetAttrValue(HeroAllAttrs.harmReduce);
			float harmReduceProp = _targetAI.data.GetAttrValue(HeroAllAttrs.harmReduceProp);

			float tempSubDamage = (1 - GetBaseHarmReduce(harmReduce, harmReduceProp)) * _damage;
			float resultDamage = GetShieldReduce(_targetAI, tempSubDamage);

			return resultDamage;
		}
		/// <summary>
		/// 验证登陆用户名格式,验证数字,字母,邮箱,长度
		/// </summary>
		/// <returns><c>true</c>, if verification user name was ised, <c>false</c> otherwise.</returns>
		/// <param name="UserName">User name.</param>
		public static bool IsVerificationUserName(string UserName)
		{
			// Null or empty input fails. Otherwise the name must be either ASCII letters and
			// digits only or email-shaped, and in both cases 6 to 20 characters long.
			if (string.IsNullOrEmpty(UserName)==false)
			{
				Regex pattern = new Regex("^[A-Za-z0-9]+$");
				Regex emailPattern = new Regex(@"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");

				if (pattern.IsMatch(UserName)||emailPattern.IsMatch(UserName))
				{
					if (UserName.Length>=6&&UserName.Length<=20)
					{
						return true;
					}
				}
				return false;
			}else
			{
				return false;
			}
		}
		
		/// <summary>
		/// 验证游戏登陆密码,数字,字母,长度
		/// </summary>
		/// <returns><c>true</c>, if verification password was ised, <c>false</c> otherwise.</returns>
		/// <param name="Password">Password.</param>
		public static bool IsVerificationPassword(string Password)
		{
			// Same rules as the user name, except that email-shaped input is not accepted.
			Regex pattern = new Regex("^[A-Za-z0-9]+$");
			if (string.IsNullOrEmpty(Password)==false)
			{
				if (pattern.IsMatch(Password)&&Password.Length>=6&&Password.Length<=20)
				{
					return true;
				}
				return false;
			}else
			{
				return false;
			}
		}

		/// <summary>
		/// 轻量PVP修正血量
		/// 1、攻击塔	血量为 平均攻击力 * AttackTowerMultiple
		/// 2、防御节点水晶	血量为 平均攻击力 * GuardianCrystalMultiple
		/// </summary>
		public static void LightFightCorrectHP(AI CurrentAI)
		{
			// Light-fight mode only. This averages `attBase` over every player and monster AI that
			// `LightFightStatistics` counts, then scales that average by the tower or crystal
			// multiplier, e.g. average 200 times 30 gives 6000. `MaxHp`, `maxhp` and `hp` are all
			// set, so the unit starts at full health. Objects with other root names are left
			// untouched.
			if(GameControl.instance.gameType==GameType.LightFight)
			{
				int StatisticsHeroNumber			=0;
				float StatisticsHeroTotlalAttValue	=0f;
				for(int i=0;i<LevelManager.instance.PlayerAIs.Length;i++)
				{
					AI TempPlayerAI=LevelManager.instance.PlayerAIs[i];
					if(TempPlayerAI!=null&&LightFightStatistics.instance.IsStatisticsHero(TempPlayerAI))
					{
						StatisticsHeroTotlalAttValue+=TempPlayerAI.data.attBase;
						StatisticsHeroNumber++;
					}
				}
				for(int i=0;i<LevelManager.instance.MonsterAIs.Length;i++)
				{
					AI TempMonsterAI=LevelManager.instance.MonsterAIs[i];
					if(TempMonsterAI!=null&&LightFightStatistics.instance.IsStatisticsHero(TempMonsterAI))
					{
						StatisticsHeroTotlalAttValue+=TempMonsterAI.data.attBase;
						StatisticsHeroNumber++;
					}
				}
				int AttackTowerHeadPrec		=(int)((StatisticsHeroTotlalAttValue/ StatisticsHeroNumber) *
				                    DataSingleton<ConstantMgr>.instance.GetValue("AttackTowerMultiple"));
				int GuardianCrystalHeadPrec	=(int)((StatisticsHeroTotlalAttValue/ StatisticsHeroNumber) *
				                    DataSingleton<ConstantMgr>.instance.GetValue("GuardianCrystalMultiple"));
				
				if(CurrentAI.GetRootGameObject().name=="build_guard"||CurrentAI.GetRootGameObject().name=="build_guard_red")
				{
					CurrentAI.MaxHp					=AttackTowerHeadPrec;
					CurrentAI.status.maxhp			=AttackTowerHeadPrec;
					CurrentAI.status.hp				=AttackTowerHeadPrec;
				}
				
				if(CurrentAI.GetRootGameObject().name=="monster_boss"||CurrentAI.GetRootGameObject().name=="monster_main_red")
				{
					CurrentAI.MaxHp					=GuardianCrystalHeadPrec;
					CurrentAI.status.maxhp			=GuardianCrystalHeadPrec;
					CurrentAI.status.hp				=GuardianCrystalHeadPrec;
				}
			}
		}

		/// <summary>
		/// 判断vip是否可以购买体力
		/// </summary>
		/// <returns><c>true</c>, if buy power was caned, <c>false</c> otherwise.</returns>
		public static bool CanBuyPower()
		{
			// Buying is refused once the purchase count reaches or exceeds the VIP limit. Both
			// values must be numeric text, or `int.Parse` throws.
			bool boo=true;
			int buyPowerCount=int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyPowerCount.ToString()));
			int vipTotalValue=int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.powerLimit));
			if(vipTotalValue<=buyPowerCount)
			{
				boo=false;
			}
			return boo;

		}
		/// <summary>
		/// 取得治疗增益属性
		/// </summary>
		/// <returns>The base cure add.</returns>
		/// <param name="cureAdd">Cure add.</param>
		/// <param name="cureAddtion">Cure addtion.</param>
		public static float GetBaseCureAdd(float cureAdd, float cureAddtion)
		{
			// Uses the same curve as harm reduction: cureAdd 1115 gives 0.5 plus the flat
			// addition, capped by "cureAddRateMax".
			float cureAddValue = 0f;
			cureAddValue = cureAdd / (cureAdd + 1115); 
			cureAddValue = Mathf.Min(cureAddValue + cureAddtion, DataSingleton<ConstantMgr>.instance.GetValue ("cureAddRateMax"));
			return cureAddValue;
		}

		/// <summary>
		/// 取得攻击速度属性 百分比
		/// </summary>
		/// <returns>The base att speed.</returns>
		/// <param name="attSpe">Att spe.</param>
		/// <param name="attSpeProp">Att speed proportion.</param>
		public static float GetBaseAttSpe(float attSpe, float attSpeProp)
		{
			// Returns a multiplier rather than a bonus. attSpe 1115 with no proportion gives 0.5,
			// which after the cap and the added 1 becomes 1.5.
			float attSpeValue = 0f;
			attSpeValue = attSpe / (attSpe + 1115); 
			attSpeValue = Mathf.Min(attSpeValue + attSpeProp, DataSingleton<ConstantMgr>.instance.GetValue ("attSpeMax"));
			attSpeValue = attSpeValue + 1;
			return attSpeValue;
		}

		/// <summary>
		/// 取得英雄头像框资源名
		/// </summary>
		/// <returns>The hero box by identifier.</returns>
		/// <param name="id">英雄ID</param>
		public static string GetHeroBoxById(string id, bool isPvp = false)
		{
			string boxName = string.Empty;
			// An empty star level from the role table defaults to "1".
			int starlv = int.Parse(string.IsNullOrEmpty(UserRolesMgr.instance._GetValueByPropertyName(id, UserRolesKey.starlv + "" , isPvp)) ? "1" : UserRolesMgr.instance._GetValueByPropertyName(id, UserRolesKey.starlv + "" , isPvp));
			
			// Up to 5 stars the name is "head_box0{n}1a", so 3 gives "head_box031a". Above 5 it is
			// "head_box05{n-4}a", so 7 gives "head_box053a".
			if(starlv <= 5)
			{
				boxName = "head_box0"+starlv+"1a";
			}
			else
			{
				boxName = "head_box05"+(starlv-4)+"a";
			}
			return boxName;
		}

		/// <summary>
		/// Same mapping as `GetHeroBoxById`, but takes the star level directly instead of looking
		/// it up.
		/// </summary>
		public static string GetHeroBoxByStarLv( int starLv){
			string boxName = string.Empty;
			if(starLv <= 5)
			{
				boxName = "head_box0"+starLv+"1a";
			}
			else
			{
				boxName = "head_box05"+(starLv-4)+"a";
			}
			return boxName;
		}

		/// <summary>
		/// 取得英雄头像星星资源名
		/// </summary>
		/// <returns>The hero star by identifier.</returns>
		/// <param name="id">英雄ID</param>
		public static string GetHeroStarById(string id, bool isPvp)
		{
			string starName = string.Empty;
			string cid		= string.IsNullOrEmpty(UserRolesMgr.instance._GetValueByPropertyName(id, UserRolesKey.cid.ToString() , isPvp)) ? "1" : UserRolesMgr.instance._GetValueByPropertyName(id, UserRolesKey.cid.ToString() , isPvp);
			// Quality is the last character of the cid; when the cid is empty it defaults to "1",
			// giving quality 1.
			int quality		= int.Parse( cid.Substring(cid.Length-1, 1));
			int node		= int.Parse(string.IsNullOrEmpty(UserRolesMgr.instance._GetValueByPropertyName(id, UserRolesKey.node.ToString(), isPvp)) ? "1" : UserRolesMgr.instance._GetValueByPropertyName(id, UserRolesKey.node.ToString() , isPvp));
			int proExp		= int.Parse(string.IsNullOrEmpty(UserRolesMgr.instance._GetValueByPropertyName(id, UserRolesKey.proexp.ToString() , isPvp)) ? "1" : UserRolesMgr.instance._GetValueByPropertyName(id, UserRolesKey.proexp.ToString(), isPvp));
			
			// The node may be bumped by one when breakthrough progress is complete. Quality 4 with
			// a final node of 2 yields "headstar42".
			node=int.Parse(GetRealNode(cid, node, proExp));
						
			starName = "headstar"+quality+node;
			return starName;
		}

		public static string GetHeroStarByQualityAndNode( int quality, int node){
			string starName = string.Empty;			
			starName = "headstar"+quality+node;
			return starName;
		}


		/// <summary>
		/// 角色真正的显示等阶
		/// </summary>
		/// <returns>The real node.</returns>
		/// <param name="cid">Cid.</param>
		/// <param name="node">Node.</param>
		/// <param name="proEx">Pro ex.</param>
		public static string GetRealNode(string cid, int node, int proEx)
		{
			// Reads column "pointPro"+node for the cid. Its second ';'-separated field is the
			// required progress, so the value needs at least two fields. With "x;50" and proEx 60
			// the returned node is node+1; with proEx 40 it stays node.
			string realNode = node.ToString();
			//根据判定突破段
			string TempPointPro=RoleMgr.instance._GetValueByPropertyName(cid, "pointPro"+node);
			int TempNeedPro=int.Parse(TempPointPro.Split(';')[1]);
			if(proEx>=TempNeedPro)
			{
				realNode= (node+1).ToString();
			}
			return realNode;
		}

		/// <summary>
		/// 取得动画播放速度
		/// </summary>
		/// <returns>The run speed.</returns>
		/// <param name="_ai">AI.</param>
		public static float GetAnimRunSpeed(AI _ai)
		{
			// Playback speed is the AI's current `spe` divided by the table's base `spe`, clamped
			// to [0.01, 10]: current 150 over base 100 gives 1.5. It returns 1 when there is no AI
			// or data, no hero or monster id, or the base speed is zero or missing.
			if(_ai==null || _ai.data==null){
				return 1f;
			}

			float attackSpeed = 0f;
			if(!string.IsNullOrEmpty(_ai.data.heroID))
			{
				string hcid = GetHcid(_ai);
				float.TryParse(RoleMgr.instance._GetValueByPropertyName(hcid, RoleKey.spe), out attackSpeed);
				if(attackSpeed<=0f)
				{
					Debug.LogWarning("英雄ID:"+_ai.data.heroID+",hcid:"+hcid+",查表移动速度为0!");
                }
			}
			else if(!string.IsNullOrEmpty(_ai.data.monsterId))
			{
				string currTableId = string.Empty;
				// The monster id has the form "key&index". The index is 1-based into the scene's
				// comma list, or into the climb tower's '&' list: "k&2" against "a,b,c" selects
				// "b". With fewer than two parts, the table id stays empty.
				string[] keyAndIndex = _ai.data.monsterId.Split('&');
				if(keyAndIndex.Length>=2)
				{
					if (GameControl.instance.gameType != GameType.Climb_Tower)
					{
						string differMonsterString	= SceneTypeMgr.instance._GetValueByPropertyName(GameControl.instance.missionId, keyAndIndex[0].ToString());
						if(differMonsterString!=null)
						{
							currTableId				= differMonsterString.Split(',')[int.Parse(keyAndIndex[1].ToString())-1];
						}
					}
					else
					{
						string differMonsterString	= climbTowerMgr.instance._GetValueByPropertyName( GameControl.instance.ClimbId, keyAndIndex[0].ToString());
						if(differMonsterString!=null)
						{
							currTableId				= differMonsterString.Split('&')[int.Parse(keyAndIndex[1].ToString())-1];
						}
					}
				}
				float.TryParse(MonsterMgr.instance._GetValueByPropertyName(currTableId, RoleKey.spe), out attackSpeed);
				if(attackSpeed<=0f)
				{
					Debug.LogWarning("怪物ID:"+_ai.data.monsterId+",MonsterID:"+currTableId+"查表移动速度为0!");
				}
			}
			else
			{
				return 1f;
			}
			
			if(attackSpeed<=0f)
			{
				return 1f;
			}

			float playSpeed=_ai.data.spe/attackSpeed;
			playSpeed=Mathf.Max (playSpeed, 0.01f);//保护最低播速度。
			playSpeed=Mathf.Min(playSpeed, 10f);//保护最高播速度
			return playSpeed;
		}

		/// <summary>
		/// 绘制攻击方向指向线
		/// </summary>
		/// <param name="forward">Forward.</param>
		/// <param name="rotateAngle">Rotate angle.</param>
		/// <param name="basePos">Base position.</param>
		public static Vector3 GetTargetPosByRotateAngle(Vector3 forward,float rotateAngle,Vector3 basePos)
		{
			// Rotates `forward` about Y, normalizes it, and projects 1000 units along its X and Z
			// components from `basePos`, keeping `basePos.y`. Any Y in the rotated direction
			// shortens the horizontal reach.
			Vector3 instantiateLinePos = Vector3.zero;
			Quaternion rotation = Quaternion.Euler(0,rotateAngle,0);

			Vector3 tempRotatePoint = rotation * forward;

			instantiateLinePos=new Vector3(basePos.x+tempRotatePoint.normalized.x*1000,
				                       basePos.y,
				                       basePos.z+tempRotatePoint.normalized.z*1000);

			return instantiateLinePos;
		}

		/// <summary>
		/// 设置Serial数据集
		/// </summary>
		public static void SetAiSkillSerialData(AI ai)
		{
			// Resolves the hero's cid and star level for the current game mode. It then turns the
			// attack-step string into a comma list of animation names stored in
			// `CommonSerialData`, which `GetSkillDataByIndex` later indexes.
			string starlv		=	"1";
			string id			= 	ai.data.heroID;
			string cid			= 	String.Empty; 

			//每次变身前后是否可修改技能攻击序列

			if(ai.data.isTeachHero){
				// Teaching heroes take their cid from `TeachSceneMgr`; in `Teach_Guild` the id is
				// first mapped back from an hcid. Light fight tries the player's roles first and
				// falls back to PvP roles when the cid is empty.
				if(GameControl.instance.gameType == GameType.Teach_Guild){
					id = TeachSceneMgr.instance.GetIdByHcid(id);
					starlv = "1";
				}else{
					starlv = "1";
				}

				cid = TeachSceneMgr.instance._GetValueByPropertyName(id, TeachSceneKey.hcid.ToString());
				Debug.Log("走教程");
			}else{
				if(GameControl.instance.gameType == GameType.LightFight)
				{
					cid = UserRolesMgr.instance._GetValueByPropertyName(id, UserRolesKey.cid);
					starlv = UserRolesMgr.instance._GetValueByPropertyName(id, UserRolesKey.starlv);
					if(string.IsNullOrEmpty(cid))
					{
						cid = PvpUserRolesMgr.instance._GetValueByPropertyName(id, UserRolesKey.cid);
						starlv = PvpUserRolesMgr.instance._GetValueByPropertyName(id, UserRolesKey.starlv);
					}
				}
				else
				{
					if(ai.IsPlayer())
					{
						cid = UserRolesMgr.instance._GetValueByPropertyName(id, UserRolesKey.cid);	
					}
					else
					{
						cid	= PvpUserRolesMgr.instance._GetValueByPropertyName(id, UserRolesKey.cid);
					}
				}
			}
			// This runs after the branches above and overrides them. In `Guild_Pvp` both cid and
			// star level come from `GuildPvpMgr`, with the side picked by whether the root object
			// name contains "Enemy". Other modes except teaching and light fight re-read the star
			// level from the player or PvP role table.
			if(GameControl.instance.gameType == GameType.Guild_Pvp)
			{
				bool isEnemy	= ai.GetRootGameObject().name.Contains("Enemy");
				cid				= GuildPvpMgr.instance.GetHeroDataByEnum(id, UserRolesKey.cid, isEnemy);
				starlv			= GuildPvpMgr.instance.GetHeroDataByEnum(id, UserRolesKey.starlv, isEnemy);
			}
			else if(GameControl.instance.gameType != GameType.Teach_Guild && GameControl.instance.gameType != GameType.Teach && GameControl.instance.gameType != GameType.LightFight)
			{
				if(ai.IsPlayer())
					starlv = UserRolesMgr.instance._GetValueByPropertyName(id, UserRolesKey.starlv+"");
				else
					starlv = PvpUserRolesMgr.instance._GetValueByPropertyName(id, UserRolesKey.starlv+"");
			}
			
			// A missing star level becomes "1", so the column names below are always "…Rise1" or
			// higher.
			if(string.IsNullOrEmpty(starlv))
				starlv	=	"1";
		

			// With no hero id for the cid, only an error is logged and `CommonSerialData` keeps
			// its previous value.
			string heroId=RoleMgr.instance._GetValueByPropertyName(cid, RoleKey.heroId);
			
			if(string.IsNullOrEmpty(heroId)==false)
			{
				// `IsChangeModel` selects the transformed column "turnedRise"+starlv over
				// "unturnRise"+starlv; both branches build the list the same way.
				if(ai.IsChangeModel==false)
				{
					string serialDatas				=	HeroAtkStepMgr.instance._GetValueByPropertyName(heroId, "unturnRise"+starlv);
					string skillArray				=	String.Empty;
					
					// Each character of the step string is one skill slot. "112" reads skill1,
					// skill1, skill2 from the role table and maps each to its `aniName`, giving
					// for example "a,a,b". Slots whose skill id or `aniName` is missing are logged
					// and left out.
					for(int i=0;i<serialDatas.Length;i++)
					{
						string skillId				=	RoleMgr.instance._GetValueByPropertyName(cid,"skill"+serialDatas.Substring(i,1));

						if(string.IsNullOrEmpty(skillId)==false)
						{
							string aniName			=	SkillDataMgr.instance._GetValueByPropertyName(skillId,SkillDataKey.aniName);
							
							if(string.IsNullOrEmpty(aniName)==false)
							{	
								if(i != serialDatas.Length-1)
									skillArray += aniName+",";
								else
									skillArray +=aniName;
							}
							else
							{
								Debuger.LogError("英雄Name:"+ai.GetRootGameObject().name+";变身前序列serialDatas："+serialDatas+"错误，技能表中技能ID:"+skillId+";anName字段没有数据");
							}
						}
						else
						{
							Debuger.LogError("英雄Name:"+ai.GetRootGameObject().name+";变身前序列serialDatas："+serialDatas+"错误，英雄表中没有字段skill"+serialDatas.Substring(i,1));
						}
					}
					
					ai.CommonSerialData					= skillArray;
				}
				else
				{
					string serialDatas	=	HeroAtkStepMgr.instance._GetValueByPropertyName(heroId, "turnedRise"+starlv);
					string skillArray	=	String.Empty;
					
					for(int i=0;i<serialDatas.Length;i++)
					{
						string skillId		=	RoleMgr.instance._GetValueByPropertyName(cid,"skill"+serialDatas.Substring(i,1));
						
						if(string.IsNullOrEmpty(skillId)==false)
						{
							string aniName	=	SkillDataMgr.instance._GetValueByPropertyName(skillId,SkillDataKey.aniName);
							
							if(string.IsNullOrEmpty(aniName)==false)
							{	
								if(i != serialDatas.Length-1)
									skillArray += aniName+",";
								else
									skillArray +=aniName;
							}
							else
							{
								Debuger.LogError("英雄Name:"+ai.GetRootGameObject().name+";变身后序列serialDatas："+serialDatas+"错误，技能表中技能ID:"+skillId+";anName字段没有数据");
							}
						}
						else
						{
							Debuger.LogError("英雄Name:"+ai.GetRootGameObject().name+";变身后序列serialDatas："+serialDatas+"错误，英雄表中没有字段skill"+serialDatas.Substring(i,1));
						}
					}
					
					ai.CommonSerialData	= skillArray;
				}
			}
			else
			{
				Debug.LogError("英雄名称："+ai.GetRootGameObject().name+";data.Hero:"+id+";Hcid:"+cid+"  错误。");
			}
		}



		/// <summary>
		/// 根据Qu传回不同的颜色代码，拼装好颜色的名字
		/// </summary>
		/// <returns>The color hero name.</returns>
		/// <param name="Qu">理论上是1/2/3/4/5(巅峰，绿色)</param>
		/// <param name="HeroName">Hero name.</param>
		public static string GetColorHeroName(int Qu,string HeroName)
		{
			// Any "+suffix" on the incoming name is dropped and then rebuilt from the quality.
			// Quality 1 to 4 maps to white, green, blue and purple, and 5 or more to orange. From
			// 6 upward "+(Qu-5)" is appended, so Qu 7 turns "Hero" into an orange "Hero+2".
			// Quality 0 or below leaves the color empty.
			if(HeroName.Contains("+"))
				HeroName	=	HeroName.Split('+')[0];
			string ColorHeroName	=	string.Empty;
			string targetColor		=	string.Empty;
			
			if(Qu == 1)
				targetColor			=	Constant.white2;
			else if(Qu == 2)
				targetColor			=	Constant.green2;
			else if(Qu == 3)
				targetColor			=	Constant.blue2;
			else if(Qu == 4)
				targetColor			=	Constant.purple2;
			else if(Qu >= 5)
				targetColor			=	Constant.orange2;
			
			if(Qu>=6)
				HeroName=HeroName+"+"+(Qu-5);
			ColorHeroName = TargetColorText(targetColor,HeroName);
			
			return ColorHeroName;
		}

		/// <summary>
		/// 根据职位的数字，取得职位名称
		/// </summary>
		/// <returns>The guild post name.</returns>
		/// <param name="post">Post.</param>
		public static string GetGuildPostName(int post)
		{
			// An unrecognized post value returns an empty string.
			string postName	=	string.Empty;
			switch(post)
			{
				case (int)GuildPost.postLeader:
				postName	=	"队长";
				break;
				case (int)GuildPost.postsub:
				postName	=	"副队长";
				break;
				case (int)GuildPost.postMember:
				postName	=	"普通会员";
				break;
			}
			return postName;
		}

		/// <summary>
		/// 根据技能栏位从2-7读取技能数据
		/// </summary>
		/// <returns>The skill data by index.</returns>
		/// <param name="_skillIndex">Skill index.</param>
		/// <param name="_ai">AI.</param>
		public static SkillData GetSkillDataByIndex(int _skillIndex,AI _ai)
		{
			// -1 tells the overload to use the AI's current `CommonSkillOrder` rather than an
			// explicit sequence position.
			return GetSkillDataByIndex(_skillIndex,_ai,-1);
		}

		public static SkillData GetSkillDataByIndex(int _skillIndex,AI _ai,int serial)
		{
			//因为技能有变换情况，普攻必须根据进入到序列栏位来定，其余技能可以根据技能序列定
			SkillData targetSkillData = null;
			// Nonzero slots are read straight from `skillList`. Slot 0, the basic attack, is
			// resolved for heroes by taking the animation name at the given sequence position in
			// `CommonSerialData` and finding the skill with that `aniName`. Monsters, which have
			// no hero id, and unmatched names fall back to `skillList[0]`.
			if (_skillIndex != 0)
			{
				targetSkillData = _ai._skillManager.skillList[_skillIndex];
			}
			else
			{
				if (string.IsNullOrEmpty(_ai.data.heroID))
				{
					targetSkillData = _ai._skillManager.skillList[_skillIndex];
				}
				else
				{
					string serialSkillName;
					if(serial==-1){
						serialSkillName  = _ai.CommonSerialData.Split(',')[_ai.CommonSkillOrder];
					}else{
						serialSkillName = _ai.CommonSerialData.Split(',')[serial];
					}

					for (int i = 0; i < _ai._skillManager.skillList.Length; i++)
					{
						if (_ai._skillManager.skillList[i].aniName == serialSkillName)
						{
							targetSkillData = _ai._skillManager.skillList[i];
							break;
						}
					}
				}
				if(targetSkillData==null)
				{
					targetSkillData = _ai._skillManager.skillList[_skillIndex];
				}
			}
			return targetSkillData;
		}

		/// <summary>
		/// 将英雄属性传入前端
		/// </summary>
		/// <param name="roleDatas">Role datas.</param>
		/// <param name="attrNames">Attr names.</param>
		/// <param name="HeroAttrCollection">Hero attr collection.</param>
		public static void SetHeroInfo(Dictionary<string, string> roleDatas, string[] attrNames, EZData.Collection<HeroAttrCtx> HeroAttrCollection)
		{
			// Every row is hidden first, so attributes missing from `roleDatas` stay hidden. Rows
			// are reused by the same index as `attrNames`, and new rows are appended only when the
			// collection is too short.
			for (int i = 0; i < HeroAttrCollection.Count; i++)
			{
				HeroAttrCtx item = HeroAttrCollection.GetItem(i);
				item.IsShow = false;
			}
			
			//通过Dictionary数据换EZ数据显示在页面上
			for (int i = 0; i < attrNames.Length; i++)
			{
				string key = attrNames[i];
				//取得的是不带+的等级属性，注意这个等级是除开等级加成的，是真实等级加成，详见英雄属性说明.txt
				if (roleDatas.ContainsKey(key))
				{
					HeroAttrCtx heroAttr;
					if(i<HeroAttrCollection.Count)
						heroAttr = HeroAttrCollection.GetItem(i);
					else{
						heroAttr = new HeroAttrCtx();
						HeroAttrCollection.Add(heroAttr);
					}
					heroAttr.IsShow = true;
					heroAttr.Icon = "icon_" + key;
					heroAttr.attr = key;
					heroAttr.IsShow = true;
					heroAttr.AttrName = DataSingleton<LocalizationMgr>.instance.GetValue(key) + "：";
					
					// The value must be numeric text, since it is parsed as a double; the
					// displayed text comes from `FloatStringToInt`.
					double parsedValue = double.Parse(roleDatas[key]);
					heroAttr.AttrVal = FloatStringToInt(roleDatas[key]).ToString();
				}
			}
		}

		/// <summary>
		/// 用视图显示升星或者突破改变的属性
		/// </summary>
		/// <param name="roleDatas">Role datas.</param>
		/// <param name="attrNames">Attr names.</param>
		/// <param name="HeroAttrCollection">Hero attr collection.</param>
		/// <param name="riseNames">Rise names.</param>
		public static void SetHeroUpAttInfo(Dictionary<string, string> roleDatas, string[] attrNames, EZData.Collection<HeroAttrCtx> HeroAttrCollection, string[] riseNames)
		{
			// `riseNames` is indexed in parallel with `attrNames` for every i, so it must be at
			// least as long. The label and `attr` come from `riseNames`, while the value is shown
			// as the raw string.
			for (int i = 0; i < HeroAttrCollection.Count; i++)
			{
				HeroAttrCtx item = HeroAttrCollection.GetItem(i);
				item.IsShow = false;
			}
			
			//通过Dictionary数据换EZ数据显示在页面上
			for (int i = 0; i < attrNames.Length; i++)
			{
				string key = attrNames[i];
				string rise = riseNames[i];
				//取得的是不带+的等级属性，注意这个等级是除开等级加成的，是真实等级加成，详见英雄属性说明.txt
				if (roleDatas.ContainsKey(key))
				{
					HeroAttrCtx heroAttr;
					if(i<HeroAttrCollection.Count)
						heroAttr = HeroAttrCollection.GetItem(i);
					else
					{
						heroAttr = new HeroAttrCtx();
						HeroAttrCollection.Add(heroAttr);
					}
					heroAttr.IsShow = true;
					heroAttr.Icon = "icon_" + key;
					heroAttr.attr = riseNames[i];
					heroAttr.AttrName = DataSingleton<LocalizationMgr>.instance.GetValue(rise) + "：";
					
					double parsedValue = double.Parse(roleDatas[key]);
					heroAttr.AttrVal = string.Format("{0}", roleDatas[key].ToString());
				}
			}
		}

		/// <summary>
		/// 爬塔根据怪物ID随机掉落
		/// </summary>
		/// <param name="_ai">AI.</param>
		public static void DistributionGoodsByAI(AI _ai)
		{
			// The drop key is the id's first '&' part with "Id" replaced by "_drop", so "bossId&1"
			// gives "boss_drop".
			string MonsterId=_ai.data.monsterId;
			string[] dieKeyAndIndex =MonsterId.Split('&');
			string dieDropKey = dieKeyAndIndex[0].Replace("Id","_drop");

			// All drop fields are reset first, so an AI that gets no drop carries no values from
			// an earlier call.
			_ai.climbGoodsType=string.Empty;
			_ai.ClimbGoodsNumber=0;
			_ai.CoinsDieNumber=0;
			_ai.CoinsValue=string.Empty;
			_ai.EquiptId=string.Empty;
			_ai.dropObjectType=DropObjectType.Equipment;
			_ai.CoinsObject=null;

			Dictionary<string,string> curClimbTowerData=climbTowerMgr.instance.GetValuesById(GameControl.instance.ClimbId);

			if(curClimbTowerData.ContainsKey(dieDropKey))
			{
				// The returned string is split on '&' into type, item id and count; types other
				// than 1, 2 or 3 set only `climbGoodsType` and the count.
				string dropData=GetClimbDropData(curClimbTowerData[dieDropKey]);

				if(!string.IsNullOrEmpty(dropData))
				{
					string dataId=dropData.Split('&')[0];
					string dropId=dropData.Split('&')[1];
					int number=int.Parse(dropData.Split('&')[2]);

					_ai.climbGoodsType=dropId;
					_ai.ClimbGoodsNumber=number;

					//dataId=1 金币 dataId=2 装备 dataId=3 宝石(徽章)
					if(dataId=="1")
					{
						_ai.CoinsDieNumber=3;
						// Gold spawns three coin objects, and the label shows the count divided by
						// three and truncated, so 100 shows 33.
						_ai.CoinsValue=DataSingleton<LocalizationMgr>.instance.GetValue("金币+{0}",((int)(number/3f)).ToString());
						_ai.dropObjectType=DropObjectType.GoldCoins;
						_ai.CoinsObject=InitPlayer.instance.GoldCoinsPrefab;
					}
					else if(dataId=="2")
					{
						_ai.CoinsDieNumber=1;
						_ai.EquiptId=dropId;
						_ai.CoinsValue=GetNameByDataId(dropId)+"x"+number;
						_ai.dropObjectType=DropObjectType.Equipment;
						_ai.CoinsObject=InitPlayer.instance.EquipmentPrefab;
					}
					else if(dataId=="3")
					{
						_ai.CoinsDieNumber=1;
						_ai.EquiptId=dropId;
						_ai.CoinsValue=GetNameByDataId(dropId)+"x"+number;
						_ai.dropObjectType=DropObjectType.Equipment;
						_ai.CoinsObject=GetClimbEquipGo(dropId);
					}
				}
			}

		}


		/// <summary>
		/// 根据爬塔id 获取装备类型
		/// </summary>
		/// <param name="ids">Identifiers.</param>
		public static GameObject GetClimbEquipGo(string ids)
		{
			// Defaults to the plain equipment prefab. Only when `isRate` is "1` does the color
			// pick a variant, and only colors 3, 4 and 5 have one. Every call logs the item's full
			// row as JSON.
			GameObject equipGo=InitPlayer.instance.NEquipmentPrefab;
			string isRate=string.Empty;
			isRate=EquipMgr.instance._GetValueByPropertyName(ids, EquipKey.isRate);
			Debug.Log("EquipMgr AllData="+Json.Serialize( EquipMgr.instance.GetValuesById(ids)));
			if(!string.IsNullOrEmpty(isRate) && isRate=="1")
			{
				string color=string.Empty;
				 color=EquipMgr.instance._GetValueByPropertyName(ids, EquipKey.color);
				switch(color)
				{
					case "3":
						equipGo=InitPlayer.instance.NEquipmentPrefab03;
						break;
					case "4":
						equipGo=InitPlayer.instance.NEquipmentPrefab04;
						break;
					case "5":
						equipGo=InitPlayer.instance.NEquipmentPrefab05;
						break;
				}
			}
			return equipGo;
		}

		/// <summary>
		/// 记录爬塔奖励
		/// </summary>
		/// <param name="_ai">AI.</param>
		public static void RecordClimbReward(AI _ai)
		{
			// `climbGoodsType` holds the drop id set by `DistributionGoodsByAI`: "1" adds to gold
			// and "3" to magic. Any other id longer than one character counts as goods. Empty or
			// other single-character ids add nothing.
			if(_ai.climbGoodsType=="1")
			{
				LevelManager.instance.CurrentClimbRewards.GoldCoinNumber+=_ai.ClimbGoodsNumber;
			}
			else if(_ai.climbGoodsType=="3")
				LevelManager.instance.CurrentClimbRewards.MagicNumber+=_ai.ClimbGoodsNumber;
			else
			{
				 if(!string.IsNullOrEmpty(_ai.climbGoodsType) && _ai.climbGoodsType.Length>1)
				{
					LevelManager.instance.CurrentClimbRewards.GoodsNumber+=_ai.ClimbGoodsNumber;
				}
			}
		}

		/// <summary>
		/// 获取buffs 简单操作
		/// </summary>
		public static void ClimbTowerAddBuffs()
		{
			// Applies climb buffs to each present player AI, then spawns the player effect at its
			// root position and rotation if that effect is assigned.
			for(int i=0;i<LevelManager.instance.PlayerAIs.Length;i++)
			{
				AI curPlayer=LevelManager.instance.PlayerAIs[i];
				if(curPlayer)
				{
					ClimbSimpleAddHeroBuffs(curPlayer);
					//播放特效
					if(ClimbFightUI.instance.PlayerEffect)
						GameObject.Instantiate(ClimbFightUI.instance.PlayerEffect,curPlayer.GetRootGameObject().transform.position,curPlayer.GetRootGameObject().transform.rotation);
				}
			}	
		}

		public static bool IsMainFightHero(AI _ai)
		{
			// A hero counts as a main fighter when its `pos` in the player's role table is 1, 2 or
			// 3. A null AI or an empty hero id returns false.
			bool isMain=false;
			if(_ai!=null && !string.IsNullOrEmpty(_ai.data.heroID))
			{
				string pos=UserRolesMgr.instance._GetValueByPropertyName(_ai.data.heroID, UserRolesKey.pos);
				if( pos=="1" ||  pos=="2" || pos=="3")
				{
					isMain=true;
				}
			}
			return isMain;

		}
	}
