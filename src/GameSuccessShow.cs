/*
 * Plays the victory sequence once IsOpended is set. It slows time, restores it, fades a screen
 * overlay, moves the camera rig and living players to fixed anchor objects, plays win animations
 * and finally opens the success page. Start must run first, because it records the orbit camera's
 * current length, offsets and field of view, and the span from each to its C-prefixed target
 * value. Update drives everything from three timers that run one after another. Each step that
 * must happen once is guarded by its own bool flag, which is cleared right after the step fires.
 */
using UnityEngine;

public class GameSuccessShow : MonoSingleton<GameSuccessShow> {
	/// <summary>
	/// Anchor whose position and rotation are copied onto the scene object named Axis when the
	/// players are moved.
	/// </summary>
	public GameObject PositonGo;
	[HideInInspector]
	public Vector3 TargetOffset = Vector3.zero;
	[HideInInspector]
	public Vector3 CenterOffset = Vector3.zero;
	/// <summary>
	/// Camera settings reached at the move step. Start stores each one as a span from the camera's
	/// current value.
	/// </summary>
	public Vector3 CTargetOffset;
	public Vector3 CCenterOffset;
	public float CFieldOfView;
	public float CCameraLength;
	private bool CPosition;
	[HideInInspector]
	public float CameraLength;
	[HideInInspector]
	public float FieldOfView;
	/// <summary>
	/// Time scale handed to TimeManager for the slow phase.
	/// </summary>
	public float AnimationSpeed = .5f;
	public float SlowTime = 2;
	public float NormalTime = 1.5f;
	/// <summary>
	/// One-shot guards: Update keeps running every frame, so each flag is cleared right after its
	/// step runs to stop that step from repeating.
	/// </summary>
	private bool MovePlayerPosition = true;
	private bool ControllerPlayerWinAnimation = true;
	private bool ControllerSetterUI = true;
	private bool ControllerTimeReduce = true;
	private bool ControllerTimeNormal = true;
	
	private OrbitGameObject OGO;
	private Camera ca;
	private int States;
	
	private Vector3 TargetOffsetSpan;
	private Vector3 CenterOffsetSpan;
	
	private float CameraLengthSpan;
	private float FieldOfViewSpan;
	/// <summary>
	/// TempTime times the slow phase, NormalTempTime the wait after it, and TempTimeChangeScence
	/// the fade and every step scheduled after it. Each timer starts only once the one before it
	/// has reached its limit.
	/// </summary>
	private float TempTime;
	private float NormalTempTime;
	private float TempTimeChangeScence;
	[HideInInspector]
	public bool IsOpended;
	private GameObject ChangeBlackGo;
	
	public bool IsOpenNavmessh;
	
	void Start() {
		// With the defaults SlowTime becomes 2 × 0.5 = 1, so the slow phase ends once TempTime
		// reaches 1.
		SlowTime = SlowTime * AnimationSpeed;
		OGO = FindObjectOfType<OrbitGameObject>();
		
		TargetOffset = OGO.TargetOffset;
		CameraLength = OGO.CameraLength;
		CenterOffset = OGO.CenterOffset;
		ca = OGO.GetComponentInChildren<Camera>();
		FieldOfView = ca.fieldOfView;
		
		// Adding a span back to its starting value gives the target. For example, CameraLength 10
		// and CCameraLength 6 give a span of -4, and 10 + (-4) = 6 at the move step.
		TargetOffsetSpan = CTargetOffset - TargetOffset;
		CameraLengthSpan = CCameraLength - CameraLength;
		CenterOffsetSpan = CCenterOffset - CenterOffset;
		
		FieldOfViewSpan = CFieldOfView - FieldOfView;
	}
	
	/// <summary>
	/// Disables every BoxCollider under the fight and mission UI objects so those UI trees stop
	/// receiving clicks. Either object is skipped if its GameObject is missing.
	/// </summary>
	private void StopClickEvent() {
		GameObject UIGo = MonoSingleton<UI_Fight>.instance.gameObject;
		GameObject UIGo2 = MonoSingleton<UI_Mission>.instance.gameObject;
		if (UIGo) {
			BoxCollider[] Boxs = UIGo.GetComponentsInChildren<BoxCollider>();
			for (int i = 0; i < Boxs.Length; i++) {
				Boxs[i].enabled = false;
			}
		}
		if (UIGo2) {
			BoxCollider[] Boxs = UIGo2.GetComponentsInChildren<BoxCollider>();
			for (int i = 0; i < Boxs.Length; i++) {
				Boxs[i].enabled = false;
			}
		}
	}
	
