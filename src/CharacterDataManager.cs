/*
 * Builds a singleton on first use that holds the character table and related lookup tables, and
 * answers queries about characters by numeric id through static methods. Every static method goes
 * through instance, so the first call to any of them runs the constructor. The constructor loads
 * character, status, level, price and balance data in a fixed order. characterTable_ holds one
 * sCharacterData per character; each lookup turns the int id into a string with ToString and falls
 * back to a fixed default when the key is absent. Collection flags for opened, new and max level
 * live on those same entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/** <summary>
 *
 * 캐릭터 정보를 관리하는 "클래스"
 *
 * </summary>
 */
public class CharacterDataManager
{
	/// <summary>
	/// Private, so the instance getter is the only way to build the manager. The four status loads
	/// differ only in file path and the attack type passed with it.
	/// </summary>
	private CharacterDataManager()
	{
		LoadCharacterData();
		LoadStatusData("text/data/statusDefense.txt", AttackType.Defense);
		LoadStatusData("text/data/statusAttack.txt", AttackType.Attack);
		LoadStatusData("text/data/statusComplex.txt", AttackType.Complex);
		LoadStatusData("text/data/statusSupport.txt", AttackType.Support);
		LoadLevelData("text/data/levelUpGoldList.txt");
		LoadPriceData("text/data/TB_M_CHAR_SELL_PRICE.txt");
		LoadBalanceData();
	}

    /// <summary>
    /// One row of the character table. The float arrays are indexed by (int)CharacterType in the
    /// getters below, so each must be longer than the largest CharacterType value that is passed
    /// in.
    /// </summary>
    private class sCharacterData
    {
        public string prefab;
        public string name;
        public int grade;
        public AttackType attackType;
        public float[] atkDelay;		///< 기본공격 퍼센트
        public float[] criRate;			///< 크리티컬
        public float[] atkScale;		///< 데미지 스케일
        public float[] hpScale;			///< 체력스케일
        public float[] defScale;		///< 방어스케일

		public bool isOpened;	//다른 유저에게 보여줄 수 있는 도감 속성
		public bool isNew;		//중복을 피하기 위한 new뱃지 표현용
		public bool isMaxLv;	//모든 능력치가 최대로 찍혔는지에 대한 판단
    }

    public static int MAX_LEVEL = 30;
    public static int MAX_ENCHANT_LEVEL = 5;
    public static int MAX_ULTIMATE_ENCHANT_LEVEL = 8;
    public static int MAX_GRADE = 6;
	private static CharacterDataManager instance_ = null;
	/// <summary>
	/// LoadBalanceData(string) returns at once while this is true, so balance text is not applied
	/// twice.
	/// </summary>
	private bool isBalanceLoaded = false;
	
	public static CharacterDataManager instance
	{
		get 
		{ 
			if (instance_ == null)
			{
				instance_ = new CharacterDataManager();
			}
			
			return instance_;
		}
	}

	/// <summary>
	/// Clears the opened, new and max-level flags on every entry but keeps the loaded tables. It
	/// returns early if the singleton was never built, so calling it never triggers loading.
	/// </summary>
	public static void Reset()
	{
		if (instance_ == null)
			return;
		if(null == instance_.characterTable_)
			return;
		foreach(var val in instance_.characterTable_.Values)
		{
			((sCharacterData)val).isMaxLv = false;
			((sCharacterData)val).isNew	= false;
			((sCharacterData)val).isOpened = false;
		}
	}

	public void Init()
	{
	}
	
	/// <summary>
	/// Keyed by the character id as a decimal string, for example "1105", with sCharacterData
	/// values. A lookup with a boxed int would not match these keys.
	/// </summary>
	Hashtable characterTable_ = new Hashtable();
	Hashtable statusTable_ = new Hashtable();
	Hashtable levelTable_ = new Hashtable();
	/// <summary>
	/// GetCharacterPrice reads this table with a boxed int grade, so its keys must be ints, not
	/// strings.
	/// </summary>
	Hashtable priceTable_ = new Hashtable();
	Hashtable bossRateTable_ = new Hashtable();
	Hashtable themeRateTable_ = new Hashtable();
	Hashtable survivorRateTable_ = new Hashtable();

