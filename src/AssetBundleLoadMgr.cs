/*
 * Synchronises gzip-compressed asset bundles into Application.persistentDataPath when
 * isAssetbundle is set, then serves prefabs and scene assets from them. LoadAllAssetBundles
 * compares the source's VersionNum.xml with the locally saved copy. It downloads and unpacks only
 * bundles whose cached file is missing or whose version differs, opens the bundles listed for
 * preloading, and eases progress to 1 before setting init. LoadPrefab, LoadPrefabAysnc and
 * LoadScene check the shared assetBundles cache first and open bundle files on demand; the Unload
 * methods release entries from that same cache. The name lists and the cache are filled by the
 * coroutine, so loading before init can find no bundles.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using LitJson;


/// <summary>
/// 资源加载管理
/// </summary>
public class AssetBundleLoadMgr : MonoSingleton<AssetBundleLoadMgr>
{
    /// <summary>
    /// Base URL under the streaming-assets zip folder, used when downLoadType is Device; set in
    /// Awake.
    /// </summary>
    private string wwwPathUrl;
    private string createPathUrl;
    /// <summary>
    /// Resources paths of newline-separated bundle-name lists read by LoadAllAssetBundles. They
    /// fill, in order: every bundle to sync, bundles to keep open, scene bundles that also need the
    /// Chapter bundle, and scene bundles that also need backGroundMusic.
    /// </summary>
    private string outUncompressTxt;
    private string outExistTxt;
    private string outSceneTxt;
    private string outConfigSceneTxt;

    /// <summary>
    /// Runs from 0 to 1 while bundles sync; the end of LoadAllAssetBundles forces it to exactly 1,
    /// and Reset returns it to 0.
    /// </summary>
    public float progress;
    /// <summary>
    /// Used for Http mode; VersionNum.xml and "&lt;name&gt;.zip" are appended directly, so the
    /// value must end with a slash.
    /// </summary>
    public string downLoadPathUrl = "http://192.168.1.102:28080/update/";
    /// <summary>
    /// Picks the source for every request: PC reads a file URL under Application.dataPath, Device
    /// uses wwwPathUrl, Http uses downLoadPathUrl.
    /// </summary>
    public AssetBundleDownLoadType downLoadType;

    /// <summary>
    /// When false, Awake skips the sync and marks loading as finished at once.
    /// </summary>
    public bool isAssetbundle;

    /// <summary>
    /// Taken from the inspector if assigned; otherwise Awake loads it from Resources before
    /// anything reads it.
    /// </summary>
    public ServerSetting serverSetting;

    [HideInInspector]
    public bool init;

    [HideInInspector]
    public UIFont CTfont;
    [HideInInspector]
    public UIFont XTfont;

    /// <summary>
    /// Share of progress for one bundle, 1 divided by the number of bundles to sync.
    /// </summary>
    private float add;

    /// <summary>
    /// Open bundles keyed by bundle name. Entries added during sync are the same objects held in
    /// GlobalStaticData.instance.assetBundles.
    /// </summary>
    private Dictionary<string, AssetBundle> assetBundles = new Dictionary<string, AssetBundle>();

    private List<string> allUncompressAssetBundleName = new List<string>();
    /// <summary>
    /// Bundles that stay open for the session: the parameterless Unload skips these names.
    /// </summary>
    private List<string> allLoadAssetBundleName = new List<string>();
    private List<string> allSceneAssetBundleName = new List<string>();
    private List<string> allConfigSceneAssetBundleName = new List<string>();

	/// <summary>
	/// serverSetting must be resolved first, because the language and debug flags below read from
	/// it.
	/// </summary>
	void Awake()
	{
        if (serverSetting == null)
        {
            serverSetting = Resources.Load("ScriptObjects/ServerSetting", typeof(ScriptableObject)) as ServerSetting;
        }

        if (serverSetting.language == languageType.Cantonese)
        {
            CTfont = ResourceManager.instance.Load("Fonts/FT_DaHei", typeof(UIFont)) as UIFont;
            XTfont = ResourceManager.instance.Load("Fonts/FT_XiYuan", typeof(UIFont)) as UIFont;
        }
        Debuger.EnableLog = serverSetting.IsDebug;
        // Keeps the manager alive across scene loads, so its bundle cache survives level changes.
        DontDestroyOnLoad(this.gameObject);
        createPathUrl = Application.dataPath + "!assets/";
        wwwPathUrl = Application.streamingAssetsPath + "/zip/";
        outUncompressTxt = "DataTxt/outUncompress";
        outExistTxt = "DataTxt/outExistTxt";
        outSceneTxt = "DataTxt/outSceneTxt";
        outConfigSceneTxt = "DataTxt/outConfigSceneTxt";

        if (isAssetbundle)
        {
            StartCoroutine(LoadAllAssetBundles());
        }
        else
        {
            progress = 1f;
            init = true;
        }
	}

    /// <summary>
    /// Syncs every bundle named in the uncompress list, one at a time, and yields while each
    /// request downloads. Any download, unpack or version-read failure ends the coroutine early, so
    /// init stays false and progress stops where it was.
    /// </summary>
    IEnumerator LoadAllAssetBundles()
    {
        // Clears Unity's download cache; bundles here are kept as plain files in
        // persistentDataPath instead.
        Caching.CleanCache();
        Debuger.Log("begin ===== " + Time.time);
        allLoadAssetBundleName.Clear();
        allUncompressAssetBundleName.Clear();
        allSceneAssetBundleName.Clear();
        allConfigSceneAssetBundleName.Clear();
        progress = 0;
        WWW www = null;
        if (downLoadType == AssetBundleDownLoadType.PC)
        {
            www = new WWW(string.Format("file://{0}/StreamingAssets/zip/{1}", Application.dataPath, "VersionNum.xml"));
        }
        else if (downLoadType == AssetBundleDownLoadType.Device)
        {
            www = new WWW(string.Format("{0}{1}", wwwPathUrl, "VersionNum.xml"));
        }
        else if (downLoadType == AssetBundleDownLoadType.Http)
        {
            www = new WWW(string.Format("{0}{1}", downLoadPathUrl, "VersionNum.xml"));
        }
        // Polls once per frame until the request completes.
        while (!www.isDone)
        {
            yield return null;
        }
        if (www.error != null)
        {
            Debuger.LogError("读取VersionNum错误");
            www.Dispose();
            yield break;
        }
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(www.text);
        www.Dispose();
        www = null;
        // versionDic comes from the source and curVersionDic from the saved copy. With no saved
        // copy curVersionDic stays empty, so every bundle counts as outdated and is downloaded.
        Dictionary<string, string> versionDic = ToolsMD5.ReadVersionNumFile(doc);
        Dictionary<string, string> curVersionDic = new Dictionary<string, string>();
        if (File.Exists(string.Format("{0}/VersionNum.xml", Application.persistentDataPath)))
        {
            curVersionDic = ToolsMD5.ReadVersionNumFile(string.Format("{0}/VersionNum.xml", Application.persistentDataPath));
        }

        TextAsset textAsset = Resources.Load(outExistTxt) as TextAsset;
        // Blank lines are skipped and entries are trimmed, so a trailing newline or Windows line
        // endings leave no empty or "\r"-suffixed names. The three blocks below repeat this parse
        // for the other lists.
        string[] strs = textAsset.text.Split('\n');
        for (int i = 0; i < strs.Length; ++i)
        {
            if (string.IsNullOrEmpty(strs[i]))
            {
                continue;
            }
            allLoadAssetBundleName.Add(strs[i].Trim());
        }

        textAsset = Resources.Load(outUncompressTxt) as TextAsset;
        strs = textAsset.text.Split('\n');
        for (int i = 0; i < strs.Length; ++i)
        {
            if (string.IsNullOrEmpty(strs[i]))
            {
                continue;
            }
            allUncompressAssetBundleName.Add(strs[i].Trim());
        }

        textAsset = Resources.Load(outSceneTxt) as TextAsset;
        strs = textAsset.text.Split('\n');
        for (int i = 0; i < strs.Length; ++i)
        {
            if (string.IsNullOrEmpty(strs[i]))
            {
                continue;
            }
            allSceneAssetBundleName.Add(strs[i].Trim());
        }

        textAsset = Resources.Load(outConfigSceneTxt) as TextAsset;
        strs = textAsset.text.Split('\n');
        for (int i = 0; i < strs.Length; ++i)
        {
            if (string.IsNullOrEmpty(strs[i]))
            {
                continue;
            }
            allConfigSceneAssetBundleName.Add(strs[i].Trim());
        }
        // Example: 4 bundles give add = 0.25, and each handled bundle, cached or downloaded, adds
        // one share.
        add = 1f / allUncompressAssetBundleName.Count;
        assetBundles.Clear();
        bool isChange = false;
        for (int i = 0; i < allUncompressAssetBundleName.Count; ++i)
        {
            string loadAssetBundleName = allUncompressAssetBundleName[i];
            // True means the bundle file exists and its saved version equals the source's, so the
            // cached file is reused without downloading.
            if (IsNewAssetBundle(loadAssetBundleName, curVersionDic, versionDic))
            {
                if (allLoadAssetBundleName.Contains(loadAssetBundleName))
                {
                    // Reuses a bundle already opened into GlobalStaticData rather than opening the
                    // same file a second time.
                    if (!GlobalStaticData.instance.assetBundles.ContainsKey(loadAssetBundleName))
                    {
                        AssetBundle assetbundle = AssetBundle.CreateFromFile(string.Format("{0}/{1}.assetbundle", Application.persistentDataPath, loadAssetBundleName));
                        GlobalStaticData.instance.assetBundles.Add(loadAssetBundleName, assetbundle);
                    }
                    assetBundles.Add(loadAssetBundleName, GlobalStaticData.instance.assetBundles[loadAssetBundleName]);
                }
                progress += add;
            }
            else
            {
                // Outdated or missing bundle: fetch "<name>.zip" from the same source as the
                // version file.
                if (downLoadType == AssetBundleDownLoadType.PC)
                {
                    www = new WWW(string.Format("file://{0}/StreamingAssets/zip/{1}.zip", Application.dataPath, loadAssetBundleName));
                }
                else if (downLoadType == AssetBundleDownLoadType.Device)
                {
                    www = new WWW(string.Format("{0}{1}.zip", wwwPathUrl, loadAssetBundleName));
                }
                else if (downLoadType == AssetBundleDownLoadType.Http)
                {
                    www = new WWW(string.Format("{0}{1}.zip", downLoadPathUrl, loadAssetBundleName));
                }
                while (!www.isDone)
                {
                    yield return null;
                }
                // A failed download stops the whole sync. The saved VersionNum.xml is replaced
                // only after the loop, so bundles written before the failure still count as
                // outdated next run and are fetched again.
                if (www.error != null)
                {
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        Debuger.LogError("网络连接失败！");
                    }
                    else
                    {
                        Debuger.LogError(loadAssetBundleName);
                        Debuger.LogError("下载失败！");
                    }
                    Debuger.Log(www.error);
                    yield break;
                }

                // The download is gzip data; an empty result counts as a failed unpack and stops
                // the sync.
                byte[] outBytes = FileCompression.GZIPDecompressBytesToBytes(www.bytes);
                if (outBytes.Length == 0)
                {
                    Debuger.LogError(allUncompressAssetBundleName[i] + "解压出错");
                    www.Dispose();
                    yield break;
                }
                www.Dispose();
                www = null;

                bool bo = WriteFile(outBytes, string.Format("{0}/{1}.assetbundle", Application.persistentDataPath, loadAssetBundleName));
                // Retries the write once per frame until it succeeds, logging each failure.
                while (!bo)
                {
                    Debuger.LogError("写入" + loadAssetBundleName + "出错");
                    bo = WriteFile(outBytes, string.Format("{0}/{1}.assetbundle", Application.persistentDataPath, loadAssetBundleName));
                    yield return null;
                }

                if (!curVersionDic.ContainsKey(loadAssetBundleName))
                {
                    curVersionDic.Add(loadAssetBundleName, versionDic[loadAssetBundleName]);
                }
                else
                {
                    curVersionDic[loadAssetBundleName] = versionDic[loadAssetBundleName];
                  
                }
                // Bundles in the preload list are opened from the file just written and registered
                // in both caches.
                if (allLoadAssetBundleName.Contains(loadAssetBundleName))
                {
                    AssetBundle assetbundle = AssetBundle.CreateFromFile(string.Format("{0}/{1}.assetbundle", Application.persistentDataPath, loadAssetBundleName));
                    if (!GlobalStaticData.instance.assetBundles.ContainsKey(loadAssetBundleName))
                    {
                        GlobalStaticData.instance.assetBundles.Add(loadAssetBundleName, assetbundle);
                    }
                    assetBundles.Add(loadAssetBundleName, GlobalStaticData.instance.assetBundles[loadAssetBundleName]);
                }

                // Marks that the saved version file must be replaced once the loop ends.
                isChange = true;
                progress += add;
            }
        }

        // Reached only when every bundle succeeded, because each failure above exits early. It
        // re-reads the source VersionNum.xml and saves its raw bytes as the local copy, so on the
        // next run IsNewAssetBundle matches each unchanged bundle.
        if (isChange)
        {
            if (downLoadType == AssetBundleDownLoadType.PC)
            {
                www = new WWW(string.Format("file://{0}/StreamingAssets/zip/{1}", Application.dataPath, "VersionNum.xml"));
            }
            else if (downLoadType == AssetBundleDownLoadType.Device)
            {
                www = new WWW(string.Format("{0}{1}", wwwPathUrl, "VersionNum.xml"));
            }
            else if (downLoadType == AssetBundleDownLoadType.Http)
            {
                www = new WWW(string.Format("{0}{1}", downLoadPathUrl, "VersionNum.xml"));
            }
            while (!www.isDone)
            {
                yield return null;
            }
            if (www.error != null)
            {
                Debuger.LogError("写入VersionNum错误");
            }
            WriteFile(www.bytes, string.Format("{0}/VersionNum.xml", Application.persistentDataPath));
        }
        // Summed float shares can land slightly above 1, so progress is clamped.
        progress = Mathf.Min(1f, progress);

        float curTime = Time.realtimeSinceStartup;
        // Eases progress to 1 over about half a second of real time: t = elapsed/0.5, so at 0.25 s
        // a progress of 0.8 becomes lerp(0.8, 1, 0.5) = 0.9. Once t reaches 1, progress hits 1 and
        // the loop ends.
        while (Mathf.Abs(1 - progress) > 0.001f)
        {
            yield return null;
            progress = Mathf.Lerp(progress, 1f, (Time.realtimeSinceStartup - curTime) / 0.5f);
        }
        progress = 1f;
        
        Debuger.Log("end ===== " + Time.time);

        init = true;
        
    }

    /// <summary>
    /// Returns true only when the bundle file exists and both dictionaries hold the same version
    /// string for the name. A name missing from either dictionary gives false, which triggers a
    /// download.
    /// </summary>
    private bool IsNewAssetBundle(string assetbundleName, Dictionary<string, string> curDic, Dictionary<string, string> newDic)
    {
        if (!File.Exists(string.Format("{0}/{1}.assetbundle", Application.persistentDataPath, assetbundleName)))
        {
            return false;
        }
        if (curDic.ContainsKey(assetbundleName) && newDic.ContainsKey(assetbundleName) && curDic[assetbundleName] == newDic[assetbundleName])
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// FileMode.Create makes or overwrites the whole file. Any exception during open or write
    /// returns false, and the stream is closed in finally either way.
    /// </summary>
    bool WriteFile(byte[] pReadByte, string fileName)
    {
        FileStream pFileStream = null;
        try
        {
            pFileStream = File.Open(fileName, FileMode.Create);
            pFileStream.Write(pReadByte, 0, pReadByte.Length);
        }
        catch
        {
            return false;
        }
        finally
        {
            if (pFileStream != null)
            {
                pFileStream.Close();
                pFileStream = null;
            }
        }
        return true;
    }

    public Object LoadPrefab(string prefabName, System.Type type, bool isAddtional = false)
    {
        string prefabName2 = string.Empty;
        string prefabName3 = string.Empty;
        // Resolves three names from the converted name. Example: "A.B.C" gives prefabName2
        // "A.B.allPrefab" as the shared group bundle and prefabName3 "C" as the asset inside it. A
        // name with no dot uses itself for all three.
        prefabName = Tools.ConvertToAssetBundleName(prefabName);
        if (prefabName.LastIndexOf('.') == -1)
        {
            prefabName2 = prefabName3 = prefabName;
        }
        else
        {
            prefabName2 = prefabName.Substring(0, prefabName.LastIndexOf('.')) + ".allPrefab";
            prefabName3 = prefabName.Substring(prefabName.LastIndexOf('.') + 1);
        }
        // Player names map to a bundle named after the last segment minus its last two characters:
        // "Roles.Players.hero01" gives bundle "Roles.Players.hero".
        if (prefabName.StartsWith("Roles.Players"))
        {
            prefabName2 = prefabName.Substring(0, prefabName.LastIndexOf('.')) + "."+prefabName3.Substring(0, prefabName3.Length-2);
        }
        // Show-player names drop five leading and two trailing characters of the last segment:
        // "Roles.ShowPlayers.abcdehero01" gives "Roles.Players.hero".
        if (prefabName.StartsWith("Roles.ShowPlayers"))
        {
            prefabName2 = "Roles.Players."+prefabName3.Substring(5,prefabName3.Length-7);
        }

        AssetBundle ab = null;
        string prefabPath = string.Format("{0}/{1}.assetbundle", Application.persistentDataPath, prefabName);
        string prefabPath2 = string.Format("{0}/{1}.assetbundle", Application.persistentDataPath, prefabName2);
        // An open bundle under the exact name wins over the group bundle.
        if (assetBundles.ContainsKey(prefabName))
        {
            ab = assetBundles[prefabName];
        }
        else if (assetBundles.ContainsKey(prefabName2))
        {
            ab = assetBundles[prefabName2];
        }
        Object obj = null;
        if (ab != null)
        {
            // With isAddtional, an already open bundle only needs to be present, so nothing is
            // loaded and null is returned.
            if (isAddtional)
            {
                return obj;
            }
            // If the open bundle lacks the asset, control falls through to the file checks below.
            if (ab.Contains(prefabName3))
            {
                obj = ab.Load(prefabName3, type);
                return obj;
            }
        }

        // No bundle file under either name: the asset cannot be loaded, so null is returned.
        if (!File.Exists(prefabPath2) && !File.Exists(prefabPath))
        {
            return null;
        }
        
       
        // The file under the exact name is preferred over the group file. The opened bundle is
        // cached under the name used, so later calls hit the cache.
        if (File.Exists(prefabPath))
        {
            ab = AssetBundle.CreateFromFile(prefabPath);
            if (!isAddtional)
            {
                obj = ab.Load(prefabName3, type);
            }
            if (!assetBundles.ContainsKey(prefabName))
            {
                assetBundles.Add(prefabName, ab);
            }
        }
        else if (File.Exists(prefabPath2))
        {
            Debuger.Log(prefabPath2);
            ab = AssetBundle.CreateFromFile(prefabPath2);
            if (!isAddtional)
            {
                obj = ab.Load(prefabName3, type);
            }
            if (!assetBundles.ContainsKey(prefabName2))
            {
                assetBundles.Add(prefabName2, ab);
            }
        }
        return obj;
    }

    /// <summary>
    /// Acts only on names in the two scene lists. Besides the scene's own bundle it releases the
    /// companion Chapter or backGroundMusic bundle that LoadScene opened for it.
    /// </summary>
    public void UnLoadScene(string sceneName)
    {
        if (!allSceneAssetBundleName.Contains(sceneName) && !allConfigSceneAssetBundleName.Contains(sceneName))
        {
            return;
        }
        Unload(sceneName);
        if (allSceneAssetBundleName.Contains(sceneName))
        {
            Unload("Chapter");
        }
        if (allConfigSceneAssetBundleName.Contains(sceneName))
        {
            Unload("backGroundMusic");
        }
    }

    /// <summary>
    /// Companion bundles are opened first with isAddtional, so no asset is loaded from them. Then
    /// the asset named by the scene name is loaded from the scene bundle and the result is
    /// discarded.
    /// </summary>
    public void LoadScene(string sceneName)
    {
        if (!allSceneAssetBundleName.Contains(sceneName) && !allConfigSceneAssetBundleName.Contains(sceneName))
        {
            return;
        }
        if (allSceneAssetBundleName.Contains(sceneName))
        {
            LoadPrefab("Chapter", typeof(Object),true);
        }

        if (allConfigSceneAssetBundleName.Contains(sceneName))
        {
            LoadPrefab("backGroundMusic", typeof(Object), true);
        }
        LoadPrefab(sceneName, typeof(Object));
    }

    /// <summary>
    /// Same name resolution and cache lookup as LoadPrefab, but it returns an AssetBundleRequest.
    /// The result is null when isAddtional is set or when no bundle file exists.
    /// </summary>
    public AssetBundleRequest LoadPrefabAysnc(string prefabName, System.Type type, bool isAddtional = false)
    {
        string prefabName2 = string.Empty;
        string prefabName3 = string.Empty;
        prefabName = Tools.ConvertToAssetBundleName(prefabName);
        if (prefabName.LastIndexOf('.') == -1)
        {
            prefabName2 = prefabName3 = prefabName;
        }
        else
        {
            prefabName2 = prefabName.Substring(0, prefabName.LastIndexOf('.')) + ".allPrefab";
            prefabName3 = prefabName.Substring(prefabName.LastIndexOf('.') + 1);
        }
        if (prefabName.StartsWith("Roles.Players"))
        {
            prefabName2 = prefabName.Substring(0, prefabName.LastIndexOf('.')) + "." + prefabName3.Substring(0, prefabName3.Length - 2);
        }
        if (prefabName.StartsWith("Roles.ShowPlayers"))
        {
            prefabName2 = "Roles.Players." + prefabName3.Substring(5, prefabName3.Length - 7);
        }
        AssetBundle ab = null;
        string prefabPath = string.Format("{0}/{1}.assetbundle", Application.persistentDataPath, prefabName);
        string prefabPath2 = string.Format("{0}/{1}.assetbundle", Application.persistentDataPath, prefabName2);
        if (assetBundles.ContainsKey(prefabName))
        {
            ab = assetBundles[prefabName];
        }
        else if (assetBundles.ContainsKey(prefabName2))
        {
            ab = assetBundles[prefabName2];
        }
        AssetBundleRequest obj = null;
        if (ab != null)
        {
            if (isAddtional)
            {
                return obj;
            }
            if (ab.Contains(prefabName3))
            {
                obj = ab.LoadAsync(prefabName3, type);
                return obj;
            }
        }

        if (!File.Exists(prefabPath2) && !File.Exists(prefabPath))
        {
            return null;
        }

        if (File.Exists(prefabPath))
        {
            ab = AssetBundle.CreateFromFile(prefabPath);
            if (!isAddtional)
            {
                obj = ab.LoadAsync(prefabName3, type);
            }
            if (!assetBundles.ContainsKey(prefabName))
            {
                assetBundles.Add(prefabName, ab);
            }
        }
        else if (File.Exists(prefabPath2))
        {
            ab = AssetBundle.CreateFromFile(prefabPath2);
            if (!isAddtional)
            {
                obj = ab.LoadAsync(prefabName3, type);
            }
            if (!assetBundles.ContainsKey(prefabName2))
            {
                assetBundles.Add(prefabName2, ab);
            }
        }
        return obj;
    }

    public void Unload(string unloadStr)
    {
        unloadStr = Tools.ConvertToAssetBundleName(unloadStr);
        // Player, show-player and AIModel bundles are never released here and stay cached.
        if (unloadStr.StartsWith("Roles.Players")
            || unloadStr.StartsWith("AIModel")
            || unloadStr.StartsWith("Roles.ShowPlayers"))
        {
            return;
        }
        if (assetBundles.ContainsKey(unloadStr))
        {
            // Unload(false) closes the bundle but leaves assets already loaded from it in memory.
            assetBundles[unloadStr].Unload(false);
            assetBundles.Remove(unloadStr);
        }
    }

    /// <summary>
    /// Releases every cached bundle except those in the preload list, then frees unused assets and
    /// runs a garbage collection.
    /// </summary>
    public void Unload()
    {
        List<string> unloadStr = new List<string>();
        // Names are collected first because removing keys while enumerating the dictionary would
        // break the enumeration.
        foreach (string str in assetBundles.Keys)
        {
            if (!allLoadAssetBundleName.Contains(str))
            {
                unloadStr.Add(str);
            }
        }
        for (int i = 0; i < unloadStr.Count; ++i)
        {
            Debuger.Log("Unload Finish " + unloadStr[i]);
            assetBundles[unloadStr[i]].Unload(false);
            assetBundles.Remove(unloadStr[i]);
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Unrelated to bundles: instantiates the prefab "UI/&lt;sceneName&gt;" through ResourceManager
    /// under parent and keeps the prefab's name. It then resets local position, rotation and scale,
    /// so the copy sits at the parent's origin.
    /// </summary>
    public void LoadLevel(string sceneName, Transform parent = null)
    {
       Object tmpPrefab = ResourceManager.instance.Load("UI/" + sceneName, typeof(GameObject)) as GameObject;
       GameObject pageMain = Object.Instantiate(tmpPrefab) as GameObject;
       pageMain.name = tmpPrefab.name;
       pageMain.transform.parent = parent;
       pageMain.transform.localScale = Vector3.one;
       pageMain.transform.localPosition = Vector3.zero;
       pageMain.transform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Like the parameterless Unload but also releases preloaded bundles; the entries in
    /// GlobalStaticData.instance.assetBundles are left as they are.
    /// </summary>
    public void UnloadAll()
    {
        List<string> unloadStr = new List<string>();
        foreach (string str in assetBundles.Keys)
        {
            unloadStr.Add(str);
        }
        for (int i = 0; i < unloadStr.Count; ++i)
        {
            Debuger.Log("Unload Finish " + unloadStr[i]);
            assetBundles[unloadStr[i]].Unload(false);
            assetBundles.Remove(unloadStr[i]);
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Only clears the progress and init flags; it does not start a new sync.
    /// </summary>
    public void Reset()
    {
        progress = 0;
        init = false;
    }
    /// <summary>
    /// On destruction, releases the non-preloaded bundles and loads the scene named "FanChenmi".
    /// </summary>
    void OnDestroy()
    {
        Unload();
        Application.LoadLevel("FanChenmi");
    }
}
