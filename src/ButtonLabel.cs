/*
 * Passes this object's sprite colour down to its children. Awake records the starting colour of
 * every child label and sprite, replacing any values set in the inspector. Update then sets each
 * child to the current button colour times its recorded colour, so a tint or fade on the button
 * carries through to its children.
 */
using UnityEngine;

public class ButtonLabel : MonoBehaviour {
    UISprite buttonSprite;
	public UILabel[] buttonLabels;
    public UISprite[] buttonSprites;

    public Color[] buttonSpriteColors;
    public Color[] buttonLabelColors;

	// Use this for initialization
	void Awake () {
        buttonSprite = GetComponent<UISprite>();

		buttonLabels=GetComponentsInChildren<UILabel> ();
		if (buttonLabels != null && buttonLabels.Length > 0) {
			buttonLabelColors = new Color[buttonLabels.Length];
			for (int i = 0; i < buttonLabels.Length; i++) {
				buttonLabelColors [i] = buttonLabels [i].color;
			}
		}

        // GetComponentsInChildren also returns this object's UISprite. Update skips it so that
        // buttonSprite is not multiplied into itself.
        buttonSprites = GetComponentsInChildren<UISprite>();
        if (buttonSprites != null && buttonSprites.Length > 0)
        {
            buttonSpriteColors=new Color[buttonSprites.Length];
            for (int i = 0; i < buttonSprites.Length; i++)
            {
                buttonSpriteColors[i] = buttonSprites[i].color;
            }
        }
	}
	
	// Update is called once per frame
	void Update () {

		if (buttonLabels.Length > 0) {
			for (int i = 0; i < buttonLabels.Length; i++) {
				// Multiplying the recorded colour rather than the current one stops repeated
				// frames from compounding: for example, a button at (0.5, 0.5, 0.5, 1) keeps a
				// white label at grey every frame instead of darkening it further each time.
				buttonLabels [i].color = buttonSprite.color*buttonLabelColors[i];
			}
		}

        if (buttonSprites.Length > 0)
        {
            for (int i = 0; i < buttonSprites.Length; i++)
            {
                if (buttonSprites[i] == buttonSprite) continue;
                buttonSprites[i].color = buttonSprite.color*buttonSpriteColors[i];
            }
        }
	}
}
