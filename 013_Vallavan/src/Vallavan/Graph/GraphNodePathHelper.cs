/*
 * Turns a path of code-graph nodes into a PrismPath, a list of typed steps with one step for each
 * object, runtime or declaration node that can be named. A Procedure step is followed by an
 * Overload step when the symbol index reports an overload position for it. A BottomUp path is an
 * array walked from its last element to its first. A TopDown path is a block that
 * PathStepCollector visits with the same per-node rules. Two mutable cells carry state from node
 * to node: the last resolved object symbol, which later procedure nodes need for their overload
 * lookup, and the pending overload index.
 */
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Basis;
using Vallavan.Syntax;
using Vallavan.Index.Symbol;
using Vallavan.Syntax.PrismPath;
using PrismPath = Vallavan.Syntax.PrismPath.PrismPath;

namespace Vallavan.Graph
{
    [RequireQualifiedAccess]
    public static class GraphNodePathHelper
    {
        /// <summary>
        /// Builds the steps in output order into one list and wraps it in a PrismPath. An object
        /// node must appear before the procedures inside it, or those procedures get no Overload
        /// step.
        /// </summary>
        public static PrismPath convertGraphNodePathToPrismPath(GraphNodePath graphNodePath, WorkspaceCodeGraphIndex graphIndex, WorkspaceSymbolIndex symbols)
        {
            List<PrismPathStep> steps = new List<PrismPathStep>();
            // Starts as ValueNone and is overwritten by each Object node that resolves to a symbol
            // index, so a procedure's overload lookup uses the closest object resolved before it.
            FSharpRef<FSharpValueOption<int>> objectSymbolOpt = new FSharpRef<FSharpValueOption<int>>(FSharpValueOption<int>.ValueNone);
            // Holds an overload index until the step for its procedure has been added. The
            // Overload step then follows directly after that step, and the cell is cleared.
            FSharpRef<FSharpValueOption<int>> overloadIndex = new FSharpRef<FSharpValueOption<int>>(FSharpValueOption<int>.ValueNone);
            
            if (graphNodePath is GraphNodePath.BottomUp bu)
            {
                // Walking from the last index to the first means the array's final node produces
                // the first step.
                for (int i = bu.item.Length - 1; i >= 0 ; --i)
                {
                    var graphNode = bu.item[i];
                    FSharpValueOption<PrismPathStep> stepOpt = FSharpValueOption<PrismPathStep>.ValueNone;
                    switch (graphNode)
                    {
                        case GraphNode.Object go:
                            ObjectType objType = go._objectType;
                            int entryId = go._nodeId;
                            // A node id missing from the graph index yields null, which is F# None
                            // for FSharpOption.
                            FSharpOption<int> objSymbolIndexOpt = graphIndex.bwv.TryGetValue(entryId, out int objSymIndex) 
                                ? FSharpOption<int>.Some(objSymIndex) 
                                : null;
                            
                            // An unresolved object produces no step and leaves objectSymbolOpt at
                            // whatever an earlier object set.
                            if (objSymbolIndexOpt != null)
                            {
                                objectSymbolOpt.contents = FSharpValueOption<int>.NewValueSome(objSymbolIndexOpt.Value);
                                var objSymbol = symbols.Object(objSymbolIndexOpt.Value);
                                var namespaceOpt = objSymbol.Namespace;
                                // F# None is null here. With namespace identifiers A and B and the
                                // name C, the qualified name is built from A, B, C and dot-quoted.
                                // Without a namespace, only C is quoted. The appended identifier
                                // gets a zero position because it is only formatted.
                                string qualifiedName = namespaceOpt == null 
                                    ? PrismPathNameParser.DotQuoteUnqualifiedName(objSymbol.Name)
                                    : PrismPathNameParser.DotQuoteQualifiedName(
                                        new QualifiedName(namespaceOpt.Value.Identifiers.Add(new Identifier(objSymbol.Name, new Position(0, 0, 0, 0)))));
                                // The ObjectType value is converted by its number, so both enums
                                // must keep matching numeric values for each object kind.
                                var stepKind = (PrismPathStepKind)(int)objType;
                                stepOpt = FSharpValueOption<PrismPathStep>.NewValueSome(
                                    new PrismPathStep(stepKind, PrismPathStepValue.NewName(qualifiedName))
                                );
                            }
                            break;
                        case GraphNode.Runtime gr:
                            // A runtime node always yields a Lambda step named by its label's
                            // text, whatever the state of the shared cells.
                            stepOpt = FSharpValueOption<PrismPathStep>.NewValueSome(
                                new PrismPathStep(PrismPathStepKind.Lambda, PrismPathStepValue.NewName(gr._label.ToString())));
                            break;
                        case GraphNode.Generic gg:
                            NodeLabel nodeLabel = gg._label;
                            FSharpValueOption<string> nameOpt = gg._name;
                            FSharpValueOption<int> localKey = gg._localKey;
                            
                            // Only Declaration kinds produce a step. Generic nodes of any other
                            // kind are skipped and leave both shared cells unchanged.
                            NodeKind nodeKind = NodeKind.Of(nodeLabel);
                            FSharpValueOption<PrismPathStepKind> stepKindOpt = FSharpValueOption<PrismPathStepKind>.ValueNone;
                            if (nodeKind is NodeKind.Declaration d)
                            {
                                // Only procedure declarations look up an overload index. This
                                // needs an enclosing object resolved earlier in the walk plus both
                                // a name and a local key. If any of these is missing, no Overload
                                // step follows.
                                if (d.item == PrismPathStepKind.Procedure)
                                {
                                    FSharpValueOption<int> symIdxOpt = objectSymbolOpt.contents;
                                    if (symIdxOpt.IsSome && nameOpt.IsSome && localKey.IsSome)
                                    {
                                        var symbol = symbols.Object(symIdxOpt.Value);
                                        // TryProcedureOverloadIndex may return ValueNone, for
                                        // example when the procedure is not overloaded. In that
                                        // case no Overload step is added.
                                        overloadIndex.contents = symbol.TryProcedureOverloadIndex(nameOpt.Value, localKey.Value);
                                    }
                                }
                                stepKindOpt = FSharpValueOption<PrismPathStepKind>.NewValueSome(d.item);
                            }
                            
                            if (stepKindOpt.IsSome)
                            {
                                // Prefers the node's own name. An anonymous declaration falls back
                                // to its label's text.
                                string name = ResolveNodeNameOrLabel(nodeLabel, nameOpt, null);
                                stepOpt = FSharpValueOption<PrismPathStep>.NewValueSome(
                                    new PrismPathStep(stepKindOpt.Value, PrismPathStepValue.NewName(name)));
                            }
                            break;
                    }
                    
                    // A declaration sets stepOpt whenever it may have set overloadIndex, so the
                    // pending index is consumed on the same node that produced it.
                    if (stepOpt.IsSome)
                    {
                        steps.Add(stepOpt.Value);
                        FSharpValueOption<int> overloadIndexOpt = overloadIndex.contents;
                        if (overloadIndexOpt.IsSome)
                        {
                            // The Overload step carries a numeric index instead of a name.
                            // Clearing the cell keeps it from being attached to a later step.
                            steps.Add(new PrismPathStep(PrismPathStepKind.Overload, 
                                PrismPathStepValue.NewIndex(overloadIndexOpt.Value)));
                            overloadIndex.contents = FSharpValueOption<int>.ValueNone;
                        }
                    }
                }
            }
            else
            {
                // Any path that is not BottomUp is cast to TopDown. Another case would throw
                // InvalidCastException.
                var td = (GraphNodePath.TopDown)graphNodePath;
                // The collector gets the same list and ref cells, so its additions land in steps
                // and its state carries from one node to the next.
                Block.iter(new PathStepCollector(graphIndex, symbols, steps, objectSymbolOpt, overloadIndex), td.item);
            }
            
            // SeqModule.ToList copies the steps into an immutable F# list in the same order.
            return new PrismPath(SeqModule.ToList(steps));
        }

