/*
 * Exposes the context stored on a return-type node as an option that may be None.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public partial class ReturnTypeIndexNode<c>
{
    public FSharpOption<c> Context => context;
}
