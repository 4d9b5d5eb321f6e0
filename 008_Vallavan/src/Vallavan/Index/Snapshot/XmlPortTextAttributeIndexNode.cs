/*
 * Indexes an xmlport text attribute. Like the other xmlport nodes, it answers the five kind
 * accessors, with only TextAttribute being Some.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

/// <summary>A text attribute of an xmlport element; it binds to a text variable rather than a field.</summary>
[Serializable]
public sealed class XmlPortTextAttributeIndexNode<c> : AbstractContainerIndexNode<c>, IAbstractXmlPortIndexNode<c>
{
    /// <summary>
    /// Only the context reaches the base. The node type is then overwritten with
    /// XmlPortTextAttribute, so this assignment must stay after the base call.
    /// </summary>
    public XmlPortTextAttributeIndexNode(FSharpOption<c> context) : base(context) { nodeType = IndexNodeType.XmlPortTextAttribute; }

    public FSharpOption<XmlPortTableElementIndexNode<c>> TableElement => null;
    public FSharpOption<XmlPortTextElementIndexNode<c>> TextElement => null;
    public FSharpOption<XmlPortFieldElementIndexNode<c>> FieldElement => null;
    /// <summary>
    /// Returns this node wrapped in Some. The other accessors return null, meaning None, which lets
    /// callers select the text-attribute case without a type test.
    /// </summary>
    public FSharpOption<XmlPortTextAttributeIndexNode<c>> TextAttribute => FSharpOption<XmlPortTextAttributeIndexNode<c>>.Some(this);
    public FSharpOption<XmlPortFieldAttributeIndexNode<c>> FieldAttribute => null;
}
