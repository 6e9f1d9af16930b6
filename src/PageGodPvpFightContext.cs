/*
 * Binding context for the pre-fight page. It holds one GodPvpFightSelectHero per side and the
 * countdown text. PageGodPvpFight fills left, right and TimeDown.
 */
using UnityEngine;

public class PageGodPvpFightContext : EZData.Context
{
    readonly EZData.Property<string> _privateTimeDownProperty = new EZData.Property<string>();
    /// <summary>
    /// Both sides are created once here, and their setters are private, so views can bind to fixed
    /// instances.
    /// </summary>
    public PageGodPvpFightContext()
    {
        left = new GodPvpFightSelectHero();
        right = new GodPvpFightSelectHero();
    }

    public GodPvpFightSelectHero left { get; private set; }

    public GodPvpFightSelectHero right { get; private set; }

    public EZData.Property<string> TimeDownProperty
    {
        get
        {
            return this._privateTimeDownProperty;
        }

    }

    /// <summary>
    /// Already-formatted countdown text, written on each tick of PageGodPvpFight's countdown.
    /// </summary>
    public string TimeDown
    {
        get
        {
            return this.TimeDownProperty.GetValue();
        }

        set
        {
            this.TimeDownProperty.SetValue(value);
        }

    }
}