	void LoadCharacterData()
	{
	}
	
	void LoadStatusData(string path, AttackType attackType)
	{
		TextAsset asset = ResourceManager.instance.Load(path, typeof(TextAsset), false, true) as TextAsset;
		int idx = 0;
		int line = 0;
	}
	
	void LoadLevelData(string path)
	{
		TextAsset asset = ResourceManager.instance.Load(path, typeof(TextAsset), false, true) as TextAsset;
	}
	
	void LoadPriceData(string path)
	{
		TextAsset asset = ResourceManager.instance.Load(path, typeof(TextAsset), false, true) as TextAsset;
	}

	void LoadBalanceData()
	{
		TextAsset asset = ResourceManager.instance.Load("text/data/levelBalance.txt", typeof(TextAsset), false, true) as TextAsset;
		LoadBalanceData(asset.text);
	}

	public void LoadBalanceData(string text)
	{
		if(isBalanceLoaded)
			return;
	}

	void LoadBossRateData(LitJson.JsonReader reader)
	{
		int themeType = 0;
	}

	void LoadThemeRateData(LitJson.JsonReader reader)
	{
		int themeType = 0;
	}

	void LoadSurvivorRateData(LitJson.JsonReader reader)
	{
		var rank = string.Empty;
	}

	
	void LoadPvPRateData(LitJson.JsonReader reader)
	{
	}

	public static GameObject GetCharacterObject(int character, Vector3 position, Quaternion rotation)
	{
		GameObject obj = GetCharacterPrefab(character);
		
		return UnityEngine.Object.Instantiate(obj, position, rotation) as GameObject;
	}
	
	public static GameObject GetCharacterPrefab(int character)
	{
		string prefabName = GetCharacterPrefabName(character);
		// An unknown id yields an empty prefab name, so the requested path is just "ai/". A null
		// result is logged and still returned to the caller.
		GameObject prefab = Resources.Load("ai/" + prefabName) as GameObject;
		if (null == prefab)
		{
			Debuger.LogError("[ERROR] " + prefabName + " doesn't exist!");
		}
		return prefab;
	}
	
	public static string GetCharacterPrefabName(int character)
	{
		string key = character.ToString();
		if (instance.characterTable_.ContainsKey(key) == false)
		{
			return string.Empty;
		}

		sCharacterData vo = (sCharacterData)instance.characterTable_[key];
		return vo.prefab;
	}
	
	/// <summary>
	/// Returns 0 for an unknown id. GetCharacterScore, GetCharacterCoin and GetCharacterPrice all
	/// build on this value.
	/// </summary>
	public static int GetCharacterGrade(int character)
	{
		string key = character.ToString();
		if (instance.characterTable_.ContainsKey(key) == false)
		{
			return 0;
		}
		
		sCharacterData vo = (sCharacterData)instance.characterTable_[key];
		return vo.grade;
	}
	
	public static string GetCharacterName(int character)
	{
		string key = character.ToString();
		if (instance.characterTable_.ContainsKey(key) == false)
		{
			return "Unknown";
		}
		
		sCharacterData vo = (sCharacterData)instance.characterTable_[key];
		return vo.name;
	}
	
	public static int GetCharacterPrice(int character)
	{
		int grade = GetCharacterGrade(character);
		
		// Price depends only on grade, so all characters of one grade share a price, and an
		// unknown id looks up grade 0.
		return (int)instance.priceTable_[grade];
	}

	public static AttackType GetAttackType(int character)
	{
		string key = character.ToString();
		if (instance.characterTable_.ContainsKey(key) == false)
		{
			return AttackType.Defense;
		}
		
		sCharacterData vo = (sCharacterData)instance.characterTable_[key];
		return vo.attackType;
	}
	
