/*
 * Sizes and places a chat bubble from a bound string value, then re-lays out the table that holds
 * it. The value picks what to measure: "1" the text label, "2" the voice transform, "3" the face
 * sprite, "4" the bound transform. The widget takes that size plus padding, and all four content
 * transforms move to one shared offset. Start must run first, because it caches the table, the
 * widget, the start position, and the measuring label and width limit from the parent PageChat.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class NguiChatWightBinding : NguiBinding
{


    private UIWidget wight;

    private UITable table;

    private Vector3 beginPos;

    private UILabel testLabel;

    private int maxLimitWidth;

    /// <summary>
    /// Properties that Bind finds for Path, with OnChange subscribed to each. Unbind unsubscribes
    /// before clearing, so a rebind never subscribes twice.
    /// </summary>
    private readonly Dictionary<Type, EZData.Property> _properties = new Dictionary<Type, EZData.Property>();

    public UILabel sayText;

    public Transform voice;

    public UISprite face;

    public Transform bound;

    private int xOffset = 20;

    private int yOffset = 20;

    public bool isLeft;

    public ChatPostion chatPos;

    public override void Start()
    {
        table = transform.GetComponentInParent<UITable>();
        wight = GetComponent<UIWidget>();
        // Start point shifted 5 units right when isLeft, 5 units left otherwise.
        beginPos = isLeft ? transform.localPosition + new Vector3(5, 0, 0) : transform.localPosition - new Vector3(5, 0, 0);
        testLabel = NGUITools.FindInParents<PageChat>(gameObject).widthLabel;
        maxLimitWidth = NGUITools.FindInParents<PageChat>(gameObject).maxLimitWidth;
        base.Start();
    }

    protected override void Unbind()
    {
        base.Unbind();
        foreach (var property in _properties)
        {
            property.Value.OnChange -= OnChange;
        }
        _properties.Clear();
    }

    protected override void Bind()
    {
        base.Bind();
        FillTextProperties(_properties, Path);

        foreach (var property in _properties)
        {
            property.Value.OnChange += OnChange;
        }
    }


    protected override void OnChange()
    {
        base.OnChange();
        AppleNewValue();
        Reposition();
    }

    private void AppleNewValue()
    {
        // Appending string.Empty turns a null value into an empty string, which the check below
        // then skips.
        string currentVal = GetTextValue(_properties) + string.Empty;

        if (wight && !string.IsNullOrEmpty(currentVal))
        {
            wight.height = (int)(GetHeight(currentVal));
            wight.width = (int)(GetWidth(currentVal));

            // Left bubbles extend from the start point; right ones are shifted back by their own
            // width. For example, on the right side with beginPos.x 100 and width 190: 100 - 190 +
            // 20 = -70.
            float offSetX = isLeft ? beginPos.x + xOffset : beginPos.x - wight.width + xOffset;

            sayText.transform.localPosition = new Vector3(offSetX, GetY(currentVal), 0);
            voice.transform.localPosition = new Vector3(offSetX, GetY(currentVal), 0);
            face.transform.localPosition = new Vector3(offSetX, GetY(currentVal), 0);
            bound.transform.localPosition = new Vector3(offSetX, GetY(currentVal), 0);
        }
    }

    private void Reposition()
    {
        string currentVal = GetTextValue(_properties) + string.Empty;
        if (wight && !string.IsNullOrEmpty(currentVal))
        {
            table.Reposition();
        }
    }

    private float GetY(string state)
    {
        // Uses integer halves: with the object at y 0 and widget height 70, y is -35, and for "1"
        // adding half of a 30-high label gives -20. Unknown values return 0.
        float y = transform.localPosition.y - wight.height / 2;
        if (state == "1") { return y + sayText.height / 2; }
        else if (state == "2") { return y; }
        else if (state == "3") { return y; }
        else if (state == "4") { return y; }
        return 0;
    }

    private float GetHeight(string state)
    {
        // Each case is the content height plus 20 padding above and below, so a 30-high label
        // gives 70. Unknown values give 0.
        if (state == "1") { return sayText.height + 2 * yOffset; }
        else if (state == "2") { return NGUIMath.CalculateRelativeWidgetBounds(voice, false).extents.y * 2 + 2 * yOffset; }
        else if (state == "3") { return face.height + 2 * yOffset; }
        else if (state == "4")
        {
            Bounds opBo = NGUIMath.CalculateRelativeWidgetBounds(bound, false);
            return opBo.extents.y * 2 + 2 * yOffset;
        }

        return 0;
    }

    private float GetWidth(string state)
    {
        if (state == "1")
        {
            // Copies the text into the shared measuring label to get its width. Past
            // maxLimitWidth, the say label's own width is used instead. For example, a measured
            // 150 with a limit of 300 gives 150 + 40 = 190.
            testLabel.text = sayText.text;
            if (testLabel.width > maxLimitWidth)
            {
                return sayText.width + 2 * xOffset;
            }
            return testLabel.width + 2 * xOffset;
        }
        else if (state == "2") { return NGUIMath.CalculateRelativeWidgetBounds(voice, false).extents.x * 2 + 2 * xOffset; }
        else if (state == "3") { return face.width + 2 * xOffset; }
        else if (state == "4")
        {
            Bounds opBo = NGUIMath.CalculateRelativeWidgetBounds(bound, false);
            return opBo.extents.x * 2 + 2 * xOffset;
        }

        return 0;

    }

    /// <summary>
    /// Re-applies size and position without asking the table to reposition.
    /// </summary>
    public void Change()
    {
        AppleNewValue();
    }
}
