/*
 * Shows a boss health panel under this object and keeps its bars in step with the boss's hp. Start
 * caches the "BossHP" panel, its fill sprite and the yellow widget, records the sprite's starting
 * width, and hides the panel. Update finds the boss by BossName through LevelManager until it
 * succeeds, then caches its AI. While hp is above 0, Update sets both bars from the hp ratio, and
 * it hides the panel when hp reaches 0 or less.
 */
using UnityEngine;
public class ControlerBossHp : MonoBehaviour
{
    GameObject TempGo;
    float TempTime;
    public string BossName;
    public float WaitTimes = 10;
    GameObject BossGo;
    UISprite bloodBar;
    UIWidget bloodBarYellow;
    AI boosAi;
    float orgBloodWidth;
    void Start ()
    {
        TempGo = this.transform.Find("BossHP").gameObject;
        TempGo.SetActive(false);
        bloodBar = TempGo.transform.Find("Sprite (blood_boss02)").GetComponent<UISprite>();
        bloodBarYellow = bloodBar.transform.Find("bloodYellowBar").GetComponent<UIWidget>();
        // The yellow bar is scaled against this original width, not against the width it has on
        // the current frame.
        orgBloodWidth = bloodBar.width;
    }

    void Update ()
    {
        if (MonoSingleton<LevelManager>.instance.isPlayMovie)
        {
            return;
        }
        {
            if (BossGo == null)
            {
                // The lookup is repeated every frame until the named boss exists, so the panel can
                // appear after the boss spawns late.
                BossGo = MonoSingleton<LevelManager>.instance.FindTarget(BossName);
            }
            if (BossGo == null)
            {
                return;
            }
        }
        {
            if (null == boosAi)
            {
                boosAi = BossGo.GetComponentInChildren<AI>();
            }
        }
        // 检测BOSS是否存在
        if (boosAi != null)
        {
            if (!TempGo.activeInHierarchy)
            {
                TempGo.SetActive(true);
            }
            {//同步技能伤害
                TempTime = 0;
                if (boosAi.status != null && boosAi.status.hp > 0)
                {
                    // Casting maxhp to float forces floating-point division. For example, hp 300
                    // of maxhp 1200 gives 0.25, and with an original width of 400 the yellow bar
                    // becomes 100 wide.
                    float a = boosAi.status.hp / (float)boosAi.status.maxhp;
                    bloodBar.fillAmount = a;
                    bloodBarYellow.width = (int)(a * orgBloodWidth);
                }
            }
        }
        else
        {
            // TempTime counts up only while no boss AI is cached and wraps to 0 once it reaches
            // WaitTimes, which defaults to 10.
            TempTime += Time.deltaTime;
            if (TempTime >= WaitTimes)
            {
                TempTime = 0;
            }
        }
        if (boosAi != null && boosAi.status != null   //有可能过了一会又活了，获取了新的对象！
            && boosAi.status.hp <= 0)
        {
            TempGo.SetActive(false);
        }
    }
}
