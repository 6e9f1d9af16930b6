// Stand-in for EZData's NguiCenterOnChildBinding: when its list item is centred, runs the command at Path or selects the item.
using EZData;

public class NguiCenterOnChildBinding : NguiBinding
{
    public void OnCenterChild()
    {
        var context = GetContext(Path);
        if (!string.IsNullOrEmpty(Path))
        {
            NguiOnClickBinding.Run(context == null ? null : context.FindCommand(Path, this));
            return;
        }
        var item = context as NguiItemDataContext;
        if (item == null) return;
        for (var t = item.transform.parent; t != null; t = t.parent)
        {
            var list = t.GetComponent<NguiListBinding>();
            if (list != null)
            {
                var collection = list.BoundCollection;
                if (collection != null) collection.SelectItem(item.Index);
                return;
            }
        }
    }
}
