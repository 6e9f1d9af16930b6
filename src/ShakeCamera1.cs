using UnityEngine;

/// <summary>
/// Shakes the orbit camera vertically with a sine wave that fades out over the given duration.
/// </summary>
public class ShakeCamera1 : MonoBehaviour 
{
	public float Magnitude = 1.0f;
	public float Duration = 1.0f;

	/// <summary>
	/// Called when a shake effect is started.
	/// </summary>
	/// <param name="magnitude">후들거리는 정도.</param>
	/// <param name="duration">현출 시간.</param>
	public static ShakeCamera1 Shake(float magnitude, float duration)
	{
		// Each call adds a separate component, so overlapping shakes each write the same
		// ShakeVal.y.
		OrbitGameObject obj = (OrbitGameObject)FindObjectOfType(typeof(OrbitGameObject));
		ShakeCamera1 shake1 = obj.gameObject.AddComponent<ShakeCamera1>();

		shake1.Magnitude = magnitude;
		shake1.Duration = duration;

		return shake1;
	}

	/// <summary>
	/// Counts the shake duration down and removes this component when it reaches zero.
	/// </summary>
	void Update()
	{
		Duration -= Time.deltaTime;

		if(Duration < 0.0f)
		{
			Destroy(this);
		}

		//apply the shake offset to the orbit camera
		OrbitGameObject orbitObject = gameObject.GetComponent<OrbitGameObject>();
		
		if(orbitObject)
		{
			// Amplitude is remaining Duration times Magnitude, so it fades linearly to zero;
			// Magnitude 2 with 0.5 s left swings up to ±1.
			orbitObject.ShakeVal.y = Mathf.Sin(1000.0f * Time.time) * Duration * Magnitude;
		}
	}
}
