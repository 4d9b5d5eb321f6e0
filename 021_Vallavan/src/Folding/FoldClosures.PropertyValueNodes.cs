/*
 * Supplies the per-kind callbacks a property fold uses to turn one property into a sequence of
 * PositionalNode values, each written as an F# function object. Every callback receives the node
 * path, the Property, its key Identifier, the value in its own shape and the source positions. The
 * constant kinds ignore all of these and return the sequence captured when they were built. The
 * folded kinds return the Result held by a Folded accumulator that an earlier fold step produced.
 * The label and expression kinds take their arguments in two stages: the first call captures them
 * and returns a function that still waits for the positions, and stateless kinds share one static
 * Instance each.
 */
namespace Folding
{
    internal static partial class FoldClosures
    {
        /// <summary>
        /// Handles a property that has no value. The four-argument callback returns the sequence it
        /// was built with, whatever context, property, key or positions it is given. Deriving from
        /// the OptimizedClosures base lets FSharp.Core invoke it with all four arguments in one
        /// call instead of a chain of one-argument applications. Partial application still works
        /// through the base class.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConstantNodesNoValue : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// This is the sequence handed back by Invoke. The constructor sets it, but it is a
            /// public mutable field, so any code holding this instance can replace it and change
            /// what later calls return.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial;

