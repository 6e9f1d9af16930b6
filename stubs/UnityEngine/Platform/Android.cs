// Stand-in for Unity's Java bridge (AndroidJavaObject/AndroidJavaClass) and Microphone: no Java VM or microphone here; calls go to a Java-side stand-in if one is set, else are logged and answer defaults.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string javaName;

        internal AndroidJavaObject(string className) { javaName = className; }

        /// <summary>A Java-side stand-in (e.g. a vendor SDK's) may take the calls: (object name, method, args).</summary>
        public static Action<string, string, object[]> javaSide;

        public void Call(string methodName, params object[] args)
        {
            if (javaSide != null) { javaSide(javaName, methodName, args); return; }
            Debug.Log("AndroidJavaObject " + javaName + "." + methodName + ": no Java VM, call ignored");
        }

        /// <summary>An object-typed static answers a handle to nothing; other types answer their default.</summary>
        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("AndroidJavaObject " + javaName + "." + fieldName + ": no Java VM");
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(javaName + "." + fieldName);
            return default(T);
        }

        public IntPtr GetRawObject() { return IntPtr.Zero; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class Microphone
    {
        /// <summary>No recording device: the clip is blank.</summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            Debug.Log("Microphone.Start " + deviceName + ": no device, blank clip");
            return Resources.Blank<AudioClip>("Microphone");
        }
    }

    public static class Caching
    {
        /// <summary>Bundles are plain files; there is no download cache to clean.</summary>
        public static bool CleanCache() { return true; }
    }
}
