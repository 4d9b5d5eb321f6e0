using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Sparql;

/// <summary>
/// The bound variables of one result row; unbound variables are absent.
/// </summary>
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class SparqlVariableBindings
{
    internal readonly FSharpList<SparqlVariableBinding> bindings;

    public SparqlVariableBindings(FSharpList<SparqlVariableBinding> bindings) => this.bindings = bindings;

    public FSharpList<SparqlVariableBinding> Bindings => bindings;

    /// <summary>
    /// The term bound to the named variable; a variable the row does not bind throws.
    /// </summary>
    public RdfValue Item(string name)
    {
        var found = TryItem(name);
        if (found == null)
            throw new KeyNotFoundException($"The SPARQL result row binds no variable '{name}'.");
        return found.Value;
    }

    public FSharpOption<RdfValue> TryItem(string name)
    {
        foreach (var binding in bindings)
            if (string.Equals(binding.byj, name, System.StringComparison.Ordinal))
                return FSharpOption<RdfValue>.Some(binding.value);
        return null;
    }
}
