/*
 * Restarts each particle system found on this object and its children after yieldTime seconds.
 */
using UnityEngine;
using System.Collections;

public class DelayParticle : MonoBehaviour 
{
	public float yieldTime;

	private ParticleSystem[] particles;
	IEnumerator Start()
	{
		particles = this.GetComponentsInChildren<ParticleSystem>();
		yield return new WaitForSeconds(yieldTime);

		for (int i = 0; i < particles.Length; i++)
		{
			// Clearing first removes particles already emitted during the wait.
			particles[i].Clear();
			particles[i].Play();
		}
	}
	
	void Update () {
	
	}
}
