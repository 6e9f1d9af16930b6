/*
 * Shows a texture-type tutorial step as a prefab under prefabParent and closes the step on click.
 * Init reads the step's typeID and its tipPosition column, which is three comma-separated numbers.
 * It moves prefabParent to that local position, then loads the typeID prefab and attaches an
 * instance with a reset local transform. OnClick hides the panel through TeachLobbyControl and
 * then closes the step stored by Init.
 */
using UnityEngine;

/// <summary>
/// 教程中的贴图界面
/// </summary>
public class TeachPrefab : MonoBehaviour {
    /// <summary>
    /// 界面父容器
    /// </summary>
    public GameObject prefabParent;
    /// <summary>
    /// 引导id
    /// </summary>
    public string stepID;
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(string stepID)
    {
        // stepID is stored here because OnClick needs it later to close the right step.
        this.stepID = stepID;
        string typeID = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepID, TeachKey.typeID);
        string vector = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepID, TeachKey.tipPosition);
        // tipPosition is read as "x,y,z"; for example "0,120,0" gives local position (0, 120, 0).
        float x = float.Parse(vector.Split(new char[] { ',' })[0]);
        float y = float.Parse(vector.Split(new char[] { ',' })[1]);
        float z = float.Parse(vector.Split(new char[] { ',' })[2]);
        Vector3 position = new Vector3(x, y, z);
        // The position is applied even when typeID turns out to be empty.
        prefabParent.transform.localPosition = position;
        if (!string.IsNullOrEmpty(typeID)) {
            string path = string.Empty;
            // "pvpteam1" loads from "UI/", "equipment1" and "equipment2" load from "Prefabs/", and
            // every other id loads from "Teach/".
            if (typeID == "pvpteam1") {
                path = "UI/" + typeID;
            }else if (typeID == "equipment1" || typeID == "equipment2")
            {
                path = "Prefabs/" + typeID;
            }            
            else {
                path = "Teach/" + typeID;
            }
            GameObject item = MonoSingleton<ResourceManager>.instance.Load(path, typeof(GameObject)) as GameObject;
            GameObject cooldHero = Instantiate(item) as GameObject;
            MonoSingleton<AssetBundleLoadMgr>.instance.Unload(path);
            // The instance is parented first, then its local position, scale and rotation are
            // reset, so it sits exactly at prefabParent.
            cooldHero.transform.parent = prefabParent.transform;
            cooldHero.transform.localPosition = Vector3.zero;
            cooldHero.transform.localScale = Vector3.one;
            cooldHero.transform.localRotation = Quaternion.identity;
        }
        else {
            Debuger.LogError("TeachTexture不存在:" + stepID);
        }
    }

    public void OnClick()
    {
        // The panel is hidden before CloseStep runs, so nothing stays visible while the close
        // broadcast and any auto-next step are handled.
        MonoSingleton<TeachLobbyControl>.instance.ShowTeachPrefab(false, null);
        MonoSingleton<TeachManager>.instance.CloseStep(this.stepID);
    }

}
