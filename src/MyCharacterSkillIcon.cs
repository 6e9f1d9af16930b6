/*
 * Shows a skill icon loaded by number and forwards each click to its parent with the icon's
 * position and skill index.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyCharacterSkillIcon : MonoBehaviour
{
	public UITexture texture;
	public BoxCollider btnCollider;
	
	int skillIndex_ = 0;
	
	void Start () 
	{
	}
	
	public void SetIcon( int iconNumber, int textureSize, int skillIndex )
	{
		skillIndex_ = skillIndex;
		texture.pivot = UIWidget.Pivot.TopLeft;		
		Texture tex = ResourceManager.instance.Load("UI/skillIcons/"+iconNumber+".png", typeof(Texture), false, true) as Texture;
		texture.mainTexture = tex;
		
		// A textureSize of 0 keeps the texture's own pixel size. The collider center is half the
		// size right and down because the pivot is top-left, so a size of 64 gives a center of
		// (32, -32, 0).
		if ( textureSize == 0 )
		{
			texture.transform.localScale = new Vector3(tex.width, tex.height, 1);
			btnCollider.center = new Vector3( tex.width*0.5f,-tex.height*0.5f,0 );
		}
		else
		{
			texture.transform.localScale = new Vector3(textureSize,textureSize,1);
			btnCollider.center = new Vector3( textureSize*0.5f,-textureSize*0.5f,0 );
		}
	}
	void OnClick()
	{
		transform.parent.SendMessage("OnClick", new KeyValuePair<Vector3,int>(transform.position, skillIndex_ ) );
	}
}
