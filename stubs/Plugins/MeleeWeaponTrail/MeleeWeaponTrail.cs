// Stand-in for the MeleeWeaponTrail component: while Emit is on it records where the blade passes, older points expiring.
using System.Collections.Generic;
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour
{
	public bool Emit = true;
	public float lifeTime = 0.5f;

	struct Point
	{
		public Vector3 position;
		public float time;
	}

	readonly List<Point> points = new List<Point>();

	void Update()
	{
		float now = Time.time;
		while (points.Count > 0 && now - points[0].time > lifeTime) points.RemoveAt(0);
		if (!Emit) return;
		var p = new Point();
		p.position = transform.position;
		p.time = now;
		points.Add(p);
	}
}
