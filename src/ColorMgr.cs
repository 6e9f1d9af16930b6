/// <summary>
/// Loads type_color.txt and returns the color column of a row by id.
/// </summary>
public class ColorMgr : DataSingleton<ColorMgr>
{
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_color.txt");
    }

    public string GetColor(string id)
    {
        return _GetValueByPropertyName(id, ColorKey.color);
    }
}
