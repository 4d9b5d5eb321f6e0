/*
 * Identity on ushort: returns the given port value unchanged.
 */
using Microsoft.FSharp.Core;

namespace Vallavan.Net;


public static class PortModule
{
    public static ushort cast(ushort x) => x;
}
