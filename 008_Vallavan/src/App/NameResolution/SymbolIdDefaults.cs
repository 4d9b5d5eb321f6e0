/*
 * Holds the zero symbol id read by SymbolIdModule.Zero and a static counter.
 */
namespace App.NameResolution
{
    internal static class SymbolIdDefaults
    {
        internal static readonly int ZeroValue = 0;
        
        internal static int Counter;
    }
}
