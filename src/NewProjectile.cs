/*
 * Runs one projectile from spawn to despawn. Init stores the hit data, the hitter, the target and
 * the turn point, picks the first destination and registers two entries in
 * LevelManager.FixedHitData. Update then drives a state value: 0 moves toward CurrentTargetV, 1
 * swaps to a returning copy and 2 destroys. OnHit runs every frame and fires skill hits while
 * enemies are near. Model swaps and despawn events arrive through Messenger listeners, which are
 * added in Awake and removed in OnDestroy.
 */
using UnityEngine;
public class NewProjectile : MonoBehaviour {

	private HitData _hitData;

	private GameObject _hitter;

	private GameObject _target;

	private NProjectileData _nProjectileData;

	private Vector3 _MaxPoint = Vector3.zero;

	public Vector3 CurrentTargetV = Vector3.zero;

	private float targetHeight_;

	/// <summary>
	/// 0 = moving, 1 = swap to a returning copy, 2 = destroy; set by OnMoveEffect and read by
	/// Update.
	/// </summary>
	private int State;

	/// <summary>
	/// Countdown before the first hit, spent only while UpdateHit is called.
	/// </summary>
	private float remainTime;

	private float gravity;

	/// <summary>
	/// 1 for the outgoing projectile, 2 for the copy made by ChangeEffectGO that flies back to the
	/// hitter.
	/// </summary>
	public int MoveType = 1;

	private Vector3 initialPosition;

	/// <summary>
	/// Seconds since spawn, used by OnHit so a projectile that starts near the hitter is not caught
	/// at once.
	/// </summary>
	private float tempTime;

	/// <summary>
	/// Seconds spent on the vertical arc in GetYPosition when yVelocity is positive.
	/// </summary>
	private float arcTime;


	/// <summary>
	/// The hit data is cloned, so each projectile can set its own audioClip. CurrentTargetV is set
	/// only while it is still zero, so a value set by ChangeEffectGO before Init is kept. SendIn
	/// flies back to the hitter; SendOut and SendOutAndIn fly to maxPoint.
	/// </summary>
	public void Init( HitData hitData , GameObject hitter , GameObject target , NProjectileData nProjectileData , Vector3 maxPoint ){
		_hitData = hitData.Clone() as HitData;
		_hitter = hitter;
		_target = target;
		_nProjectileData = nProjectileData;
		_MaxPoint = maxPoint;

		initialPosition = transform.position;

		// The first hit fires once remainTime goes to zero or below.
		remainTime = 0.1f;

		AddDamageAndBuffObject();

		if( null != _nProjectileData && CurrentTargetV == Vector3.zero ){
			if( _nProjectileData.nProjectileType == NewProjectileType.SendIn ){
				CurrentTargetV = _hitter.transform.position;
			}

			if( _nProjectileData.nProjectileType == NewProjectileType.SendOut ){
				CurrentTargetV = _MaxPoint;
			}

			if( _nProjectileData.nProjectileType == NewProjectileType.SendOutAndIn ){
				CurrentTargetV = _MaxPoint;
			}
		}



		gameObject.transform.LookAt( maxPoint );


	}


	private void Awake(){
		Messenger<AI, AI>.AddListener( "ChangeModel", ChangeModel );
		Messenger.AddListener( "DeatroyCoinsAndEquipment", DeatroyCoinsAndEquipment );
		Messenger<GameObject>.AddListener( "GuildTeachDestroyPlayer", GuildTeachDestroyPlayer );
	}

	/// <summary>
	/// When an AI swaps its model, the hitter or target whose AI matches OldAI is moved to the new
	/// AI's root object.
	/// </summary>
	private void ChangeModel( AI newAI , AI OldAI ){
		if( _hitter.GetComponentInChildren<AI>() && OldAI == _hitter.GetComponentInChildren<AI>() ){
			_hitter = newAI.GetRootGameObject();
		}

		if( _target.GetComponentInChildren<AI>() && _target.GetComponentInChildren<AI>() == OldAI ){
			_target = newAI.GetRootGameObject();
		}
	}


	private void OnDestroy() {
		Messenger<AI, AI>.RemoveListener( "ChangeModel", ChangeModel );
		Messenger.RemoveListener( "DeatroyCoinsAndEquipment" , DeatroyCoinsAndEquipment );
		Messenger<GameObject>.RemoveListener( "GuildTeachDestroyPlayer", GuildTeachDestroyPlayer );
	}

	private void DeatroyCoinsAndEquipment(){
		OnDestroyEffect();
	}

