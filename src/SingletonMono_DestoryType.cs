/*
 * Same lazy creation without DontDestroyOnLoad. The created object is destroyed when a new scene
 * replaces the current one, and the next Instance read then recreates it.
 */
using UnityEngine;

public class SingletonMono_DestoryType<T> : MonoBehaviour where T:Component
{
    private static T instance;
    public static T Instance
    {
        get
        {
            if (null == instance)
            {
                CreateSingleton();
            }
            return instance;
        }
    }
    private static void CreateSingleton()
    {
        string typeName = typeof(T).ToString();
        instance = new GameObject(typeName).AddComponent<T>();
    }
}
