/*
 * Spawns a row of star sprites under this object once Number becomes non-zero. Number is checked
 * every Update, so it can be set after Start. The Controller flag then stops any further spawning.
 */
using UnityEngine;
/// <summary>
/// 控制星星的显示数量
/// </summary>
public class ControllerStars : MonoBehaviour
{
    public int Number;//赋值数量
    public int RoleIndex; //第几个父物体
    bool Controller = true;


    void Start ()
    {}

    void Update ()
    {
        if (Number != 0)
        {
            if (Controller)
            {
                for (int i = 0; i < Number; i++)
                {
                    CopyStar(i + 1);
                }
                // This is set even when Number is negative and the loop did not run, so nothing
                // spawns after that.
                Controller = false;
            }
        }
    }

    /// <summary>
    /// The world x is Numbers * 0.05 + 0.55 * RoleIndex - 1.66. For example, RoleIndex 2 and star 1
    /// give 0.05 + 1.1 - 1.66 = -0.51, and each further star moves 0.05 to the right. Position is
    /// set in world space after parenting, with y fixed at 0.55.
    /// </summary>
    void CopyStar(int Numbers)
    {
        GameObject StarPrefab = MonoSingleton<ResourceManager>.instance.Load("UI/Prefab/team/Sprite (star)", typeof(GameObject), false,false) as GameObject;
        if (StarPrefab != null)
        {
            GameObject temp = GameObject.Instantiate(StarPrefab, new Vector3(0, 0, 0), StarPrefab.transform.rotation) as GameObject;
            MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/Prefab/team/Sprite (star)");
            temp.transform.parent = this.transform;
            temp.name = "Sprite(star)";
            temp.transform.position = new Vector3(Numbers * 0.05f + 0.55f * RoleIndex - 1.66f, 0.55f, 0);
            temp.transform.localScale = new Vector3(1,1,1);
        }
    }
}
