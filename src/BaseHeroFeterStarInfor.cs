/*
 * Wraps one bindable StarIcon string; Copy takes it from another instance of the same type, then
 * defers to the base class.
 */
using UnityEngine;

public class BaseHeroFeterStarInfor : BaseUnitContext 
{
    private readonly EZData.Property<string> _privateStarIconProperty = new EZData.Property<string>();
    public EZData.Property<string> StarIconProperty
    {
        get
        {
            return _privateStarIconProperty;
        }
    }
    public string StarIcon
    {
        get { return StarIconProperty.GetValue(); }
        set { StarIconProperty.SetValue(value); }
    }
    public override void Copy (BaseUnitContext source)
    {
        var feterHero = (BaseHeroFeterStarInfor)source;
        StarIcon = feterHero.StarIcon;
        base.Copy(source);
    }
}