	/// <summary>
	/// These per-type getters index their arrays by (int)charType. A missing id returns 0 for
	/// attack delay and critical rate but 1 for the scale getters, so an unknown character leaves
	/// multiplied stats unchanged.
	/// </summary>
	static float GetCharacterAtkDelay(int character, CharacterType charType)
	{
		string key = character.ToString();
		if (instance.characterTable_.ContainsKey(key) == false)
		{
			return 0f;
		}
		
		sCharacterData vo = (sCharacterData)instance.characterTable_[key];
		return vo.atkDelay[(int)charType];
	}
	
	static float GetCharacterCriRate(int character, CharacterType charType)
	{
		string key = character.ToString();
		if (instance.characterTable_.ContainsKey(key) == false)
		{
			return 0f;
		}
		
		sCharacterData vo = (sCharacterData)instance.characterTable_[key];
		return vo.criRate[(int)charType];
	}
	
	static float GetCharacterAtkScale(int character, CharacterType charType = CharacterType.Normal)
	{
		string key = character.ToString();
		if (instance.characterTable_.ContainsKey(key) == false)
		{
			return 1f;
		}
		
		sCharacterData vo = (sCharacterData)instance.characterTable_[key];
		return vo.atkScale[(int)charType];
	}
	
	static float GetCharacterHPScale(int character, CharacterType charType = CharacterType.Normal)
	{
		string key = character.ToString();
		if (instance.characterTable_.ContainsKey(key) == false)
		{
			return 1f;
		}
		
		sCharacterData vo = (sCharacterData)instance.characterTable_[key];
		return vo.hpScale[(int)charType];
	}
	
	static float GetCharacterDefScale(int character, CharacterType charType = CharacterType.Normal)
	{
		string key = character.ToString();
		if (instance.characterTable_.ContainsKey(key) == false)
		{
			return 1f;
		}
		
		sCharacterData vo = (sCharacterData)instance.characterTable_[key];
		return vo.defScale[(int)charType];
	}
	
	/// <summary>
	/// Grade 1 gives 100, 2 gives 200 and 3 gives 500. Any other grade, including 0 for an unknown
	/// id, gives 1000.
	/// </summary>
	public static int GetCharacterScore(int character)
	{
		int grade = GetCharacterGrade(character);
		if (grade == 1)
			return 100;
		if (grade == 2)
			return 200;
		if (grade == 3)
			return 500;
		
		return 1000;
	}
	
	public static int GetCharacterCoin(int character)
	{
		return GetCharacterGrade(character);
	}
	
	/// <summary>
	/// Packs the three values into one decimal key: level 12, grade 3 and an attack type whose
	/// value is 2 give 1200 + 30 + 2 = "1232". Keys stay distinct only while grade and the attack
	/// type value are below 10.
	/// </summary>
	static string GetStatusKey(int level, int grade, AttackType statusType)
	{
		return (level * 100 + grade * 10 + (int)statusType).ToString();
	}
	
	public static bool IsItemBox(int character)
	{
		return character == 9999;
	}
	
	public static bool IsGiftBox(int character)
	{
		return character == 9001;
	}
	
	public static bool IsBox(int character)
	{
		return IsItemBox(character) || IsGiftBox(character);
	}