        /// <summary>
        /// Returns the name when present and the label's text otherwise. The Unit argument is
        /// ignored.
        /// </summary>
        internal static string ResolveNodeName(NodeLabel nodeLabel, FSharpValueOption<string> name, Unit unitVar0)
        {
            if (name.IsSome)
            {
                return name.Item;
            }
            return nodeLabel.ToString();
        }

        /// <summary>
        /// Has the same result as ResolveNodeName: the name if present, else the label's text. The
        /// Unit argument is ignored.
        /// </summary>
        internal static string ResolveNodeNameOrLabel(NodeLabel nodeLabel, FSharpValueOption<string> name, Unit unitVar0)
        {
            if (name.IsSome)
            {
                return name.Item;
            }
            return nodeLabel.ToString();
        }

        /// <summary>
        /// Acts as the per-node function for Block.iter over a TopDown path. Its fields hold
        /// references to the caller's list and cells, so each call builds on what earlier calls
        /// wrote.
        /// </summary>
        internal sealed class PathStepCollector : FSharpFunc<GraphNode, Unit>
        {
            public WorkspaceCodeGraphIndex graphIndex;
            public WorkspaceSymbolIndex symbols;
            public List<PrismPathStep> steps;
            /// <summary>
            /// Shared with the caller, so an Object node handled in one call supplies the symbol
            /// for procedure lookups in later calls.
            /// </summary>
            public FSharpRef<FSharpValueOption<int>> objectSymbolOpt;
            public FSharpRef<FSharpValueOption<int>> overloadIndex;

