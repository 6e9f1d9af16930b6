/*
 * Breakable scenery that reacts to "DestroyDecoration" messages. A message whose object lies
 * within DamageRange triggers it once. The last clip in its Animation plays, the effect and the
 * sound start after their own delays, and after the clip's length the object sinks 1 unit per
 * second until it is destroyed 3 seconds later. Start looks up the AudioSource and Animation on
 * the object or its children.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 场景中的装饰物
/// </summary>
public class GameDecoration : MonoBehaviour
{

    /// <summary>
    /// 动画特效
    /// </summary>
    public GameObject Effect;
    /// <summary>
    /// 特效的位置偏移
    /// </summary>
    public Vector3 PositionOffset;
    /// <summary>
    /// 特效出现后延时
    /// </summary>
    public float EffectWaitTime;
    /// <summary>
    /// 声音
    /// </summary>
    public AudioClip _audioClip;
    /// <summary>
    /// 声音等待时间
    /// </summary>
    public float SoundWaitTime;
    /// <summary>
    /// 损伤范围
    /// </summary>
    public float DamageRange = 1;


    private Animation _animation;
    private AudioSource _AndioSource;
    private bool BeginDown;
    private float TempTime;

    private void Awake()
    {
        Messenger<GameObject>.AddListener("DestroyDecoration", DestroyDecoration);
    }
    private void OnDestroy()
    {
        Messenger<GameObject>.RemoveListener("DestroyDecoration", DestroyDecoration);
    }
    /// <summary>
    /// DoOne makes the reaction happen at most once, even if several messages arrive in range.
    /// </summary>
    private bool DoOne = false;
    private void DestroyDecoration(GameObject Gos)
    {
        if (!DoOne)
        {
            // The distance is compared in squares, so with DamageRange 1 the sender must be within
            // 1 unit.
            if (Vector3.SqrMagnitude(Gos.transform.position - transform.position) <= DamageRange * DamageRange)
            {
                DoOne = true;

                float TimeTemp =0;
                string TempName = string.Empty;
                // Each state is visited, but only the last one's name and length are kept, so that
                // clip is played and its length sets the sink delay. With no states the delay
                // stays 0 and sinking starts at once.
                foreach (AnimationState temp1 in _animation)
                {
                    TimeTemp = temp1.length;
                    TempName = temp1.name;
                }
                _animation.Play(TempName);
                StartCoroutine(PlayEffect(EffectWaitTime));
                StartCoroutine(PlaySound(SoundWaitTime));
                StartCoroutine(BeginMoveDown(TimeTemp));

            }
        }
    }
    IEnumerator PlayEffect(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        if (Effect != null)
        {
            GameObject effectGo = Instantiate(Effect, transform.position + PositionOffset, transform.rotation) as GameObject;
            effectGo.transform.position = transform.position+PositionOffset;
            effectGo.transform.localScale = Vector3.one;
            // The spawned effect gets a DestroyDropEffect pointing back at this decoration, with a
            // time of 3.
            DestroyDropEffect DDE =  effectGo.AddComponent<DestroyDropEffect>();
            DDE.TargetGO = gameObject;
            DDE.TempTime = 3;
        }
    }

    IEnumerator PlaySound(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        if (_audioClip != null && _AndioSource != null)
        {
            _AndioSource.Play();
        }
    }

    IEnumerator BeginMoveDown(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        BeginDown = true;
        // Sinking is measured from the position at this moment, so the object is always exactly
        // TempTime units below it.
        CurrentPosition = transform.position;

    }



    private Vector3 CurrentPosition = Vector3.zero ;
    private void Start()
    {
        if (gameObject.GetComponent<AudioSource>())
        {
            _AndioSource = gameObject.GetComponent<AudioSource>();
        }
        else if (gameObject.GetComponentInChildren<AudioSource>())
        {
            _AndioSource = gameObject.GetComponentInChildren<AudioSource>();
        }

        if (gameObject.GetComponent<Animation>())
        {
            _animation = gameObject.GetComponent<Animation>();
        }
        else if (gameObject.GetComponentInChildren<Animation>())
        {
            _animation = gameObject.GetComponentInChildren<Animation>();
        }
        // The clip is assigned only when both a clip and a source exist, which is the same
        // condition PlaySound checks before calling Play.
        if (_audioClip != null && _AndioSource != null)
        {
            _AndioSource.clip = _audioClip;
        }
    }
    private void Update()
    {
        if (BeginDown)
        {
            TempTime += Time.deltaTime;
            // The object moves straight down by the elapsed seconds; at 3 seconds it is 3 units
            // lower and is destroyed.
            transform.position = CurrentPosition - new Vector3(0, TempTime, 0);
            if (TempTime >=3)
            {
                Destroy(gameObject);
            }
        }
       
    }
}
