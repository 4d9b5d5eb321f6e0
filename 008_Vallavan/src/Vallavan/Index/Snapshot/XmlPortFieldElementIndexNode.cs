/*
 * Lets code holding an xmlport node find out its kind through five option-valued accessors, of
 * which only FieldElement is Some.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class XmlPortFieldElementIndexNode<c>
{
    public FSharpOption<XmlPortTableElementIndexNode<c>> TableElement => null;
    public FSharpOption<XmlPortTextElementIndexNode<c>> TextElement => null;
    /// <summary>
    /// Returns this node wrapped in Some. The other four accessors return null, which is None, so a
    /// caller can test one accessor instead of casting.
    /// </summary>
    public FSharpOption<XmlPortFieldElementIndexNode<c>> FieldElement => FSharpOption<XmlPortFieldElementIndexNode<c>>.Some(this);
    public FSharpOption<XmlPortTextAttributeIndexNode<c>> TextAttribute => null;
    public FSharpOption<XmlPortFieldAttributeIndexNode<c>> FieldAttribute => null;
}