	private void GuildTeachDestroyPlayer( GameObject DestroyPlayer ){
		if( _hitter == DestroyPlayer ){
			OnDestroyEffect();
		}
	}
	/// <summary>
	/// Adds two entries for this object, with Types 0 and 1. RemoveDamageAndBuffObject removes both
	/// before the projectile is destroyed.
	/// </summary>
	private void AddDamageAndBuffObject(){
		FixedHitAI item1 = new FixedHitAI();
		item1.EffectGO = gameObject;
		item1.Types = 0;
		FixedHitAI item2 = new FixedHitAI();
		item2.EffectGO = gameObject;
		item2.Types = 1;
		
		MonoSingleton<LevelManager>.instance.FixedHitData.Add( item1 );
		MonoSingleton<LevelManager>.instance.FixedHitData.Add( item2 );

	}

	/// <summary>
	/// Removes every entry whose EffectGO is this object. The i-- after each Remove makes the next
	/// pass test the entry that shifted into slot i.
	/// </summary>
	private void RemoveDamageAndBuffObject(){
		for (int i = 0; i < MonoSingleton<LevelManager>.instance.FixedHitData.Count; i++) {
			FixedHitAI item = MonoSingleton<LevelManager>.instance.FixedHitData [i];
			if (MonoSingleton<LevelManager>.instance.FixedHitData[i].EffectGO == gameObject) {
				MonoSingleton<LevelManager>.instance.FixedHitData.Remove (item);
				i--;
			}
		}
	}

	/// <summary>
	/// Spawns a fresh MoveOutEffect at the current position, aimed back at the hitter with MoveType
	/// 2. Its state starts at 0, so it moves again. This projectile's entries are then removed and
	/// the object destroyed.
	/// </summary>
	private void ChangeEffectGO(){
		NewProjectile newProjectile = null;
		GameObject go = (GameObject)GameObject.Instantiate( _nProjectileData.MoveOutEffect , transform.position , _nProjectileData.MoveOutEffect.transform.rotation );
		if( null == go.GetComponent<NewProjectile>() ){
			newProjectile = go.AddComponent<NewProjectile>();	
		}else{
			newProjectile = go.GetComponent<NewProjectile>();	
		}

		newProjectile.CurrentTargetV = _hitter.transform.position;
		newProjectile.MoveType = 2;

		newProjectile.Init( _hitData , _hitter , _target , _nProjectileData , _MaxPoint );

		RemoveDamageAndBuffObject();
		Destroy( gameObject );
	}

	private void OnDestroyEffect(){
		RemoveDamageAndBuffObject();
		Destroy( gameObject );
	}


	void Start () {
	
	}

	/// <summary>
	/// Calls UpdateHit once for each enemy within multiTargetRange on the ground plane, so
	/// remainTime runs down once per nearby enemy each frame. After 0.5 s, a projectile within
	/// about 0.71 units of the hitter (squared distance 0.5) is removed. Otherwise a following
	/// projectile keeps taking the hitter's current position as its target.
	/// </summary>
	private void OnHit(){
		if( MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild && null == _hitter ){
			OnDestroyEffect();
			return;
		}

		GameObject[] objects = MonoSingleton<LevelManager>.instance.GetEnemyObjectsByTag( _hitter.tag , false );
		if( objects != null ){
			if( objects.Length >= 1 ){
				for (int i = 0; i < objects.Length; ++i)
				{
					if (Tools.Get2DSqrMagnitude(objects[i].transform.position, gameObject.transform.position)
					    <= _hitData.multiTargetRange * _hitData.multiTargetRange )
					{
						UpdateHit();
					}
				}
			}
		}

		if( tempTime > 0.5f ){
			if( Tools.Get2DSqrMagnitude( gameObject.transform.position , _hitter.transform.position ) <= 0.5f ){
				OnDestroyEffect();
			}else if( (MoveType == 2 && _nProjectileData.IsFollow) || (MoveType == 1 &&  _nProjectileData.nProjectileType == NewProjectileType.SendIn && _nProjectileData.IsFollow) ){
				CurrentTargetV = _hitter.transform.position;
			}
		}

	}

