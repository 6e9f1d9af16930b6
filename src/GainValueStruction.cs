/// <summary>
/// Plain data holder for an IDs string, a flag choosing add or reduce, and a gain amount.
/// </summary>
public class GainValueStruction
{
    public string IDs;
    public bool IsAddOrReduce;
    public float GainValue;
}
