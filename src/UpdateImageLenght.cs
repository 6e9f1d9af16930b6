using UnityEngine;


public class UpdateImageLenght : MonoBehaviour
{

    public UILabel lable;
    UISprite sprite;

    public int offect;

	// Use this for initialization
	void Awake ()
    {
        sprite = GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Recomputed every frame so the sprite follows label text changes; offect may be negative
        // to shrink it.
        sprite.width = lable.width + offect;
    }
}