	public static List<int> GetCharacterListByTheme(CharacterTheme theme)
	{
		int startId = 0;
		switch (theme)
		{
		case CharacterTheme.Crystal:
			startId = 100;
			break;
		case CharacterTheme.Nature:
			startId = 1100;
			break;
		case CharacterTheme.Water:
			startId = 1200;
			break;
		case CharacterTheme.Darkness:
			startId = 1300;
			break;
		case CharacterTheme.Fire:
			startId = 1400;
			break;
		case CharacterTheme.Star:
			startId = 1500;
			break;
		case CharacterTheme.Hero:
			startId = 1600;
			break;
		default:
			break;
		}
		
		List<int> ret = new List<int>();
		foreach (string key in instance.characterTable_.Keys)
		{
			// Every key must parse as an int, or int.Parse throws FormatException.
			int id = int.Parse(key);
			// A theme's ids fill the hundred just below its startId. Crystal (100) collects 0 to
			// 99 and Nature (1100) collects 1000 to 1099, matching the ranges in
			// GetCharacterTheme. An unlisted theme leaves startId at 0 and selects -100 to -1.
			if (startId-100 <= id && id < startId)
				ret.Add(id);
		}
		
		return ret;
	}
	
	public static CharacterTheme GetCharacterTheme(int characterIdx)
	{
		if ( 0 <= characterIdx && characterIdx < 100)
		{
			return CharacterTheme.Crystal;
		}
		if (1000 <= characterIdx && characterIdx < 1100)
		{
			return CharacterTheme.Nature;
		}
		if (1100 <= characterIdx && characterIdx < 1200)
		{
			return CharacterTheme.Water;
		}
		if (1200 <= characterIdx && characterIdx < 1300)
		{
			return CharacterTheme.Darkness;
		}
		if (1300 <= characterIdx && characterIdx < 1400)
		{
			return CharacterTheme.Fire;
		}
		if (1400 <= characterIdx && characterIdx < 1500)
		{
			return CharacterTheme.Star;
		}
		if (1500 <= characterIdx && characterIdx < 1600)
		{
			return CharacterTheme.Hero;
		}
		return CharacterTheme.None;
	}
	
	/// <summary>
	/// Rejection sampling: the loop ends once count distinct ids are found, or once every
	/// eligible id has been picked.
	/// </summary>
	public static List<int> GetRandomCharacterIds(int count)
	{
		List<int> list = new List<int>();
		// Counting eligible ids first bounds the loop below: a request for more ids than exist
		// stops once all of them are found instead of drawing forever.
		int eligible = 0;
		foreach (string key in instance.characterTable_.Keys)
		{
			int id = int.Parse(key);
			if (!IsBox(id) && id < 8000)
				eligible++;
		}
		while (list.Count < count && list.Count < eligible)
		{
			// The integer Random.Range excludes its upper bound, so any key in Hashtable
			// order can be chosen.
			int index = Random.Range(0, instance.characterTable_.Count);
			// Walks the keys to the drawn position: with index 2 the first two keys are skipped
			// and the third is taken. index is then reused to hold that key's parsed id.
			foreach (string key in instance.characterTable_.Keys)
			{
				if (index-- == 0)
				{
					index = int.Parse(key);
					break;
				}
			}
			// Boxes and ids of 8000 and above are rejected by the same rule used in the
			// eligibility count, so the count and the draws agree.
			if (IsBox(index))
				continue;
			if (index >= 8000)
				continue;
			// A repeat draw is discarded, so the result holds only distinct ids.
			int findIndex = list.FindIndex(x => x == index);
			if (findIndex >= 0)
				continue;
			list.Add(index);
		}
		
		return list;
	}
	
	public static List<int> GetRandomCharacterIds(int fromGrade, int toGrade, int count)
	{
		List<int> list = new List<int>();

		foreach (string key in instance.characterTable_.Keys)
		{
			int index = int.Parse(key);
			if (IsBox(index))
				continue;
			if (index >= 8000)
				continue;
			int grade = GetCharacterGrade(index);
			// Both grade bounds are inclusive. Unknown ids have grade 0 and are kept only when
			// fromGrade is 0 or lower.
			if (grade < fromGrade || grade > toGrade)
				continue;
			list.Add(index);
		}
		List<int> result = CommonUtil.Randomize(list);
		// Trims to count by removing random entries. The integer Random.Range excludes its upper
		// bound, so index Count-1 is never drawn and the last entry of the randomized list is
		// always kept.
		while (result.Count > count)
		{
			result.RemoveAt(Random.Range(0, result.Count - 1));
		}
		return result;
	}
	
