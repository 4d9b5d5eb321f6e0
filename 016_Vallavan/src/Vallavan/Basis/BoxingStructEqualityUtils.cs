using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>Notices about equality that boxes struct values, published as an event of messages.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class BoxingStructEqualityUtils
{
    internal static class Notifier
    {
        internal static FSharpEvent<string> ev;

        internal static IEvent<FSharpHandler<string>, string> publishedEvent;
    }
}
