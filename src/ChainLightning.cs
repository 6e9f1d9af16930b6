/*
 * Draws one link of a chain lightning and spawns the next. HitTarget records the struck AI, spends
 * one from leftCount, adds it to hitTargets, may play a hit sound and may apply the hit through
 * the caster. After nextHitInterval, NextHit picks the nearest living, unstruck AI within range of
 * the struck one and spawns another link with a cloned ChainData. Because the clones share one
 * hitTargets list, every link sees the same struck set. DelayDestroy fades the sprites and removes
 * the object after remainTime, while Update keeps the link placed between start and end.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// 闪电链
/// </summary>
public class ChainLightning : MonoBehaviour
{
    private float changeInteval = 0.05f;
    /// <summary>
    /// Vertical offset added to the end point that the beam aims at.
    /// </summary>
    private float height = 1f;

    public AI currentHitAI;
    public AI CurrentAI;
    public ChainData chainData;

    public bool HasChainLightEffect;
    public Transform start;
    public Transform end;
    public Vector3 posOffset;

    public AudioClip BehitedSound;

    public SpriteRenderer[] spriteRenders;

    public GameObject HitEffect;
    private void Start()
    {
        this.SetPosition();
        base.StartCoroutine(NextHit());
        base.StartCoroutine(DelayDestroy());
    }

    private void Update()
    {
        SetPosition();
    }

    private void SetPosition()
    {
        if (start && end)
        {
            if (HasChainLightEffect)
            {

                // In beam mode the origin is start plus posOffset in start's local space. The beam
                // aims at end raised by height, and its z-scale equals the start-end distance, so
                // ends 6 units apart give a z scale of 6.
                this.transform.position = this.start.TransformPoint(posOffset);
                this.transform.LookAt(this.end.position + Vector3.up * this.height);

                float distance = Vector3.Distance(this.end.position, this.start.position);
                this.transform.localScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y, distance);
            }
            else
            {
                //旋转特效方向
                Vector3 v = end.position - start.position;
                // In non-beam mode the effect sits 1.5 units plus the end's agent radius beyond
                // end, along the horizontal start-to-end direction, facing end. For example, start
                // (0,0,0), end (4,0,3) and radius 0.5 place it at (5.6,0,4.2).
                float offLenth = 1.5f;
                if (end.gameObject.GetComponent<NavMeshAgent>() != null)
                {
                    offLenth += end.gameObject.GetComponent<NavMeshAgent>().radius;
                }
                transform.position = end.position + new Vector3(v.normalized.x * offLenth, 0, v.normalized.z * offLenth);
                transform.LookAt(end.position);
                transform.localScale = Vector3.one;
            }
        }
    }

	//startObj执行命中方，targetAI被击中方
    public void HitTarget(GameObject startObj, AI targetAI, AI CAI, bool isFirstHit = false)
    {
		// Nothing happens unless the target, the hit data and its attacker are all present.
		if(targetAI && chainData.hitData != null&&chainData.hitData.HitAI!=null) {
            currentHitAI = targetAI;
            start = startObj.transform;
            end = currentHitAI.transform;
            // Because leftCount is decremented before NextHit checks it, a chain starting with
            // leftCount 3 strikes three targets in total.
            chainData.leftCount--;
            chainData.hitTargets.Add(currentHitAI.GetRootGameObject());

            if (currentHitAI != null && CAI != null && BehitedSound != null)
            {
                GameObject soundGo = new GameObject();
                soundGo.name = "SoundGo";
                soundGo.transform.position = CAI.GetRootGameObject().transform.position;
                AudioSource soundSource = soundGo.AddComponent<AudioSource>();
                soundSource.rolloffMode = AudioRolloffMode.Linear;
                // The sound object is only created when a hit sound clip is assigned.
                if (soundSource == null || BehitedSound == null)
                {
                    return;
                }
                soundSource.clip = BehitedSound;
                // The sound plays when the "SystemAudio" preference is unset or equals "1".
                if (string.IsNullOrEmpty(PlayerPrefs.GetString("SystemAudio")) || (!string.IsNullOrEmpty(PlayerPrefs.GetString("SystemAudio")) && PlayerPrefs.GetString("SystemAudio") == "1"))
                {
                    AudioManager.PlaySFX(soundSource, BehitedSound);
                }
                DestroyDropEffect des = soundGo.AddComponent<DestroyDropEffect>();
                des.TargetGO = CAI.GetRootGameObject();
                des.TempTime = 2f;
            }
            // The first hit skips this step. Every later link passes the hit data and the struck
            // root to the caster's SkillHitNoChainLightning.
            if (!isFirstHit && currentHitAI != null && CAI != null)
                CAI._skillManager.SkillHitNoChainLightning(chainData.hitData, currentHitAI.GetRootGameObject());//执行下一个
        }
    }

    private IEnumerator NextHit()
    {
        yield return new WaitForSeconds(chainData.nextHitInterval);//下一个间隔时间
        if (chainData.leftCount > 0)
        {
            AI targetAI = this.FindClosetAI(this.currentHitAI);
            if (targetAI)
            {
                GameObject lightningPrefab = null;
				//闪电链有连接，没有连接端用一个GameObject，只用来传递信息
                if (HasChainLightEffect)
                {
                    lightningPrefab = MonoSingleton<ResourceManager>.instance.Load("FX/ChainLightning", typeof(GameObject)) as GameObject;
                }
                else if(this.HitEffect==null)
                {
                    lightningPrefab = new GameObject();
                }else{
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
                chainLightning.CurrentAI = this.CurrentAI;
                chainLightning.BehitedSound = this.BehitedSound;
				chainLightning.HasChainLightEffect=this.HasChainLightEffect;
                // The successor starts from the AI just struck, so the chain hops from target to
                // target. Fields assigned after this call, such as posOffset, are already set when
                // its Start first positions it.
                chainLightning.HitTarget(this.currentHitAI.GetRootGameObject(), targetAI,this.CurrentAI);
				chainLightning.posOffset=new Vector3(0,1f,0);
                chainLightning.HitEffect = this.HitEffect;
            }
        }
    }

    private IEnumerator DelayDestroy()
    {
        float beginTime = Time.time;
        while (Time.time - beginTime < this.chainData.remainTime)
        {
            if (HasChainLightEffect&&spriteRenders!=null)
            {
                foreach (SpriteRenderer render in spriteRenders)
                {
                    Color col = render.color;
                    // Alpha drops by deltaTime/remainTime each frame, so it falls by about 1 over
                    // remainTime, which defaults to 0.8 s.
                    col.a -= Time.deltaTime / chainData.remainTime;
                    render.color = col;
                }
            }
            yield return null;
        }
        Destroy(gameObject);
    }

    private AI FindClosetAI(AI currentAI)
    {
        if (currentAI == null)
        {
            return null;
        }
        if (currentAI.NoBuffForever)
        {
            return null;
        }
        AI[] ais;
        // Candidates come from the struck AI's own side: a Player-tagged root searches PlayerAIs,
        // and any other tag searches MonsterAIs.
        if (currentAI.GetRootGameObject().CompareTag("Player"))
        {
            ais = MonoSingleton<LevelManager>.instance.PlayerAIs;
        }
        else
        {
            ais = MonoSingleton<LevelManager>.instance.MonsterAIs;
        }
        List<AI> canHitTargets = new List<AI>();
        foreach (AI ai in ais)
        {
            if ((ai != null) && ai.status && !ai.IsDead())
            {
                // Squared distance is compared with range squared, so range 5 admits AIs under 25.
                // Roots already struck are excluded.
                if (Vector3.SqrMagnitude(ai.GetPosition() - currentAI.GetPosition()) < this.chainData.range * this.chainData.range && !chainData.hitTargets.Contains(ai.GetRootGameObject()))
                {
                    canHitTargets.Add(ai);
                }
            }
        }
        if (canHitTargets.Count > 0)
        {
            AI targetAI = canHitTargets[0];
            float minRange = float.MaxValue;
            foreach (AI ai in canHitTargets)
            {
                float range = Vector3.SqrMagnitude(ai.GetPosition() - currentAI.GetPosition());
                if (range < minRange)
                {
                    targetAI = ai;
                    minRange = range;
                }
            }
            return targetAI;
        }
        return null;
    }
}
