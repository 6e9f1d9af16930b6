/*
 * Lazily creates one persistent instance of T for each closed generic type. The first Instance
 * read makes a GameObject named after T's type name, adds T to it and marks it DontDestroyOnLoad.
 * IsCreated checks without creating.
 */
using UnityEngine;

public class SingletonMono<T> : MonoBehaviour where T : Component
{
    private static T instance;
    public static T Instance
    {
        get {
            if (null == instance) {
                CreateSingleton();
            }
            return instance;
        }
    }
    private static void CreateSingleton() {
        string typeName = typeof(T).ToString();
        instance =  new GameObject(typeName).AddComponent<T>();
        if (null != instance) DontDestroyOnLoad(GameObject.Find(typeName));
    }
    public static bool IsCreated(){
        return instance != null;
    }
}
