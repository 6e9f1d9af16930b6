/*
 * Copies a string to the clipboard through the current Android activity's CopyText method, then
 * reports the outcome once to a stored callback as a success or failure message.
 */
using UnityEngine;

public class PlatformTools : DataSingleton<PlatformTools>
{
    public delegate void CallBack(string str);

    CallBack copyCallBack;

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    public void CopyText(string str, CallBack callback)
    {
        AndroidJavaClass c = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject o = c.GetStatic<AndroidJavaObject>("currentActivity");
        o.Call("CopyText", str);
        // Only one callback is held, so a second CopyText call made before a result arrives
        // replaces the first callback.
        copyCallBack = callback;
    }

    public void CopyTextCallBack(string str)
    {
        if (copyCallBack != null) {
            if (str == "0") {
                copyCallBack("复制到粘贴板成功！");
            } else {
                copyCallBack("复制到粘贴板失败！");
            }
            copyCallBack = null;
        }
    }
}
