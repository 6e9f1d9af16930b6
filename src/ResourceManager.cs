/*
 * Loads Unity assets by path and caches them in one dictionary shared by the synchronous and
 * asynchronous paths. Each load tries the Resources folder first and falls back to
 * AssetBundleLoadMgr. Only non-null results are cached. Clear keeps the paths flagged noClear,
 * drops the rest and unloads bundles. The asynchronous path returns an AysnResource handle at
 * once, and a coroutine fills in its progress, asset and isDone. A separate coroutine fetches text
 * through WWW and hands it to a callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class ResourceManager : MonoSingleton<ResourceManager>
{
    public float percentOfPage = 0f;
    public float percentOfHero = 0f;
    Dictionary<string, UnityEngine.Object> pathPrefab = new Dictionary<string, UnityEngine.Object>(); // 路径+资源

    /// <summary>
    /// Keys cached so far, kept in step with pathPrefab: each cache insert adds one and Clear
    /// removes the dropped ones.
    /// </summary>
    public List<string> pathNames = new List<string>();
    /// <summary>
    /// Paths exempt from Clear. A path is added only when it is first loaded with noClear, so a
    /// later cache hit with noClear true does not protect it.
    /// </summary>
    public List<string> noClearNames = new List<string>();

    #region MonoBehaviour接口
    void Awake()
    {
    }

    // 初始化
    void Start()
    {
    }
    #endregion
    #region 加载接口

    // 加载资源
    public UnityEngine.Object Load(string path, Type type, bool noClear = false, bool isAddtional = false)
    {
        // A cache hit returns at once and ignores type, noClear and isAddtional.
        if (pathPrefab.ContainsKey(path))
        {
            return pathPrefab[path];
        }
        UnityEngine.Object ab = UnityEngine.Resources.Load(path, type);
        if (ab == null)
        {
            ab = AssetBundleLoadMgr.instance.LoadPrefab(path, type, isAddtional);
        }
        // A null result is not cached, so the next call for that path tries both sources again.
        if (ab != null)
        {
            pathPrefab.Add(path, ab);
            pathNames.Add(path);
            if (noClear)
                noClearNames.Add(path);
        }
        return ab;
    }

    // 异步加载资源
    public AysnResource LoadAysnc(string path, Type type, bool noClear = false, bool isAddtional = false)
    {
        // The handle is returned before loading finishes; callers poll isDone and then read asset,
        // which stays null if neither source has the asset.
        AysnResource ar = new AysnResource();
        StartCoroutine(LoadAysnc_ienum(path, type, ar, noClear, isAddtional));
        return ar;
    }

    IEnumerator LoadAysnc_ienum(string path, Type type, AysnResource aysn, bool noClear, bool isAddtional = false)
    {
        // 包括场景的任意资源
        if (pathPrefab.ContainsKey(path))
        {
            aysn.asset = pathPrefab[path];
            aysn.progress = 1;
            aysn.isDone = true;
            yield break;
        }

        // 加载资源Prefab
        UnityEngine.Object prefab = null;
        if (prefab == null)
        {
            ResourceRequest request = UnityEngine.Resources.LoadAsync(path, type);
            while (!request.isDone)
            {
                aysn.progress = request.progress;
                yield return null;
            }
            // Only a finished request whose asset is non-null is treated as found in Resources;
            // otherwise the asset bundle path is used.
            if (request.asset != null)
            {
                while (!request.isDone)
                {
                    aysn.progress = request.progress;
                    yield return null;
                }
                aysn.isDone = true;
                aysn.asset = request.asset;
                prefab = aysn.asset;
            }
            else
            {
                AssetBundleRequest aysnRequest = AssetBundleLoadMgr.instance.LoadPrefabAysnc(path, type, isAddtional);
                // When no bundle request is made, the handle is marked done with a null asset.
                if (aysnRequest != null)
                {
                    while (!aysnRequest.isDone)
                    {
                        aysn.progress = aysnRequest.progress;
                        yield return null;
                    }
                    aysn.isDone = true;
                    aysn.asset = aysnRequest.asset;
                    prefab = aysn.asset;
                }
                else
                {
                    aysn.isDone = true;
                }
            }
        }
        if (prefab != null)
        {
            pathPrefab.Add(path, prefab);
            pathNames.Add(path);
            if (noClear)
                noClearNames.Add(path);
        }
    }

    protected override void OnRelease()
    {
        pathPrefab = null;
    }


    #endregion

    #region 卸载接口

    // 清除缓存
    public System.Collections.IEnumerator Clear()
    {
        List<string> pathList = new List<string>();
        // Keys are copied first because removing entries while enumerating the dictionary's Keys
        // would throw.
        foreach (string key in pathPrefab.Keys)
        {
            pathList.Add(key);
        }
        foreach (string path in pathList)
        {
            if (!noClearNames.Contains(path))
            {
                pathPrefab.Remove(path);
                pathNames.Remove(path);
            }
        }
        // After trimming, the progress fields are reset and bundles unloaded. Clear finishes only
        // after the Unload coroutine, which waits one frame.
        percentOfPage = 0f;
        percentOfHero = 0f;

        AssetBundleLoadMgr.instance.Unload();

        yield return StartCoroutine(Unload());
    }

    // 释放资源
    public System.Collections.IEnumerator Unload()
    {
        yield return null;
    }
    #endregion

    #region Load脚本公式表

    public void StartLoadScriptsConfig(string assetName, Action<string> _finish)
    {
        StartCoroutine(LoadScriptsConfig(assetName, _finish));
    }

    /// <summary>
    /// Fetches assetName as a URL and polls on each fixed update until done. The callback gets the
    /// text on success, or an empty string after a logged error. The request is disposed after the
    /// callback returns.
    /// </summary>
    private IEnumerator LoadScriptsConfig(string assetName, Action<string> _finish)
    {
        string scriptsConfig = string.Empty;
        string path = string.Empty + assetName;
        Debug.Log("path:" + path);

        WWW www = new WWW(path);
        while (www == null || !www.isDone)
        {
            yield return new WaitForFixedUpdate();
        }

        if (www != null && www.isDone && string.IsNullOrEmpty(www.error))
        {
            scriptsConfig = www.text;

            Debug.Log("text:" + www.text);
        }
        else
        {
            Debug.LogError("资源加载失败:" + path + " " + www.error);
        }

        if (_finish != null)
        {
            _finish(scriptsConfig);
        }

        www.Dispose();
        www = null;
    }
    #endregion
}

// 异步加载资源
public class AysnResource : YieldInstruction
{
    /// <summary>
    /// Progress tracks whichever request is active; isDone and asset are set together when it ends,
    /// and asset stays null when nothing was found.
    /// </summary>
    public float progress;
    public bool isDone;
    public UnityEngine.Object asset;

    public AysnResource()
    {
        progress = 0.0f;
        isDone = false;
        asset = null;
    }
}
