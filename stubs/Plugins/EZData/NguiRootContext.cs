// Stand-in for EZData's NguiRootContext: the data context at the root of a page.
public class NguiRootContext : NguiDataContext
{
}
