/*
 * Starts a chain lightning from this object toward targetAI. It picks the beam prefab, a bare
 * object or HitEffect in the same way ChainLightning does, and spawns the first link with a cloned
 * ChainData. That link's HitTarget is flagged as the first hit, so it does not apply the hit
 * through the caster's skill manager.
 */
using UnityEngine;
/// <summary>
/// 播放闪电链，用于召唤师
/// </summary>
public class FireChainLightning : MonoBehaviour
{
    public ChainData chainData;
    public AI currentAI;
    public AI targetAI;
    public Vector3 Pos;
    public bool HasChainLightEffect;
    public GameObject HitEffect;
    public AudioClip BehitedSound;

    public void BeginEffect()
    {
        float range = chainData.range;
        if (targetAI == null)
        {
            return;
        }
        GameObject lightningPrefab = null;

        // This clears the list that every clone of this ChainData will share, so targets struck in
        // an earlier cast can be struck again.
        chainData.hitTargets.Clear();
        chainData.hitterObject = this.gameObject;
        if (HasChainLightEffect)
        {
            lightningPrefab = MonoSingleton<ResourceManager>.instance.Load("FX/ChainLightning", typeof(GameObject)) as GameObject;
        }
        else if (this.HitEffect == null)
        {
            lightningPrefab = new GameObject();
        }
        else
        {
            lightningPrefab = this.HitEffect;
        }
        GameObject lightning = Instantiate(lightningPrefab) as GameObject;
        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("FX/ChainLightning");
        ChainLightning chainLightning = lightning.GetComponent<ChainLightning>();
        if (chainLightning == null)
        {
            chainLightning = lightning.AddComponent<ChainLightning>();
        }
        ChainData _chainData = this.chainData.Clone() as ChainData;

        chainLightning.chainData = _chainData;
        chainLightning.BehitedSound = this.BehitedSound;
        chainLightning.HitTarget(base.gameObject, targetAI,currentAI,true);
        chainLightning.posOffset = Pos;
        chainLightning.CurrentAI = this.currentAI;
        chainLightning.HitEffect = this.HitEffect;
        chainLightning.HasChainLightEffect = HasChainLightEffect;
    }
}
