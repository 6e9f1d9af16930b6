/*
 * Shows the result page for a Protoss battle once settlement data has arrived. Awake builds a
 * ProtossSuccessConText and binds it to the View, and Update polls LevelManager each frame until
 * IsSettleDateBack is true. On the first such frame it moves the page to the origin, replays its
 * tweens and effect, and copies the win flag, Protoss amounts and equipment text into the context.
 * ShowMidasPlan then goes false, so this work runs once per component.
 */
using UnityEngine;

public class PageProtossSuccess : MonoBehaviour {
    public NguiRootContext View;
    public ProtossSuccessConText Context;
    public UIPlayTween tween;
	public UIPlayTween ItemTween;
	public GameObject Effect;
    /// <summary>
    /// A one-shot guard that starts true and is cleared at the end of the fill-in block, so later
    /// frames skip that block.
    /// </summary>
    private bool ShowMidasPlan = true;
	void Awake()
    {
        Context = new ProtossSuccessConText();
        View.SetContext(Context);
    }
    void Start()
    {

    }

    void Update()
    {
        if (MonoSingleton<LevelManager>.instance.IsSettleDateBack)
        {
            if (ShowMidasPlan)
            {

                this.gameObject.transform.localPosition = new Vector3(0, 0, 0);

                if (tween != null)
                {
                    tween.Play(true);
                }
				if(ItemTween != null)
				{
					ItemTween.Play(true);
				}
				if(Effect != null)
				{
					// Turning the effect off and then on re-enables it even when it was already
					// active, so its enable-time behaviour runs again.
					Effect.SetActive(false);
					Effect.SetActive(true);
				}
				// Only "1" and "0" are handled. Any other win value leaves TitileIcon unchanged.
				if(MonoSingleton<GameControl>.instance.ProtossWinOrFail == "1")
				{
					Context.TitileIcon = "label_mission01";
				}
				if(MonoSingleton<GameControl>.instance.ProtossWinOrFail == "0")
				{
					Context.TitileIcon = "label_mission08";
				}
                Messenger<string>.Broadcast("PlayGameSound", "5");
                // A ProtossType other than "0" always shows a base amount of "0". A null or empty
                // value from GameControl also becomes "0".
                if (MonoSingleton<GameControl>.instance.ProtossType == "0")
                {
                    Context.baseProtoss = string.IsNullOrEmpty(MonoSingleton<GameControl>.instance.baseProtoss) ? "0" : MonoSingleton<GameControl>.instance.baseProtoss;
                }
                else 
                {
                    Context.baseProtoss = "0";
                }
                // The loot amount is shown only when the win flag is "1". A loss or any other
                // value shows "0".
                if (MonoSingleton<GameControl>.instance.ProtossWinOrFail == "1")
                {
                    Context.lootProtoss = string.IsNullOrEmpty(MonoSingleton<GameControl>.instance.lootProtoss) ? "0" : MonoSingleton<GameControl>.instance.lootProtoss;
                }
                else 
                {
                    Context.lootProtoss = "0";
                }
                Context.EquipName =  DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName("18", ResourcesKey.name.ToString());
                Context.EquipDescript = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName("18", ResourcesKey.describe.ToString());
                ShowMidasPlan = false;
            }
        }
        else return;


   }
}
