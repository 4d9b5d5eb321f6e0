/*
 * Combines the name-resolution results that a fold over the syntax tree has already computed for
 * child nodes of queries, XML ports, enums and .NET assembly declarations. Each class is an F#
 * function object whose Invoke returns an IEnumerable<NameResolutionResult>. Most classes join two
 * children's folded Result sequences with SeqModule.Append, and a few pass one child's Result
 * through. The constant classes return a sequence fixed when they are built. Two factory classes
 * take the node's parts and return a thunk that keeps them and appends their results once it gets
 * the last argument. In every Invoke shown, the result depends only on the Folded Result values or
 * the stored sequence, never on the NodePath, identifiers or positions.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Vallavan;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;
namespace Vallavan.Prism.Reporting;
public static partial class NameResolutionReport
{
    /// <summary>
    /// Joins the results of two sibling query elements. The first element's results come first, so
    /// the report keeps source order.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AppendQueryElementResults : OptimizedClosures.FSharpFunc<NodePath, Folded<QueryElement, IEnumerable<NameResolutionResult>>, Folded<QueryElement, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Callers share the static Instance rather than building new objects, because the class
        /// holds no state.
        /// </summary>
        internal AppendQueryElementResults()
        {
        }
        /// <summary>
        /// OptimizedClosures.FSharpFunc lets callers pass all three arguments in one call. Partial
        /// application is still handled by the base class.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<QueryElement, IEnumerable<NameResolutionResult>> e1acc, Folded<QueryElement, IEnumerable<NameResolutionResult>> e2acc)
        {
            // Append is lazy, so neither child sequence is enumerated until the report reads the
            // result. Two empty children give an empty sequence.
            return SeqModule.Append<NameResolutionResult>(e1acc.Result, e2acc.Result);
        }

    /// <summary>
    /// Kept inside the nested class, so callers reach it as AppendQueryElementResults.Instance.
    /// </summary>
    internal static readonly AppendQueryElementResults Instance = new AppendQueryElementResults();
    }

    /// <summary>
    /// An abstract query element has no results of its own to add, so its node yields exactly what
    /// the fold produced beneath it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AbstractQueryElementResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<AbstractQueryElement, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        internal AbstractQueryElementResolver()
        {
        }
        /// <summary>
        /// The position array is accepted only so the signature matches the fold's callback shape.
        /// It does not affect the result.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<AbstractQueryElement, IEnumerable<NameResolutionResult>> aqeacc, ImmutableArray<Position> p)
        {
            return aqeacc.Result;
        }

    internal static readonly AbstractQueryElementResolver Instance = new AbstractQueryElementResolver();
    }

    /// <summary>
    /// Handles a query element that names an object reference. It returns a one-argument function
    /// instead of a final sequence, so the fold can supply the position array in a separate step.
    /// </summary>
    [global::System.Serializable]
    internal sealed class QueryObjectReferenceResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, ObjectReference, Folded<QueryElement, IEnumerable<NameResolutionResult>>, Folded<Property, IEnumerable<NameResolutionResult>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>>
    {
        internal QueryObjectReferenceResolver()
        {
        }
        /// <summary>
        /// DebuggerNonUserCode lets debuggers step over this method, which only allocates the
        /// thunk.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>> Invoke(NodePath ctx, Identifier id, ObjectReference tref, Folded<QueryElement, IEnumerable<NameResolutionResult>> qeacc, Folded<Property, IEnumerable<NameResolutionResult>> pracc)
        {
            // Captures every argument in a new thunk. No result sequence is built until the
            // thunk's Invoke runs.
            return new ReferenceResultsThunk(this, ctx, id, tref, qeacc, pracc);
        }

    internal static readonly QueryObjectReferenceResolver Instance = new QueryObjectReferenceResolver();
    }

    /// <summary>
    /// Keeps the object-reference node's parts until the position array arrives. Only the two
    /// folded accumulators feed the result.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReferenceResultsThunk : FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Owner keeps the resolver that created this thunk. It is hidden from debugger variable
        /// windows.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public QueryObjectReferenceResolver Owner;
        public NodePath ctx;
        public Identifier id;
        public ObjectReference tref;
        /// <summary>
        /// Folded results of the nested query elements. They come first in the output.
        /// </summary>
        public Folded<QueryElement, IEnumerable<NameResolutionResult>> QueryElementAccumulator;
        /// <summary>
        /// Folded results of the node's properties. They follow the query element results.
        /// </summary>
        public Folded<Property, IEnumerable<NameResolutionResult>> pracc;
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal ReferenceResultsThunk(QueryObjectReferenceResolver owner, NodePath ctx, Identifier id, ObjectReference tref, Folded<QueryElement, IEnumerable<NameResolutionResult>> qeacc, Folded<Property, IEnumerable<NameResolutionResult>> pracc)
        {
            Owner = owner;
            this.ctx = ctx;
            this.id = id;
            this.tref = tref;
            this.QueryElementAccumulator = qeacc;
            this.pracc = pracc;
        }

        /// <summary>
        /// Example: if the query elements yielded [a, b] and the properties yielded [c],
        /// enumeration gives a, b, c. The positions argument does not change this.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(ImmutableArray<Position> positions)
        {
            return SeqModule.Append<NameResolutionResult>(QueryElementAccumulator.Result, pracc.Result);
        }

    }

    /// <summary>
    /// Used for a field-or-property node whose field part is optional. If the option is None, the
    /// fold still gives a Folded value, and its Result is appended before the property results.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FieldOrPropertyResults : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<FSharpOption<Identifier>, IEnumerable<NameResolutionResult>>, Folded<Property, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        internal FieldOrPropertyResults()
        {
        }
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier id, Folded<FSharpOption<Identifier>, IEnumerable<NameResolutionResult>> fieldacc, Folded<Property, IEnumerable<NameResolutionResult>> pracc, ImmutableArray<Position> positions)
        {
            // Field results come before property results. Each side is read lazily when the
            // combined sequence is enumerated.
            return SeqModule.Append<NameResolutionResult>(fieldacc.Result, pracc.Result);
        }

    internal static readonly FieldOrPropertyResults Instance = new FieldOrPropertyResults();
    }

    /// <summary>
    /// Same as FieldOrPropertyResults, but the field identifier is always present, so the field
    /// accumulator wraps a plain Identifier.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NamedFieldResults : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Identifier, IEnumerable<NameResolutionResult>>, Folded<Property, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        internal NamedFieldResults()
        {
        }
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier name, Folded<Identifier, IEnumerable<NameResolutionResult>> fieldacc, Folded<Property, IEnumerable<NameResolutionResult>> pracc, ImmutableArray<Position> positions)
        {
            // Example: the field yields [f] and the properties yield [] so the output is f alone.
            // An empty property list adds nothing.
            return SeqModule.Append<NameResolutionResult>(fieldacc.Result, pracc.Result);
        }

    internal static readonly NamedFieldResults Instance = new NamedFieldResults();
    }

    /// <summary>
    /// Pass-through for a concrete XML port node. The accumulator already holds everything resolved
    /// inside the node, so no entries are added here.
    /// </summary>
    [global::System.Serializable]
    internal sealed class XmlPortNodeResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<XmlPortNode, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        internal XmlPortNodeResolver()
        {
        }
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<XmlPortNode, IEnumerable<NameResolutionResult>> nacc, ImmutableArray<Position> p)
        {
            return nacc.Result;
        }

    internal static readonly XmlPortNodeResolver Instance = new XmlPortNodeResolver();
    }

    /// <summary>
    /// Returns a sequence given at construction whatever path it is called with. This gives the
    /// fold a fixed starting or leaf result.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstantResults2 : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// The fixed sequence. Invoke returns this same reference on every call and does not copy
        /// it.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public IEnumerable<NameResolutionResult> initial;
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal ConstantResults2(IEnumerable<NameResolutionResult> initial)
        {
            this.initial = initial;
        }

        /// <summary>
        /// The NodePath argument is ignored, so two different paths give the identical sequence
        /// object.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx)
        {
            return initial;
        }

    }

    /// <summary>
    /// Joins the results of two sibling XML port nodes, first then second. It works like
    /// AppendQueryElementResults but over XmlPortNode accumulators.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AppendXmlPortNodeResults : OptimizedClosures.FSharpFunc<NodePath, Folded<XmlPortNode, IEnumerable<NameResolutionResult>>, Folded<XmlPortNode, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal AppendXmlPortNodeResults()
        {
        }
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<XmlPortNode, IEnumerable<NameResolutionResult>> e1acc, Folded<XmlPortNode, IEnumerable<NameResolutionResult>> e2acc)
        {
            return SeqModule.Append<NameResolutionResult>(e1acc.Result, e2acc.Result);
        }

    internal static readonly AppendXmlPortNodeResults Instance = new AppendXmlPortNodeResults();
    }

    /// <summary>
    /// Pass-through for an abstract XML port node, matching AbstractQueryElementResolver. The
    /// position array is taken but not read.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AbstractXmlPortNodeResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<AbstractXmlPortNode, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        internal AbstractXmlPortNodeResolver()
        {
        }
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<AbstractXmlPortNode, IEnumerable<NameResolutionResult>> nacc, ImmutableArray<Position> p)
        {
            return nacc.Result;
        }

    internal static readonly AbstractXmlPortNodeResolver Instance = new AbstractXmlPortNodeResolver();
    }

    /// <summary>
    /// XML port node bound to an object reference. The referenced table argument is not looked up
    /// here. Only the child node and property accumulators form the output, nodes first.
    /// </summary>
    [global::System.Serializable]
    internal sealed class XmlPortObjectReferenceResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, ObjectReference, Folded<XmlPortNode, IEnumerable<NameResolutionResult>>, Folded<Property, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal XmlPortObjectReferenceResolver()
        {
        }
        /// <summary>
        /// Because the ObjectReference is not read, renaming or re-pointing the table does not
        /// change this step's output. Only the children's folded results do.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier name, ObjectReference table, Folded<XmlPortNode, IEnumerable<NameResolutionResult>> nacc, Folded<Property, IEnumerable<NameResolutionResult>> pacc)
        {
            return SeqModule.Append<NameResolutionResult>(nacc.Result, pacc.Result);
        }

    internal static readonly XmlPortObjectReferenceResolver Instance = new XmlPortObjectReferenceResolver();
    }

    /// <summary>
    /// XML port node that carries just a name. Child node results are followed by property results,
    /// as in XmlPortObjectReferenceResolver minus the table argument.
    /// </summary>
    [global::System.Serializable]
    internal sealed class XmlPortIdentifierResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<XmlPortNode, IEnumerable<NameResolutionResult>>, Folded<Property, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal XmlPortIdentifierResolver()
        {
        }
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier name, Folded<XmlPortNode, IEnumerable<NameResolutionResult>> nacc, Folded<Property, IEnumerable<NameResolutionResult>> pacc)
        {
            return SeqModule.Append<NameResolutionResult>(nacc.Result, pacc.Result);
        }

    internal static readonly XmlPortIdentifierResolver Instance = new XmlPortIdentifierResolver();
    }

    /// <summary>
    /// Handles XML port nodes that have an expression, child nodes and properties. Like
    /// QueryObjectReferenceResolver, it returns a function so the fold can pass a single Position
    /// in a separate call.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PositionedResultsFactory : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Expression, IEnumerable<NameResolutionResult>>, Folded<XmlPortNode, IEnumerable<NameResolutionResult>>, Folded<Property, IEnumerable<NameResolutionResult>>, FSharpFunc<Position, IEnumerable<NameResolutionResult>>>
    {
        internal PositionedResultsFactory()
        {
        }
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override FSharpFunc<Position, IEnumerable<NameResolutionResult>> Invoke(NodePath ctx, Identifier name, Folded<Expression, IEnumerable<NameResolutionResult>> eacc, Folded<XmlPortNode, IEnumerable<NameResolutionResult>> nacc, Folded<Property, IEnumerable<NameResolutionResult>> pacc)
        {
            // The returned thunk holds all five arguments. The three accumulators decide the
            // result later.
            return new PositionedResultsThunk(this, ctx, name, eacc, nacc, pacc);
        }

    internal static readonly PositionedResultsFactory Instance = new PositionedResultsFactory();
    }

    /// <summary>
    /// Waits for the expression's Position, then joins the three captured accumulators.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PositionedResultsThunk : FSharpFunc<Position, IEnumerable<NameResolutionResult>>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public PositionedResultsFactory Owner;
        public NodePath ctx;
        public Identifier name;
        /// <summary>
        /// Expression results. They appear first in the combined sequence.
        /// </summary>
        public Folded<Expression, IEnumerable<NameResolutionResult>> eacc;
        /// <summary>
        /// Child node results. They appear after the expression results.
        /// </summary>
        public Folded<XmlPortNode, IEnumerable<NameResolutionResult>> nacc;
        /// <summary>
        /// Property results. They appear last.
        /// </summary>
        public Folded<Property, IEnumerable<NameResolutionResult>> pacc;
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal PositionedResultsThunk(PositionedResultsFactory owner, NodePath ctx, Identifier name, Folded<Expression, IEnumerable<NameResolutionResult>> eacc, Folded<XmlPortNode, IEnumerable<NameResolutionResult>> nacc, Folded<Property, IEnumerable<NameResolutionResult>> pacc)
        {
            Owner = owner;
            this.ctx = ctx;
            this.name = name;
            this.eacc = eacc;
            this.nacc = nacc;
            this.pacc = pacc;
        }

        /// <summary>
        /// The inner Append joins the expression and node results, and the outer Append adds the
        /// properties. For example, eacc [a], nacc [b, c] and pacc [] give a, b, c. The epos
        /// argument is not used.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(Position epos)
        {
            return SeqModule.Append<NameResolutionResult>(SeqModule.Append<NameResolutionResult>(eacc.Result, nacc.Result), pacc.Result);
        }

    }

    /// <summary>
    /// A node that has only a name and properties contributes its property results unchanged.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PropertyResults : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal PropertyResults()
        {
        }
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier name, Folded<Property, IEnumerable<NameResolutionResult>> pacc)
        {
            return pacc.Result;
        }

    internal static readonly PropertyResults Instance = new PropertyResults();
    }

    /// <summary>
    /// Node with a name, an expression and properties. Expression results are followed by property
    /// results, and the Position argument does not affect the output.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ExpressionPropertyResults : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Expression, IEnumerable<NameResolutionResult>>, Folded<Property, IEnumerable<NameResolutionResult>>, Position, IEnumerable<NameResolutionResult>>
    {
        internal ExpressionPropertyResults()
        {
        }
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier name, Folded<Expression, IEnumerable<NameResolutionResult>> eacc, Folded<Property, IEnumerable<NameResolutionResult>> pacc, Position epos)
        {
            return SeqModule.Append<NameResolutionResult>(eacc.Result, pacc.Result);
        }

    internal static readonly ExpressionPropertyResults Instance = new ExpressionPropertyResults();
    }

    /// <summary>
    /// Constant function for enum folds, built like ConstantResults2. It returns the stored
    /// sequence for any NodePath.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EnumEmptyResolver : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Returned as the same reference each time. Whoever builds this object decides whether it
        /// is empty.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public IEnumerable<NameResolutionResult> initial;
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal EnumEmptyResolver(IEnumerable<NameResolutionResult> initial)
        {
            this.initial = initial;
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx)
        {
            return initial;
        }

    }

    /// <summary>
    /// Joins the results of two adjacent enum values, first then second. The fold can chain it over
    /// a list of values, which gives one sequence in declaration order.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EnumValueResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<EnumValue, IEnumerable<NameResolutionResult>>, Folded<EnumValue, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal EnumValueResolver()
        {
        }
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<EnumValue, IEnumerable<NameResolutionResult>> ev1acc, Folded<EnumValue, IEnumerable<NameResolutionResult>> ev2acc)
        {
            return SeqModule.Append<NameResolutionResult>(ev1acc.Result, ev2acc.Result);
        }

    internal static readonly EnumValueResolver Instance = new EnumValueResolver();
    }

    /// <summary>
    /// One enum value, identified by an integer and a name. Its output is only its properties'
    /// folded results, so the integer, name and positions add no entries.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EnumValueIndexResolver : OptimizedClosures.FSharpFunc<NodePath, int, Identifier, Folded<Property, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        internal EnumValueIndexResolver()
        {
        }
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, int id, Identifier name, Folded<Property, IEnumerable<NameResolutionResult>> pacc, ImmutableArray<Position> p)
        {
            return pacc.Result;
        }

    internal static readonly EnumValueIndexResolver Instance = new EnumValueIndexResolver();
    }

    /// <summary>
    /// Constant function for the .NET declaration fold. It returns its stored sequence whatever
    /// NodePath is passed.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DotNetEmptyResolver : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public IEnumerable<NameResolutionResult> initial;
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal DotNetEmptyResolver(IEnumerable<NameResolutionResult> initial)
        {
            this.initial = initial;
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx)
        {
            return initial;
        }

    }

    /// <summary>
    /// Joins the results of two .NET assemblies, first then second, so that results chained over
    /// all assemblies stay in order.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DotNetAssemblyResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<DotNetAssembly, IEnumerable<NameResolutionResult>>, Folded<DotNetAssembly, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal DotNetAssemblyResolver()
        {
        }
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<DotNetAssembly, IEnumerable<NameResolutionResult>> a1acc, Folded<DotNetAssembly, IEnumerable<NameResolutionResult>> a2acc)
        {
            return SeqModule.Append<NameResolutionResult>(a1acc.Result, a2acc.Result);
        }

    internal static readonly DotNetAssemblyResolver Instance = new DotNetAssemblyResolver();
    }

    /// <summary>
    /// A .NET type entry with properties and a type declaration. Property results come before the
    /// type declaration's results, and the identifier and positions are not read.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DotNetPropertyResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, IEnumerable<NameResolutionResult>>, Folded<DotNetTypeDeclaration, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        internal DotNetPropertyResolver()
        {
        }
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier id, Folded<Property, IEnumerable<NameResolutionResult>> pacc, Folded<DotNetTypeDeclaration, IEnumerable<NameResolutionResult>> tacc, ImmutableArray<Position> p)
        {
            // Example: properties give [p] and the type declaration gives [t1, t2], so the result
            // is p, t1, t2.
            return SeqModule.Append<NameResolutionResult>(pacc.Result, tacc.Result);
        }

    internal static readonly DotNetPropertyResolver Instance = new DotNetPropertyResolver();
    }

    [global::System.Serializable]
    internal sealed partial class ConstantResolution : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Stored sequence for this constant function. The attribute hides it from debugger
        /// variable windows.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public IEnumerable<NameResolutionResult> initial;
    }

}
