/*
 * Supplies the callback objects that a fold over the syntax tree uses to gather tuples per node,
 * each pairing a node path with an optional variable-declaration set, a statement and a position
 * array. Each callback receives a node path and one or more child Folded values. It either returns
 * one child's Result unchanged or joins several children's Results with SeqModule.Append, so
 * tuples move upward from children to parents in a fixed order. The classes that expose a static
 * Instance declare no fields, so one shared object serves every call. ReferenceColoringFactory
 * takes its arguments in two calls, and the sequence exists only after the second.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Syntax;
using Vallavan.Semantics;
namespace Vallavan.Services.WorkspaceQuery;

public static partial class CodeColoring
{
    internal sealed partial class ColoredNodesClosure : FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        /// <summary>
        /// Reads neither p nor any node path. The combined sequence yields aidacc's items first,
        /// then fieldsacc's, then pacc's, so swapping the Append calls changes the order of the
        /// emitted tuples.
        /// </summary>
        public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(ImmutableArray<Vallavan.Syntax.Position> p)
        {
            // Each Result is read when Invoke runs, but Append defers enumeration until the caller
            // iterates the returned sequence.
            return SeqModule.Append(SeqModule.Append(this.aidacc.Result, this.fieldsacc.Result), this.pacc.Result);
        }
    }

    /// <summary>
    /// Fold callback for a field group that forwards the group's already-folded Result, so the
    /// group contributes no tuples beyond those its children gathered.
    /// </summary>
    [Serializable]
    internal sealed class FieldGroupPassThrough : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.FieldGroup, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        /// <summary>
        /// The class has no fields, so this single instance can be reused for every field group in
        /// every fold.
        /// </summary>
        internal static readonly CodeColoring.FieldGroupPassThrough Instance = new CodeColoring.FieldGroupPassThrough();

        [DebuggerNonUserCode]
        internal FieldGroupPassThrough()
        {
        }

        /// <summary>
        /// ctx and p are not read. If the child Result is empty, the callback returns that same
        /// empty sequence.
        /// </summary>
        public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.FieldGroup, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> fgacc, ImmutableArray<Vallavan.Syntax.Position> p)
        {
            return fgacc.Result;
        }
    }

    /// <summary>
    /// Applies the same forwarding rule as FieldGroupPassThrough to a single query element's folded
    /// value.
    /// </summary>
    [Serializable]
    internal sealed class QueryElementPassThrough : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.QueryElement, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        internal static readonly CodeColoring.QueryElementPassThrough Instance = new CodeColoring.QueryElementPassThrough();

        [DebuggerNonUserCode]
        internal QueryElementPassThrough()
        {
        }

        /// <summary>
        /// The returned sequence is the child's own object, not a copy, so enumerating it repeats
        /// whatever work that sequence does.
        /// </summary>
        public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.QueryElement, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> eacc, ImmutableArray<Vallavan.Syntax.Position> p)
        {
            return eacc.Result;
        }
    }

    /// <summary>
    /// Turns a fixed sequence into a function of the node path, returning the same sequence for any
    /// path passed in.
    /// </summary>
    [Serializable]
    internal sealed class ConstantSequenceFunction6 : FSharpFunc<NodePath, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        /// <summary>
        /// Sequence returned by every Invoke call. It is public and mutable, so assigning it
        /// changes what later calls return.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>> initial;

        /// <summary>
        /// Stores the reference as given. A lazily built sequence is therefore evaluated again by
        /// each consumer that iterates it.
        /// </summary>
        [DebuggerNonUserCode]
        internal ConstantSequenceFunction6(IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>> initial)
        {
            this.initial = initial;
        }

        /// <summary>
        /// For example, with initial yielding [t1, t2], Invoke(pathA) and Invoke(pathB) both return
        /// that same sequence of t1, t2.
        /// </summary>
        public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx)
        {
            return this.initial;
        }
    }

    /// <summary>
    /// Joins the folds of two sibling query elements into one sequence, keeping the first element's
    /// tuples ahead of the second's.
    /// </summary>
    [Serializable]
    internal sealed class QueryElementAppendClosure : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.QueryElement, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, Vallavan.Folder.Folded<Vallavan.Syntax.QueryElement, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        internal static readonly CodeColoring.QueryElementAppendClosure Instance = new CodeColoring.QueryElementAppendClosure();

        [DebuggerNonUserCode]
        internal QueryElementAppendClosure()
        {
        }

        /// <summary>
        /// ctx is not read. If e1acc yields [a] and e2acc yields [b, c], the result yields a, b, c;
        /// if either side is empty, the result equals the other side's items.
        /// </summary>
        public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.QueryElement, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> e1acc, Vallavan.Folder.Folded<Vallavan.Syntax.QueryElement, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> e2acc)
        {
            return SeqModule.Append(e1acc.Result, e2acc.Result);
        }
    }

    /// <summary>
    /// Forwarding callback for an abstract query element, following the same rule as the other
    /// pass-through classes.
    /// </summary>
    [Serializable]
    internal sealed class AbstractQueryElementPassThrough : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.AbstractQueryElement, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        internal static readonly CodeColoring.AbstractQueryElementPassThrough Instance = new CodeColoring.AbstractQueryElementPassThrough();

        [DebuggerNonUserCode]
        internal AbstractQueryElementPassThrough()
        {
        }

        /// <summary>
        /// Neither ctx nor p is read; only the child's Result is returned.
        /// </summary>
        public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.AbstractQueryElement, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> aqeacc, ImmutableArray<Vallavan.Syntax.Position> p)
        {
            return aqeacc.Result;
        }
    }

    /// <summary>
    /// Two-stage callback. The first call takes the node path, identifier, object reference and the
    /// folds of a query element and a property, and returns a ReferenceColoringClosure that then
    /// waits for the position array.
    /// </summary>
    [Serializable]
    internal sealed class ReferenceColoringFactory : OptimizedClosures.FSharpFunc<NodePath, Identifier, ObjectReference, Vallavan.Folder.Folded<Vallavan.Syntax.QueryElement, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>>
    {
        internal static readonly CodeColoring.ReferenceColoringFactory Instance = new CodeColoring.ReferenceColoringFactory();

        [DebuggerNonUserCode]
        internal ReferenceColoringFactory()
        {
        }

        /// <summary>
        /// Builds a new closure on every call, so separate references get separate closure objects
        /// even though the factory itself is shared.
        /// </summary>
        [DebuggerNonUserCode]
        public override FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> Invoke(NodePath ctx, Identifier id, ObjectReference tref, Vallavan.Folder.Folded<Vallavan.Syntax.QueryElement, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> qeacc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> pracc)
        {
            // Passes itself as the factory, so each closure keeps a link to the object that made
            // it.
            return new CodeColoring.ReferenceColoringClosure(this, ctx, id, tref, qeacc, pracc);
        }
    }

    /// <summary>
    /// Second stage of ReferenceColoringFactory, holding the first-stage arguments until the
    /// position array arrives.
    /// </summary>
    [Serializable]
    internal sealed class ReferenceColoringClosure : FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        /// <summary>
        /// Factory that built this closure; Invoke does not read it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CodeColoring.ReferenceColoringFactory Factory;

        /// <summary>
        /// ctx, TargetIdentifier and tref hold first-stage arguments. Invoke does not read them, so
        /// they only travel with the closure.
        /// </summary>
        public NodePath ctx;

        public Identifier TargetIdentifier;

        public ObjectReference tref;

        /// <summary>
        /// Fold result for the query element; its items come first in Invoke's output.
        /// </summary>
        public Vallavan.Folder.Folded<Vallavan.Syntax.QueryElement, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> QueryElementFolds;

        /// <summary>
        /// Fold result for the property; its items follow those of QueryElementFolds.
        /// </summary>
        public Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> pracc;

        /// <summary>
        /// The argument id is stored as TargetIdentifier and qeacc as QueryElementFolds; the other
        /// arguments keep their names.
        /// </summary>
        [DebuggerNonUserCode]
        internal ReferenceColoringClosure(CodeColoring.ReferenceColoringFactory factory, NodePath ctx, Identifier id, ObjectReference tref, Vallavan.Folder.Folded<Vallavan.Syntax.QueryElement, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> qeacc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> pracc)
        {
            this.Factory = factory;
            this.ctx = ctx;
            this.TargetIdentifier = id;
            this.tref = tref;
            this.QueryElementFolds = qeacc;
            this.pracc = pracc;
        }

        public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(ImmutableArray<Vallavan.Syntax.Position> _arg1)
        {
            // For example, if QueryElementFolds yields [q1] and pracc yields [p1, p2], Invoke
            // returns q1, p1, p2 whatever _arg1 holds.
            return SeqModule.Append(this.QueryElementFolds.Result, this.pracc.Result);
        }
    }

    /// <summary>
    /// Joins the fold of an optional identifier with the fold of a property, putting the
    /// identifier's tuples before the property's.
    /// </summary>
    [Serializable]
    internal sealed class IdentifierAppendClosure : OptimizedClosures.FSharpFunc<NodePath, Identifier, Vallavan.Folder.Folded<FSharpOption<Identifier>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        internal static readonly CodeColoring.IdentifierAppendClosure Instance = new CodeColoring.IdentifierAppendClosure();

        [DebuggerNonUserCode]
        internal IdentifierAppendClosure()
        {
        }

        /// <summary>
        /// ctx, id and _arg2 are not read. When the option is None, the output still includes
        /// whatever that fold's Result holds, followed by the property's items.
        /// </summary>
        public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx, Identifier id, Vallavan.Folder.Folded<FSharpOption<Identifier>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> fieldacc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> pracc, ImmutableArray<Vallavan.Syntax.Position> _arg2)
        {
            return SeqModule.Append(fieldacc.Result, pracc.Result);
        }
    }

    /// <summary>
    /// Same join as IdentifierAppendClosure, except that the first fold is over a plain Identifier
    /// rather than an optional one.
    /// </summary>
    [Serializable]
    internal sealed class NameAppendClosure : OptimizedClosures.FSharpFunc<NodePath, Identifier, Vallavan.Folder.Folded<Identifier, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        internal static readonly CodeColoring.NameAppendClosure Instance = new CodeColoring.NameAppendClosure();

        [DebuggerNonUserCode]
        internal NameAppendClosure()
        {
        }

        /// <summary>
        /// name and the position array are not read. If fieldacc yields [] and pracc yields [x],
        /// the result yields only x.
        /// </summary>
        public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx, Identifier name, Vallavan.Folder.Folded<Identifier, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> fieldacc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> pracc, ImmutableArray<Vallavan.Syntax.Position> _arg3)
        {
            return SeqModule.Append(fieldacc.Result, pracc.Result);
        }
    }

    /// <summary>
    /// Forwarding callback for a node of an XML port, following the same pattern as the other
    /// pass-through classes.
    /// </summary>
    [Serializable]
    internal sealed class XmlPortNodePassThrough : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.XmlPortNode, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        internal static readonly CodeColoring.XmlPortNodePassThrough Instance = new CodeColoring.XmlPortNodePassThrough();

        [DebuggerNonUserCode]
        internal XmlPortNodePassThrough()
        {
        }

        /// <summary>
        /// ctx and p are not read. The node's folded Result is returned as the same object, so
        /// callers see exactly the sequence the fold built for its children.
        /// </summary>
        public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.XmlPortNode, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> nacc, ImmutableArray<Vallavan.Syntax.Position> p)
        {
            return nacc.Result;
        }
    }
}
