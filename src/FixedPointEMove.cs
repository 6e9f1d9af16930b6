using UnityEngine;

/// <summary>
/// A fixed-point skill object that rolls forward from where it was placed (ProjectileData's
/// FixedPointGo): it moves along currentDir toward targetPos at MoveSpeend for FixedPointTime
/// seconds, and every FixedPointRate seconds strikes the hitter's living enemies within range of
/// it (or the first one only, with FixedPointHitOne). Then it is destroyed.
/// </summary>
public class FixedPointEMove : MonoBehaviour
{
	[HideInInspector]
	public ProjectileData projectileData;
	[HideInInspector]
	public HitData hitData;
	[HideInInspector]
	public Vector3 currentDir;
	[HideInInspector]
	public GameObject hitter;
	[HideInInspector]
	public GameObject target;
	[HideInInspector]
	public Vector3 targetPos;

	private float lifeTime;
	private float hitTimer;

	void Start()
	{
		if (projectileData == null || hitData == null)
		{
			Destroy(gameObject);
			return;
		}
		hitData = hitData.Clone() as HitData;
		lifeTime = projectileData.FixedPointTime > 0f ? projectileData.FixedPointTime : projectileData.time;
		if (currentDir.sqrMagnitude > 0f)
		{
			transform.rotation = Quaternion.LookRotation(new Vector3(currentDir.x, 0f, currentDir.z));
		}
	}

	void Update()
	{
		if (projectileData == null)
		{
			return;
		}
		float speed = projectileData.MoveSpeend > 0f ? projectileData.MoveSpeend : projectileData.FiedPointSpeed;
		transform.position = Vector3.MoveTowards(transform.position, targetPos, speed * Time.deltaTime);

		hitTimer -= Time.deltaTime;
		if (hitTimer <= 0f)
		{
			HitEnemies();
			hitTimer = projectileData.FixedPointRate > 0f ? projectileData.FixedPointRate : float.MaxValue;
		}

		lifeTime -= Time.deltaTime;
		if (lifeTime <= 0f || transform.position == targetPos)
		{
			Destroy(gameObject);
		}
	}

	void HitEnemies()
	{
		AI hitterAI = hitter != null ? hitter.GetComponentInChildren<AI>() : null;
		if (hitterAI == null || hitterAI._skillManager == null)
		{
			return;
		}
		AI[] enemies = MonoSingleton<LevelManager>.instance.GetEnemyAIsByTag(hitter.tag, false);
		if (enemies == null)
		{
			return;
		}
		float range = projectileData.range;
		foreach (AI enemy in enemies)
		{
			if (enemy == null || enemy.IsDead())
			{
				continue;
			}
			if (Tools.Get2DSqrMagnitude(transform.position, enemy.GetPosition()) <= range * range)
			{
				hitterAI._skillManager.SkillHit(hitData, enemy.GetRootGameObject(), true);
				if (projectileData.FixedPointHitOne)
				{
					return;
				}
			}
		}
	}
}
