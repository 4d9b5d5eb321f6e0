/*
 * Indexes an event declaration from its parsed header tuple together with the indexed annotation
 * and parameter nodes. The tuple holds the annotations, identifier, parameter declaration and
 * positions.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class EventIndexNode<c>
{
    /// <summary>
    /// The base takes the node identifier from the header's second item, so that slot decides which
    /// name this event is indexed under.
    /// </summary>
    public EventIndexNode(FSharpOption<c> context, Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>> header,
        FSharpList<AnnotationIndexNode<c>> annotations, FSharpList<ParameterIndexNode<c>> parameters)
        : base(IndexNodeType.Event, header.Item2, context)
    {
        this.header = header;
        this.annotations = annotations;
        this.parameters = parameters;
    }

    public FSharpList<ParameterIndexNode<c>> Parameters => parameters;
}