            /// <summary>
            /// Stores the reference exactly as given. A null or empty sequence is accepted here and
            /// is later returned as-is.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ConstantNodesNoValue(global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Example: if initial holds two nodes, a call for any key with any positions yields
            /// those same two nodes. A second call yields the same object again, so no new sequence
            /// is built for each property.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Returns the same reference on every call. Nothing is copied or enumerated here,
                // so the cost of enumeration and any laziness stay with whoever built initial.
                return this.initial;
            }
        }

        /// <summary>
        /// Gives the same constant result for a property whose value is a single string. The
        /// five-argument Invoke returns the captured sequence, so the string's content, whether
        /// null, empty or long, has no effect on the nodes produced.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConstantNodesForString : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::System.String, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// This is the captured sequence returned for every string-valued call. It is public
            /// and mutable like its counterpart in ConstantNodesNoValue.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial;

            /// <summary>
            /// Keeps the given reference without inspecting or copying it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ConstantNodesForString(global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Example: with v set to an empty string or to a hundred-character one, the result is
            /// initial unchanged. The key k and positions p do not alter it either.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::System.String v, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return this.initial;
            }
        }

        /// <summary>
        /// Has the same signature and result as ConstantNodesForString. The two are distinct types,
        /// and each instance holds its own initial field, so reassigning the field on one does not
        /// change what the other returns.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConstantNodesForStringAlt : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::System.String, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// This is the sequence this instance returns, independent of any
            /// ConstantNodesForString instance.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial;

            /// <summary>
            /// Stores the reference as given; null is not rejected.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ConstantNodesForStringAlt(global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Example: for a string v of any length, the call returns the sequence stored at
            /// construction or at the field's last assignment.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::System.String v, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return this.initial;
            }
        }

        /// <summary>
        /// Handles a property whose value is an F# list of strings. The five-argument callback
        /// returns the captured sequence whatever the list holds.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConstantNodesForStringList : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Collections.FSharpList<global::System.String>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// This sequence is returned for every string-list call.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial;

            /// <summary>
            /// Captures the sequence reference without copying it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ConstantNodesForStringList(global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Example: an empty FSharpList and a list of three strings both produce initial. The
            /// list is neither walked nor measured, so its length adds no cost to this call.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Microsoft.FSharp.Collections.FSharpList<global::System.String> v, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return this.initial;
            }
        }

        /// <summary>
        /// Takes a label property's arguments in two stages. The five-argument Invoke receives the
        /// string value and the optional LabelAttributes, then returns a one-argument function that
        /// still needs the positions. Nodes are produced only by that second call, so a caller must
        /// apply the returned function to an ImmutableArray of Position before it has any nodes.
        /// </summary>
        [global::System.Serializable]
        internal sealed class LabelAttributedNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::System.String, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.LabelAttributes>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>>
        {
            /// <summary>
            /// This sequence is read by every closure this instance creates, at the time each
            /// closure is invoked.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial;

            /// <summary>
            /// Stores the reference as given.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal LabelAttributedNodes(global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Allocates a new LabelAttributedNodesClosure on each call, capturing this instance as
            /// owner along with every argument. When the label has no attributes, attributes is
            /// None, which FSharpOption represents as null, and it is stored unchanged.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::System.String v, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.LabelAttributes> attributes)
            {
                // Passes both this.initial and this. The closure's Invoke reads through the owner,
                // so the copy passed as initial is not the value it returns.
                return new global::Folding.FoldClosures.LabelAttributedNodesClosure(this.initial, this, ctx, node, k, v, attributes);
            }
        }

        /// <summary>
        /// This is the second stage of LabelAttributedNodes. It holds the arguments of the first
        /// call and, once given the positions, returns the owner's current initial sequence.
        /// </summary>
        [global::System.Serializable]
        internal sealed class LabelAttributedNodesClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// Snapshot of the owner's initial, taken when this closure was created.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial;

            /// <summary>
            /// Invoke returns this owner's initial field. Because the read happens at call time,
            /// replacing Owner.initial after this closure is built changes what it yields, while
            /// the snapshot field above stays as it was.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Folding.FoldClosures.LabelAttributedNodes Owner;

            /// <summary>
            /// The fields ctx through attributes hold the five first-stage arguments exactly as
            /// passed. This lets the closure outlive the call that created it.
            /// </summary>
            public global::Vallavan.Semantics.NodePath ctx;

            public global::Vallavan.Syntax.Property node;

            public global::Vallavan.Syntax.Identifier Key;

            public global::System.String Value;

            /// <summary>
            /// Holds None when the label had no attributes. It is kept wrapped in the option and
            /// not unwrapped.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.LabelAttributes> attributes;

            /// <summary>
            /// Parameter a is the owner. The parameter order matches the call in
            /// LabelAttributedNodes.Invoke: initial, owner, then the five first-stage arguments.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal LabelAttributedNodesClosure(global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial, global::Folding.FoldClosures.LabelAttributedNodes a, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::System.String v, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.LabelAttributes> attributes)
            {
                this.initial = initial;
                // Owner must not be null, because Invoke dereferences it. A closure built with a
                // null owner would throw NullReferenceException when applied.
                this.Owner = a;
                this.ctx = ctx;
                this.node = node;
                this.Key = k;
                this.Value = v;
                this.attributes = attributes;
            }

            /// <summary>
            /// Example: if the owner holds a sequence of four nodes, applying this closure to any
            /// positions array, including an empty one, returns those four nodes.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return this.Owner.initial;
            }
        }

        /// <summary>
        /// Handles a property whose value is a list of optional identifiers that has already been
        /// folded. Instead of a captured sequence, the result comes from the Folded accumulator
        /// passed in, so the nodes are whatever that earlier fold produced.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FoldedIdentifierListNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// There is no state to capture, so the constructor is empty and the shared Instance
            /// serves every call.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal FoldedIdentifierListNodes()
            {
            }

            /// <summary>
            /// Example: if the fold over a two-element list with one None entry produced three
            /// nodes, this returns those three. If the fold produced an empty sequence, that empty
            /// sequence is returned and nothing is substituted.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> valuesacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Reads Result when called; the accumulator is neither stored nor copied.
                return valuesacc.Result;
            }

            /// <summary>
            /// A static readonly singleton created on first use of the class. Since the type has no
            /// fields, sharing it across calls carries no per-call state.
            /// </summary>
            internal static readonly global::Folding.FoldClosures.FoldedIdentifierListNodes Instance = new global::Folding.FoldClosures.FoldedIdentifierListNodes();
        }

        /// <summary>
        /// Handles a property whose value is a list of IdentifierEqualsString entries. The
        /// five-argument callback returns the captured sequence for any list, including an empty
        /// one.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IdentifierEqualsNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.IdentifierEqualsString>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// This sequence is returned for every call, whatever the entries are.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial;

            /// <summary>
            /// Stores the reference as given.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal IdentifierEqualsNodes(global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Example: whether iess holds one pair or ten, the result is the same initial
            /// reference.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.IdentifierEqualsString> iess, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return this.initial;
            }
        }

        /// <summary>
        /// Handles a property whose value is a list of QualifiedNameEqualsQualifiedName entries. It
        /// returns the sequence captured at construction, whatever the list contains.
        /// </summary>
        [global::System.Serializable]
        internal sealed class QualifiedNameEqualsNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.QualifiedNameEqualsQualifiedName>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// This is the captured result, shared by every call on this instance.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial;

            /// <summary>
            /// Keeps the reference without copying.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal QualifiedNameEqualsNodes(global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Example: an empty list v and a list of five entries both yield initial. The key and
            /// positions do not affect the result.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.QualifiedNameEqualsQualifiedName> v, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return this.initial;
            }
        }

        /// <summary>
        /// Handles a property whose value is an Int32. The callback's result does not depend on the
        /// number, so every integer maps to the same captured sequence.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IntegerValueNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::System.Int32, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// This sequence is returned for every integer value.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial;

            /// <summary>
            /// Stores the reference as given.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal IntegerValueNodes(global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Example: v equal to 0, 42, -1 or Int32.MinValue all return initial. No arithmetic is
            /// done, so no value can overflow here.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::System.Int32 v, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return this.initial;
            }
        }

        /// <summary>
        /// Handles a property whose value is a Boolean. True and false both produce the captured
        /// sequence.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BooleanValueNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::System.Boolean, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// This sequence is returned for either Boolean value.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial;

            /// <summary>
            /// Stores the reference as given.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal BooleanValueNodes(global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Example: v true with positions for one line and v false with an empty positions
            /// array return the same initial reference.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::System.Boolean v, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return this.initial;
            }
        }

        /// <summary>
        /// Handles a property whose value is a single ObjectReference. The callback returns the
        /// captured sequence without resolving or reading the reference.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ObjectReferenceNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.ObjectReference, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// This sequence is returned for every object-reference value.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial;

            /// <summary>
            /// Stores the reference as given.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ObjectReferenceNodes(global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Example: two calls with different ObjectReference values v return the identical
            /// initial object.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Syntax.ObjectReference v, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return this.initial;
            }
        }

        /// <summary>
        /// Handles a property whose value is an F# list of ObjectReference. The result is the
        /// captured sequence for any list length.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ObjectReferenceListNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.ObjectReference>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// This sequence is returned for every list value.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial;

            /// <summary>
            /// Stores the reference as given.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ObjectReferenceListNodes(global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Example: a list of three references and an empty list both return initial. The list
            /// is not traversed.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.ObjectReference> v, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return this.initial;
            }
        }

        /// <summary>
        /// Handles a permission property whose value has already been folded into a Folded
        /// accumulator. The result is that accumulator's Result, so the nodes come from the earlier
        /// fold and not from captured state.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PermissionFoldedNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Permission, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// The constructor is empty because nothing is captured; the shared Instance is used in
            /// place of new instances.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal PermissionFoldedNodes()
            {
            }

            /// <summary>
            /// Example: if folding the Permission produced two nodes, those two are returned. An
            /// empty fold result is returned as an empty sequence.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Permission, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> permacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Reads Result at call time and returns that reference directly.
                return permacc.Result;
            }

            /// <summary>
            /// Static readonly singleton. The class has no fields, so one instance holds no
            /// per-call state.
            /// </summary>
            internal static readonly global::Folding.FoldClosures.PermissionFoldedNodes Instance = new global::Folding.FoldClosures.PermissionFoldedNodes();
        }

        /// <summary>
        /// Handles a property whose value is an expression, in two stages. The first call takes the
        /// folded expression accumulator eacc and a single Position epos, then returns a function
        /// that still waits for the positions array. Nodes are obtained only after that second
        /// application.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ExpressionFoldedNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::Vallavan.Syntax.Position, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>>
        {
            /// <summary>
            /// The constructor is empty because there are no fields; calls go through the shared
            /// Instance.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ExpressionFoldedNodes()
            {
            }

            /// <summary>
            /// Allocates a new ExpressionFoldedNodesClosure on each call, capturing this instance
            /// and all five arguments. Reading eacc.Result is deferred until the positions are
            /// supplied.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> eacc, global::Vallavan.Syntax.Position epos)
            {
                return new global::Folding.FoldClosures.ExpressionFoldedNodesClosure(this, ctx, node, k, eacc, epos);
            }

            /// <summary>
            /// A static readonly singleton shared by every caller; it holds no state, so every
            /// closure it creates depends only on its own arguments.
            /// </summary>
            internal static readonly global::Folding.FoldClosures.ExpressionFoldedNodes Instance = new global::Folding.FoldClosures.ExpressionFoldedNodes();
        }

        /// <summary>
        /// This is the second stage of ExpressionFoldedNodes. It keeps the first-call arguments
        /// and, when given positions, returns the captured accumulator's Result.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ExpressionFoldedNodesClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// The instance that created this closure, kept with its arguments.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Folding.FoldClosures.ExpressionFoldedNodes Owner;

            /// <summary>
            /// The fields ctx through epos hold the first-stage arguments as passed. This lets the
            /// closure be applied after the creating call has returned.
            /// </summary>
            public global::Vallavan.Semantics.NodePath ctx;

            public global::Vallavan.Syntax.Property node;

            public global::Vallavan.Syntax.Identifier Key;

            /// <summary>
            /// Invoke reads Result from this accumulator, so it must not be null when the closure
            /// is applied.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> eacc;

            /// <summary>
            /// The single Position given with the expression in the first stage, kept apart from
            /// the positions array supplied later.
            /// </summary>
            public global::Vallavan.Syntax.Position epos;

            /// <summary>
            /// Parameter a is the owner; the order matches the call in
            /// ExpressionFoldedNodes.Invoke.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ExpressionFoldedNodesClosure(global::Folding.FoldClosures.ExpressionFoldedNodes a, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> eacc, global::Vallavan.Syntax.Position epos)
            {
                this.Owner = a;
                this.ctx = ctx;
                this.node = node;
                this.Key = k;
                this.eacc = eacc;
                this.epos = epos;
            }

            /// <summary>
            /// Example: if eacc.Result holds five nodes, applying this closure to any positions
            /// array, even an empty one, returns those five nodes.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Result is read here rather than when the closure was built, so it is whatever
                // the accumulator gives at the moment of application.
                return this.eacc.Result;
            }
        }

        /// <summary>
        /// Has the same two-stage shape and result as ExpressionFoldedNodes: it captures a folded
        /// expression and a Position, then returns a function of the positions. It is a separate
        /// type with its own Instance and its own closure class.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ExpressionFoldedNodesSecond : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::Vallavan.Syntax.Position, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>>
        {
            /// <summary>
            /// Nothing is captured, so the constructor is empty.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ExpressionFoldedNodesSecond()
            {
            }

            /// <summary>
            /// Builds a new ExpressionFoldedNodesSecondClosure per call, holding this instance and
            /// all five arguments until the positions arrive.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> eacc, global::Vallavan.Syntax.Position epos)
            {
                return new global::Folding.FoldClosures.ExpressionFoldedNodesSecondClosure(this, ctx, node, k, eacc, epos);
            }

            /// <summary>
            /// A static readonly singleton used in place of fresh instances.
            /// </summary>
            internal static readonly global::Folding.FoldClosures.ExpressionFoldedNodesSecond Instance = new global::Folding.FoldClosures.ExpressionFoldedNodesSecond();
        }

        /// <summary>
        /// This is the second stage of ExpressionFoldedNodesSecond. When applied to positions, it
        /// returns the captured accumulator's Result.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ExpressionFoldedNodesSecondClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// The instance that created this closure.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Folding.FoldClosures.ExpressionFoldedNodesSecond Owner;

            /// <summary>
            /// The fields ctx through epos keep the first-stage arguments unchanged until the
            /// closure is applied.
            /// </summary>
            public global::Vallavan.Semantics.NodePath ctx;

            public global::Vallavan.Syntax.Property node;

            public global::Vallavan.Syntax.Identifier Key;

            /// <summary>
            /// Invoke reads Result from this accumulator, which must be non-null by then.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> eacc;

            public global::Vallavan.Syntax.Position epos;

            /// <summary>
            /// The parameter order mirrors the call in ExpressionFoldedNodesSecond.Invoke: owner,
            /// then the five first-stage arguments.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ExpressionFoldedNodesSecondClosure(global::Folding.FoldClosures.ExpressionFoldedNodesSecond a, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> eacc, global::Vallavan.Syntax.Position epos)
            {
                this.Owner = a;
                this.ctx = ctx;
                this.node = node;
                this.Key = k;
                this.eacc = eacc;
                this.epos = epos;
            }

            /// <summary>
            /// Example: if eacc.Result is an empty sequence, applying this closure to a positions
            /// array of any length returns that empty sequence.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return this.eacc.Result;
            }
        }

        /// <summary>
        /// Handles a property holding a list of TableRelation values that has already been folded.
        /// The result is the accumulator's Result, whatever the list looked like.
        /// </summary>
        [global::System.Serializable]
        internal sealed class TableRelationFoldedNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.TableRelation>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// There are no fields, so the shared Instance serves all calls.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal TableRelationFoldedNodes()
            {
            }

            /// <summary>
            /// Example: if the fold over two table relations gathered six nodes, those six are
            /// returned. The key k and positions p do not change them.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.TableRelation>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> trsacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return trsacc.Result;
            }

            /// <summary>
            /// Static readonly singleton with no per-call state.
            /// </summary>
            internal static readonly global::Folding.FoldClosures.TableRelationFoldedNodes Instance = new global::Folding.FoldClosures.TableRelationFoldedNodes();
        }

        /// <summary>
        /// Handles a property whose value is a folded ViewExpression. Here the key Identifier
        /// parameter is named s, but it is used no differently than k elsewhere.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ViewExpressionFoldedNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ViewExpression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// The constructor is empty; the shared Instance is used.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ViewExpressionFoldedNodes()
            {
            }

            /// <summary>
            /// Example: a folded view expression whose Result holds one node returns that one node,
            /// for any positions.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ViewExpression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> veacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return veacc.Result;
            }

            /// <summary>
            /// Static readonly singleton shared across callers.
            /// </summary>
            internal static readonly global::Folding.FoldClosures.ViewExpressionFoldedNodes Instance = new global::Folding.FoldClosures.ViewExpressionFoldedNodes();
        }

        /// <summary>
        /// Handles a property holding a list of OrderByExpression values that has already been
        /// folded. It returns the accumulator's Result.
        /// </summary>
        [global::System.Serializable]
        internal sealed class OrderByFoldedNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.OrderByExpression>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
        {
            /// <summary>
            /// There are no fields, so one shared Instance serves every call.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal OrderByFoldedNodes()
            {
            }

            /// <summary>
            /// Example: if the fold over three order-by expressions produced three nodes, those
            /// three are returned. An empty list whose fold produced no nodes yields an empty
            /// sequence.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.OrderByExpression>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> obesacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return obesacc.Result;
            }

            /// <summary>
            /// Static readonly singleton; as with the other folded kinds, it carries no per-call
            /// state.
            /// </summary>
            internal static readonly global::Folding.FoldClosures.OrderByFoldedNodes Instance = new global::Folding.FoldClosures.OrderByFoldedNodes();
        }
    }
}
