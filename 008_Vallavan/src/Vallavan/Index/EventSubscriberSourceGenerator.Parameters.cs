using System.Text;
using Microsoft.FSharp.Core;

namespace Vallavan.Index;

public static partial class EventSubscriberSourceGenerator
{
    /// <summary>
    /// Starts the next parameter of a generated signature: every parameter after the first is
    /// separated from the one before by "; ", and paramCount counts the parameters written so far.
    /// </summary>
    internal static void StartParameter(StringBuilder sb, FSharpRef<int> paramCount, Unit unitVar)
    {
        if (paramCount.contents > 0)
        {
            sb.Append("; ");
        }

        paramCount.contents = paramCount.contents + 1;
    }
}
