/*
 * Binding context that exposes one observable string, FightVal, whose getter and setter go through
 * FightValProperty so bound views see changes; it also creates and owns a new HuntFightPageContext
 * when constructed.
 */
using UnityEngine;

public class HugemoneySendHeroContext : EZData.Context
{

    public HuntFightPageContext huntFightPageCtx { get; private set; }

    public HugemoneySendHeroContext()
    {
        huntFightPageCtx = new HuntFightPageContext();
    }


    private readonly EZData.Property<string> _privateFightValProperty = new EZData.Property<string>();
    public EZData.Property<string> FightValProperty
    {
        get
        {
            return this._privateFightValProperty;
        }
    }
    public string FightVal
    {
        get
        {
            return this.FightValProperty.GetValue();
        }
        set
        {
            this.FightValProperty.SetValue(value);
        }
    }

   
}
