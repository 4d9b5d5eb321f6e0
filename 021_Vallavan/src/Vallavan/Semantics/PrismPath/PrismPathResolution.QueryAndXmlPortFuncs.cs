/*
 * Defines, inside PrismPathResolution, a set of F# function objects for query, XmlPort, enum,
 * binding, .NET assembly and type, and entity-declaration syntax cases. Each takes a NodePath
 * context, some of the node's own fields, Folded values over its children and often source
 * positions, and produces Unit. Classes deriving from OptimizedClosures.FSharpFunc let a caller
 * that knows the arity pass all arguments in one Invoke instead of applying them one at a time.
 * Those base classes take at most five arguments, so each six-argument case is split: its
 * five-argument Invoke captures the arguments in a companion PositionFunc object, and applying
 * that object to the last argument completes the call. Each case returns either the Result of one
 * Folded argument or null, which is how F# represents unit at run time, and each top-level class
 * is used through one static Instance.
 */
using Microsoft.FSharp.Core;

namespace Vallavan.Semantics.PrismPath {
    public static partial class PrismPathResolution
    {
        internal sealed partial class ResolvePrismPathElementFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AbstractQueryElement, global::Microsoft.FSharp.Core.Unit>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Passes the element's folded result through unchanged; ctx and the positions array p
            /// are part of the signature but are not read, so two calls with the same aqeacc and
            /// different contexts give the same value.
            /// </summary>
            public override global::Microsoft.FSharp.Core.Unit Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AbstractQueryElement, global::Microsoft.FSharp.Core.Unit> aqeacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Result is already typed Unit, so this case adds nothing of its own and takes its
                // outcome entirely from the child accumulator.
                return aqeacc.Result;
            }

