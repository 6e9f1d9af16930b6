/*
 * Interface exposing one get-only object property, Target.
 */
namespace XLua
{
    public interface RawObject
    {
        object Target { get; }
    }
}
