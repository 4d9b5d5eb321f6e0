using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Sparql
{
    /// <summary>
    /// The kind of an input variable that a query's "# { ... }" header line declares: a URI under a
    /// prefix, or a literal of an optional XML Schema data type.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class SparqlTemplateType
    {
        public const int Uri = 0;
        public const int Literal = 1;

        SparqlTemplateType() { }

        public abstract int Tag { get; }

        public static SparqlTemplateType NewUri(string prefix) => new UriCase(prefix);

        public static SparqlTemplateType NewLiteral(FSharpOption<XsType> dataType) => new LiteralCase(dataType);

        public bool IsUri => Tag == Uri;

        public bool IsLiteral => Tag == Literal;

        [Serializable]
        public sealed class UriCase : SparqlTemplateType
        {
            internal UriCase(string prefix) => Prefix = prefix;
            public override int Tag => Uri;
            public string Prefix { get; }
        }

        [Serializable]
        public sealed class LiteralCase : SparqlTemplateType
        {
            internal LiteralCase(FSharpOption<XsType> dataType) => DataType = dataType;
            public override int Tag => Literal;
            public FSharpOption<XsType> DataType { get; }
        }
    }

    /// <summary>An input variable of a query template and its kind.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class SparqlTemplateParameter
    {
        public SparqlTemplateParameter(string input, SparqlTemplateType type)
        {
            Input = input;
            Type = type;
        }

        public string Input { get; }

        public SparqlTemplateType Type { get; }
    }
}
