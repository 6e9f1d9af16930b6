/*
 * Counts down a spawned object's lifetime and ends it when the time runs out; CreateSceneObject
 * adds this component and sets both fields after instantiating. An object with an AI in its
 * children gets its hp set to 0. Any other object spawns DestroyEffect, if set, with a 3-second
 * HitEffect, and is then destroyed.
 */
using UnityEngine;

public class ControllerHoldTime : MonoBehaviour
{

    /// <summary>
    /// 怪物存在时间
    /// </summary>
    [HideInInspector]
    public float ObjectHoldOnTime;
   /// <summary>
   /// 消失特效
   /// </summary>
    [HideInInspector]
    public GameObject DestroyEffect;
	void Start ()
    {
	
	}
	
	void Update () {
        //如果为0，那么表示没有时间限制，无限期持续
        if (ObjectHoldOnTime >0)
        {
            ObjectHoldOnTime = ObjectHoldOnTime - Time.deltaTime;
            if (ObjectHoldOnTime <= 0)
            {
                // After this frame ObjectHoldOnTime is no longer positive, so the hp is zeroed
                // only once and this component does not destroy the object itself.
                if (gameObject.GetComponentInChildren<AI>() != null)
                {
                    gameObject.GetComponentInChildren<AI>().status.hp = 0;
                }
                else
                {
                    if (DestroyEffect != null)
                    {
                        GameObject go = Spawner.Spawn(DestroyEffect, transform.position, transform.rotation);
                        HitEffect he = go.AddComponent<HitEffect>();
                        he.duringTime = 3;
                    }
                    Destroy(gameObject);
                }
                
            }
        }
	}
}
