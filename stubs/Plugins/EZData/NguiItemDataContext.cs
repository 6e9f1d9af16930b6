// Stand-in for EZData's NguiItemDataContext: the data context of one list item, with its position in the list.
public class NguiItemDataContext : NguiDataContext
{
    public int Index;
}
