/*
 * Displays one character in a UI slot. Both the data setter and SetCharacter store a CharacterData
 * and then call UpdateUI. UpdateUI fills the name, grade gauge, attack icons, enchant label,
 * outline sprite and portrait from that record. Subclasses can override SetData and UpdateUI.
 */
using UnityEngine;

public class CharacterSlotBase : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel enchantLabel;
	public UITexture texture;
	public GameObject labelObject;
	public UIImageGauge gradeGauge;
	public UIAtkTypeIcons atkTypeIcons;
	public UISprite outlineSprite;
	
	protected CharacterData data_;
	public CharacterData data
	{
		get { return data_; }
		set { SetData(value); }
	}
	
	public int csn
	{
		// Gives -1 when the slot holds no data.
		get { return (null == data_) ? -1 : data_.csn; }
	}
	
	// Use this for initialization
	protected virtual void Awake()
	{
		labelObject.SetActive(false);
	}
	
	public virtual void SetData(CharacterData data)
	{
		data_ = data;
		
		UpdateUI();
	}

	public void SetCharacter(int character)
	{
		// The fresh record carries only the character id, so csn is 0 and the enchant level is 0,
		// which leaves the enchant label empty.
		data_ = new CharacterData();
		data_.character = character;
		
		UpdateUI();
	}
	
	protected virtual void UpdateUI()
	{
		if (data_ == null)
			return;
		
		nameLabel.text = data_.name;
		gradeGauge.SetCount(data_.grade);
		atkTypeIcons.attackType = data_.attackType;
		
		if (null != enchantLabel)
		{
			if (data_.enchant_lv > 0)
			{
				enchantLabel.text = "+" + data_.enchant_lv;
			}
			else
			{
				enchantLabel.text = string.Empty;
			}
		}
		
		// Grade 5 shows img_5star, grade 6 or higher shows img_6star, and grades below 5 hide the
		// outline.
		if (data_.grade < 5)
		{
			outlineSprite.gameObject.SetActive(false);
		}
		else 
		{
			outlineSprite.gameObject.SetActive(true);
			if (data_.grade == 5)
			{
				outlineSprite.spriteName = "img_5star";
			}
			else 
			{
				outlineSprite.spriteName = "img_6star";
			}
		}
		
		Texture texture = ResourceManager.instance.Load("UI/character/" + data_.character + ".png", typeof(Texture), false, true) as Texture;
		// After a failed load the previous portrait stays, since the texture is replaced only when
		// one was found.
		if (null != texture)
		{
			this.texture.mainTexture = texture;
		}
	}
	
	protected void SetLabelText(string text)
	{
		float width = 0f;
		
		// The true argument includes inactive children. That matters because Awake deactivates
		// labelObject.
		UILabel[] labels = labelObject.GetComponentsInChildren<UILabel>(true);
		foreach (var label in labels)
		{
			label.text = text;
		}
		
		UISprite[] sprites = labelObject.GetComponentsInChildren<UISprite>(true);
		foreach (var sprite in sprites)
		{
			Vector3 scale = sprite.transform.localScale;
			scale.x = width + 20f;
			sprite.transform.localScale = scale;
		}
	}
}
