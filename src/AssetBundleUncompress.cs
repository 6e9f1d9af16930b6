/*
 * Forces a full-screen resolution 1280 pixels wide that keeps the device aspect ratio, hides the
 * uncompress object, waits each frame until the asset bundle loader reports init, then loads the
 * InitData level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssetBundleUncompress : MonoBehaviour
{
    public GameObject uncompress;

    public UILabel hint;

    IEnumerator Start()
    {
        Debug.Log("unity3d AssetBundleUncompress Start");
        // Height is scaled by the same ratio as width; a 1920x1080 screen gives ratio 0.667 and a
        // 1280x720 resolution.
        float ratio = 1280f / Screen.width;
        float height = ratio * Screen.height;
        Screen.SetResolution(1280, (int) height, true);

        uncompress.SetActive(false);
        while (!AssetBundleLoadMgr.instance.init)
        {
            yield return null;
        }
        AssetBundleLoadMgr.instance.LoadLevel("InitData", null);
    }
}