	public static void OpenHistory(int character)
	{
		string key = character.ToString();
		if (instance.characterTable_.ContainsKey(key) == false)
		{
			return;
		}
		
		((sCharacterData)instance.characterTable_[key]).isOpened = true;
	}

	public static void SetHistoryMaxLv(int character)
	{
		string key = character.ToString();
		if (instance.characterTable_.ContainsKey(key) == false)
		{
			return;
		}
		
		((sCharacterData)instance.characterTable_[key]).isMaxLv = true;
	}

	public static void UpdateMaxLvList(LitJson.JsonReader reader)
	{
	}

	public static bool IsHistoryOpened(int character)
	{
		string key = character.ToString();
		if (instance.characterTable_.ContainsKey(key) == false)
		{
			return false;
		}
		
		return ((sCharacterData)instance.characterTable_[key]).isOpened;
	}
	
	public static bool IsHistoryMaxLv(int character)
	{
		string key = character.ToString();
		if (instance.characterTable_.ContainsKey(key) == false)
		{
			return false;
		}
		
		return ((sCharacterData)instance.characterTable_[key]).isMaxLv;
	}
	
	public static bool IsHistoryNew(int character)
	{
		string key = character.ToString();
		if (instance.characterTable_.ContainsKey(key) == false)
		{
			return false;
		}
		
		return ((sCharacterData)instance.characterTable_[key]).isNew;
	}

	public static bool IsHistoryNewExist()
	{
		foreach (sCharacterData data in instance.characterTable_.Values)
		{
			if (data.isNew)
				return true;
		}
		
		return false;
	}

	/// <summary>
	/// A positive id sets the flag on that one entry, while zero or a negative id sets it on every
	/// entry. The update event fires in both cases, except when a positive id is not in the table,
	/// which returns before dispatch.
	/// </summary>
	public static void SetHistoryNew(int character, bool isNew)
	{
		if (character > 0)
		{
			string key = character.ToString();
			if (instance.characterTable_.ContainsKey(key) == false)
			{
				return;
			}

			((sCharacterData)instance.characterTable_[key]).isNew = isNew;
		} else {
			foreach (sCharacterData data in instance.characterTable_.Values)
			{
				data.isNew = isNew;
			}
		}
		
		SingletonMono<EventManager>.Instance.dispatchEvent(new CustomEventObj(CustomEventObj.UI_MSG_NEW_UPDATE));
	}

	public static bool IsHistoryRewardMonster(int character)
	{
		return (
			character == 1029 ||
			character == 1129 ||
			character == 1229 ||
			character == 1329 ||
			character == 1429
			);
	}

	/// <summary>
	/// True when every character of the theme is opened, not counting those matched by
	/// IsHistoryRewardMonster. A theme with no characters gives true.
	/// </summary>
	public static bool IsHistoryRewardReceivable(CharacterTheme theme)
	{
		List<int> characterList = GetCharacterListByTheme(theme);
		foreach (int character in characterList)
		{
			if (IsHistoryRewardMonster(character))
				continue;

			if (IsHistoryOpened(character) == false)
				return false;
		}
		
		return true;
	}

	public static int GetOpenedCharacterCount()
	{
		int count = 0;
		foreach (sCharacterData data in instance.characterTable_.Values)
		{
			if (data.isOpened)
				count++;
		}
		return count;
	}
	
	/// <summary>
	/// Ids of 8000 and above are left out of the total, which also leaves out both box ids.
	/// </summary>
	public static int GetTotalCharacterCount()
	{
		int count = 0;
		foreach (string key in instance.characterTable_.Keys)
		{
			if (int.Parse(key) >= 8000)
				continue;
			
			count++;
		}
		return count;
	}
}
