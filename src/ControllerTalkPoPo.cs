/*
 * Drives speech bubbles over a character. One skill-triggered talk starts when a named animation
 * plays and can repeat on a timer. A list of plot talks fires when a player comes within range of
 * a target, or when a named character's health drops to a threshold. Start resolves the scene
 * objects, the shared bubble prefab and the AI component once, and Update advances each talk's
 * timers every frame. Both kinds follow the same sequence: wait WaitTime, show each line for
 * TalkHoldOn seconds, pause, then show the next line until TalkContents runs out.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
public class ControllerTalkPoPo : MonoBehaviour {
	public List<TalkData> talkData;
	public SkillTalkData skillTalkData;
	
	[HideInInspector]
	bool ControllerStartOn;
	/// <summary>
	/// Keeps the configured IsReleaseSkill_TimeSpan so the countdown can be restored after Update
	/// uses it up.
	/// </summary>
	float CurrentTimeSpan;
	void Start () {
		if (!(talkData == null) & talkData.Count >= 1) {
			for (int i = 0; i < talkData.Count; i++) {
				TalkData td = talkData[i];
				td.ReachTarget = td.IsReach_Target;//get this talk curren reach target
				td.BloadGo =   GameObject.Find(td.IsLifeValue_RoleName);
				td.TalkParent = GameObject.Find("TalkPoPos");
				td._ai = GetComponentInChildren<AI>();
				td.IsTempTime = true;
				// A case-insensitive "player" is expanded to all three player names, so any one of
				// them can satisfy the reach check.
				if (td.IsReach_PlayerName.ToLower() == "player") {
					td.IsReach_PlayerName = "Player1,Player2,Player3";
				}
				// Only reach-triggered talks look up their players each frame in Update.
				if (td.IsReach) {
					td.ControllerFindTarget = true;
				}
				td.targetNames = td.IsReach_PlayerName.Split(',');
				// Slots stay null here and are filled in Update through LevelManager.FindTarget,
				// so players that spawn after Start are still picked up.
				td.players = new GameObject[td.targetNames.Length];
				td.TalkPrefab = ResourceManager.instance.Load("UI/talkpopo", typeof(GameObject)) as GameObject;
			}			
		}
		if (skillTalkData.IsReleaseSkill) {
			skillTalkData.TalkParent = GameObject.Find("TalkPoPos");
			skillTalkData._ai = GetComponentInChildren<AI>();
			skillTalkData.TalkPrefab = ResourceManager.instance.Load("UI/talkpopo", typeof(GameObject)) as GameObject;
			CurrentTimeSpan = skillTalkData.IsReleaseSkill_TimeSpan;
			// With IsReleaseSkill_doOne set, ControllerStartOn stays false, so nothing re-arms the
			// trigger and the skill talk fires only once.
			if (!skillTalkData.IsReleaseSkill_doOne) {
				ControllerStartOn = true;
			}
		}
	}
	void Update () {
		// skillTalkData pocpo show script
		if (ControllerStartOn) {
			// The countdown runs only while the trigger is disarmed; with a TimeSpan of 5 the
			// skill talk gets another chance five seconds after it last fired.
			if (!skillTalkData.IsReleaseSkill) {
				skillTalkData.IsReleaseSkill_TimeSpan -= Time.deltaTime;
				if(skillTalkData.IsReleaseSkill_TimeSpan <= 0.0f) {
					skillTalkData.IsReleaseSkill = true;
					skillTalkData.IsReleaseSkill_TimeSpan = CurrentTimeSpan;
				}
			}
		}
		if (skillTalkData.IsReleaseSkill) {
			// The talk starts when the named skill animation is playing; clearing IsReleaseSkill
			// makes it start once per arming.
			if (skillTalkData._ai._aniCtrl.IsPlaying(skillTalkData.IsReleaseSkill_skillName)) {
				skillTalkData.IsReleaseSkill = false;
				skillTalkData.controllerTalkPoPo = true;
			}
			if (skillTalkData.controllerTalkPoPo) {
				skillTalkData.TempWaitorTime += Time.deltaTime;
				if (skillTalkData.TempWaitorTime >= skillTalkData.WaitTime) {
					// begin talk
					if (skillTalkData.TempTime == 0.0f) {
						if (skillTalkData.IsTempTime) {
							skillTalkData.CreateTalk = true;
						}
					}
					if (skillTalkData.IsTempTime) {
						skillTalkData.TempTime += Time.deltaTime; // control talk time
					}
					// TempTime1 runs without pause and measures hold plus gap; with TalkHoldOn 2
					// and TalkTimeSpan 1, a line shows for 2 s, nothing shows for 1 s, and the
					// next line appears at 3 s.
					skillTalkData.TempTime1 += Time.deltaTime; // result needTime
					if (skillTalkData.TalkContents.Length > 0 && skillTalkData.TalkPrefab != null && skillTalkData.CreateTalk) {
						// Spawned at z -1000, then attached to TalkParent and, when a label
						// exists, set to follow HPBarPivot.
						GameObject talkPopo = Spawner.Spawn(skillTalkData.TalkPrefab, new Vector3(0, 0, -1000.0f), skillTalkData.TalkPrefab.transform.rotation);
						MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/talkpopo");
						if (skillTalkData.TalkParent != null) {
							talkPopo.transform.parent = skillTalkData.TalkParent.transform;
						}
						UILabel lable = talkPopo.GetComponentInChildren<UILabel>();
						UISprite sprite = talkPopo.GetComponentInChildren<UISprite>();
						string lableTalks = skillTalkData.TalkContents[skillTalkData.CurrentTalkNumber];
						// Bubble size is chosen by UTF-8 byte count, not character count: "Hello"
						// is 5 bytes and gets 80x40, a 20-byte line gets 200x60. Above 72 bytes no
						// branch matches, so the prefab's own size is kept.
						int length = System.Text.Encoding.UTF8.GetByteCount(lableTalks);
						if (length <= 8) {
							sprite.width = 80;
							sprite.height = 40;
						}
						if (length > 8 && length <= 12) {
							sprite.width = 150;
							sprite.height = 40;
						}
						
						if (length > 12 && length <= 18) {
							sprite.width = 200;
							sprite.height = 40;
						}
						if (length > 18 && length <= 36) {
							sprite.width = 200;
							sprite.height = 60;
						}
						if (length > 36 && length <= 54) {
							sprite.width = 200;
							sprite.height = 80;
						}
						if (length > 54 && length <= 72) {
							sprite.width = 200;
							sprite.height = 100;
						}
						if (lable != null) {
							lable.text = skillTalkData.TalkContents[skillTalkData.CurrentTalkNumber];
							// Falls back to the AI's talkPopo anchor when no pivot is configured.
							if (skillTalkData.HPBarPivot == null) {
								skillTalkData.HPBarPivot = skillTalkData._ai.talkPopo;
							}
							UIFollowTarget ft = talkPopo.GetComponent<UIFollowTarget>();
							if (ft == null) {
								ft = talkPopo.AddComponent<UIFollowTarget>();
							}
							ft.target = skillTalkData.HPBarPivot.transform;
							talkPopo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
						}
						skillTalkData.CurrentTalKGo = talkPopo;
						skillTalkData.CreateTalk = false;
					}
					// At the end of a hold the bubble is removed and the index advances; after the
					// last line the skill talk resets its index and wait timer, so it plays again
					// from the first line when next triggered.
					if (skillTalkData.TempTime >= skillTalkData.TalkHoldOn) {
						Spawner.Destroy(skillTalkData.CurrentTalKGo);
						if ((skillTalkData.CurrentTalkNumber + 1) < skillTalkData.TalkContents.Length) {
							skillTalkData.CurrentTalkNumber++;
						} else {
							skillTalkData.controllerTalkPoPo = false;
							skillTalkData.CurrentTalkNumber = 0;
							skillTalkData.TempWaitorTime = 0.0f;
						}
						skillTalkData.IsTempTime = false;
						skillTalkData.TempTime = 0.0f;
					}
					// The current bubble is removed once the owning AI's hp reaches zero.
					if (skillTalkData._ai.status  != null) {
						if (skillTalkData._ai.status.hp <= 0)
						{
							Spawner.Destroy(skillTalkData.CurrentTalKGo);
						}
					}
					if (skillTalkData.TempTime1 >= (skillTalkData.TalkHoldOn + skillTalkData.TalkTimeSpan)) {
						skillTalkData.IsTempTime = true;
						skillTalkData.TempTime1 = 0.0f;
					}
				}
			}
		}
		
		// Plot script
		if (!(talkData == null) & talkData.Count >= 1) {
			for (int i = 0; i < talkData.Count; i++) {
				TalkData td = talkData[i];
				if (td.ControllerFindTarget) {
					for (int ii = 0; ii < td.players.Length; ii++) {
						if (td.players[ii] == null) {
							td.players[ii] = LevelManager.instance.FindTarget(td.targetNames[ii]);
						}
					}
				}	
				if (td.IsReach) {
					if (td.players[0] == null) {
						// Returns from Update entirely, so until the first player is found, later
						// talk entries are not processed that frame.
						return;
					}
					if (td.ReachTarget != null) {
						bool canReach = false;
						for (int ii = 0; ii < td.players.Length; ii++) {
							if (td.players[ii] != null) {
								// Compares squared distances, so no square root is needed; a
								// radius of 3 accepts a squared distance of 9 or less. Clearing
								// IsReach makes this trigger fire once.
								if (Vector3.SqrMagnitude(td.players[ii].transform.position - td.ReachTarget.transform.position)
								    <= td.IsReachRadius * td.IsReachRadius) {
									canReach = true;
									td.IsReach = false;
								}
							}
						}
						if (canReach) {
							td.controllerTalkPoPo = true;
						}
					}
				}
				if (td.IsLifeValue && td.BloadGo != null) {
					AI ai = td.BloadGo.GetComponentInChildren<AI>();
					if (ai != null) {
						// Health ratio as a float: hp 30 of maxhp 100 gives 0.3, which triggers at
						// IsLifeValue_Percentage 0.3. IsLifeValue is cleared so the trigger fires
						// once.
						if (ai.status != null && (ai.status.hp * 1.0f) / (ai.status.maxhp * 1.0f)<= td.IsLifeValue_Percentage) {
							td.controllerTalkPoPo = true;
							td.IsLifeValue = false;
						}			
					}
				}
				if (td.controllerTalkPoPo) {
					td.TempWaitorTime += Time.deltaTime;
					if (td.TempWaitorTime >= td.WaitTime) {
						// begin talk
						if (td.TempTime == 0.0f) {
							if (td.IsTempTime) {
								td.CreateTalk = true;
							}
						}
						if (td.IsTempTime) {
							td.TempTime += Time.deltaTime; // control talk time
						}
						td.TempTime1 += Time.deltaTime; // result needTime
						if (td.TalkContents.Length > 0 && td.TalkPrefab != null && td.CreateTalk) {
							GameObject talkPopo = Spawner.Spawn(td.TalkPrefab, new Vector3(0, 0, -1000.0f), td.TalkPrefab.transform.rotation);
							MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/talkpopo");
							if (td.TalkParent != null) {
								talkPopo.transform.parent = td.TalkParent.transform;
							}
							UILabel lable = talkPopo.GetComponentInChildren<UILabel>();
							UISprite sprite = talkPopo.GetComponentInChildren<UISprite>();
							string lableTalks = td.TalkContents[td.CurrentTalkNumber];
							int length = System.Text.Encoding.UTF8.GetByteCount(lableTalks);
							if (length <= 8) {
								sprite.width = 80;
								sprite.height = 40;
							}
							if (length > 8 && length <= 12) {
								sprite.width = 150;
								sprite.height = 40;
							}
							
							if (length > 12 && length <= 18) {
								sprite.width = 200;
								sprite.height = 40;
							}
							if (length > 18 && length <= 36) {
								sprite.width = 200;
								sprite.height = 60;
							}
							if (length > 36 && length <= 54) {
								sprite.width = 200;
								sprite.height = 80;
							}
							if (length > 54 && length <= 72) {
								sprite.width = 200;
								sprite.height = 100;
							}
							if (lable != null) {
								lable.text = td.TalkContents[td.CurrentTalkNumber];
								if (td.HPBarPivot == null) {
									td.HPBarPivot = td._ai.talkPopo;
								}
								UIFollowTarget ft = talkPopo.GetComponent<UIFollowTarget>();
								if (ft == null) {
									ft = talkPopo.AddComponent<UIFollowTarget>();
								}
								ft.target = td.HPBarPivot.transform;
								talkPopo.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
							}
							td.CurrentTalKGo = talkPopo;
							td.CreateTalk = false;
						}
						if (td.TempTime >= td.TalkHoldOn) {
							Spawner.Destroy(td.CurrentTalKGo);
							
							// Unlike the skill talk, a finished plot talk keeps its index and wait
							// timer, so it plays only once.
							if (td.CurrentTalkNumber + 1 < td.TalkContents.Length) {
								td.CurrentTalkNumber++;
							} else {
								td.controllerTalkPoPo = false;
							}
							td.IsTempTime = false;
							td.TempTime = 0.0f;
						}
						if (td._ai.status  != null) {
							if (td._ai.status.hp <= 0)
							{
								Spawner.Destroy(td.CurrentTalKGo);
							}
						}
						if (td.TempTime1 >= (td.TalkHoldOn + td.TalkTimeSpan)) {
							td.IsTempTime = true;
							td.TempTime1 = 0.0f;
						}
					}
				}
			}		
		}
	}
}
