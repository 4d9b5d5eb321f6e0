/*
 * Supplies the per-node handlers that a fold over the syntax tree calls to gather
 * NameResolutionResult sequences for declarations, types, annotations, permissions and properties.
 * Each handler is an F# function object whose Invoke receives the node path, the node's own data,
 * Folded arguments whose Result holds the sequence produced for a child, and an array of
 * positions. Handlers for composite nodes either forward one child sequence or join several with
 * SeqModule.Append, keeping argument order. Handlers for leaf nodes return a sequence stored at
 * construction. Stateless handlers are shared through a static Instance, while the ones holding an
 * initial sequence are built by whoever chooses what leaf nodes contribute.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Vallavan.Prism.Reporting
{
    public static partial class NameResolutionReport
    {
        /// <summary>
        /// Combines the results for a declarations node: the stored initial sequence, then the
        /// variable declarations list, then the procedure, then the event. Position data plays no
        /// part in the outcome.
        /// </summary>
        internal sealed class DeclarationNameCollector : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpList<VariableDeclarations>, IEnumerable<NameResolutionResult>>, Folded<ProcedureDeclaration, IEnumerable<NameResolutionResult>>, Folded<EventDeclaration, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// Public and read on every Invoke rather than copied, so assigning it after
            /// construction changes what later calls return.
            /// </summary>
            public IEnumerable<NameResolutionResult> initial;

            internal DeclarationNameCollector(IEnumerable<NameResolutionResult> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<FSharpList<VariableDeclarations>, IEnumerable<NameResolutionResult>> vdsacc, Folded<ProcedureDeclaration, IEnumerable<NameResolutionResult>> pdacc, Folded<EventDeclaration, IEnumerable<NameResolutionResult>> edacc, ImmutableArray<Position> p)
            {
                // SeqModule.Append is lazy, so nothing is enumerated here and the order is fixed
                // by nesting. For example, if initial yields 1 result, the variable declarations
                // 2, the procedure none and the event 1, enumeration gives 4 results in that
                // order.
                return SeqModule.Append(SeqModule.Append(SeqModule.Append(initial, vdsacc.Result), pdacc.Result), edacc.Result);
            }
        }

        /// <summary>
        /// Handles a type definition that wraps a qualified name: the answer is exactly the
        /// sequence already gathered for that name, with td and the positions left out.
        /// </summary>
        internal sealed class QualifiedNameCollector : OptimizedClosures.FSharpFunc<NodePath, TypeDefinition, Folded<QualifiedName, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// The class holds no fields, so one shared object serves every call, and callers need
            /// not construct it.
            /// </summary>
            internal static readonly QualifiedNameCollector Instance = new QualifiedNameCollector();

            internal QualifiedNameCollector()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, TypeDefinition td, Folded<QualifiedName, IEnumerable<NameResolutionResult>> qnacc, ImmutableArray<Position> p)
            {
                return qnacc.Result;
            }
        }

        /// <summary>
        /// For a type definition built from a list of optional identifiers, returns that list's
        /// gathered sequence unchanged.
        /// </summary>
        internal sealed class OptionalIdentifierListResolver : OptimizedClosures.FSharpFunc<NodePath, TypeDefinition, Folded<FSharpList<FSharpOption<Identifier>>, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            internal static readonly OptionalIdentifierListResolver Instance = new OptionalIdentifierListResolver();

            internal OptionalIdentifierListResolver()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, TypeDefinition td, Folded<FSharpList<FSharpOption<Identifier>>, IEnumerable<NameResolutionResult>> valuesacc, ImmutableArray<Position> p)
            {
                return valuesacc.Result;
            }
        }

        /// <summary>
        /// Leaf handler for an option value: the node itself is never inspected, so every option
        /// value contributes the same stored sequence.
        /// </summary>
        internal sealed class OptionValueNameResolver : OptimizedClosures.FSharpFunc<NodePath, OptionValue, IEnumerable<NameResolutionResult>>
        {
            public IEnumerable<NameResolutionResult> initial;

            internal OptionValueNameResolver(IEnumerable<NameResolutionResult> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, OptionValue ov)
            {
                return initial;
            }
        }

        /// <summary>
        /// One step of folding a list of optional identifiers: the head's results come before the
        /// results of the rest of the list. Applied down a list such as [a; b], this yields a's
        /// results followed by b's, matching source order.
        /// </summary>
        internal sealed class IdentifierListAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpOption<Identifier>, IEnumerable<NameResolutionResult>>, Folded<FSharpList<FSharpOption<Identifier>>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
        {
            internal static readonly IdentifierListAppender Instance = new IdentifierListAppender();

            internal IdentifierListAppender()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<FSharpOption<Identifier>, IEnumerable<NameResolutionResult>> idacc, Folded<FSharpList<FSharpOption<Identifier>>, IEnumerable<NameResolutionResult>> idsacc)
            {
                // Argument order decides output order; swapping the two Result values would
                // reverse every identifier list.
                return SeqModule.Append(idacc.Result, idsacc.Result);
            }
        }

        /// <summary>
        /// For an array-like type definition, the dimension sizes do not affect the outcome:
        /// dimensions [3; 4] and [] give the same result, which is the element type's sequence.
        /// </summary>
        internal sealed class DimensionedTypeCollector : OptimizedClosures.FSharpFunc<NodePath, TypeDefinition, FSharpList<int>, Folded<TypeDefinition, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            internal static readonly DimensionedTypeCollector Instance = new DimensionedTypeCollector();

            internal DimensionedTypeCollector()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, TypeDefinition td, FSharpList<int> dimensions, Folded<TypeDefinition, IEnumerable<NameResolutionResult>> tdacc, ImmutableArray<Position> p)
            {
                return tdacc.Result;
            }
        }

        /// <summary>
        /// For a type made of a key type and a value type, the key's results are listed before the
        /// value's.
        /// </summary>
        internal sealed class KeyValueNameAppender : OptimizedClosures.FSharpFunc<NodePath, TypeDefinition, Folded<TypeDefinition, IEnumerable<NameResolutionResult>>, Folded<TypeDefinition, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            internal static readonly KeyValueNameAppender Instance = new KeyValueNameAppender();

            internal KeyValueNameAppender()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, TypeDefinition td, Folded<TypeDefinition, IEnumerable<NameResolutionResult>> keyacc, Folded<TypeDefinition, IEnumerable<NameResolutionResult>> valueacc, ImmutableArray<Position> p)
            {
                return SeqModule.Append(keyacc.Result, valueacc.Result);
            }
        }

        /// <summary>
        /// Forwards the sequence gathered for the element type of a type definition, with nothing
        /// added.
        /// </summary>
        internal sealed class ElementNameCollector : OptimizedClosures.FSharpFunc<NodePath, TypeDefinition, Folded<TypeDefinition, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            internal static readonly ElementNameCollector Instance = new ElementNameCollector();

            internal ElementNameCollector()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, TypeDefinition td, Folded<TypeDefinition, IEnumerable<NameResolutionResult>> eacc, ImmutableArray<Position> p)
            {
                return eacc.Result;
            }
        }

        /// <summary>
        /// Leaf handler for a type definition: td is not examined, so every such node yields the
        /// stored initial sequence.
        /// </summary>
        internal sealed class TypeNameResolver : OptimizedClosures.FSharpFunc<NodePath, TypeDefinition, IEnumerable<NameResolutionResult>>
        {
            public IEnumerable<NameResolutionResult> initial;

            internal TypeNameResolver(IEnumerable<NameResolutionResult> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, TypeDefinition td)
            {
                return initial;
            }
        }

        /// <summary>
        /// For a node pairing an identifier with an expression, only the expression's results are
        /// returned; the identifier itself adds nothing here.
        /// </summary>
        internal sealed class IdentifierExpressionCollector : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Expression, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            internal static readonly IdentifierExpressionCollector Instance = new IdentifierExpressionCollector();

            internal IdentifierExpressionCollector()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier id, Folded<Expression, IEnumerable<NameResolutionResult>> eacc, ImmutableArray<Position> p)
            {
                return eacc.Result;
            }
        }

        /// <summary>
        /// List step for annotations: the current annotation's results precede those of the
        /// remaining list, so the combined sequence follows list order.
        /// </summary>
        internal sealed class AnnotationAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<Annotation, IEnumerable<NameResolutionResult>>, Folded<FSharpList<Annotation>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
        {
            internal static readonly AnnotationAppender Instance = new AnnotationAppender();

            internal AnnotationAppender()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Annotation, IEnumerable<NameResolutionResult>> aacc, Folded<FSharpList<Annotation>, IEnumerable<NameResolutionResult>> asacc)
            {
                return SeqModule.Append(aacc.Result, asacc.Result);
            }
        }

        /// <summary>
        /// Takes only the node path, so it serves nodes that carry no data of their own and always
        /// returns the stored sequence.
        /// </summary>
        internal sealed class ConstantNameResolver : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
        {
            public IEnumerable<NameResolutionResult> initial;

            internal ConstantNameResolver(IEnumerable<NameResolutionResult> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Joins the results of two permissions, first then second. If both are empty, the result
        /// is empty as well.
        /// </summary>
        internal sealed class PermissionAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<Permission, IEnumerable<NameResolutionResult>>, Folded<Permission, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            internal static readonly PermissionAppender Instance = new PermissionAppender();

            internal PermissionAppender()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Permission, IEnumerable<NameResolutionResult>> p1acc, Folded<Permission, IEnumerable<NameResolutionResult>> p2acc, ImmutableArray<Position> p)
            {
                return SeqModule.Append(p1acc.Result, p2acc.Result);
            }
        }

        /// <summary>
        /// Leaf handler for a permission on a property: neither the property nor the permission
        /// info is read.
        /// </summary>
        internal sealed class PermissionInfoResolver : OptimizedClosures.FSharpFunc<NodePath, Property, PermissionInfo, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public IEnumerable<NameResolutionResult> initial;

            internal PermissionInfoResolver(IEnumerable<NameResolutionResult> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Property node, PermissionInfo pi, ImmutableArray<Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Same shape and behavior as ConstantNameResolver: given only a path, it returns whatever
        /// sequence it was built with.
        /// </summary>
        internal sealed class ConstantResultResolver : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
        {
            public IEnumerable<NameResolutionResult> initial;

            internal ConstantResultResolver(IEnumerable<NameResolutionResult> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Joins the results of two properties, the first property's before the second's.
        /// </summary>
        internal sealed class PropertyAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, IEnumerable<NameResolutionResult>>, Folded<Property, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            internal static readonly PropertyAppender Instance = new PropertyAppender();

            internal PropertyAppender()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Property, IEnumerable<NameResolutionResult>> p1acc, Folded<Property, IEnumerable<NameResolutionResult>> p2acc, ImmutableArray<Position> p)
            {
                return SeqModule.Append(p1acc.Result, p2acc.Result);
            }
        }

        /// <summary>
        /// Leaf handler for a property with an identifier key; the key is not looked at, so the
        /// stored sequence is returned.
        /// </summary>
        internal sealed class PropertyIdentifierResolver : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public IEnumerable<NameResolutionResult> initial;

            internal PropertyIdentifierResolver(IEnumerable<NameResolutionResult> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Property node, Identifier k, ImmutableArray<Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Leaf handler for a property whose value is a string; neither the key nor the string
        /// affects the result.
        /// </summary>
        internal sealed class PropertyStringResolver : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, string, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public IEnumerable<NameResolutionResult> initial;

            internal PropertyStringResolver(IEnumerable<NameResolutionResult> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Property node, Identifier k, string v, ImmutableArray<Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Same signature as PropertyStringResolver and likewise returns the stored sequence
        /// without reading the key or value.
        /// </summary>
        internal sealed class PropertyLiteralResolver : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, string, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public IEnumerable<NameResolutionResult> initial;

            internal PropertyLiteralResolver(IEnumerable<NameResolutionResult> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Property node, Identifier k, string v, ImmutableArray<Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Leaf handler for a property whose value is a list of strings; the list's length and
        /// contents are not used.
        /// </summary>
        internal sealed class PropertyListResolver : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, FSharpList<string>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public IEnumerable<NameResolutionResult> initial;

            internal PropertyListResolver(IEnumerable<NameResolutionResult> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Property node, Identifier k, FSharpList<string> v, ImmutableArray<Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// The full function takes six curried arguments, but the optimized base type in
        /// FSharp.Core accepts at most five at once. This Invoke therefore takes the first five and
        /// returns a one-argument function that waits for the positions.
        /// </summary>
        internal sealed class PropertyAttributesResolver : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, string, FSharpOption<LabelAttributes>, FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>>
        {
            public IEnumerable<NameResolutionResult> initial;

            internal PropertyAttributesResolver(IEnumerable<NameResolutionResult> initial)
            {
                this.initial = initial;
            }

            public override FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>> Invoke(NodePath ctx, Property node, Identifier k, string v, FSharpOption<LabelAttributes> attributes)
            {
                // Every argument and the resolver itself are captured, so the returned closure can
                // be invoked later with only the position array.
                return new PropertyAttributesClosure(initial, this, ctx, node, k, v, attributes);
            }
        }

        /// <summary>
        /// Second stage of PropertyAttributesResolver: it holds the five earlier arguments until
        /// the positions arrive.
        /// </summary>
        internal sealed class PropertyAttributesClosure : FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public IEnumerable<NameResolutionResult> initial;
            /// <summary>
            /// Kept so that Invoke reads the resolver's initial field at call time rather than a
            /// value fixed when the closure was made.
            /// </summary>
            public PropertyAttributesResolver Factory;
            public NodePath ctx;
            public Property node;
            public Identifier Key;
            public string Value;
            public FSharpOption<LabelAttributes> attributes;

            internal PropertyAttributesClosure(IEnumerable<NameResolutionResult> initial, PropertyAttributesResolver factory, NodePath ctx, Property node, Identifier key, string value, FSharpOption<LabelAttributes> attributes)
            {
                this.initial = initial;
                Factory = factory;
                this.ctx = ctx;
                this.node = node;
                Key = key;
                Value = value;
                this.attributes = attributes;
            }

            public override IEnumerable<NameResolutionResult> Invoke(ImmutableArray<Position> p)
            {
                // Returns the factory's initial sequence, not this closure's own copy. The two are
                // the same when the closure is built, but they differ if the factory's public
                // field is reassigned afterwards. The captured key, value, attributes and
                // positions are not used.
                return Factory.initial;
            }
        }

        /// <summary>
        /// For a property whose value is a list of optional identifiers, returns that list's
        /// gathered sequence; the property node and key add nothing.
        /// </summary>
        internal sealed class PropertyOptionalIdentifierResolver : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, Folded<FSharpList<FSharpOption<Identifier>>, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            internal static readonly PropertyOptionalIdentifierResolver Instance = new PropertyOptionalIdentifierResolver();

            internal PropertyOptionalIdentifierResolver()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Property node, Identifier k, Folded<FSharpList<FSharpOption<Identifier>>, IEnumerable<NameResolutionResult>> valuesacc, ImmutableArray<Position> p)
            {
                return valuesacc.Result;
            }
        }
    }
}
