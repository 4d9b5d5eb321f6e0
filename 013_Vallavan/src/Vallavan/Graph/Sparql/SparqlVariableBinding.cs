using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Sparql;

/// <summary>
/// One variable of a result row and the term bound to it.
/// </summary>
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class SparqlVariableBinding
{
    internal readonly string byj;
    internal readonly RdfValue value;

    public SparqlVariableBinding(string name, RdfValue value)
    {
        byj = name;
        this.value = value;
    }

    public string Name => byj;
    public RdfValue Value => value;
}
