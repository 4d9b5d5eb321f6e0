/*
 * Supplies the F# function objects that combine the Result of Folded values into an
 * FSharpValueOption<NodePath>, with one set each for field groups, queries and xmlport nodes. Each
 * chooser returns the first of its operands whose Tag is 1 (ValueSome), in a fixed order; if none
 * is ValueSome it returns the last operand, so ValueNone comes back only when every operand is
 * ValueNone. The ConstInitial classes return a stored seed and ignore the context. The PairFirst
 * classes join two sibling results with the left one winning, and the Result classes pass one
 * child's result through unchanged. Builders capture a node's parts and child results and return a
 * closure that chooses only once it is given an ImmutableArray<Position>, while the classes
 * holding a localKey first ask coi about the node's own identifier.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Vallavan.Syntax;
using Vallavan.Folder;


namespace Vallavan.Semantics.PrismPath
{
    public static partial class PrismPathHelpers
    {
        /// <summary>
        /// Seed for field-group combining: an FSharpFunc of one argument that returns the same
        /// stored option for every NodePath it is given.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConstInitialFieldGroup : global::Microsoft.FSharp.Core.FSharpFunc<NodePath, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>
        {
            /// <summary>
            /// Hidden from debugger variable views by the attribute; set once by the constructor
            /// and returned as is by every Invoke.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> initial;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ConstInitialFieldGroup(global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> initial) { this.initial = initial; }
            /// <summary>
            /// The context is ignored, so two calls with different paths give equal results. If the
            /// seed is ValueNone, it leaves a first-ValueSome choice unchanged when combined on
            /// either side.
            /// </summary>
            public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx) { return this.initial; }
        }

        /// <summary>
        /// Joins the results of two field groups. It derives from the four-type-argument
        /// OptimizedClosures.FSharpFunc so F# can pass the context and both Folded values in one
        /// Invoke call instead of one curried call per argument.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldGroupPairFirst : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.FieldGroup, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.FieldGroup, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>
        {
            /// <summary>
            /// The class holds no state, so this single shared instance serves every call.
            /// </summary>
            internal static readonly FieldGroupPairFirst Instance = new FieldGroupPairFirst();

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FieldGroupPairFirst() { }

            /// <summary>
            /// The context is not used in the choice. Both Result properties are read before
            /// choosing, whichever side wins.
            /// </summary>
            public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.FieldGroup, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> fg1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.FieldGroup, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> fg2acc)
            {
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> it = fg1acc.Result;
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> other = fg2acc.Result;
                // Left bias: for (ValueSome a, ValueSome b) the result is a; for (ValueNone,
                // ValueSome b) it is b; for (ValueNone, ValueNone) it is ValueNone. Picking the
                // first ValueSome gives the same answer however a run of results is grouped, so
                // only their order decides the winner.
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> opt0 = ((it.Tag == 1) ? it : other);
                return opt0;
            }
        }

        /// <summary>
        /// Two-stage chooser for a node with an optional number, an identifier, a list of
        /// identifiers and properties. The first stage takes five arguments and only captures them;
        /// the choice waits for the position array.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldsPropertyFirstBuilder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Microsoft.FSharp.Core.FSharpOption<int>, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>>
        {
            /// <summary>
            /// Stateless, so one shared instance is reused; each FieldsPropertyFirst it creates
            /// keeps a reference back to it.
            /// </summary>
            internal static readonly FieldsPropertyFirstBuilder Instance = new FieldsPropertyFirstBuilder();

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FieldsPropertyFirstBuilder() { }

            /// <summary>
            /// No Result is read here, so nothing is evaluated until the returned closure is
            /// invoked with positions.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override global::Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> Invoke(NodePath ctx, global::Microsoft.FSharp.Core.FSharpOption<int> no, global::Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> fieldsacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> pacc)
            {
                return new FieldsPropertyFirst(this, ctx, no, id, fieldsacc, pacc);
            }
        }

        /// <summary>
        /// Closure made by FieldsPropertyFirstBuilder. It holds the captured arguments in public
        /// fields and picks between the identifier-list result and the property result when
        /// invoked.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldsPropertyFirst : global::Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>
        {
            /// <summary>
            /// Reference back to the builder that created this closure; hidden from debugger views.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FieldsPropertyFirstBuilder parent;
            public NodePath ctx;
            public global::Microsoft.FSharp.Core.FSharpOption<int> no;
            public global::Vallavan.Syntax.Identifier id;
            /// <summary>
            /// Folded result for the list of identifiers; it is checked before pacc.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> fieldsacc;
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> pacc;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FieldsPropertyFirst(FieldsPropertyFirstBuilder a, NodePath ctx, global::Microsoft.FSharp.Core.FSharpOption<int> no, global::Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> fieldsacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> pacc)
            {
                this.parent = a;
                this.ctx = ctx; this.no = no; this.id = id;
                this.fieldsacc = fieldsacc; this.pacc = pacc;
            }

            /// <summary>
            /// The answer depends only on fieldsacc and pacc. The positions, ctx, no and id take no
            /// part, so two closures that differ only in those fields return equal results.
            /// </summary>
            public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> fields = this.fieldsacc.Result;
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> props = this.pacc.Result;
                // The identifier list wins when it is ValueSome. For fields = ValueNone and props
                // = ValueSome x, the result is x; when both are ValueNone the props value,
                // ValueNone, is returned.
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> opt0 = ((fields.Tag == 1) ? fields : props);
                return opt0;
            }
        }

        /// <summary>
        /// Two-stage chooser for a field-group modification. It captures an identifier result, the
        /// modification itself, an identifier-list result and a property result, then chooses once
        /// positions arrive.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ModificationFirstBuilder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Syntax.FieldGroupModification, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>>
        {
            /// <summary>
            /// Single shared instance; the builder has no fields of its own.
            /// </summary>
            internal static readonly ModificationFirstBuilder Instance = new ModificationFirstBuilder();

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ModificationFirstBuilder() { }

            /// <summary>
            /// Only wraps its five arguments in a ModificationFirst. Evaluation of the Folded
            /// results is deferred to that closure's Invoke.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override global::Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> aidacc, global::Vallavan.Syntax.FieldGroupModification fgm, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> fieldsacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> pacc)
            {
                return new ModificationFirst(this, ctx, aidacc, fgm, fieldsacc, pacc);
            }
        }

        /// <summary>
        /// Closure built by ModificationFirstBuilder. Its Invoke gives a three-way priority: the
        /// identifier result first, then the identifier list, then properties.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ModificationFirst : global::Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public ModificationFirstBuilder parent;
            public NodePath ctx;
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> aidacc;
            /// <summary>
            /// Captured but not consulted by Invoke; only the three Folded results decide the
            /// outcome.
            /// </summary>
            public global::Vallavan.Syntax.FieldGroupModification fgm;
            public global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> fieldsacc;
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> pacc;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ModificationFirst(ModificationFirstBuilder a, NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> aidacc, global::Vallavan.Syntax.FieldGroupModification fgm, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> fieldsacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> pacc)
            {
                this.parent = a;
                this.ctx = ctx; this.aidacc = aidacc; this.fgm = fgm;
                this.fieldsacc = fieldsacc; this.pacc = pacc;
            }

            /// <summary>
            /// The positions argument is not read; the outcome is fixed by the captured Folded
            /// values.
            /// </summary>
            public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // All three Result properties are read on every call, even when aids already
                // decides the answer, because each is assigned to a local before the comparisons.
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> aids = this.aidacc.Result;
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> fieldsres = this.fieldsacc.Result;
                // First stage of the priority. With aids = ValueNone and fieldsres = ValueSome y,
                // res2 becomes y, and props is then passed over.
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> res2 = (aids.Tag == 1) ? aids : fieldsres;
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> props = this.pacc.Result;
                // Second stage: props is returned only when both earlier results were ValueNone.
                // Example: (ValueNone, ValueNone, ValueSome z) gives z; all three ValueNone gives
                // ValueNone.
                return (res2.Tag == 1) ? res2 : props;
            }
        }

        /// <summary>
        /// Pass-through for a field-group node: the answer is the group's folded Result, and
        /// neither the context nor the positions change it.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldGroupResult : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.FieldGroup, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>
        {
            internal static readonly FieldGroupResult Instance = new FieldGroupResult();

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FieldGroupResult() { }

            public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.FieldGroup, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> fgacc, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // No ValueSome test is needed because there is only one candidate; ValueNone is
                // passed on unchanged.
                return fgacc.Result;
            }
        }

        /// <summary>
        /// Pass-through for a single query element, with the same shape as FieldGroupResult:
        /// context and positions are ignored and the element's folded Result is returned.
        /// </summary>
        [global::System.Serializable]
        internal sealed class QueryElementResult : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QueryElement, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>
        {
            internal static readonly QueryElementResult Instance = new QueryElementResult();

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal QueryElementResult() { }

            public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QueryElement, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> eacc, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return eacc.Result;
            }
        }

        /// <summary>
        /// Seed for query-element combining; it behaves like ConstInitialFieldGroup but is a
        /// separate type.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConstInitialQuery : global::Microsoft.FSharp.Core.FSharpFunc<NodePath, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>
        {
            /// <summary>
            /// The stored seed, set only by the constructor and returned for every context.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> initial;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ConstInitialQuery(global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> initial) { this.initial = initial; }
            /// <summary>
            /// Returns the seed without looking at the context.
            /// </summary>
            public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx) { return this.initial; }
        }

        /// <summary>
        /// Joins the folded results of two query elements, preferring the first whenever it is
        /// ValueSome.
        /// </summary>
        [global::System.Serializable]
        internal sealed class QueryElementPairFirst : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QueryElement, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QueryElement, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>
        {
            /// <summary>
            /// Shared instance; no per-call state is kept.
            /// </summary>
            internal static readonly QueryElementPairFirst Instance = new QueryElementPairFirst();

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal QueryElementPairFirst() { }

            public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QueryElement, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> e1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QueryElement, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> e2acc)
            {
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> it = e1acc.Result;
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> other = e2acc.Result;
                // Both results are read first. Example: (ValueSome a, ValueNone) gives a and
                // (ValueNone, ValueNone) gives ValueNone. Grouping of a longer run does not change
                // which ValueSome wins.
                return (it.Tag == 1) ? it : other;
            }
        }

        /// <summary>
        /// Pass-through for an abstract query element: the context and positions are ignored and
        /// the wrapped element's folded Result is returned.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AbstractQueryElementResult : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AbstractQueryElement, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>
        {
            internal static readonly AbstractQueryElementResult Instance = new AbstractQueryElementResult();

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal AbstractQueryElementResult() { }

            public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AbstractQueryElement, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> aqeacc, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return aqeacc.Result;
            }
        }

        /// <summary>
        /// This builds a deferred chooser for a query data item: its own name, then its elements,
        /// then its properties.
        /// </summary>
        [global::System.Serializable]
        internal sealed class QueryElementPropertyFirstBuilder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.ObjectReference, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QueryElement, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>>
        {
            /// <summary>
            /// Public and mutable. QueryElementPropertyFirst reads it through its parent reference
            /// at call time rather than copying it, so a later change here is seen by closures
            /// already built.
            /// </summary>
            public int localKey;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal QueryElementPropertyFirstBuilder(int localKey) { this.localKey = localKey; }

            /// <summary>
            /// Captures the identifier, object reference and both folded results; coi is not called
            /// until the returned closure runs.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override global::Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> Invoke(NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Syntax.ObjectReference tref, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QueryElement, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> qeacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> pracc)
            {
                return new QueryElementPropertyFirst(this, ctx, id, tref, qeacc, pracc);
            }
        }

        /// <summary>
        /// This is the closure produced by QueryElementPropertyFirstBuilder.
        /// </summary>
        [global::System.Serializable]
        internal sealed class QueryElementPropertyFirst : global::Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>
        {
            /// <summary>
            /// Needed at call time, because Invoke takes localKey from this builder.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public QueryElementPropertyFirstBuilder parent;
            public NodePath ctx;
            /// <summary>
            /// The identifier handed to coi along with the key and context.
            /// </summary>
            public global::Vallavan.Syntax.Identifier id;
            public global::Vallavan.Syntax.ObjectReference tref;
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QueryElement, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> qeacc;
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> pracc;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal QueryElementPropertyFirst(QueryElementPropertyFirstBuilder a, NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Syntax.ObjectReference tref, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QueryElement, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> qeacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> pracc)
            {
                this.parent = a;
                this.ctx = ctx; this.id = id; this.tref = tref;
                this.qeacc = qeacc; this.pracc = pracc;
            }

            /// <summary>
            /// The object reference and the positions are not read. The data item's own name wins,
            /// then the query elements' result, then the properties result.
            /// </summary>
            public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> _arg1)
            {
                // Checked first: coi is asked about the item's own identifier under the builder's
                // key and the captured context.
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> own = PrismPathHelpers.coi(this.parent.localKey, this.id, this.ctx);
                // The conditional operator evaluates only the chosen branch, so qeacc.Result is
                // read only when own is ValueNone. When coi yields ValueSome n, n is kept and the
                // elements' result is never accessed.
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> elmexpr = own.IsSome ? own : this.qeacc.Result;
                // Unlike qeacc, the property Result is read on every call, even when own or the
                // elements already decided the answer.
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> props = this.pracc.Result;
                // Example: own = ValueNone, elements = ValueNone, props = ValueSome p gives p. own
                // = ValueSome n gives n whatever the others hold.
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> opt0 = ((elmexpr.Tag == 1) ? elmexpr : props);
                return opt0;
            }
        }

        /// <summary>
        /// This picks for a query column: its own name, then its optional field's folded result,
        /// then its properties' result. The positions are not read.
        /// </summary>
        [global::System.Serializable]
        internal sealed class OptionalFieldPropertyFirst : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>
        {
            /// <summary>
            /// Key passed as the first argument to coi on every Invoke; fixed per instance by the
            /// constructor, with no shared Instance.
            /// </summary>
            public int localKey;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal OptionalFieldPropertyFirst(int localKey) { this.localKey = localKey; }

            /// <summary>
            /// A single five-argument call, with no deferred closure. The field argument is a
            /// Folded over an F# option of Identifier, so its Result already accounts for whether a
            /// field is present.
            /// </summary>
            public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> fieldacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> pracc, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> _arg2)
            {
                // Step 1: the column's own identifier, looked up with this instance's key and the
                // given context.
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> own = PrismPathHelpers.coi(localKey, id, ctx);
                // Step 2: fieldacc.Result is read only when coi gave ValueNone.
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> fld = own.IsSome ? own : fieldacc.Result;
                // pracc.Result is read every time, whichever candidate ends up winning.
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> props = pracc.Result;
                // Step 3: properties are the fallback. Example: own = ValueNone, fld = ValueSome f
                // gives f; own and field both ValueNone gives the property result, which may be
                // ValueNone.
                return (fld.Tag == 1) ? fld : props;
            }
        }

        /// <summary>
        /// This chooses for a query filter: its own name, then its field's folded result, then its
        /// properties' folded result. The positions play no part in the choice.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldPropertyFirst : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>
        {
            /// <summary>
            /// Key for the coi lookup of the filter's name; set per instance by the constructor.
            /// </summary>
            public int localKey;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FieldPropertyFirst(int localKey) { this.localKey = localKey; }

            /// <summary>
            /// Same priority and evaluation order as OptionalFieldPropertyFirst, except that the
            /// field result is a Folded over a plain Identifier rather than an optional one.
            /// </summary>
            public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Syntax.Identifier name, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> fieldacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> pracc, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> _arg3)
            {
                // The filter's own name is tried first through coi with this instance's key.
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> own = PrismPathHelpers.coi(localKey, name, ctx);
                // Field result used only as a fallback; its Result is not touched when own is
                // ValueSome.
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> fld = own.IsSome ? own : fieldacc.Result;
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> props = pracc.Result;
                // Example: own = ValueSome n returns n; own = ValueNone with field = ValueNone
                // returns the property result.
                return (fld.Tag == 1) ? fld : props;
            }
        }

        /// <summary>
        /// Pass-through for an xmlport node: its folded Result is returned, ignoring context and
        /// positions.
        /// </summary>
        [global::System.Serializable]
        internal sealed class XmlPortNodeResult : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>
        {
            internal static readonly XmlPortNodeResult Instance = new XmlPortNodeResult();

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal XmlPortNodeResult() { }

            public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> nacc, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return nacc.Result;
            }
        }

        /// <summary>
        /// Seed for combining xmlport nodes; it returns the stored option for any context, like the
        /// other ConstInitial types.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConstInitialXml : global::Microsoft.FSharp.Core.FSharpFunc<NodePath, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>
        {
            /// <summary>
            /// Stored once by the constructor; every Invoke returns it as is.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> initial;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ConstInitialXml(global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> initial) { this.initial = initial; }
            public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx) { return this.initial; }
        }

        /// <summary>
        /// Joins the folded results of two xmlport nodes, preferring the left one whenever it is
        /// ValueSome.
        /// </summary>
        [global::System.Serializable]
        internal sealed class XmlPortNodePairFirst : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>
        {
            internal static readonly XmlPortNodePairFirst Instance = new XmlPortNodePairFirst();

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal XmlPortNodePairFirst() { }

            /// <summary>
            /// Both Result properties are read before the comparison, so both sides are evaluated
            /// on every call.
            /// </summary>
            public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> e1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> e2acc)
            {
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> it = e1acc.Result;
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> other = e2acc.Result;
                // (ValueNone, ValueSome b) gives b; (ValueSome a, anything) gives a.
                return (it.Tag == 1) ? it : other;
            }
        }

        /// <summary>
        /// Pass-through for an abstract xmlport node, returning the wrapped node's folded Result
        /// unchanged.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AbstractXmlPortNodeResult : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AbstractXmlPortNode, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>
        {
            internal static readonly AbstractXmlPortNodeResult Instance = new AbstractXmlPortNodeResult();

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal AbstractXmlPortNodeResult() { }

            public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AbstractXmlPortNode, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> nacc, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return nacc.Result;
            }
        }

        /// <summary>
        /// This chooses for an xmlport table element: its own name, then its folded child result,
        /// then its properties' result. Unlike the builders, it returns the answer directly and
        /// takes no position array.
        /// </summary>
        [global::System.Serializable]
        internal sealed class XmlTablePropertyFirst : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.ObjectReference, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>>
        {
            /// <summary>
            /// Key given to coi with the element's name; each instance carries its own key.
            /// </summary>
            public int localKey;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal XmlTablePropertyFirst(int localKey) { this.localKey = localKey; }

            /// <summary>
            /// The table ObjectReference is accepted but takes no part in the choice; only the
            /// name, context and the two folded results matter.
            /// </summary>
            public override global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Syntax.Identifier name, global::Vallavan.Syntax.ObjectReference table, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> nacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpValueOption<NodePath>> pacc)
            {
                // Highest priority: coi's answer for the element's own name.
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> own = PrismPathHelpers.coi(localKey, name, ctx);
                // Child nodes' result, read only when coi returned ValueNone.
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> fld = own.IsSome ? own : nacc.Result;
                // The property result is read on every call.
                global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> props = pacc.Result;
                // Example: own = ValueNone, children = ValueNone, props = ValueSome p returns p.
                // If all three are ValueNone, ValueNone is returned.
                return (fld.Tag == 1) ? fld : props;
            }
        }
    }
}
