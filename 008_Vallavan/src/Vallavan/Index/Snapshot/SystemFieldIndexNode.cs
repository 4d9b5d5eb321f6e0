/*
 * Builds a system field node from a type-definition node and a syntax system field.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class SystemFieldIndexNode<c>
{
    public SystemFieldIndexNode(FSharpOption<c> context, TypeDefinitionIndexNode<c> td, SystemField sf)
        : this(td, sf, context)
    {
        // This runs after the chained constructor, so the SystemField node type is the one the
        // node keeps.
        this.nodeType = IndexNodeType.SystemField;
    }
}
