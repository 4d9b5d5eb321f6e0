using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Sparql
{
    /// <summary>
    /// A value for an input variable of a query; SparqlMetadata.replaceVariables writes it into the
    /// query text with SparqlMetadata.literalize.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class TypedVariableBinding
    {
        public TypedVariableBinding(string name, object value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>The variable's name, with or without its leading '?'.</summary>
        public string Name { get; }

        public object Value { get; }
    }

    /// <summary>A code graph node id as a query value; it is written as the node's name aln:{id}.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class LiteralizableNodeId
    {
        internal readonly int byp;

        public LiteralizableNodeId(int nodeId) => byp = nodeId;

        public int NodeId => byp;
    }
}
