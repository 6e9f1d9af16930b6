/*
 * Holds one kill notice. SetData fills in the names and hero icons. Move either slides the notice
 * up one 40-unit slot or, for a new notice, slides it in from below to the base slot at y -70 and
 * starts its 6-second timer. Update hides the notice once that timer runs out, and Hide returns it
 * to the controller's pool. Move must run before Hide, because Move is what looks up the
 * controller and the tween components.
 */
using UnityEngine;

public class FloatNewPvpKillItem : MonoBehaviour {

	public UITable table;
	public UILabel name1;
	public UILabel name2;
	public Transform hero1;
	public Transform hero2;
	private float curShowTime;
	private FloatNewPvpControll controll;
	private TweenPosition tweenPos;
	private bool isShow;
	private UIPlayTween playTween;

	private float maxShowTime = 6f;
	private int curIndex = -1;

	void Update () {
		if (!isShow) {
			return;
		}
		// realtimeSinceStartup is not affected by Time.timeScale, so the timer keeps running while
		// the game is paused.
		if (Time.realtimeSinceStartup - curShowTime >= maxShowTime) {
			Hide ();
		}
	}

	public void Move (bool isMove) {
		if (!controll) {
			controll = transform.GetComponentInParent<FloatNewPvpControll> ();
		}
		if (!tweenPos) {
			tweenPos = transform.GetComponent<TweenPosition> ();
		}
		if (!playTween) {
			playTween = transform.GetComponent<UIPlayTween> ();
		}

		// curIndex counts the slots a notice has climbed. It restarts at 0 when fresh (-1) or when
		// it reaches the top slot maxShow-1.
		if (curIndex == controll.maxShow - 1 || curIndex == -1) {
			curIndex = 0;
		}
		isShow = true;
		playTween.Play (true);
		if (isMove) {
			tweenPos.ResetToBeginning ();
			// Each shift moves one 40-unit step. For example, curIndex 1 goes from y -30 to 10 and
			// then becomes 2.
			tweenPos.from = new Vector3 (0, -70f + (curIndex) * 40, 0);
			tweenPos.to = new Vector3 (0, -70f + (curIndex + 1) * 40, 0);
			tweenPos.duration = 0.2f;
			tweenPos.Play (true);
			curIndex++;
		} else {
			// Only a newly added notice restarts its display timer. Shifting an older one leaves
			// its timer as it was.
			curShowTime = Time.realtimeSinceStartup;
			tweenPos.ResetToBeginning ();
			tweenPos.from = new Vector3 (0, -110, 0);
			tweenPos.to = new Vector3 (0, -70, 0);
			tweenPos.duration = 0.2f;
			tweenPos.Play (true);
		}
	}

	public void SetData (FloatNewPvpKillData data) {
		name1.text = data.name1;
		name2.text = data.name2;
        
        UISprite icon = hero1.transform.Find("SummonImg").GetComponent<UISprite>();
		// With no first hero, the method returns here. The hero sprites and hero2 keep their
		// previous state, and the table is not repositioned.
		if (data.heroIcon1 == null) {
			return;
		}
        icon.spriteName = data.heroIcon1.icon;

        UISprite heroBg = hero1.transform.Find("HeroBg").GetComponent<UISprite>();
        heroBg.spriteName = data.heroIcon1.stepBg;

        UISprite boxBg = hero1.transform.Find("HeroBox").GetComponent<UISprite>();
        boxBg.spriteName = data.heroIcon1.stepBorder;


		if (data.heroIcon2 == null) {
			hero2.gameObject.SetActive (false);
		} else {
			hero2.gameObject.SetActive (true);

            icon = hero2.transform.Find("SummonImg").GetComponent<UISprite>();
            icon.spriteName = data.heroIcon2.icon;

            heroBg = hero2.transform.Find("HeroBg").GetComponent<UISprite>();
            heroBg.spriteName = data.heroIcon2.stepBg;

            boxBg = hero2.transform.Find("HeroBox").GetComponent<UISprite>();
            boxBg.spriteName = data.heroIcon2.stepBorder;
		}

		// Repositions the table so the layout follows whether hero2 is now active.
		table.Reposition ();
	}

	public void Hide () {
		playTween.Play (false);
		curIndex = -1;
		isShow = false;
		controll.Push (this);
	}
}
