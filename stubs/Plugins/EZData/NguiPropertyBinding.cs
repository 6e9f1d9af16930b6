// Stand-in for the common part of EZData's one-value bindings: follows the Property<T> at Path.
using EZData;

public abstract class NguiPropertyBinding<T> : NguiBinding
{
    protected Property<T> Bound;

    protected T Value { get { return Bound == null ? default(T) : Bound.GetValue(); } }

    protected override void Bind()
    {
        base.Bind();
        var context = GetContext(Path);
        Bound = context == null ? null : context.FindProperty<T>(Path, this);
        if (Bound != null) Bound.OnChange += OnChange;
    }

    protected override void Unbind()
    {
        base.Unbind();
        if (Bound != null) Bound.OnChange -= OnChange;
        Bound = null;
    }
}
