/*
 * Binding context for the match statistics page: PageLightFightStatistics sets FinishTime and
 * appends one UserLightFightModel row per player to DataList.
 */
using EZData;

public class LightFightStatisticsContext : Context
{
    private readonly Property<string> _privateFinishTimeProperty = new Property<string>();
    private readonly Collection<UserLightFightModel> _privateDataList = new Collection<UserLightFightModel>(false);

    public LightFightStatisticsContext()
    {

    }

    public Property<string> FinishTimeProperty { get { return _privateFinishTimeProperty; } }
    public string FinishTime
    {
        get { return FinishTimeProperty.GetValue(); }
        set { FinishTimeProperty.SetValue(value); }
    }

    public Collection<UserLightFightModel> DataList { get { return _privateDataList; } }

    /// <summary>
    /// Starts an asynchronous load of the MainGUI level with no guard and no other state change.
    /// </summary>
    public void OnCliclGoBackLobby()
    {
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("MainGUI");
    }
}