            /// <summary>
            /// One shared object serves every call because the class keeps no per-call data; it is
            /// created during the class's static field initialization, before first use.
            /// </summary>
            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.ResolvePrismPathElementFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.ResolvePrismPathElementFunc();
        }

        /// <summary>
        /// Serializable matters because QualifiedNameRecordUnmarkedPositionFunc stores this object
        /// in its parent field, and serializing that companion also serializes what it references.
        /// </summary>
        [global::System.Serializable]
        internal sealed class QualifiedNameRecordUnmarkedFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.ObjectReference, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QueryElement, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// The constructor is internal, so code outside the assembly reaches this function only
            /// through Instance; DebuggerNonUserCode makes the debugger step over it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal QualifiedNameRecordUnmarkedFunc() {
            }

            /// <summary>
            /// Takes the first five of six logical arguments, the most the optimized base class
            /// accepts, and leaves the sixth, an ImmutableArray of positions, to the function it
            /// returns.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit> Invoke(NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Syntax.ObjectReference tref, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QueryElement, global::Microsoft.FSharp.Core.Unit> qeacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit> pracc)
            {
                // No work is done at this stage: this object and the five arguments are captured,
                // and the outcome appears only when the caller applies the returned function, e.g.
                // Instance.Invoke(ctx, id, tref, qeacc, pracc).Invoke(p) yields null.
                return new QualifiedNameRecordUnmarkedPositionFunc(this, ctx, id, tref, qeacc, pracc);
            }

            /// <summary>
            /// Shared entry point for the qualified-name case; callers that hold it apply five
            /// arguments and then the positions.
            /// </summary>
            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.QualifiedNameRecordUnmarkedFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.QualifiedNameRecordUnmarkedFunc();
        }

        /// <summary>
        /// Holds a partial application of QualifiedNameRecordUnmarkedFunc, so the positions
        /// argument can be supplied later, and more than once; each application sees the same
        /// captured values.
        /// </summary>
        [global::System.Serializable]
        internal sealed class QualifiedNameRecordUnmarkedPositionFunc : FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Back-reference to the function that created this object; hidden from the debugger's
            /// variable views and not read by Invoke, but it keeps that object reachable while this
            /// one lives.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public PrismPathResolution.QualifiedNameRecordUnmarkedFunc parent;

            /// <summary>
            /// Context captured at the five-argument stage; the captured fields are public and
            /// mutable, though Invoke reads none of them.
            /// </summary>
            public NodePath ctx;

            /// <summary>
            /// Identifier captured at the first stage.
            /// </summary>
            public global::Vallavan.Syntax.Identifier id;

            /// <summary>
            /// Object reference captured at the first stage, stored under its parameter name tref.
            /// </summary>
            public global::Vallavan.Syntax.ObjectReference tref;

            /// <summary>
            /// Folded value over query elements captured at the first stage; its Result is never
            /// read here.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QueryElement, global::Microsoft.FSharp.Core.Unit> qeacc;

            /// <summary>
            /// Folded value over properties captured at the first stage; unlike the
            /// entity-declaration companion further on, Invoke does not return its Result.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit> pracc;

            /// <summary>
            /// QualifiedNameRecordUnmarkedFunc.Invoke creates these objects; the constructor copies
            /// each argument into the matching field without checks, so null references are stored
            /// as given.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal QualifiedNameRecordUnmarkedPositionFunc(global::Vallavan.Semantics.PrismPath.PrismPathResolution.QualifiedNameRecordUnmarkedFunc parent, NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Syntax.ObjectReference tref, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QueryElement, global::Microsoft.FSharp.Core.Unit> qeacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit> pracc)
            {
                this.parent = parent;
                this.ctx = ctx;
                this.id = id;
                this.tref = tref;
                this.qeacc = qeacc;
                this.pracc = pracc;
            }

            /// <summary>
            /// Completes the six-argument call with the positions array; the parameter is named
            /// _arg1 because nothing reads it.
            /// </summary>
            public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> _arg1)
            {
                // Returns null, the unit value, whatever positions or captured values are present,
                // even a default ImmutableArray, since the array is never touched.
                return null;
            }
        }

        /// <summary>
        /// Case whose third argument is a Folded over FSharpOption&lt;Identifier&gt;, so the slot
        /// is present whether or not an identifier is.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IdentifierMarkedFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal IdentifierMarkedFunc()
            {
            }

            /// <summary>
            /// All five arguments fit the five-argument base class, so no companion object is
            /// needed; none of them, including fieldacc and pracc, is read.
            /// </summary>
            public override global::Microsoft.FSharp.Core.Unit Invoke(NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>, global::Microsoft.FSharp.Core.Unit> fieldacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit> pracc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> _arg2)
            {
                // null is the unit value; the result does not vary with ctx, id or the positions.
                return null;
            }

            /// <summary>
            /// Shared, stateless instance for the optional-identifier case.
            /// </summary>
            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.IdentifierMarkedFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.IdentifierMarkedFunc();
        }

        /// <summary>
        /// Same shape as IdentifierMarkedFunc except that the third argument folds over a plain
        /// Identifier rather than an optional one.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IdentifierFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal IdentifierFunc()
            {
            }

            /// <summary>
            /// Ignores name and both accumulators; the trailing positions parameter _arg3 keeps the
            /// same five-argument shape as IdentifierMarkedFunc.
            /// </summary>
            public override global::Microsoft.FSharp.Core.Unit Invoke(NodePath ctx, global::Vallavan.Syntax.Identifier name, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.Unit> fieldacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit> pracc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> _arg3)
            {
                // Unit result regardless of input.
                return null;
            }

            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.IdentifierFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.IdentifierFunc();
        }

        /// <summary>
        /// Passes on the result of its single XmlPortNode child, in the same way
        /// ResolvePrismPathElementFunc does for query elements.
        /// </summary>
        [global::System.Serializable]
        internal sealed class XmlNamespaceInstanceFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.Unit>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal XmlNamespaceInstanceFunc()
            {
            }

            /// <summary>
            /// ctx and p are accepted but not used; only nacc decides the outcome.
            /// </summary>
            public override global::Microsoft.FSharp.Core.Unit Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.Unit> nacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Returning nacc.Result instead of null makes this case's outcome exactly the
                // child's.
                return nacc.Result;
            }

            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.XmlNamespaceInstanceFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.XmlNamespaceInstanceFunc();
        }

        /// <summary>
        /// Only the context is passed, so this derives from the plain one-argument FSharpFunc
        /// rather than an optimized closure; no multi-argument call path is involved.
        /// </summary>
        [global::System.Serializable]
        internal sealed class UnqualifiedNameFunc : FSharpFunc<NodePath, Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal UnqualifiedNameFunc()
            {
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(NodePath ctx)
            {
                // Unit result; ctx is not read, so a null context still yields null without error.
                return null;
            }

            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.UnqualifiedNameFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.UnqualifiedNameFunc();
        }

        /// <summary>
        /// Takes the folded results of two XmlPortNode children; neither e1acc nor e2acc is read,
        /// so swapping them does not change the outcome.
        /// </summary>
        [global::System.Serializable]
        internal sealed class XmlPortNodePairFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal XmlPortNodePairFunc()
            {
            }

            /// <summary>
            /// Three arguments, so the three-argument optimized base is used and a caller can pass
            /// both children in one call.
            /// </summary>
            public override global::Microsoft.FSharp.Core.Unit Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.Unit> e1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.Unit> e2acc)
            {
                // Unit result; neither child's Result is consulted.
                return null;
            }

            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.XmlPortNodePairFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.XmlPortNodePairFunc();
        }

        /// <summary>
        /// Passes through the folded result of an abstract XmlPort node, matching
        /// XmlNamespaceInstanceFunc but over AbstractXmlPortNode.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AbstractXmlPortNodeFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AbstractXmlPortNode, global::Microsoft.FSharp.Core.Unit>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AbstractXmlPortNodeFunc()
            {
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AbstractXmlPortNode, global::Microsoft.FSharp.Core.Unit> nacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // The child's Result becomes this case's result; ctx and p do not affect it.
                return nacc.Result;
            }

            /// <summary>
            /// Shared instance for the abstract-node pass-through.
            /// </summary>
            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.AbstractXmlPortNodeFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.AbstractXmlPortNodeFunc();
        }

        /// <summary>
        /// Takes the same identifier and object reference as QualifiedNameRecordUnmarkedFunc but
        /// has no positions argument, so it has exactly five arguments and Invoke returns the final
        /// result directly instead of a companion.
        /// </summary>
        [global::System.Serializable]
        internal sealed class NamespaceFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.ObjectReference, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NamespaceFunc()
            {
            }

            /// <summary>
            /// name, table and both accumulators are accepted but not read.
            /// </summary>
            public override global::Microsoft.FSharp.Core.Unit Invoke(NodePath ctx, global::Vallavan.Syntax.Identifier name, global::Vallavan.Syntax.ObjectReference table, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.Unit> nacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit> pacc)
            {
                // Unit result for every input.
                return null;
            }

            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.NamespaceFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.NamespaceFunc();
        }

        /// <summary>
        /// Four arguments: a name plus folded XmlPortNode and Property values, fitting the
        /// four-argument base class.
        /// </summary>
        [global::System.Serializable]
        internal sealed class XmlPortNodeFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal XmlPortNodeFunc()
            {
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(NodePath ctx, global::Vallavan.Syntax.Identifier name, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.Unit> nacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit> pacc)
            {
                // Unit result; neither nacc nor pacc is read.
                return null;
            }

            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.XmlPortNodeFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.XmlPortNodeFunc();
        }

        /// <summary>
        /// Six logical arguments, so the five-argument limit again moves the last one, here a
        /// single Position rather than a positions array, into BindingPositionFunc.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BindingFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.Position, global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BindingFunc() {
            }

            /// <summary>
            /// Receives the first five arguments and returns a function still waiting for the
            /// expression position.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            public override global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.Position, global::Microsoft.FSharp.Core.Unit> Invoke(NodePath ctx, global::Vallavan.Syntax.Identifier name, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::Microsoft.FSharp.Core.Unit> eacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.Unit> nacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit> pacc)
            {
                // Captures this object and the five arguments; nothing is evaluated until the
                // returned function gets a Position, e.g. Instance.Invoke(ctx, name, eacc, nacc,
                // pacc).Invoke(epos) yields null.
                return new BindingPositionFunc(this, ctx, name, eacc, nacc, pacc);
            }

            /// <summary>
            /// Shared entry point for the binding case.
            /// </summary>
            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.BindingFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.BindingFunc();
        }

        /// <summary>
        /// Holds a partial application of BindingFunc until the single Position argument arrives;
        /// it can be applied repeatedly with the same captured values.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BindingPositionFunc : FSharpFunc<global::Vallavan.Syntax.Position, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Back-reference to the creating BindingFunc, hidden from debugger views and not read
            /// by Invoke.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public PrismPathResolution.BindingFunc parent;

            /// <summary>
            /// Context captured at the first stage; like the other captured fields it is public and
            /// mutable but not read by Invoke.
            /// </summary>
            public NodePath ctx;

            public global::Vallavan.Syntax.Identifier name;

            /// <summary>
            /// Folded value over an expression captured at the first stage.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::Microsoft.FSharp.Core.Unit> eacc;

            /// <summary>
            /// Folded value over an XmlPort node captured at the first stage.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.Unit> nacc;

            /// <summary>
            /// Folded value over properties captured at the first stage.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit> pacc;

            /// <summary>
            /// BindingFunc.Invoke creates these; the constructor stores every argument as given,
            /// without checks.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BindingPositionFunc(global::Vallavan.Semantics.PrismPath.PrismPathResolution.BindingFunc parent, NodePath ctx, global::Vallavan.Syntax.Identifier name, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::Microsoft.FSharp.Core.Unit> eacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.XmlPortNode, global::Microsoft.FSharp.Core.Unit> nacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit> pacc)
            {
                this.parent = parent;
                this.ctx = ctx;
                this.name = name;
                this.eacc = eacc;
                this.nacc = nacc;
                this.pacc = pacc;
            }

            /// <summary>
            /// Final step of the binding call; epos is the one argument not captured earlier.
            /// </summary>
            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Syntax.Position epos)
            {
                // Unit result; epos and every captured field are ignored.
                return null;
            }
        }

        /// <summary>
        /// Passes on the folded property result for an enum value; the name itself plays no part.
        /// </summary>
        [global::System.Serializable]
        internal sealed class EnumValueFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EnumValueFunc()
            {
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(NodePath ctx, global::Vallavan.Syntax.Identifier name, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit> pacc)
            {
                // pacc.Result becomes the outcome, so this case is exactly as informative as its
                // property fold.
                return pacc.Result;
            }

            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.EnumValueFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.EnumValueFunc();
        }

        /// <summary>
        /// Has BindingFunc's arguments minus the XmlPortNode accumulator, which brings it to five,
        /// so the position arrives in the same call and no companion is needed.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyAtPositionFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Syntax.Position, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyAtPositionFunc()
            {
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(NodePath ctx, global::Vallavan.Syntax.Identifier name, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::Microsoft.FSharp.Core.Unit> eacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit> pacc, global::Vallavan.Syntax.Position epos)
            {
                // Unit result; the position epos and both accumulators are not read.
                return null;
            }

            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.PropertyAtPositionFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.PropertyAtPositionFunc();
        }

        /// <summary>
        /// Context-only case on the plain one-argument FSharpFunc.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DotNetTypeMemberListFunc : FSharpFunc<NodePath, Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DotNetTypeMemberListFunc()
            {
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(NodePath ctx)
            {
                // Unit result for any context.
                return null;
            }

            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.DotNetTypeMemberListFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.DotNetTypeMemberListFunc();
        }

        /// <summary>
        /// Takes the folded results of two enum values; neither is read, so their order is
        /// irrelevant.
        /// </summary>
        [global::System.Serializable]
        internal sealed class EnumTypeValuesFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.EnumValue, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.EnumValue, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EnumTypeValuesFunc()
            {
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.EnumValue, global::Microsoft.FSharp.Core.Unit> ev1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.EnumValue, global::Microsoft.FSharp.Core.Unit> ev2acc)
            {
                // Unit result; ev1acc and ev2acc are not consulted.
                return null;
            }

            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.EnumTypeValuesFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.EnumTypeValuesFunc();
        }

        /// <summary>
        /// Five arguments including an int id; only the property accumulator affects the outcome.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DotNetMemberTypeFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, int, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DotNetMemberTypeFunc()
            {
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(NodePath ctx, int id, global::Vallavan.Syntax.Identifier name, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit> pacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Passes through pacc.Result; id and name are not read, so calls with id 0 and id
                // 7 and otherwise equal arguments return the same value.
                return pacc.Result;
            }

            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.DotNetMemberTypeFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.DotNetMemberTypeFunc();
        }

        /// <summary>
        /// Context-only case for local entity declarations, on the plain one-argument FSharpFunc.
        /// </summary>
        [global::System.Serializable]
        internal sealed class LocalEntityDeclarationFunc : FSharpFunc<NodePath, Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LocalEntityDeclarationFunc()
            {
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(NodePath ctx)
            {
                // Unit result for any context.
                return null;
            }

            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.LocalEntityDeclarationFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.LocalEntityDeclarationFunc();
        }

        /// <summary>
        /// Takes the folded results of two .NET assemblies, in the same pairwise shape as the enum
        /// and XmlPort pair cases.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DotNetAssemblyListFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DotNetAssembly, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DotNetAssembly, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DotNetAssemblyListFunc()
            {
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DotNetAssembly, global::Microsoft.FSharp.Core.Unit> a1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DotNetAssembly, global::Microsoft.FSharp.Core.Unit> a2acc)
            {
                // Unit result; neither a1acc nor a2acc is read.
                return null;
            }

            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.DotNetAssemblyListFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.DotNetAssemblyListFunc();
        }

        /// <summary>
        /// Five arguments: an identifier, property and type-declaration accumulators, and
        /// positions; none affects the outcome.
        /// </summary>
        [global::System.Serializable]
        internal sealed class NamedTypeFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DotNetTypeDeclaration, global::Microsoft.FSharp.Core.Unit>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NamedTypeFunc()
            {
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit> pacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DotNetTypeDeclaration, global::Microsoft.FSharp.Core.Unit> tacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Unit result; pacc and tacc are not consulted, unlike the pass-through cases that
                // return pacc.Result.
                return null;
            }

            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.NamedTypeFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.NamedTypeFunc();
        }

        /// <summary>
        /// Context-only case for a .NET assembly.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DotNetAssemblyFunc : FSharpFunc<NodePath, Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DotNetAssemblyFunc()
            {
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(NodePath ctx)
            {
                // Unit result for any context.
                return null;
            }

            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.DotNetAssemblyFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.DotNetAssemblyFunc();
        }

        /// <summary>
        /// Takes the folded results of two .NET type declarations in the pairwise shape.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DotNetTypeDeclarationFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DotNetTypeDeclaration, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DotNetTypeDeclaration, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DotNetTypeDeclarationFunc()
            {
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DotNetTypeDeclaration, global::Microsoft.FSharp.Core.Unit> t1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DotNetTypeDeclaration, global::Microsoft.FSharp.Core.Unit> t2acc)
            {
                // Unit result; t1acc and t2acc are not read.
                return null;
            }

            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.DotNetTypeDeclarationFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.DotNetTypeDeclarationFunc();
        }

        [global::System.Serializable]
        internal sealed class EntityDeclarationInNamespaceExtensionFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Expression, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EntityDeclarationInNamespaceExtensionFunc() {
            }

            /// <summary>
            /// Receives the first five arguments and returns a function that still needs the
            /// positions array.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, Microsoft.FSharp.Core.Unit> Invoke(NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Syntax.Expression exp, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier> @alias, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit> pacc)
            {
                // Captures this object and the five arguments; the property result is read only
                // when the returned function is applied.
                return new EntityDeclarationInNamespaceExtensionPositionFunc(this, ctx, id, exp, @alias, pacc);
            }

            /// <summary>
            /// Shared entry point for entity declarations in a namespace extension.
            /// </summary>
            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.EntityDeclarationInNamespaceExtensionFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.EntityDeclarationInNamespaceExtensionFunc();
        }

        /// <summary>
        /// Partial application of EntityDeclarationInNamespaceExtensionFunc; unlike the other
        /// companions, its Invoke reads a captured field.
        /// </summary>
        [global::System.Serializable]
        internal sealed class EntityDeclarationInNamespaceExtensionPositionFunc : FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Back-reference to the creating function, hidden from debugger views and not read by
            /// Invoke.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public PrismPathResolution.EntityDeclarationInNamespaceExtensionFunc parent;

            public NodePath ctx;

            public global::Vallavan.Syntax.Identifier id;

            public global::Vallavan.Syntax.Expression exp;

            /// <summary>
            /// Optional alias captured at the first stage; @ is needed because alias is a C#
            /// contextual keyword.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier> @alias;

            /// <summary>
            /// The one captured field Invoke uses; since it is public and read at call time,
            /// assigning a different Folded after construction changes what later calls return.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit> pacc;

            /// <summary>
            /// Created by EntityDeclarationInNamespaceExtensionFunc.Invoke; every argument is
            /// stored as given, without checks.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EntityDeclarationInNamespaceExtensionPositionFunc(global::Vallavan.Semantics.PrismPath.PrismPathResolution.EntityDeclarationInNamespaceExtensionFunc parent, NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Syntax.Expression exp, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier> @alias, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit> pacc)
            {
                this.parent = parent;
                this.ctx = ctx;
                this.id = id;
                this.exp = exp;
                this.@alias = @alias;
                this.pacc = pacc;
            }

            /// <summary>
            /// Completes the call with the positions array p, which is not read.
            /// </summary>
            public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Returns the captured property fold's Result, so the outcome matches
                // EnumValueFunc's: the property result passes through while id, exp and @alias are
                // ignored.
                return this.pacc.Result;
            }
        }

        /// <summary>
        /// Takes a property accumulator and a Folded over a tuple of variable declarations, a
        /// procedure, an event and positions, in that order.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ExternalEntityDeclarationFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ExternalEntityDeclarationFunc()
            {
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit> pacc, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::Microsoft.FSharp.Core.Unit> cacc)
            {
                // Unit result; neither pacc nor the tuple accumulator cacc is read.
                return null;
            }

            /// <summary>
            /// Shared instance for external entity declarations, created once with the other static
            /// fields of the class.
            /// </summary>
            internal static readonly global::Vallavan.Semantics.PrismPath.PrismPathResolution.ExternalEntityDeclarationFunc Instance = new global::Vallavan.Semantics.PrismPath.PrismPathResolution.ExternalEntityDeclarationFunc();
        }
    }
}
