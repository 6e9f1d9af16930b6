// Stand-in for NGUI's UILabel, UIFont and NGUIText: text widgets sized by their printed text.
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
    protected string mText = "";
    protected int mFontSize = 16;
    public UIFont bitmapFont;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
    public Color effectColor = Color.black;

    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? "";
            Resize();
        }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set
        {
            mFontSize = Mathf.Max(0, value);
            Resize();
        }
    }

    // The label resizes freely: its size is the printed size of its text.
    void Resize()
    {
        UpdateNGUIText();
        Vector2 size = NGUIText.CalculatePrintedSize(mText);
        mWidth = Mathf.Max(2, Mathf.CeilToInt(size.x));
        mHeight = Mathf.Max(2, Mathf.CeilToInt(size.y));
    }

    // Loads this label's settings into NGUIText, as measuring reads them from there.
    public void UpdateNGUIText()
    {
        NGUIText.fontSize = mFontSize;
    }
}

// Bitmap fonts hold art only; the stand-in keeps none.
public class UIFont : MonoBehaviour
{
}

public static class NGUIText
{
    // Settings of the label printed last, as NGUI keeps them.
    public static int fontSize = 16;
    public static float spacingX = 0f;
    public static float spacingY = 0f;

    static readonly Regex Codes = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisu]|/?sub|/?sup|/?url(?:=[^\]]*)?|/?c)\]");

    // Text without NGUI's colour and style codes.
    public static string StripSymbols(string text)
    {
        return string.IsNullOrEmpty(text) ? "" : Codes.Replace(text, "");
    }

    // Width of the widest line and total height; wide (CJK) glyphs are a full em, others half.
    public static Vector2 CalculatePrintedSize(string text)
    {
        string s = StripSymbols(text);
        if (s.Length == 0) return Vector2.zero;
        float maxX = 0f, x = 0f;
        int lines = 1;
        foreach (char ch in s)
        {
            if (ch == '\n') { maxX = Mathf.Max(maxX, x); x = 0f; ++lines; continue; }
            if (x > 0f) x += spacingX;
            x += ch >= 0x2E80 ? fontSize : fontSize * 0.5f;
        }
        maxX = Mathf.Max(maxX, x);
        return new Vector2(maxX, lines * fontSize + (lines - 1) * spacingY);
    }
}