	void Update() {
		if (IsOpended) {
			MonoSingleton<UI_Fight>.instance.Hide(true);
			MonoSingleton<UI_Mission>.instance.Hide(true);
			// Re-pinned every frame so the orbit camera stays centred on the first player for the
			// whole sequence.
			OGO.CurrentPosition = MonoSingleton<LevelManager>.instance.PosOnePlayer.transform.position ;
			// First frame only: lock the UI and slow the game.
			if (ControllerTimeReduce) {
				StopClickEvent();
				MonoSingleton<TimeManager>.instance.SetTimeScale(this, AnimationSpeed);
				ControllerTimeReduce = false;
			}
			TempTime += Time.deltaTime;
			if (TempTime >= SlowTime) {
				// Runs once when the slow phase ends. It resets each player's ChangeBackModelTime,
				// broadcasts RemoveAllEffect for living AIs and restores a time scale of 1.
				if (ControllerTimeNormal) {
					for (int i = 0; i < MonoSingleton<LevelManager>.instance.Players.Length; i++) {
						GameObject CurrentGo = MonoSingleton<LevelManager>.instance.Players[i];
						ChangeBackModel CurrentScript = CurrentGo.GetComponent<ChangeBackModel>();
						if (CurrentScript != null) {
							CurrentScript.ChangeBackModelTime = 0;
						}
						AI CurrentAI = CurrentGo.GetComponentInChildren<AI>();
						if (CurrentAI != null) {
							if (CurrentAI.status != null) {
								if (CurrentAI.status.hp > 0) {
									Messenger<AI>.Broadcast("RemoveAllEffect", CurrentAI);
								}
							}
						}
					}
					MonoSingleton<TimeManager>.instance.SetTimeScale(this, 1.0f);
					ControllerTimeNormal = false;
				}
				NormalTempTime += Time.deltaTime;
				if (NormalTempTime >= NormalTime) {
					TempTimeChangeScence += Time.deltaTime;
					
					// During the first second the overlay's alpha equals the timer, fading from 0
					// to 1. After that second it is set back to fully transparent.
					if (TempTimeChangeScence <= 1) {
						if (MonoSingleton<LevelManager>.instance.ChangeBlackGo != null) {
							MonoSingleton<LevelManager>.instance.ChangeBlackGo.color = new Color(1,1,1,0) + new Color( 0, 0, 0, TempTimeChangeScence );
						}
					} else if (MonoSingleton<LevelManager>.instance.ChangeBlackGo != null) {
						MonoSingleton<LevelManager>.instance.ChangeBlackGo.color = new Color(1,1,1,0);
					}
					// Fires once at 0.97, near the end of the fade, while the overlay is almost
					// opaque.
					if (TempTimeChangeScence > .97f && MovePlayerPosition) {
						Messenger.Broadcast("StopAllFight");
						Messenger.Broadcast("DeatroyCoinsAndEquipment");
						MonoSingleton<LevelManager>.instance.SetMoveTarget(null, false);
						// Each sum equals its C-prefixed target, so the camera snaps straight to
						// the victory framing.
						OGO.CameraLength = CameraLength + CameraLengthSpan;
						OGO.TargetOffset = TargetOffset + TargetOffsetSpan;
						OGO.CenterOffset = CenterOffset + CenterOffsetSpan;
						
						ca.fieldOfView = FieldOfView + FieldOfViewSpan;
						IsOpenNavmessh = true;
						Renderer[] ringChilds = MonoSingleton<ChangePosition>.instance.RingEffect.GetComponentsInChildren<Renderer>();
						for(int i = 0; i < ringChilds.Length; i++){
							ringChilds[i].enabled = false;
						}
						// Needs scene objects named Axis, BAxis, DAxis and FAxis to exist.
						GameObject Axis = GameObject.Find("Axis");
						Axis.transform.position = PositonGo.transform.position;
						Axis.transform.rotation = PositonGo.transform.rotation;
						Messenger.Broadcast("StopPlayerNavmeshAgent");
						GameObject[] Players = MonoSingleton<LevelManager>.instance.Players;
						for (int i = 0; i < Players.Length; i++) {
							if (Players[i] != null && Players[i].GetComponentInChildren<AI>() != null) {
								GameObject CurrentPlayer = Players[i];
								AI CurrentAI = CurrentPlayer.GetComponentInChildren<AI>();
								if (CurrentAI.status.hp > 0) {
									// The agent is off while the transform is written directly and
									// is turned back on at the new spot. A PositionCode that
									// matches none of the three cases leaves the player where it
									// stood.
									CurrentPlayer.GetComponent<NavMeshAgent>().enabled = false;
									int PositionCode = CurrentPlayer.GetComponentInChildren<AnimationController>().PositionCode;
									switch(PositionCode) {
									case (int)FightPosition.rightBack:
										CurrentPlayer.transform.position = GameObject.Find("BAxis").transform.position;
										CurrentPlayer.transform.rotation = GameObject.Find("BAxis").transform.rotation;
									break;
									case (int)FightPosition.left:
										CurrentPlayer.transform.position = GameObject.Find("DAxis").transform.position;
										CurrentPlayer.transform.rotation = GameObject.Find("DAxis").transform.rotation;
									break;
									case (int)FightPosition.rightFront:
										CurrentPlayer.transform.position = GameObject.Find("FAxis").transform.position;
										CurrentPlayer.transform.rotation = GameObject.Find("FAxis").transform.rotation;
									break;
									}
									CurrentPlayer.GetComponent<NavMeshAgent>().enabled = true;
								}
							}
						}
						MovePlayerPosition = false;
					}
					// About half a second after the move (1.5 - 0.97), each living player plays
					// win, with idle queued behind it and set to loop.
					if (TempTimeChangeScence >= 1.5f && ControllerPlayerWinAnimation) {
						AI[] PlayerAI = MonoSingleton<LevelManager>.instance.PlayerAIs;
						for (int i = 0; i < PlayerAI.Length; i++) {
       						if (PlayerAI[i].status.hp > 0) {
								PlayerAI[i]._aniCtrl.Play("win",false, true);
								PlayerAI[i]._aniCtrl._animation.PlayQueued("idle", QueueMode.CompleteOthers);
								PlayerAI[i]._aniCtrl._animation["idle"].wrapMode = WrapMode.Loop;
							}
						}
						ControllerPlayerWinAnimation = false;
					}
					// At four seconds the result is either sent to the server or, in Midas modes,
					// only marked as settled. The success page is then loaded and parented under
					// the 2D UI camera at local y 10000, and this component destroys itself so the
					// sequence cannot replay.
					if (TempTimeChangeScence >= 4f && ControllerSetterUI) {
						if (MonoSingleton<GameControl>.instance.gameType != GameType.Midas_Pve
							&& MonoSingleton<GameControl>.instance.gameType != GameType.Midas_Pvp) {
							MonoSingleton<LevelManager>.instance.SendServerData(true);
						} else {
							MonoSingleton<LevelManager>.instance.IsSettleDateBack = true;
						}
						
						GameObject UI = MonoSingleton<ResourceManager>.instance.Load("UI/PageGameSuccess", typeof(GameObject), false, false) as GameObject;
						GameObject go = Instantiate(UI ,Vector3.zero, UI.transform.rotation) as GameObject;
						MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/PageGameSuccess");
						go.transform.parent = GameObject.Find("UI Root (2D)/Camera").transform;
						go.transform.localPosition = new Vector3(0, 10000, 0);
						go.transform.localScale = new Vector3(1, 1, 1);
						ControllerSetterUI = false;
						IsOpended = false;
						Destroy(this);
					}
				}
			}
			
		}
	}

	/// <summary>
	/// Setting IsOpended here is what starts the sequence in Update.
	/// </summary>
	protected override void OnRelease() {
		IsOpended = true;
	}
}
