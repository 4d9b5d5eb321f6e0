/*
 * Symbol node for a file upload page action, which may carry properties and triggers.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>A file upload action.</summary>
[Serializable]
public sealed partial class FileUploadActionSymbolNode<c> : AbstractContainerSymbolNode<c>, IPageActionSymbolNode<c>
{
    /// <summary>
    /// Everything goes to the container base. Nothing extra is stored here.
    /// </summary>
    public FileUploadActionSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties, FSharpList<TriggerSymbolNode<c>> triggers)
        : base(context, identifier, properties, triggers)
    {
    }
}
