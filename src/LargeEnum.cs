/// <summary>
/// The only named value is 1, so a default-initialized LargeEnum holds 0, which no member names.
/// </summary>
internal enum LargeEnum
{
    A = 1,
}
