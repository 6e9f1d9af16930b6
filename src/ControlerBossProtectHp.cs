/*
 * Shows the protection bar of one named boss. The boss AI arrives through the "InitAI" message
 * rather than through a search: the first AI whose root object's name equals BossName is kept.
 * Update hides the bar while there is no such AI or it is dead. Otherwise Update shows the bar and
 * sets its value from protectHp relative to MaxProtectHp.
 */
using UnityEngine;
public class ControlerBossProtectHp : MonoBehaviour
{
    public string BossName;
    Transform BossProtectHpTra;
    UIProgressBar bloodSprite;

    AI bossAi;
    void Awake()
    {
        // Awake runs before Start, so the listener is registered as early as this component can
        // register it. It is removed in OnDestroy so the message system keeps no reference to a
        // destroyed object.
        Messenger<AI>.AddListener("InitAI",InitAI);
    }
    void OnDestroy()
    {
        Messenger<AI>.RemoveListener("InitAI",InitAI);
    }
    private void InitAI(AI ai)
    {
        // Matching is by exact root object name, so a later AI with the same name replaces the
        // earlier one.
        if (ai.GetRootGameObject().name == BossName)
        {
            bossAi = ai;
        }
    }

    void Start ()
    {
        BossProtectHpTra = this.transform.Find("BossProtectHp");
        // This path must exist under this object. FindChild is the older Transform lookup and
        // behaves like Find here.
        bloodSprite = transform.FindChild("BossProtectHp/protectHp").GetComponent<UIProgressBar>();
    }

    void Update ()
    {
        if (MonoSingleton<LevelManager>.instance.isPlayMovie)
        {
            return;
        }
        if (bossAi == null)
        {
            if (BossProtectHpTra.gameObject.activeInHierarchy)
            {
                BossProtectHpTra.gameObject.SetActive(false);
            }
            return;
        }
        if (bossAi.IsDead())
        {
            if (BossProtectHpTra.gameObject.activeInHierarchy)
            {
                BossProtectHpTra.gameObject.SetActive(false);
            }
            return;
        }
        if (!BossProtectHpTra.gameObject.activeInHierarchy)
        {
            BossProtectHpTra.gameObject.SetActive(true);
        }
        
        bloodSprite.value = bossAi.status.protectHp / bossAi.MaxProtectHp;
    }
}