	/// <summary>
	/// remainTime is not reset here, so once it reaches zero every later call fires again.
	/// multiTargetType picks what SkillHit is centred on: None uses the target, Target uses the
	/// projectile itself and Player uses the hitter.
	/// </summary>
	private void UpdateHit(){
		if( MonoSingleton<LevelManager>.instance.IsGameOvers ){
			return;
		}
		remainTime -= Time.deltaTime;
		if( remainTime <= 0f && null != _hitter.GetComponentInChildren<AI>() ){
			AI ai = _hitter.GetComponentInChildren<AI>();

			MultiTargetType effectType = _hitData.multiTargetType;

			if( _nProjectileData.hitSound ){
				_hitData.audioClip = _nProjectileData.hitSound;
			}

			if( effectType == MultiTargetType.None ){
				ai._skillManager.SkillHit( _hitData , _target , true );
			}else if( effectType == MultiTargetType.Target ){
				ai._skillManager.SkillHit( _hitData , gameObject , true );
			}else if( effectType == MultiTargetType.Player ){
				ai._skillManager.SkillHit( _hitData , _hitter , true );
			}
		}
	}
	
	
	/// <summary>
	/// Moves on the ground plane toward CurrentTargetV at MoveSpeed, while GetYPosition sets the
	/// height. Arrival is tested on the position from before this frame's step: within 0.1 units
	/// (squared distance 0.01). On arrival, an outgoing SendOutAndIn moves to state 1; every other
	/// case moves to state 2.
	/// </summary>
	private void OnMoveEffect(){
		Vector3 currentPos = transform.position;

		Vector3 TempCurrentTargetV = CurrentTargetV;
		TempCurrentTargetV.y = currentPos.y;

		Vector3 temp = Vector3.MoveTowards( currentPos , TempCurrentTargetV , _nProjectileData.MoveSpeed * Time.deltaTime );
		temp.y = GetYPosition();
		transform.position = temp;

		if ((TempCurrentTargetV - currentPos).sqrMagnitude <= 0.01f){
			if( MoveType == 1 ){
				if( _nProjectileData.nProjectileType == NewProjectileType.SendOutAndIn ){
					State = 1;
				}

				if( _nProjectileData.nProjectileType == NewProjectileType.SendIn || _nProjectileData.nProjectileType == NewProjectileType.SendOut ){
					State = 2;
				}
			}else{
				State = 2 ;
			}
		}
		else
		{
			TempCurrentTargetV.y += targetHeight_ * 0.5f;
			
			if (temp - currentPos != Vector3.zero) {
				// The model turns to face its movement, skipped on frames where it did not move,
				// since a zero vector has no look rotation.
				transform.rotation = Quaternion.LookRotation(temp - currentPos);
			}
		}
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so tempTime and OnHit still run in the frame a
	/// state change destroys the object.
	/// </summary>
	void Update(){

		switch( State ){
		case 0 :
			OnMoveEffect();
			break;
		case 1 :
			ChangeEffectGO();			
			break;
		case 2 :
			OnDestroyEffect();
			break;
		}

		tempTime += Time.deltaTime;

		OnHit();
	}

	/// <summary>
	/// period is the flat distance from spawn to target divided by MoveSpeed. Without yVelocity,
	/// the height closes 1/period of the gap to the target's mid height each second. With
	/// yVelocity, gravity is chosen so the arc lands on the target height at t = period. Example:
	/// yVelocity 4, period 2, start 0, target 1 gives gravity (8 - 1) / 4 = 1.75, and at t = 2 the
	/// height is 8 - 7 = 1.
	/// </summary>
	private float GetYPosition() {
		if( null == _target ){
			Destroy( gameObject );
			return transform.position.y;
		}

		Vector3 groundedInitialPos = initialPosition;
		Vector3 groundedTargetPos = _target.transform.position;
		groundedInitialPos.y = groundedTargetPos.y = 0.0f;
		float period = (groundedTargetPos - groundedInitialPos).magnitude / _nProjectileData.MoveSpeed;
		float resultHeight;
		if( _nProjectileData.yVelocity <= 0f ){
			float TargetYPos = _target.transform.position.y + targetHeight_ * 0.5f;
			if( period <= 0.0f ){
				resultHeight = TargetYPos;
			}else{
				resultHeight =  transform.position.y + (TargetYPos - transform.position.y) / period * Time.deltaTime;
			}
		}else{
			float InitYPos = initialPosition.y;
			float TargetYPos = _target.transform.position.y + targetHeight_ * 0.5f;
			gravity = (_nProjectileData.yVelocity * period - (TargetYPos - InitYPos)) / (period * period);
			arcTime += Time.deltaTime;
			resultHeight = initialPosition.y + (_nProjectileData.yVelocity * arcTime - gravity * arcTime * arcTime);
		}

		return resultHeight;
	}

	/// <summary>
	/// Returns true on the first living enemy within range on the ground plane. If multiTargetRange
	/// is zero or less, that enemy also becomes the new target. It returns false with no hitter, no
	/// AI or no enemy list.
	/// </summary>
	public bool IsInRange(float range) {
		if(null == _hitter)
		{
			return false;
		}

		AI ai = _hitter.GetComponentInChildren<AI>();
		if(null == ai)
		{
			return false;
		}

		AI[] enemies = null;
		enemies = MonoSingleton<LevelManager>.instance.GetEnemyAIsByTag(_hitter.tag , false );
		if (enemies == null)
		{
			return false;
		}
		
		for (int i = 0; i < enemies.Length; ++i)
		{
			AI enemy = enemies[i];

			if( null != enemy && !enemy.IsDead() ) {
				float sqrmagnitude = Tools.Get2DSqrMagnitude(this.GetPosition(), enemy.GetPosition());
				
				if (sqrmagnitude <= range * range)
				{
					if (_hitData.multiTargetRange <= 0.0f) {
						_target = enemy.gameObject;
					}
					return true;
				}
			}
		}
		
		return false;
	}

	private Vector3 GetPosition()
	{
		return transform.position;
	}
}
