/// <summary>
/// Carries no data; its static field valueNull starts as default(NullValue) because it has no
/// initializer.
/// </summary>
public struct NullValue
{
	public static NullValue valueNull;
}
