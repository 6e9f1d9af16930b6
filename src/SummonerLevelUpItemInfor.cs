/*
 * Holds one before-and-after pair as two bound strings. SummonerLevelUpContext keeps four of
 * these, and PageSummonerLevelUp.SetValues fills OldData and NewData.
 */
using EZData;

public class SummonerLevelUpItemInfor : Context
{
    private readonly Property<string> _privateOldDataProperty = new Property<string>();

    private readonly Property<string> _privateNewDataProperty = new Property<string>();

    /// <summary>
    ///Old data 的 Property
    /// </summary>
    public Property<string> OldDataProperty
    {
        // Returns the same readonly Property every time, so bindings to it outlive individual
        // SetValue calls.
        get
        {
            return _privateOldDataProperty;
        }
    }
    /// <summary>
    ///Old data
    /// </summary>
    public string OldData
    {
        get
        {
            return this.OldDataProperty.GetValue();
        }
        // Set as a string even for numeric values; SetValues converts numbers with ToString first.
        set
        {
            this.OldDataProperty.SetValue(value);
        }
    }
    /// <summary>
    ///New data 的 Property
    /// </summary>
    public Property<string> NewDataProperty
    {
        get
        {
            return _privateNewDataProperty;
        }
    }
    /// <summary>
    ///New data
    /// </summary>
    public string NewData
    {
        get
        {
            return this.NewDataProperty.GetValue();
        }
        set
        {
            this.NewDataProperty.SetValue(value);
        }
    }
}
