/*
 * Lazily resolves the single component of type T: the instance getter reuses the cached one,
 * otherwise finds one in the scene, otherwise creates a GameObject named after T plus " Temp".
 * IsExist only reads the cache, so it stays false until something reads instance. OnDestroy runs
 * OnRelease and clears the cache, so the next access searches again.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : Component
{
    private static T _instance;
    public static T instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).ToString() + " Temp").AddComponent<T>();
                }
            }
            return _instance;
        }
    }

    void OnEnable()
    {
        if (MonoSingleton<T>.instance)
        {

        }
    }

    static void CreateSingleton()
    {
        string name = typeof(T).ToString();
        _instance = new GameObject(name).AddComponent<T>();

        if (null != _instance)
        {
            DontDestroyOnLoad(GameObject.Find(name));
        }
    }

    public static bool IsExist()
    {
        return _instance != null;
    }

    void OnDestroy()
    {
        OnRelease();
        _instance = null;
    }
    protected virtual void OnRelease()
    {
    }
}
