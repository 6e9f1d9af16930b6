/*
 * On Awake, adds a red-point marker as a child object and binds its visibility to the path
 * IsCanUseMedic.
 */
using UnityEngine;

public class initRedPoint : MonoBehaviour
{
    GameObject redPoint;
    NguiVisibilityBinding isVisitBanding;
    void Awake()
    {
        GameObject gameObjectRed = MonoSingleton<ResourceManager>.instance.Load("UI/redPoint", typeof(GameObject), false, false) as GameObject;
        redPoint = Instantiate(gameObjectRed) as GameObject;
        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/redPoint");
        // Assigning transform.parent keeps the world position, so the local position is reset
        // afterward to place the marker at the parent's origin.
        redPoint.transform.parent = transform;
        redPoint.transform.localPosition = Vector3.zero;
        isVisitBanding = redPoint.AddComponent<NguiVisibilityBinding>();
        isVisitBanding.Path = "IsCanUseMedic";
    }

}
