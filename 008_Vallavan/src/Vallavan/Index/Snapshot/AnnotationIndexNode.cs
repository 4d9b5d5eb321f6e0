/*
 * Wraps one parsed Annotation together with its context so it can sit in the index beside other
 * nodes. Both values are stored as given and read back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class AnnotationIndexNode<c>
{
    public AnnotationIndexNode(FSharpOption<c> context, Annotation annotation)
    {
        this.context = context;
        this.annotation = annotation;
    }

    public Annotation Annotation => annotation;

    public FSharpOption<c> Context => context;
}
