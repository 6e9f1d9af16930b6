/*
 * Holds one preview tier of the server welfare page, made up of its reward items, a grade and a
 * point value. Copy fills it from another entry of the same kind.
 */
using UnityEngine;

public class PreviewServerWelfareItem : BaseUnitContext
{
    private readonly EZData.Collection<BaseItemContext> _privateRewards = new EZData.Collection<BaseItemContext>(false);
    public EZData.Collection<BaseItemContext> Rewards
    {
        get { return _privateRewards; }
    }
    private readonly EZData.Property<string> _privateGradeProperty = new EZData.Property<string>();
    public EZData.Property<string> GradeProperty
    {
        get { return _privateGradeProperty; }
    }
    public string Grade
    {
        get { return this.GradeProperty.GetValue(); }
        set { this.GradeProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateIntegralNumProperty = new EZData.Property<string>();
    public EZData.Property<string> IntegralNumProperty
    {
        get { return _privateIntegralNumProperty; }
    }
    public string IntegralNum
    {
        get { return this.IntegralNumProperty.GetValue(); }
        set { this.IntegralNumProperty.SetValue(value); }
    }
    /// <summary>
    /// The cast throws InvalidCastException if source is some other BaseUnitContext type. Rewards
    /// are copied with Tools.CopyContextList, then Grade and IntegralNum, and base.Copy runs last.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        PreviewServerWelfareItem context = (PreviewServerWelfareItem)source;
        Tools.CopyContextList(context.Rewards, Rewards);
        this.Grade = context.Grade;
        this.IntegralNum = context.IntegralNum;
        base.Copy(source);
    }
}
