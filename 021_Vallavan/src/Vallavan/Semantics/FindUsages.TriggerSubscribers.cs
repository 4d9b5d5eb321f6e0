using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;
using Vallavan.Workspace;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Vallavan.Semantics;

public static partial class FindUsages
{
    /// <summary>
    /// Table visitor of the trigger search: a procedure of the source object that subscribes to an
    /// event of the target trigger on the target's base table is a usage of that trigger.
    /// </summary>
    internal sealed partial class bsc
    {
        public override Unit Invoke(NodePath ctx, ProcedureDeclaration node, Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, Unit> hacc, FSharpOption<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, Unit>> bacc, ImmutableArray<Position> p)
        {
            AddTriggerSubscriberLinks(options, results, sourceObjectRef, targetTriggerName, targetTriggerFieldOpt, targetBaseTableSymbolOpt, ctx, hacc.Source.Item1, bsd.enb);
            return null;
        }
    }

    /// <summary>
    /// Page visitor of the trigger search: the same check against the target's base page.
    /// </summary>
    internal sealed partial class bse
    {
        public override Unit Invoke(NodePath ctx, ProcedureDeclaration node, Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, Unit> hacc, FSharpOption<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, Unit>> bacc, ImmutableArray<Position> p)
        {
            AddTriggerSubscriberLinks(options, results, sourceObjectRef, targetTriggerName, targetTriggerFieldOpt, targetBasePageSymbolOpt, ctx, hacc.Source.Item1, bsf.enc);
            return null;
        }
    }

    /// <summary>
    /// Adds a link at the event name of each EventSubscriber annotation that names the base object
    /// (resolved from the source object), an event of the trigger (the trigger's own name plus
    /// "Event", or its OnBefore/OnAfter pair: OnValidate gives OnBeforeValidateEvent and
    /// OnAfterValidateEvent) and the trigger's field, or no field for an object trigger.
    /// </summary>
    static void AddTriggerSubscriberLinks(FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, string targetTriggerName, FSharpOption<Identifier> targetTriggerFieldOpt, FSharpValueOption<int> targetBaseSymbolOpt, NodePath ctx, FSharpList<Annotation> annotations, FSharpFunc<Annotation, bool> isEventSubscriber)
    {
        if (targetBaseSymbolOpt.IsNone)
            return;
        string rest = targetTriggerName.StartsWith("On", StringComparison.OrdinalIgnoreCase) ? targetTriggerName.Substring(2) : targetTriggerName;
        foreach (Annotation annotation in annotations)
        {
            if (!isEventSubscriber.Invoke(annotation))
                continue;
            FSharpOption<Extensions.EventSubscriberReference> reference = Extensions.TryGetEventSubscriberReference(annotation);
            if (reference == null)
                continue;
            Extensions.EventSubscriberReference subscriber = reference.Value;
            string eventName = subscriber.Identifier.Name;
            bool isTriggerEvent =
                string.Equals(eventName, targetTriggerName + "Event", StringComparison.OrdinalIgnoreCase)
                || string.Equals(eventName, "OnBefore" + rest + "Event", StringComparison.OrdinalIgnoreCase)
                || string.Equals(eventName, "OnAfter" + rest + "Event", StringComparison.OrdinalIgnoreCase);
            bool isTriggerField = targetTriggerFieldOpt == null
                ? subscriber.Field == null
                : subscriber.Field != null && string.Equals(subscriber.Field.Value.Name, targetTriggerFieldOpt.Value.Name, StringComparison.OrdinalIgnoreCase);
            if (!isTriggerEvent || !isTriggerField)
                continue;
            FSharpValueOption<int> symbol = options.eaq.TryObjectSymbol(ctx.ObjectSymbol, subscriber.ObjectReference);
            if (symbol.IsSome && symbol.Item == targetBaseSymbolOpt.Item)
            {
                LinkInfo info = LinkInfo.Create(sourceObjectRef, Link.NewCodeLineLink(subscriber.Identifier.Position.StartIndex), null, null);
                results.Add(Link.NewExternalReferenceLink(new LinkInfo(info.cng, info.cnh, ctx.DeclarationReferences(options.eaq), info.cnj, info.cnk, info.cnl, info.cnm, info.cnn, info.cno)));
            }
        }
    }
}
