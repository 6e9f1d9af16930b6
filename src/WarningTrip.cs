/*
 * Pulses the "Warn" UI sprite while the first player's health is at or below Percentage of its
 * maximum. Start finds the LevelManager and the sprite and makes the sprite transparent. While
 * health is low, the alpha climbs 1 per second to 1 and then falls back to 0, giving a 2-second
 * pulse. Otherwise the alpha is held at 0.
 */
using UnityEngine;

public class WarningTrip : MonoBehaviour {

    private LevelManager OneLM;

    /// <summary>
    /// 血量百分比
    /// </summary>
    public  float Percentage = 1;
    private float TimeTemp;
 
    private float TimeTemp1;
    private bool ControllerShow = true;
    private UISprite WarningUIs;

    private void Start ()
    {
        OneLM = FindObjectOfType<LevelManager>();
        WarningUIs = GameObject.Find("Warn").GetComponent<UISprite>();
        WarningUIs.color = new Color(1,1,1,0);
    }
	
    /// <summary>、
    /// 触发UI
    /// </summary>
	private void Update () {
        if (OneLM.PosOnePlayer != null)
        {
            // Multiplying by 1.0f makes the division floating-point, so hp 30 of maxhp 100 gives
            // 0.3. With the default Percentage of 1, the pulse shows even at full health.
            float temppercentage = OneLM.PosOnePlayer.GetComponentInChildren<AI>().status.hp /(OneLM.PosOnePlayer.GetComponentInChildren<AI>().status.maxhp*1.0f);
            if (temppercentage <= Percentage)
            {

                if (ControllerShow)
                {
                    TimeTemp += Time.deltaTime;
                }
                else
                {
                    TimeTemp -= Time.deltaTime;
                }
                if (TimeTemp >= 1)
                {
                    TimeTemp = 1;
                    ControllerShow = false;
                }
                if (TimeTemp <= 0)
                {
                    TimeTemp = 0;
                    ControllerShow = true;
                }
                WarningUIs.color = new Color(1, 1, 1, TimeTemp);
            }
            else
            {
                // TimeTemp is not reset here, so the pulse resumes from its last alpha the next
                // time health drops.
                WarningUIs.color = new Color(1, 1, 1, 0);
            }
        }
	}
}
