/// <summary>
/// Theme tab item whose click passes its inherited tagId to the page's OnClickTheme.
/// </summary>
public class WorldFightPointTagItem : BaseTagItem
{
    public WorldFightPointTagItem()
    {
    }

    public override void OnClickItem()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightPoint.OnClickTheme(tagId);
    }
}
