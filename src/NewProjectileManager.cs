/*
 * Spawns projectiles for an attack. The animation name selects an NProjectileData entry, which
 * sets the spawn point and turn point of each projectile from the hitter and the target, one
 * projectile per angle entry or a single one when there are none. Each projectile is instantiated
 * from MoveOutEffect, given a NewProjectile component and started through Init.
 */
using UnityEngine;

public class NewProjectileManager : MonoBehaviour {

	public NProjectileData[] nProjectileDatas;

	void Start () {
	
	}

	void Update () {
	
	}

	/// <summary>
	/// Returns without spawning when the hitter, the target or a matching data entry is missing.
	/// One cloned HitData is passed to every projectile, and Init clones it again for each one.
	/// </summary>
	public void Create( string aniName , HitData _hitData , GameObject hitter , GameObject target ){
		if( null == hitter ){
			return ;
		}

		if( null == target ){
			return ;
		}

		NProjectileData _nProjectileData = FindData( aniName );

		if( null == _nProjectileData ){
			return ;
		}

		HitData temp = _hitData.Clone() as HitData;
		
		Vector3 InitPosition = Vector3.zero;
		Vector3 MaxPosition = Vector3.zero;

		if( null == _nProjectileData.projectileAngle ){

			// dir points from the hitter toward the target, so MaxDistance along it is measured
			// from the hitter on the target's side.
			Vector3 dir = target.transform.position - hitter.transform.position;

			if( _nProjectileData.nProjectileType == NewProjectileType.SendIn ){
				// SendIn spawns MaxDistance out from the hitter and uses that point as its turn
				// point, so the projectile flies back toward the hitter.
				InitPosition = dir.normalized * _nProjectileData.MaxDistance + hitter.transform.position;
				CreateEffect( temp , hitter , target , _nProjectileData , InitPosition , InitPosition );
			}else if( _nProjectileData.nProjectileType == NewProjectileType.SendOut || _nProjectileData.nProjectileType == NewProjectileType.SendOutAndIn ){
				// Example: hitter at the origin, target at (10,0,0), BeginAndEndRadius 1 and
				// MaxDistance 6 gives a spawn at (1,0,0) plus Pos and a turn point at (6,0,0).
				InitPosition = hitter.transform.position + dir.normalized *  _nProjectileData.BeginAndEndRadius;
			
				InitPosition += _nProjectileData.Pos;

				MaxPosition = dir.normalized * _nProjectileData.MaxDistance + hitter.transform.position ;
				CreateEffect( temp , hitter , target , _nProjectileData , InitPosition , MaxPosition );
			}

		}else{
			for (int i = 0; i < _nProjectileData.projectileAngle.Length; i++) {
				
				ProjectileAngle itemAngle = _nProjectileData.projectileAngle[i];
				
				// The hitter-to-target vector is turned by Angle degrees about the Y axis. For
				// example, 90 turns (1,0,0) into (0,0,-1).
				Quaternion cr = Quaternion.Euler ( 0, itemAngle.Angle, 0 );
				Vector3 cVec = cr * (-hitter.transform.position + target.transform.position); 

				if( _nProjectileData.nProjectileType == NewProjectileType.SendIn ){
					InitPosition =  cVec.normalized * _nProjectileData.MaxDistance + hitter.transform.position;
					CreateEffect( temp , hitter , target , _nProjectileData , InitPosition , InitPosition );
				}else if( _nProjectileData.nProjectileType == NewProjectileType.SendOut || _nProjectileData.nProjectileType == NewProjectileType.SendOutAndIn ){
					InitPosition =  hitter.transform.position + cVec.normalized *  _nProjectileData.BeginAndEndRadius;
					
					InitPosition += _nProjectileData.Pos;
					
					MaxPosition = cVec.normalized * _nProjectileData.MaxDistance + hitter.transform.position ;
					CreateEffect( temp , hitter , target , _nProjectileData , InitPosition , MaxPosition );
				}
			}
		}
	}

	private void CreateEffect( HitData hitData , GameObject hitter , GameObject target , NProjectileData nProjectileData , Vector3 InitPosition , Vector3 MaxPoint ){

		// The clone keeps the prefab's name and rotation, and its scale is reset to one. An
		// existing NewProjectile on the prefab is reused rather than added twice.
		GameObject pGO = (GameObject)GameObject.Instantiate( nProjectileData.MoveOutEffect , InitPosition , nProjectileData.MoveOutEffect.transform.rotation );
		pGO.name = nProjectileData.MoveOutEffect.name;
		pGO.transform.localScale = Vector3.one;
		pGO.transform.position = InitPosition;

		NewProjectile newProjectile = null;
		if( null == pGO.GetComponent<NewProjectile>() ){
			newProjectile = pGO.AddComponent<NewProjectile>();	
		}else{
			newProjectile = pGO.GetComponent<NewProjectile>();	
		}
		
		newProjectile.Init( hitData , hitter , target  , nProjectileData , MaxPoint );
		

	}

	/// <summary>
	/// Linear search returning the first entry whose aniName matches, or null.
	/// </summary>
	private NProjectileData FindData( string AniName ){
		for (int i = 0; i < nProjectileDatas.Length; i++) {
			if( nProjectileDatas[i].aniName == AniName ){
				return nProjectileDatas[i];
			}
		}
		return null;
	}
}
