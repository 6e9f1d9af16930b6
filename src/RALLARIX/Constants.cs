/*
 * Holds two compile-time integer constants, STRG_NUM set to 20 and STRG_BUF_LEN set to 8.
 */
namespace RALLARIX
{
    static class Constants
    {
        public const int STRG_NUM = 20;
        public const int STRG_BUF_LEN = 8;
    }
}
