/*
 * Controls a MeleeWeaponTrail in its children. Awake turns emission off, Init turns it on and
 * zeroes the local position, and after destroyTime seconds the coroutine calls Stop to end
 * emission.
 */
using UnityEngine;
using System.Collections;

public class TrailLineControl : MonoBehaviour {
	private LineRenderer lineRenderer;	
	public float destroyTime;
	public GameObject rotateCenter;
	float moveIntervalTime=0.003f;
	MeleeWeaponTrail trail;

	void Awake() {
		trail=GetComponentInChildren<MeleeWeaponTrail>();
		trail.Emit=false;		
	}
    
    public void Init()
    {       
		StartCoroutine("AutoDestroy");		
		trail.Emit=true;
		transform.localPosition=Vector3.zero;
	}

	IEnumerator AutoDestroy(){
		yield return new WaitForSeconds(destroyTime);
		Stop();
	}

    public void Stop()
    {
		trail.Emit=false;
    }    
}
