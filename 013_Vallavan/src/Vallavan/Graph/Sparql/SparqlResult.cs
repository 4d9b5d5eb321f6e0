/*
 * Models one SPARQL query answer as a two-case union, either a row of variable bindings or an ASK
 * boolean, told apart by an integer tag.
 */
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Sparql;

/// <summary>
/// One answer of a SPARQL query: a row of variable bindings (SELECT) or the boolean of an ASK.
/// </summary>
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class SparqlResult
{
    public const int VariablesTag = 0, BooleanTag = 1;

    public abstract int Tag { get; }
    public bool IsVariables => Tag == VariablesTag;
    public bool IsBoolean => Tag == BooleanTag;

    public static SparqlResult NewVariables(SparqlVariableBindings item) => new Variables(item);
    /// <summary>
    /// Within SparqlResult the name Boolean means the nested case, which is why the payload is
    /// typed with the bool keyword.
    /// </summary>
    public static SparqlResult NewBoolean(bool item) => new Boolean(item);

    public sealed class Variables : SparqlResult
    {
        internal readonly SparqlVariableBindings item;
        /// <summary>
        /// The constructors are internal, so outside the assembly results come only from the New
        /// factories.
        /// </summary>
        internal Variables(SparqlVariableBindings item) => this.item = item;
        public SparqlVariableBindings Item => item;
        public override int Tag => VariablesTag;
    }

    public sealed class Boolean : SparqlResult
    {
        internal readonly bool item;
        internal Boolean(bool item) => this.item = item;
        public bool Item => item;
        public override int Tag => BooleanTag;
    }
}