            internal PathStepCollector(WorkspaceCodeGraphIndex graphIndex, WorkspaceSymbolIndex symbols, List<PrismPathStep> steps, FSharpRef<FSharpValueOption<int>> objectSymbolOpt, FSharpRef<FSharpValueOption<int>> overloadIndex)
            {
                this.graphIndex = graphIndex;
                this.symbols = symbols;
                this.steps = steps;
                this.objectSymbolOpt = objectSymbolOpt;
                this.overloadIndex = overloadIndex;
            }

            /// <summary>
            /// Appends zero, one or two steps for the node. The second step is the
            /// overload index, which follows a step only when a procedure lookup has set it.
            /// </summary>
            public override Unit Invoke(GraphNode graphNode)
            {
                FSharpValueOption<PrismPathStep> stepOpt1 = FSharpValueOption<PrismPathStep>.ValueNone;
                switch (graphNode)
                {
                    case GraphNode.Object go:
                        ObjectType objType = go._objectType;
                        int entryId = go._nodeId;
                        // Same resolution as the BottomUp branch: a missing node id gives no step
                        // and keeps the previous object symbol.
                        FSharpOption<int> objSymbolIndexOpt = graphIndex.bwv.TryGetValue(entryId, out int objSymIndex) 
                            ? FSharpOption<int>.Some(objSymIndex) 
                            : null;
                        
                        if (objSymbolIndexOpt != null)
                        {
                            objectSymbolOpt.contents = FSharpValueOption<int>.NewValueSome(objSymbolIndexOpt.Value);
                            var objSymbol = symbols.Object(objSymbolIndexOpt.Value);
                            var namespaceOpt = objSymbol.Namespace;
                            string qualifiedName = namespaceOpt == null 
                                ? PrismPathNameParser.DotQuoteUnqualifiedName(objSymbol.Name)
                                : PrismPathNameParser.DotQuoteQualifiedName(
                                    new QualifiedName(namespaceOpt.Value.Identifiers.Add(new Identifier(objSymbol.Name, new Position(0, 0, 0, 0)))));
                            // Relies on ObjectType and PrismPathStepKind sharing numeric values
                            // for object kinds.
                            var stepKind = (PrismPathStepKind)(int)objType;
                            stepOpt1 = FSharpValueOption<PrismPathStep>.NewValueSome(
                                new PrismPathStep(stepKind, PrismPathStepValue.NewName(qualifiedName))
                            );
                        }
                        break;
                    case GraphNode.Runtime gr:
                        stepOpt1 = FSharpValueOption<PrismPathStep>.NewValueSome(
                            new PrismPathStep(PrismPathStepKind.Lambda, PrismPathStepValue.NewName(gr._label.ToString())));
                        break;
                    case GraphNode.Generic gg:
                        NodeLabel nodeLabel = gg._label;
                        FSharpValueOption<string> nameOpt = gg._name;
                        FSharpValueOption<int> localKey = gg._localKey;
                        
                        NodeKind nodeKind = NodeKind.Of(nodeLabel);
                        FSharpValueOption<PrismPathStepKind> stepKindOpt = FSharpValueOption<PrismPathStepKind>.ValueNone;
                        if (nodeKind is NodeKind.Declaration d)
                        {
                            if (d.item == PrismPathStepKind.Procedure)
                            {
                                FSharpValueOption<int> symIdxOpt = objectSymbolOpt.contents;
                                // The lookup needs a resolved object, a name and a local key.
                                // Missing any of them leaves the overload cell as it was, which is
                                // ValueNone after any earlier emission.
                                if (symIdxOpt.IsSome && nameOpt.IsSome && localKey.IsSome)
                                {
                                    var symbol = symbols.Object(symIdxOpt.Value);
                                    overloadIndex.contents = symbol.TryProcedureOverloadIndex(nameOpt.Value, localKey.Value);
                                }
                            }
                            stepKindOpt = FSharpValueOption<PrismPathStepKind>.NewValueSome(d.item);
                        }
                        
                        if (stepKindOpt.IsSome)
                        {
                            // Uses ResolveNodeName here. For both helpers the result is the name
                            // when set, else the label's text.
                            string name = ResolveNodeName(nodeLabel, nameOpt, null);
                            stepOpt1 = FSharpValueOption<PrismPathStep>.NewValueSome(
                                new PrismPathStep(stepKindOpt.Value, PrismPathStepValue.NewName(name)));
                        }
                        break;
                }
                
                if (stepOpt1.IsSome)
                {
                    steps.Add(stepOpt1.Value);
                    FSharpValueOption<int> overloadIndexOpt = overloadIndex.contents;
                    if (overloadIndexOpt.IsSome)
                    {
                        steps.Add(new PrismPathStep(PrismPathStepKind.Overload, 
                            PrismPathStepValue.NewIndex(overloadIndexOpt.Value)));
                        overloadIndex.contents = FSharpValueOption<int>.ValueNone;
                    }
                }
                // F# Unit is represented as null in .NET, so returning null completes the function
                // call for Block.iter.
                return null;
            }
        }
    }
}
