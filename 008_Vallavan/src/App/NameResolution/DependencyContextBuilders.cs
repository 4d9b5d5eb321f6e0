using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder.ContextBuilder;
using Vallavan.Index;
using Vallavan.Syntax;

namespace App.NameResolution;

/// <summary>The context builders of the object dependency indexer.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
internal static class DependencyContextBuilders
{
    /// <summary>
    /// The context of an expression is the list of member names that follow it (a.b.c gives [b, c]
    /// for a), as the assignment target collector builds it; other nodes keep their parent's.
    /// </summary>
    internal static ContextBuilder<FSharpList<Identifier>> TrailingMemberNamesContext { get; } = new TrailingMemberNames();

    /// <summary>Keeps the starting context everywhere.</summary>
    internal static ContextBuilder<FSharpList<Identifier>> UnchangedContext { get; } = new Unchanged();

    sealed class TrailingMemberNames : ContextBuilder<FSharpList<Identifier>>
    {
        public FSharpList<Identifier> Expression(Expression node, FSharpList<Identifier> ctx) =>
            ObjectDependencyIndexer.AssignmentTargetCollector.Instance.Invoke(node, ctx);
    }

    sealed class Unchanged : ContextBuilder<FSharpList<Identifier>>
    {
    }
}
