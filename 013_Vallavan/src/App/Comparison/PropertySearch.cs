using Microsoft.FSharp.Core;
using Vallavan.Graph.Procedural;

namespace App.Comparison;

/// <summary>Looks through the properties a procedural writer has gathered for its open node.</summary>
internal static class PropertySearch
{
    /// <summary>The index of the open node's name property, or ValueNone when it has none yet.</summary>
    internal static FSharpValueOption<int> TryFindNameIndex(ProceduralGraphWriter writer, Unit unitVar)
    {
        var properties = writer.properties;
        for (int i = 0; i < properties.Count; i++)
        {
            if (properties[i].IsName)
                return FSharpValueOption<int>.NewValueSome(i);
        }
        return FSharpValueOption<int>.ValueNone;
    }
}
