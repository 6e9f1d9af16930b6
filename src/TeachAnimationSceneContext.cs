/*
 * Backs the tutorial scene's UI bindings: an EZData property for the skip button, a skip handler
 * that calls back into the owning scene, and a name form whose ClosePlane does nothing and which
 * checks the name before sending it.
 */
using UnityEngine;
using EZData;

public class TeachAnimationSceneContext : EZData.Context
{
    
    private TeachAnimationScene teachAnimationScene;

    readonly Property<bool> _privateIsShowSkipButtonProperty = new Property<bool>();

    public TeachAnimationSceneContext(TeachAnimationScene teachAnimationScene)
    {
        this.teachAnimationScene = teachAnimationScene;
        correctSummonerNameContext = new TeachCorrectSummonerNameContext();
    }

    public EZData.Property<bool> IsShowSkipButtonProperty 
    { 
        get
        {
            return _privateIsShowSkipButtonProperty;
        }
    }

    public bool IsShowSkipButton
    {
        get
        {
            return IsShowSkipButtonProperty.GetValue();
        }

        set
        {
            IsShowSkipButtonProperty.SetValue(value);
        }
    }
    
    public void OnClickMask()
    {
        
    }
	
	public void OnClickSkip()
	{
        // Marks the animation as skipped in GameControl and starts the skip path in the scene. It
        // then broadcasts StopAnimationAudio, which the scene answers by stopping its audioSource
        // field.
        MonoSingleton<GameControl>.instance.isSkipAnimation = 1;
        //set skip ui story music
        teachAnimationScene.SkipStartUIStory();
        //stop other music
        Messenger.Broadcast("StopAnimationAudio");
	}

    public TeachCorrectSummonerNameContext correctSummonerNameContext { get; private set; }
}

public class TeachCorrectSummonerNameContext : CorrectSummonerNameContext
{
    public TeachCorrectSummonerNameContext()
    {

    }

    public override void ClosePlane()
    {

    }

	public override void CorrectSummonerName()
	{
        // A null or empty name shows a localized tip and stops here; otherwise the scene music is
        // stopped before the name is sent.
        if (string.IsNullOrEmpty(SummonerName))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("您没有输入战队名称，请输入!"));
            return;
        }

        Messenger.Broadcast("StopTeachScenceMusc");
		SendMessageCorrectSN();
	}
}
