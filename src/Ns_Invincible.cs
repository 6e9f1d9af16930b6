/*
 * Keeps `CurrentAI` invincible while `StartController` is on, until `Temps` reaches
 * `InvincibleTime`.
 */
using UnityEngine;
/// <summary>
/// 无敌技能  过了之后没有这个状态 
/// </summary>
public class Ns_Invincible : MonoBehaviour {
    public bool StartController = false;
    public float Temps;
    public AI CurrentAI;
    /// <summary>
    /// 无敌时间
    /// </summary>
    public float InvincibleTime;

	void Start () {
	
	}
	
	void Update () {
        if (StartController)
        {
            Temps += Time.deltaTime;
            // Set every frame before the time check. Once time is up, each later frame sets it
            // true and then false within the same `Update`.
            CurrentAI.IsInvincible = true;
            if (Temps >= InvincibleTime)
            {
                CurrentAI.IsInvincible = false;
            }
        }
	}
}
