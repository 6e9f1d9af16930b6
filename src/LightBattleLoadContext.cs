/*
 * Holds the two sides of the loading screen, Left and Right, each a LightBattleLoadItem kept in a
 * Property object.
 */
using EZData;

public class LightBattleLoadContext : Context {
    private readonly Property<LightBattleLoadItem> _privateLeftProperty = new Property<LightBattleLoadItem>();

    public Property<LightBattleLoadItem> LeftProperty {
        get { return _privateLeftProperty; }
    }

    public LightBattleLoadItem Left {
        get { return LeftProperty.GetValue(); }
        set { LeftProperty.SetValue(value); }
    }

    private readonly Property<LightBattleLoadItem> _privateRightProperty = new Property<LightBattleLoadItem>();

    public Property<LightBattleLoadItem> RightProperty {
        get { return _privateRightProperty; }
    }

    public LightBattleLoadItem Right {
        get { return RightProperty.GetValue(); }
        set { RightProperty.SetValue(value); }
    }

    /// <summary>
    /// Assigns neither side; PageBattleLoad.Awake creates both before Init fills them.
    /// </summary>
    public LightBattleLoadContext() {
    }
}
