// Stand-in for NGUI's UIInput, UIProgressBar and UISlider: value-holding controls with change callbacks.
using System.Collections.Generic;
using UnityEngine;

// Typed text: value shows on the label; onChange runs on each change and onSubmit on Submit.
public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public UILabel label;
    public int characterLimit = 0;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    protected string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
            if (v == mValue) return;
            mValue = v;
            if (label == null) label = GetComponentInChildren<UILabel>();
            if (label != null) label.text = mValue;
            Raise(onChange);
        }
    }

    // What the return key does: runs onSubmit with this input as current.
    public void Submit()
    {
        Raise(onSubmit);
    }

    void Raise(List<EventDelegate> list)
    {
        UIInput before = current;
        current = this;
        try
        {
            EventDelegate.Execute(list);
        }
        finally
        {
            current = before;
        }
    }
}

// A 0..1 value shown by the foreground widget's fill; numberOfSteps > 1 snaps it to steps.
public class UIProgressBar : UIWidgetContainer
{
    public static UIProgressBar current;

    public UIWidget foregroundWidget;
    public int numberOfSteps = 0;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    protected float mValue = 1f;

    public float value
    {
        get
        {
            if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            return mValue;
        }
        set
        {
            float before = this.value;
            mValue = Mathf.Clamp01(value);
            float after = this.value;
            UIBasicSprite fill = foregroundWidget as UIBasicSprite;
            if (fill != null) fill.fillAmount = after;
            if (before == after) return;
            UIProgressBar was = current;
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = was;
            }
        }
    }
}

public class UISlider : UIProgressBar
{
    public float sliderValue
    {
        get { return value; }
        set { this.value = value; }
    }
}
