/*
 * Indexes a file upload page action with its properties and triggers. The child action list passed
 * to the base is always empty, so the node starts with no nested actions.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class FileUploadActionIndexNode<c>
{
    public FileUploadActionIndexNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertyIndexNode<c>> properties, FSharpList<TriggerIndexNode<c>> triggers)
        : base(context, identifier, properties, triggers, FSharpList<PageActionIndexNode<c>>.Empty) { }
}
