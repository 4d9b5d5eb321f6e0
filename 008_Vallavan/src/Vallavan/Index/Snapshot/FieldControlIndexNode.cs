/*
 * Indexes a field control of a page. It keeps the source expression the control shows and that
 * expression's position, and it never accepts child controls.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public sealed partial class FieldControlIndexNode<c>
{
    public FieldControlIndexNode(FSharpOption<c> context, Identifier identifier, Expression exp, FSharpList<PropertyIndexNode<c>> properties, FSharpList<TriggerIndexNode<c>> triggers, Position expPosition)
        : base(identifier, context, properties, triggers)
    {
        this.exp = exp;
        this.expPosition = expPosition;
    }

    /// <summary>The source expression the field control shows.</summary>
    public Expression SourceExpression => exp;

    /// <summary>
    /// Field controls take no children: AddControl always returns false and leaves the positioning
    /// unused, and RemoveControl ignores the control passed in.
    /// </summary>
    public override bool AddControl(ConcretePositioning<PageControlIndexNode<c>> cs) => false;
    public override void RemoveControl(PageControlIndexNode<c> control) { }
    /// <summary>
    /// Null is the F# None value, so a field control reports no content object.
    /// </summary>
    public override FSharpOption<ObjectReference> TryGetContentObject => null;
}
