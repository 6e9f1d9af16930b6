/// <summary>
/// Field keys for a module record: level and mission limits, page name, icons, popup flag, main
/// page key, teach id and sign flag.
/// </summary>
public enum ModuleKey
{
    id,
    name,
    descript,
    levelLimit,
    missionLimit,
    missionLimitDes,
    pageName,
    icon,
    isPop,
    popIcon,
	mainPageKey,
	teachId,
	isSign,
}
