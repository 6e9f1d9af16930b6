/*
 * Floating label that shows a stat change, plays its tween, and destroys itself after two seconds,
 * or at once when ResetPageHeroEffects is broadcast.
 */
using UnityEngine;

public class FightValEffect : MonoBehaviour 
{
    UIPlayTween playTween;
    UILabel label;

	void Awake () 
    {
        playTween = GetComponent<UIPlayTween>();
        label = GetComponent<UILabel>();

        Messenger.AddListener("ResetPageHeroEffects", ResetPageHeroEffects);
	}

    void OnDestroy()
    {
        Messenger.RemoveListener("ResetPageHeroEffects", ResetPageHeroEffects);
    }
	
    /// <param name="plusOrMinus">true-是增加+，false-是减少-</param>
    public void Play(string valName, bool plusOrMinus, string fightVal)
    {
        playTween.Play(true);
        // A gain gets green text with a + inserted; a loss gets red text with no sign added, so
        // any minus must already be part of fightVal.
        if (plusOrMinus)
        {
            label.text = Tools.TargetColorText(Constant.green2, valName + "+" + fightVal);
        }
        else
        {
            label.text = Tools.TargetColorText(Constant.red1, valName + fightVal);
        }
        Destroy(gameObject, 2);
    }

    void ResetPageHeroEffects()
    {
        Destroy(gameObject);
    }
}
