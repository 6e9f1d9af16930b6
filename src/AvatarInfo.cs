/*
 * Creates a fresh AvatarContext in Awake and binds it to the assigned View. SetDie marks that
 * context dead, using the icon from HeroDataManager.
 */
using UnityEngine;

public class AvatarInfo : MonoBehaviour {

	public NguiRootContext View;
	public AvatarContext Context;
	
	void Awake(){
		Context=new AvatarContext();
		View.SetContext(Context);
	}

	void Start () {
	}
	
    public void SetDie(string heroID){
		Context.Scale(true);

		Context.IsVisable=true;
		Context.IconName=DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(heroID,HeroPropertyName.Icon);
		Context.IsDie=true;
				
		Context.HpProgressValue=0;
		Context.SkillPointProgress=0;
	}
    
}
