/*
 * Holds static per-process login and page state and a per-instance asset bundle dictionary; the
 * singleton's GameObject survives scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalStaticData : MonoSingleton<GlobalStaticData>
{
    public static string previousPageName = string.Empty;

    public static bool isSendStartChatText = false;

    public static Dictionary<string, bool> pagePayActivityCheckIsFristSgin = new Dictionary<string, bool>();

    [System.NonSerialized]
    public bool isFirstLogin = true;

    public Dictionary<string, AssetBundle> assetBundles = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// Empties the per-page flags so each new login starts with none recorded.
    /// </summary>
    public static void LoginInit()
    {
        pagePayActivityCheckIsFristSgin.Clear();
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    protected override void OnRelease()
    {
        base.OnRelease();
    }
}
