/*
 * Leashes one mob group to a circle around this object. Every frame it walks the level's
 * MonsterAIs, skips null entries or ones without data, and for each AI in MobGrounp whose root is
 * at or beyond Radius it broadcasts "AIBackToBornPosition" with that AI; OnDrawGizmos draws the
 * circle in the editor.
 */
using UnityEngine;

public class AreaLoseTarget : MonoBehaviour
{
	public float Radius;
	public int MobGrounp;
	[HideInInspector]
	public AI[] MAIs;
	private float m_Theta = 0.1f;
	public Color m_Color = Color.red;
	
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = m_Color;
		Vector3 vecPrevPoint = Vector3.zero;
		Vector3 vecNextPoint = Vector3.zero;
		for (float theta = 0; theta < 2 * Mathf.PI; theta += m_Theta)
		{
			
			var x = Radius * Mathf.Cos(theta);
			var z = Radius * Mathf.Sin(theta);
			Vector3 pos = new Vector3(x + transform.position.x, transform.position.y, z + transform.position.z);
			if (theta == 0)
			{
				vecNextPoint = pos;
			}
			else
			{
				Gizmos.DrawLine(vecPrevPoint, pos);
			}
			vecPrevPoint = pos;
		}
		Gizmos.DrawLine(vecNextPoint,vecPrevPoint);
	}
	void Update()
	{
		foreach (AI aiProperty in MonoSingleton<LevelManager>.instance.MonsterAIs)
		{
			if(aiProperty== null)
				continue;
			if(aiProperty.data == null)
				continue;
			if (aiProperty.data.mobGroup == MobGrounp)
			{
				// Squared values avoid a square root: with Radius 5, a root exactly 5 away (25 >=
				// 25) already triggers, and again on every frame it stays out.
				if (Vector3.SqrMagnitude(transform.gameObject.transform.position - aiProperty.GetRootGameObject().transform.position) >= Radius * Radius)
				{
					Messenger<AI>.Broadcast("AIBackToBornPosition",aiProperty);
				}
			}
		}
	}
	
}
