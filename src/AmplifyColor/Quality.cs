/*
 * Defines two quality levels: Mobile is 0, and so the default, and Standard is 1.
 */
namespace AmplifyColor
{
    public enum Quality
    {
        Mobile = 0,
        Standard = 1,
    }
}
