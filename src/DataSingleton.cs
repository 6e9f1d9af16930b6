/*
 * Gives each subclass one lazily created Unity component that survives scene loads and keeps a
 * table in idDataDic, mapping a row key to that row's column-to-value strings. Rows come from
 * three sources: tab-separated text preloaded in FirstInitData.ConfigDatas (LoadDataSyn), a
 * Resources text asset with an optional PlayerPrefs JSON copy (LoadData), or lists of JSON-style
 * dictionaries (ApplyDataBase, ApplyDataBaseNoClear, CorrectDataBase). Subclasses override
 * InitData and call the base version first, which clears the table and builds the enum name map,
 * then load their data. OnLoadFinish broadcasts DataLoaded once per InitData. Readers use
 * _GetValueByPropertyName, and a per-frame result cache is emptied every five seconds.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System;
using UnityEngine;
using MiniJSON;

public abstract class DataSingleton<T> : MonoBehaviour,IDataSingleton where T: MonoBehaviour
{
	/// <summary>
	/// This static belongs to each closed generic type, so every DataSingleton&lt;T&gt; fills its
	/// own copy from AssetBundleLoadMgr on its first LoadDataSyn.
	/// </summary>
	public static ServerSetting serverSetting;
    protected bool _isLoaded = false;

    protected Dictionary<string, Dictionary<string, string>> idDataDic = new Dictionary<string, Dictionary<string, string>>();
    protected Dictionary<string, string> dataDic = new Dictionary<string, string>();

    //缓存相关
    private Dictionary<string, DataSingletonCacheData> CacheDic = new Dictionary<string, DataSingletonCacheData>();
    /// <summary>
    /// Seconds between full clears of CacheDic, checked in LateUpdate.
    /// </summary>
    private float clearCacheInterval = 5f;
    private float lastClearTime = 0;

    protected DataSingleton() :base(){}
    private void InitPropertyNameDic()
    {
        // The enum is found by name: the type name with "Mgr" replaced by "Key", so ActivityFbMgr
        // gives ActivityFbKey. Type.GetType with a bare name searches only the calling assembly
        // and mscorlib. A miss leaves the map empty, so lookups fall back to ToString.
        Type t = GetType();
        string name = t.Name;
        name = name.Replace("Mgr", "Key");
        Type keyType = Type.GetType(name);
        if (keyType == null) return;
        string[] keys = Enum.GetNames(keyType);
        foreach (string key in keys)
        {
            object o = Enum.Parse(keyType, key);
            // Keys are the boxed enum values, so lookups must pass the enum value itself, not its
            // int.
            propertyNameDic.Add(o, key);
        }
    }
	#region public

    public bool IsLoaded
	{
		get
		{
            return _isLoaded;
		}
	}
	static T _instance;
	
	public static T instance
	{
		get
		{
			// A missing instance is first searched for in the scene and only then created on a new
			// GameObject named after T.
			if(null == _instance)
			{
				_instance = FindObjectOfType<T>();
				if(null == _instance)
				{
					GameObject go = new GameObject(typeof(T).Name);				
					_instance = go.AddComponent<T>();
				}
			}			
			return _instance;
		}
	}
	
	void Awake()
	{		
		// Runs for every instance, whether found or created. Parenting under FirstInitData happens
		// only if that singleton already exists at this point.
		DontDestroyOnLoad(gameObject);
		if (MonoSingleton<FirstInitData>.IsExist())
        {
            transform.parent = MonoSingleton<FirstInitData>.instance.transform;
        }
	}
	
	public static bool IsExist()
	{
		// Checks only the cached field, so an instance that is in the scene but was never reached
		// through instance still reports false.
		return null != _instance;
	}

    public Dictionary<string, Dictionary<string,string>> IdDataDic
    {
        get
        {
            return idDataDic;
        }
        set
        {
            idDataDic = value;
        }
    }

    public Dictionary<string, string> DataDic
    {
        get { return this.dataDic; }
    }

    public virtual void InitData()
    {
        // Clearing the table and resetting _isLoaded lets the next OnLoadFinish broadcast
        // DataLoaded again. Subclasses must call this before loading, or the loaded rows are
        // wiped.
        dataDic.Clear();
        idDataDic.Clear();
        propertyNameDic.Clear();
        InitPropertyNameDic();
        _isLoaded = false;
    }
    public void CorrectDataBase(List<object> values)
    {
        foreach (object o in values)
        {
            // Each item must be a Dictionary<string, object>. Values are converted with ToString,
            // so a null value throws.
            Dictionary<string, object> dic = (Dictionary<string, object>)o;
            Dictionary<string, string> otherDic = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> p in dic)
            {
                otherDic.Add(p.Key, p.Value.ToString());
            }

            // Rows are keyed by "id", else by "uid", and replace any existing row with that key.
            // Rows with neither key are dropped, and OnLoadFinish is not called.
            if (otherDic.ContainsKey("id"))
            {
                string id = otherDic["id"];

                if (idDataDic.ContainsKey(id))
                {
                    idDataDic.Remove(id);
                    idDataDic.Add(id, otherDic);
                }
                else
                {
                    idDataDic[id] = otherDic;
                }
            }
            else if (otherDic.ContainsKey("uid"))
            {
                string id = otherDic["uid"];
                idDataDic.Remove(id);
                idDataDic.Add(id, otherDic);
            }
        }
    }

	public virtual Dictionary<string, string> GetValuesById(string id)
	{
		// Returns the stored row itself, not a copy, so any change the caller makes changes the
		// table. Returns null for an empty or unknown id.
		if(string.IsNullOrEmpty(id))
		{
			return null;
		}
		if(idDataDic.ContainsKey(id))
		{
			return idDataDic[id];
		}
		return null;
    }
    /// <summary>
    /// 加载本地数据
    /// </summary>
    /// <param name="fileName"></param>
    protected void LoadDataSyn(string fileName)
    {
        if (serverSetting == null)
        {
            serverSetting = MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting;
        }

        // Each file's text can be taken only once: it is removed from ConfigDatas after reading,
        // so a second load of the same file shows the missing-file alert.
        if (!MonoSingleton<FirstInitData>.instance.ConfigDatas.ContainsKey(fileName))
        {
            Debuger.Log("文件丢失 ---------------- : " + fileName);
            // When the file is missing, an alert offers a scene reload and the method returns
            // without OnLoadFinish, so IsLoaded stays false.
            MonoSingleton<CommonPageMgr>.instance.BringAlertPage(
						DataSingleton<LocalizationMgr>.instance.GetValue("找不到文件"), 
						DataSingleton<LocalizationMgr>.instance.GetValue("请检查网络后重试"), ReloadGame, "OK", false);
            return;
        }
        string configText = MonoSingleton<FirstInitData>.instance.ConfigDatas[fileName].ToString();
        MonoSingleton<FirstInitData>.instance.ConfigDatas.Remove(fileName);
        LoadTxtData(configText);
        OnLoadFinish();
    }

    IEnumerator WaitForWWW(WWW www, string fileName)
    {
        Debuger.Log("fileName:" + fileName);
        // The coroutine polls once per frame and gives up with the same reload alert on any error
        // or after 10 seconds of real time.
        float startTime = Time.realtimeSinceStartup;
        while (!www.isDone)
        {
            if (!string.IsNullOrEmpty(www.error))
            {
                Debuger.LogError("www  Error,fileName:" + fileName + " error:" + www.error);

                MonoSingleton<CommonPageMgr>.instance.BringAlertPage(
					DataSingleton<LocalizationMgr>.instance.GetValue("连接失败"), 
					DataSingleton<LocalizationMgr>.instance.GetValue("请检查网络后重试"), ReloadGame, "OK", false);
                www = null;
                yield break;
            }

            if (Time.realtimeSinceStartup - startTime > 10)
            {
                Debuger.LogError("Load Error,fileName:" + fileName);

                MonoSingleton<CommonPageMgr>.instance.BringAlertPage(
					DataSingleton<LocalizationMgr>.instance.GetValue("连接失败"), 
					DataSingleton<LocalizationMgr>.instance.GetValue("请检查网络后重试"), ReloadGame, "OK", false);
                www = null;
                yield break;
            }
            yield return null;
        }

        if (!string.IsNullOrEmpty(www.error))
        {
            Debuger.LogError(www.error + "<><><><>" + fileName);
            MonoSingleton<CommonPageMgr>.instance.BringAlertPage(
				DataSingleton<LocalizationMgr>.instance.GetValue("连接失败"),
                DataSingleton<LocalizationMgr>.instance.GetValue("无法读取{0},请检查网络后重试",(fileName)),ReloadGame, "OK", false);
            www = null;
        }
        else
        {
            // On success the text is parsed, stored in the PlayerPrefs cache under Data_ plus the
            // file name, and then marked as loaded.
            LoadTxtData(www.text);
            SetTextToCache(fileName, www.text);
            OnLoadFinish();
            Debuger.Log("------------fileName:" + fileName);
        }
        www = null;
    }
    private string GetTextFromCache(string fileName)
    {
        // Cache entries hold the Base64 of the UTF-8 text under the key Data_ plus the file name,
        // for example Data_type_task.txt. A missing key gives an empty string.
        string baseName = "Data_";
        string key = baseName + fileName;
        if (PlayerPrefs.HasKey(key))
        {
            string str64 = PlayerPrefs.GetString(key);
            byte[] data = Convert.FromBase64String(str64);
            string text = Encoding.UTF8.GetString(data);
            return text;
        }

        return string.Empty;
    }
    private void SetTextToCache(string fileName, string text)
    {
        string baseName = "Data_";
        string key = baseName + fileName;
        byte[] data = Encoding.UTF8.GetBytes(text);
        string str64 = Convert.ToBase64String(data);
        PlayerPrefs.SetString(key, str64);
        // PlayerPrefs.Save writes the entry to disk immediately instead of at application exit.
        PlayerPrefs.Save();
    }
    private bool IsExistTextCache(string fileName)
    {
        string baseName = "Data_";
        string key = baseName + fileName;
        if (PlayerPrefs.HasKey(key))
        {
            return true;
        }
        return false;
    }


    private void ReloadGame()
    {
        MonoSingleton<FirstInitData>.instance.ReloadScene();
    }
    public virtual void ApplyDataBase(List<object> values)
    {
        // Replaces the whole table, then keys each row by a column that depends on the concrete
        // subclass.
        idDataDic.Clear();
        foreach (object o in values)
        {
            Dictionary<string, object> dic = (Dictionary<string, object>)o;
            Dictionary<string, string> otherDic = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> p in dic)
            {
                if (!otherDic.ContainsKey(p.Key.ToString()))
                {
                    otherDic.Add(p.Key, p.Value.ToString());
                }
            }
            if (this is ExpMgr)
            {
                // These subclass branches use Add, so a missing key column throws
                // KeyNotFoundException and a repeated key throws ArgumentException.
                idDataDic.Add(otherDic["level"], otherDic);
            }
            else if (this is UserDailyTaskMgr)
            {
                idDataDic.Add(otherDic[UserDailyTaskKey.task + ""], otherDic);
            }
            else if (this is UserCkpotMgr)
            {
                idDataDic.Add(otherDic[UserCkpotKey.ckid + ""], otherDic);
            }
            else if (this is UserCkstarRewardMgr)
            {
                idDataDic.Add(otherDic[UserCkstarRewardKey.chapter + ""], otherDic);
            }
            else if (this is UserHeroSkinMgr)
            {
                idDataDic.Add(otherDic[UserHeroSkinKey.cid + ""], otherDic);
            }
            else if (this is EquipStarMgr)
            {
                idDataDic.Add(otherDic[EquipStarKey.star + ""], otherDic);
            }
            else if (this is HeroWashMgr)
            {
                idDataDic.Add(otherDic[HeroWashKey.washType + ""], otherDic);
            }
            else if (this is ChangeBornMgr)
            {
                idDataDic.Add(otherDic[ChangeBornKey.career + ""], otherDic);
            }
            else if (this is TeamRecommendMgr)
            {
                idDataDic.Add(otherDic[TeamRecommendKey.teamid + ""], otherDic);
            }
            else
            {
                // All other subclasses key rows by GetMainKey and skip rows whose key is absent or
                // already present, so the first duplicate wins. With the default "id", a row
                // without an id falls back to uid.
                string p = GetMainKey();
                if (p != "id")
                {
                    if (otherDic.ContainsKey(p) && !idDataDic.ContainsKey(otherDic[p]))
                    {
                        idDataDic.Add(otherDic[p], otherDic);
                    }
                }
                else
                {
                    if (otherDic.ContainsKey(p))
                    {
                        if (!idDataDic.ContainsKey(otherDic["id"]))
                        {
                            idDataDic.Add(otherDic["id"], otherDic);
                        }
                    }
                    else if (otherDic.ContainsKey("uid"))
                    {
                        if (!idDataDic.ContainsKey(otherDic["uid"]))
                        {
                            idDataDic.Add(otherDic["uid"], otherDic);    
                        }
                    }
                }
            }
        }
        OnLoadFinish();
    }

    public virtual void ApplyDataBaseNoClear(List<object> values)
    {
        // Keeps existing rows and merges each item through ApplyOneData, so a subclass override of
        // ApplyOneData changes this path too.
        foreach (object o in values)
        {
            Dictionary<string, object> dic = (Dictionary<string, object>)o;
            ApplyOneData(dic);
        }
    }

    public virtual void ApplyOneData(Dictionary<string, object> pair)
    {
        // Upserts one row by GetMainKey: an existing row is replaced, a new one is added, and a
        // row without the main key is ignored. Unlike ApplyDataBase, this path never calls
        // OnLoadFinish.
        Dictionary<string, string> otherDic = new Dictionary<string, string>();

        string p = GetMainKey();

        foreach (KeyValuePair<string, object> t in pair)
        {
            otherDic.Add(t.Key, t.Value.ToString());
        }
        if (otherDic.ContainsKey(p))
        {
            if (idDataDic.ContainsKey(otherDic[p]))
            {
                idDataDic[otherDic[p]] = otherDic;  
            }
            else
            {
                idDataDic.Add(otherDic[p], otherDic);
            }
        }
    }
    /// <summary>
    /// 加载本地数据
    /// </summary>
    /// <param name="fileName"></param>
    protected void LoadData(string fileName, bool needSave = false)
    {

        string jsonStr = string.Empty;

        idDataDic.Clear();
        // With needSave, a saved JSON copy under the raw file name is used instead of the
        // resource. It must be an object of row objects, which is the format SaveData writes.
        if (needSave && PlayerPrefs.HasKey(fileName))
        {
            jsonStr = PlayerPrefs.GetString(fileName);
            Dictionary<string, object> allDic = MiniJSON.Json.Deserialize(jsonStr) as Dictionary<string, object>;
            foreach (KeyValuePair<string, object> dic in allDic)
            {
                Dictionary<string, object> temp = dic.Value as Dictionary<string, object>;
                Dictionary<string, string> otherDic = new Dictionary<string, string>();
                foreach (KeyValuePair<string, object> p in temp)
                {
                    otherDic.Add(p.Key, p.Value.ToString());
                }
                idDataDic.Add(dic.Key, otherDic);
            }
        }
        else
        {
            // A missing resource makes the TextAsset cast null, and reading .text then throws.
            string data = (Resources.Load(fileName) as TextAsset).text;
            LoadTxtData(data);
            jsonStr = MiniJSON.Json.Serialize(idDataDic);
            if (needSave)
            {
                SaveData(fileName);
            }

        }
        OnLoadFinish();
    }
	public void LoadTxtData(string dataTxt)
	{
		// Removing carriage returns makes Windows line endings split the same way as plain
		// newlines.
		dataTxt = dataTxt.Replace("\r", string.Empty);
		string[] rows = dataTxt.Split('\n');//通过换行符 切分每一行。
		
		// Row 0 is skipped, row 1 holds the column names, and data starts at row 2. For example,
		// "notes\nid\tname\n1001\tSword" yields idDataDic["1001"] = {id: 1001, name: Sword}.
		string keyRow = rows[1];
		
		string[] keys = keyRow.Split('\t');
		
		for(int i=2; i<rows.Length; i++)
		{
			string[] values = rows[i].Split('\t');
			Dictionary<string, string> data = new Dictionary<string, string>();
			for(int k=0; k<values.Length; k++)
			{
				// A row with more cells than column names throws IndexOutOfRangeException, and a
				// duplicate column name throws on Add.
				data.Add(keys[k], values[k]);
			}
            
			// Rows are keyed by their first cell. Single-cell rows, such as a trailing empty line,
			// are skipped, and for a repeated id the first row is kept. The table is not cleared
			// here.
			if(values.Length > 1 && !idDataDic.ContainsKey(values[0]))
			{
           
				idDataDic.Add(values[0], data);
			}
		}	
	}
    /// <summary>
    ///  表示数据加载完成
    /// </summary>
    protected virtual void OnLoadFinish()
    {
        // The flag makes DataLoaded fire only once per InitData, even when several load paths
        // finish.
        if (!_isLoaded)
        {
            _isLoaded = true;
            Messenger<Type>.Broadcast("DataLoaded", base.GetType());
        }
    }
    protected void SaveData(string fileName)
    {
        // Writes under the raw file name, which is the key LoadData reads back. PlayerPrefs.Save
        // is not called here.
        string jsonStr = Json.Serialize(idDataDic);
        PlayerPrefs.SetString(fileName, jsonStr);
    }
    public virtual void SaveData()
    {
    }
    Dictionary<object, string> propertyNameDic = new Dictionary<object, string>();
    public virtual string _GetValueByPropertyName(string id, string propertyName)
    {
        // Returns null when the row or the column is absent.
        Dictionary<string, string> dataDic = GetValuesById(id);
		if(null != dataDic && dataDic.ContainsKey(propertyName))
			{
            return dataDic[propertyName];
        }
		
        return null;
    }
    public virtual string _GetValueByPropertyName(string id, object propertyName)
    {
        // Enum values found in the map are turned into their names. Anything else, including plain
        // strings, is looked up by its ToString.
        if (propertyNameDic.ContainsKey(propertyName))
        {
            string property = propertyNameDic[propertyName];
            return _GetValueByPropertyName(id, property);
        }
        else
        {
            return _GetValueByPropertyName(id, propertyName.ToString());
        }
    }

    protected void SetPropertyValue(string id, string propertyName,string value)
    {
        // The row is edited in place. An unknown id gives null, and the assignment then throws.
        Dictionary<string, string> dataDic = GetValuesById(id);
        dataDic[propertyName]=value;
    }
    public virtual string GetMainKey()
    {
        return "id";
    }
    public bool HasID(string id)
    {
        if(String.IsNullOrEmpty(id))
        {
            return false;
        }
        if (IdDataDic.ContainsKey(id))
        {
            return true;
        }
        return false;
    }

    #endregion

    #region 数据缓存

    public object GetCacheData(string methodName,params object[] args)
    {        
        // An entry is valid only in the frame it was written, so this returns null on any later
        // frame. It also returns null when the stored value is null.
        string cacheId = DataSingletonCacheData.GetCacheId(methodName, args);
        if (CacheDic.ContainsKey(cacheId))
        {
            DataSingletonCacheData cacheData = CacheDic[cacheId];
            if (cacheData.frameCount != UnityEngine.Time.frameCount)
            {
                return null;
            }
            return cacheData.value;
        }
        return null;
    }

    public void PutCacheData(object value, string methodName, params object[] args)
    {
        // An existing entry is reused and restamped with the current frame.
        string cacheId = DataSingletonCacheData.GetCacheId(methodName, args);
        if (CacheDic.ContainsKey(cacheId))
        {
            DataSingletonCacheData cacheData = CacheDic[cacheId];
            cacheData.frameCount = UnityEngine.Time.frameCount;
            cacheData.value = value;
        }
        else
        {
            DataSingletonCacheData cacheData = new DataSingletonCacheData();
            cacheData.SetCacheData(methodName, args, value, UnityEngine.Time.frameCount);
            CacheDic.Add(cacheData.id, cacheData);
        }
    }

    public void ClearCacheData()
    {
        CacheDic.Clear();
    }

    void LateUpdate()
    {
        // Clears every entry once per 5 seconds of scaled game time, which keeps the cache's size
        // bounded.
        if (UnityEngine.Time.time - lastClearTime > clearCacheInterval)
        {
            lastClearTime = UnityEngine.Time.time;
            ClearCacheData();
        }
    }
    #endregion
}

public class DataSingletonCacheData
{
    public string id = null;

    public object value = null;

    /// <summary>
    /// The frame in which value was stored; GetCacheData compares it with the current frame.
    /// </summary>
    public int frameCount = 0;

    public static string GetCacheId(string methodName,object[] args)
    {
        // The id is the method name followed by each argument's ToString and an underscore, so
        // GetReward with 3 and "a" gives "GetReward3_a_". A null argument throws.
        StringBuilder sb = new StringBuilder(methodName);
        if (args != null)
        {
            for (int i = 0; i < args.Length; i++)
            {
                sb.Append(args[i].ToString()).Append("_");
            }
        }
        return sb.ToString();
    }

    public void SetCacheData(string methodName, object[] args,object value,int frameCount)
    {
        this.id = GetCacheId(methodName, args);
        this.value = value;
        this.frameCount = frameCount;
    }
}
