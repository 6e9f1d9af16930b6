/*
 * Attaches a check-area effect to one AI and shows or hides it as that monster's target changes.
 * Start loads "Prefabs/e_area.prefab", spawns it at the AI's root pose and unloads the asset, so
 * CurrentAI must be assigned before Start runs. Each Update the effect follows the AI. A living
 * monster that targets a Player hides the effect. When it has no Player target and
 * IsShowCheckAreaEffect is set, the effect is shown and the flag is consumed. When hp falls to 0
 * or less, both the effect and this component are destroyed.
 */
using UnityEngine;
public class ControllerShowCheckArea : MonoBehaviour
{
    public AI CurrentAI;
    bool StopEffect = true;
    GameObject EffectGo;


	void Start ()
	{
		GameObject PointerPrefab = MonoSingleton<ResourceManager>.instance.Load("Prefabs/e_area.prefab", typeof(GameObject), false, false) as GameObject;
		if (PointerPrefab != null)
		{
            EffectGo = GameObject.Instantiate(PointerPrefab, CurrentAI.GetRootGameObject().transform.position, CurrentAI.GetRootGameObject().transform.rotation) as GameObject;
			MonoSingleton<AssetBundleLoadMgr>.instance.Unload("Prefabs/e_area.prefab");
		}
	}
	
	void Update ()
	{
        if (EffectGo != null && CurrentAI != null)
        {
            EffectGo.transform.position = CurrentAI.GetRootGameObject().transform.position;
            EffectGo.transform.rotation = CurrentAI.GetRootGameObject().transform.rotation;
        }
        if (CurrentAI != null && CurrentAI.GetRootGameObject().tag == "Monster")
        {
            if (CurrentAI._targetObject != null && CurrentAI._targetObject.tag == "Player")
            {
                // StopEffect makes the hide happen once per show. The show path below sets
                // StopEffect back to true, so the next player lock hides the effect again.
                if (CurrentAI.status.hp > 0 && StopEffect)
                {
                    if (EffectGo != null)
                    {
                        EffectGo.SetActive(false);
                    }
                    StopEffect = false;
                }
            }
        }
        if (CurrentAI != null && CurrentAI.GetRootGameObject().tag == "Monster")
        {
            if (CurrentAI._targetObject == null || CurrentAI._targetObject.tag != "Player")
            {
                if (CurrentAI.status.hp > 0 && CurrentAI.IsShowCheckAreaEffect)
                {
                    if (EffectGo != null)
                    {
                        EffectGo.SetActive(true);
                    }
                    StopEffect = false;
                    // Clearing the flag means the effect is shown only once for each time another
                    // component raises IsShowCheckAreaEffect. The net result of the two StopEffect
                    // writes is true.
                    CurrentAI.IsShowCheckAreaEffect = false;
                    StopEffect = true;
                }
            }
        }
        if (CurrentAI != null && CurrentAI.status.hp <= 0)
        {
            if (EffectGo != null)
            {
                Destroy(EffectGo);
            }
            Destroy(this);
        }
	}
}
