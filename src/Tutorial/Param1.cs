/*
 * Plain struct pairing an int field x with a string field y.
 */
using XLua;

namespace Tutorial
{
    public struct Param1
    {
        public int x;
        public string y;
    }
}
