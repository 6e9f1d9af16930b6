/*
 * Spawns a copy of a prefab effect under this object, either at once or after a delay, with its
 * curve animations rescaled by a speed factor. Start calls Play when autoPlay is set; Play stores
 * the speed and either runs PlayEffect directly or through the delay coroutine. Stop cancels that
 * pending coroutine by name and clears the spawned children. Between Awake and OnDestroy the
 * component listens for a "ForceDestroySelf" message that deactivates and destroys the object.
 * IsAliveAnimation walks the hierarchy to tell whether anything spawned is still playing or
 * visible.
 */
using System.Collections;
using UnityEngine;

public class CustomEffectComponent : MonoBehaviour
{
    public GameObject prefab;

    public bool autoPlay;

    public float delay = 0;

    public float speed = 1;

    private void Awake()
    {
        Messenger.AddListener("ForceDestroySelf", ForceDestroySelf);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("ForceDestroySelf", ForceDestroySelf);
    }

    private void Start()
    {
        if (autoPlay) Play();
    }

    public void Play(float speed = 1)
    {
        this.speed = speed;
        // A delay of zero or less plays in the same call; only a positive delay waits.
        if (delay > 0)
        {
            // Started by name so that Stop can cancel it with StopCoroutine("PlayRoutine").
            StartCoroutine("PlayRoutine");
        }
        else
        {
            PlayEffect();
        }
    }

    IEnumerator PlayRoutine()
    {
        yield return new WaitForSeconds(delay);
        PlayEffect();
    }

    void ForceDestroySelf()
    {
        // Objects inactive in the hierarchy ignore the message and are not destroyed.
        if (gameObject.activeInHierarchy)
        {
            Debuger.Log("CustomEffect ForceDestroySelf2");
            gameObject.SetActive(false);
            Destroy(gameObject);
        }
    }

    void PlayEffect()
    {
        

        // 기존 이펙트가 재생 중일 수도 있다.
        NgObject.RemoveAllChildObject(gameObject, false);

        if (prefab != null)
        {
            // The copy is created at (0, 5000, 0) and only moved to this object's local origin
            // after it is parented below.
            GameObject obj = Instantiate(prefab, new Vector3(0, 5000, 0), Quaternion.identity) as GameObject;
            NcCurveAnimation[] animationList = obj.GetComponentsInChildren<NcCurveAnimation>();
            foreach (NcCurveAnimation anim in animationList)
            {
                // Durations and delays are divided by speed, e.g. speed 2 turns a 1.0 s duration
                // into 0.5 s and a 0.4 s delay into 0.2 s.
                anim.m_fDurationTime = anim.m_fDurationTime*1f/speed;
                anim.m_fDelayTime = anim.m_fDelayTime*1f/speed;
            }
            NcEffectBehaviour.PreloadTexture(obj);
            obj.transform.parent = gameObject.transform;
            obj.transform.localPosition = Vector3.zero;
            // The prefab's own rotation is applied as the local rotation under this object.
            obj.transform.localRotation = prefab.transform.rotation;
            obj.transform.localScale = Vector3.one;
            NgObject.ChangeLayerWithChild(obj, gameObject.layer);
            NgObject.SetActiveRecursively(obj, true);
            // Only a ParticleSystem on the spawned root is started here.
            ParticleSystem particleSystem = obj.GetComponent<ParticleSystem>();
            if (particleSystem != null)
            {
                particleSystem.Play();
            }


        }
    }

    public void Stop()
    {
        StopCoroutine("PlayRoutine");
        NgObject.RemoveAllChildObject(gameObject, false);
    }

    /// <summary>
    /// Returns true at the first transform that has an effect behaviour in state 1, a particle
    /// system or emitter that is emitting or still holds particles, or an enabled renderer on an
    /// active object with a mesh filter, trail or line renderer.
    /// </summary>
    bool IsAliveAnimation()
    {
        GameObject go = gameObject;
        Transform[] ts = go.GetComponentsInChildren<Transform>(true);

        
        foreach (Transform t in ts)
        {
            int nAnimState = -1;
            int nPartState = -1;
            bool bVisible = false;

            NcEffectBehaviour[] animList = t.GetComponents<NcEffectBehaviour>();
            foreach (NcEffectBehaviour anim in animList)
            {
                int state = anim.GetAnimationState();
                
                // If several behaviours report 0 or 1, the last one decides; other states leave
                // nAnimState at -1.
                if (state == 0)
                    nAnimState = 0;
                else if (state == 1)
                    nAnimState = 1;
            }

            if (t.particleSystem != null)
            {
                nPartState = 0;
                
                if (NgObject.IsActive(t.gameObject))
                    if (t.particleSystem.enableEmission && t.particleSystem.IsAlive() || 0 < t.particleSystem.particleCount)
                        nPartState = 1;
            }

            // The legacy particleEmitter is checked only when no particle system already reported
            // activity.
            if (nPartState < 1)
            {
                if (t.particleEmitter != null)
                {
                    nPartState = 0;

                    if (NgObject.IsActive(t.gameObject))
                        if (t.particleEmitter.emit || 0 < t.particleEmitter.particleCount)
                            nPartState = 1;
                }
            }

            if (t.renderer != null && t.renderer.enabled)
                if (NgObject.IsActive(t.gameObject))
                    bVisible = true;

            if (0 < nAnimState)
                return true;

            if (1 == nPartState)
                return true;

            if (bVisible)
            {
                if (null != t.GetComponent<MeshFilter>()
                || null != t.GetComponent<TrailRenderer>()
                || null != t.GetComponent<LineRenderer>())
                    return true;
            }
        }

        return false;
    }
}
