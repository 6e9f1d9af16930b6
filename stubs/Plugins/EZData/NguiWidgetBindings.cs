// Stand-in for EZData's widget bindings: label text, input text (both ways), sprite name, texture and slider value.
using UnityEngine;

public class NguiTextBinding : NguiPropertyBinding<string>
{
    protected override void OnChange()
    {
        base.OnChange();
        var label = GetComponent<UILabel>();
        if (label != null) label.text = Value ?? string.Empty;
    }
}

/// <summary>Shows the bound text in the UIInput and writes what is typed there back to the property.</summary>
public class NguiInputBinding : NguiPropertyBinding<string>
{
    private string _shown;

    protected override void OnChange()
    {
        base.OnChange();
        var input = GetComponent<UIInput>();
        if (input == null) return;
        _shown = Value ?? string.Empty;
        input.value = _shown;
    }

    void Update()
    {
        var input = GetComponent<UIInput>();
        if (input == null || Bound == null || input.value == _shown) return;
        _shown = input.value;
        Bound.SetValue(_shown);
    }
}

public class NguiSpriteBinding : NguiPropertyBinding<string>
{
    protected override void OnChange()
    {
        base.OnChange();
        var sprite = GetComponent<UISprite>();
        if (sprite != null) sprite.spriteName = Value;
    }
}

public class NguiTextureBinding : NguiPropertyBinding<Texture2D>
{
    protected override void OnChange()
    {
        base.OnChange();
        var texture = GetComponent<UITexture>();
        if (texture != null) texture.mainTexture = Value;
    }
}

public class NguiSliderBinding : NguiPropertyBinding<float>
{
    protected override void OnChange()
    {
        base.OnChange();
        var bar = GetComponent<UIProgressBar>();
        if (bar != null) bar.value = Value;
    }
}
