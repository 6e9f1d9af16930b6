/// <summary>
/// Field keys for a module-open reward record: module, icon, description, rewards and module name.
/// </summary>
public enum ModuleOpenRewardKey
{
	id,
	module,
	icon,
	discription,
	rewards,
    modulename,
}
