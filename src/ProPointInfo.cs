/// <summary>
/// Plain holder of an experience amount and one attribute's value, name and icon.
/// </summary>
public class ProPointInfo
{
    public int proExp = 0;
    public float attrVal = 0;
    public string attrName = string.Empty;
    public string iconName = string.Empty;
}
