// Stand-in for EZData's NguiOnClickBinding: runs the command at Path when its object is clicked (NGUI sends OnClick).
using System;
using EZData;

public class NguiOnClickBinding : NguiBinding
{
    private Delegate _command;

    protected override void Bind()
    {
        base.Bind();
        var context = GetContext(Path);
        _command = context == null ? null : context.FindCommand(Path, this);
    }

    protected override void Unbind()
    {
        base.Unbind();
        _command = null;
    }

    void OnClick()
    {
        var command = _command;
        if (command == null)
        {
            var context = GetContext(Path);
            command = context == null ? null : context.FindCommand(Path, this);
        }
        Run(command);
    }

    internal static void Run(Delegate command)
    {
        var plain = command as Command;
        if (plain != null) plain();
        else if (command != null) command.DynamicInvoke();
    }
}
