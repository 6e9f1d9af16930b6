/*
 * A pickup that lives for HoldOnTime seconds. It is collected when the first player comes within
 * DistanceToPlayer, which raises the shared pickup count shown on the UI label before the pickup
 * disappears.
 */
using UnityEngine;

public class GoodsDrop : MonoBehaviour {
	private float TempTime;
	private LevelManager lm;
	private StarCondision sc;
	public float DistanceToPlayer;
	public float HoldOnTime;
	public GameObject DestroyEffect;
	
	private UILabel GoodNumberLable;
	// Use this for initialization
	void Start () {
		lm = MonoSingleton<LevelManager>.instance;
		sc = MonoSingleton<StarCondision>.instance;
		GameObject GoodNumberGo = GameObject.Find("UI Root (2D)/PickUpGoodPlane/GoodIcon");
		if (GoodNumberGo) {
			GoodNumberLable = GoodNumberGo.GetComponent<UILabel>();
		}
		// The label is optional. When present, it shows the current count as "+N" even before this
		// pickup is collected.
		if (GoodNumberLable) {
			GoodNumberLable.text = "+" + sc.PickedUpGoodsNumber.ToString();
		}
	}
	
	// Update is called once per frame
	void Update () {
		TempTime += Time.deltaTime;
		// Expiry is checked first, so a pickup is never collected on the frame it times out.
		if (TempTime >= HoldOnTime) {
			Destroy(gameObject);
		} else {
			// Comparing squared distances avoids a square root. For example, a DistanceToPlayer of
			// 2 is compared against 4.
			if (Vector3.SqrMagnitude(lm.PosOnePlayer.transform.position - gameObject.transform.position) <= DistanceToPlayer * DistanceToPlayer) {
				sc.PickedUpGoodsNumber ++;
				if (GoodNumberLable) {
					GoodNumberLable.text = "+" + sc.PickedUpGoodsNumber.ToString();
				}
				if (DestroyEffect) {
					// The optional effect is spawned at the pickup and given a HitEffect with
					// duringTime 3.
					GameObject go = Spawner.Spawn(DestroyEffect, gameObject.transform.position, DestroyEffect.transform.rotation);
					if (go) {
						HitEffect hit = go.AddComponent<HitEffect>();
						hit.duringTime = 3;
					}
				}
				Destroy(gameObject);
			}
		}
	}
}
