/*
 * One draw-count option. Clicking it passes SeletId to the registered PageBaccarat, which selects
 * only this option and sets the draw count and its cost.
 */
using UnityEngine;
using EZData;
public class BaccaratSelectInfor : Context
{
    public Property<bool> SelectedProperty
    {
        get
        {
            return _privateSelectedProperty;
        }
    }
    public bool Selected
    {
        get
        {
            return SelectedProperty.GetValue();
        }
        set
        {
            SelectedProperty.SetValue(value);
        }
    }

    readonly Property<bool> _privateSelectedProperty = new Property<bool>();

    public string SeletId = string.Empty;

    public void OnClickWhite()
    {

        MonoSingleton<MainPageMgr>.instance.Context.pageBaccarat.SetSelectData(SeletId);
    }
}
