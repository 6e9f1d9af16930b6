// Stand-in for NGUI's UIBasicSprite, UISprite, UITexture and UIAtlas: image widgets.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    protected float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

public class UISprite : UIBasicSprite
{
    protected string mSpriteName;

    public string spriteName
    {
        get { return mSpriteName; }
        // Only the name is stored. NGUI's setter also drops the cached sprite and marks the widget
        // to be redrawn.
        set { mSpriteName = value; }
    }
}

public class UITexture : UIBasicSprite
{
    protected Texture mTexture;
    protected Rect mRect = new Rect(0f, 0f, 1f, 1f);

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    public Rect uvRect
    {
        get { return mRect; }
        set { mRect = value; }
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mTexture == null) return;
        width = Mathf.RoundToInt(mTexture.width * mRect.width);
        height = Mathf.RoundToInt(mTexture.height * mRect.height);
    }
}

// Sprite sheets hold art only; the stand-in keeps none.
public class UIAtlas : MonoBehaviour
{
}
