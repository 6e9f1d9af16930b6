/// <summary>
/// Declares a single parameterless void method, Foo, for implementers to provide.
/// </summary>
public interface IHehe
{
    void Foo();
}
