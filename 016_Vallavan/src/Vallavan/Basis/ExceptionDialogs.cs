/*
 * Holds one internal static counter, suppressions, starting at zero.
 */
namespace Vallavan.Basis
{
    static class ExceptionDialogs {
        internal static int suppressions = 0;
    }
}
