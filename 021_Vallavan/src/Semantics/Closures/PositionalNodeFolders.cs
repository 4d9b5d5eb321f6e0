/*
 * Supplies the callbacks that a fold over the syntax tree uses to gather PositionalNode sequences,
 * each one an F# function object that the folder can call with all its arguments at once. Most
 * callbacks take the Result of one or two child accumulators and join them with Seq.append, which
 * is lazy, so no node is enumerated until the final sequence is walked. The output depends only on
 * those accumulators, not on the node path, names, references or positions passed alongside. The
 * Initial classes hold a seed sequence and return it for whatever path they are given, so each
 * list fold has a starting value that the matching Append class then extends. Two folders return a
 * further closure that captures their arguments and builds the sequence only once a position or
 * position array is supplied.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Folder;
using Vallavan.Syntax;
using Vallavan.Semantics;

namespace Vallavan.Semantics.Closures
{
    internal static partial class PositionalNodeFolders
    {
        internal sealed partial class AppendOptionalFieldAndProperties : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<FSharpOption<Identifier>, IEnumerable<PositionalNode>>, Folded<Property, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            /// <summary>
            /// Joins the optional field's folded nodes with the property nodes. Field nodes come
            /// first and property nodes second, following the order of the arguments to Seq.append.
            /// </summary>
            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Identifier id, Folded<FSharpOption<Identifier>, IEnumerable<PositionalNode>> fieldacc, Folded<Property, IEnumerable<PositionalNode>> pracc, ImmutableArray<Position> positions)
            {
                return SeqModule.Append<PositionalNode>(fieldacc.Result, pracc.Result);
            }
            /// <summary>
            /// One shared instance serves every call, since the closure holds no fields.
            /// </summary>
            internal static readonly AppendOptionalFieldAndProperties Instance = new AppendOptionalFieldAndProperties();
        }

        /// <summary>
        /// Same shape as the optional-field variant, but for a field identifier that is always
        /// present. The result is the field accumulator's nodes followed by the property
        /// accumulator's nodes.
        /// </summary>
        [Serializable]
        internal sealed class AppendFieldAndProperties : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Identifier, IEnumerable<PositionalNode>>, Folded<Property, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            [DebuggerNonUserCode]
            internal AppendFieldAndProperties()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Identifier name, Folded<Identifier, IEnumerable<PositionalNode>> fieldacc, Folded<Property, IEnumerable<PositionalNode>> pracc, ImmutableArray<Position> positions)
            {
                return SeqModule.Append<PositionalNode>(fieldacc.Result, pracc.Result);
            }
            internal static readonly AppendFieldAndProperties Instance = new AppendFieldAndProperties();
        }

        /// <summary>
        /// Passes an XmlPort node's accumulated result through unchanged, so a single node
        /// contributes exactly what its own fold produced.
        /// </summary>
        [Serializable]
        internal sealed class XmlPortNodeResult : OptimizedClosures.FSharpFunc<NodePath, Folded<XmlPortNode, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            [DebuggerNonUserCode]
            internal XmlPortNodeResult()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Folded<XmlPortNode, IEnumerable<PositionalNode>> nacc, ImmutableArray<Position> p)
            {
                return nacc.Result;
            }
            internal static readonly XmlPortNodeResult Instance = new XmlPortNodeResult();
        }

        /// <summary>
        /// Seed for folding a list of XmlPort nodes. The sequence given to the constructor is
        /// returned for every path, so a list with no nodes folds to that seed, for example an
        /// empty sequence if the seed is empty.
        /// </summary>
        [Serializable]
        internal sealed class InitialXmlPortNodes : FSharpFunc<NodePath, IEnumerable<PositionalNode>>
        {
            /// <summary>
            /// Holds a reference to the caller's sequence rather than a snapshot. If the caller
            /// later mutates the underlying collection, the change shows up in what Invoke returns.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<PositionalNode> initial;

            [DebuggerNonUserCode]
            internal InitialXmlPortNodes(IEnumerable<PositionalNode> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Joins two XmlPort accumulators, first then second. If the folder combines elements from
        /// left to right starting at the seed, a list [a, b] yields the seed's nodes, then a's,
        /// then b's, which keeps source order.
        /// </summary>
        [Serializable]
        internal sealed class AppendXmlPortNodes : OptimizedClosures.FSharpFunc<NodePath, Folded<XmlPortNode, IEnumerable<PositionalNode>>, Folded<XmlPortNode, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>>
        {
            [DebuggerNonUserCode]
            internal AppendXmlPortNodes()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Folded<XmlPortNode, IEnumerable<PositionalNode>> e1acc, Folded<XmlPortNode, IEnumerable<PositionalNode>> e2acc)
            {
                return SeqModule.Append<PositionalNode>(e1acc.Result, e2acc.Result);
            }
            internal static readonly AppendXmlPortNodes Instance = new AppendXmlPortNodes();
        }

        /// <summary>
        /// Abstract XmlPort nodes also pass their accumulated result through unchanged.
        /// </summary>
        [Serializable]
        internal sealed class AbstractXmlPortNodeResult : OptimizedClosures.FSharpFunc<NodePath, Folded<AbstractXmlPortNode, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            [DebuggerNonUserCode]
            internal AbstractXmlPortNodeResult()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Folded<AbstractXmlPortNode, IEnumerable<PositionalNode>> nacc, ImmutableArray<Position> p)
            {
                return nacc.Result;
            }
            internal static readonly AbstractXmlPortNodeResult Instance = new AbstractXmlPortNodeResult();
        }

        /// <summary>
        /// For a table element, neither the table reference nor the name adds a node. The child
        /// XmlPort nodes come before the element's property nodes.
        /// </summary>
        [Serializable]
        internal sealed class AppendTableElementNodes : OptimizedClosures.FSharpFunc<NodePath, Identifier, ObjectReference, Folded<XmlPortNode, IEnumerable<PositionalNode>>, Folded<Property, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>>
        {
            [DebuggerNonUserCode]
            internal AppendTableElementNodes()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Identifier name, ObjectReference table, Folded<XmlPortNode, IEnumerable<PositionalNode>> nacc, Folded<Property, IEnumerable<PositionalNode>> pacc)
            {
                return SeqModule.Append<PositionalNode>(nacc.Result, pacc.Result);
            }
            internal static readonly AppendTableElementNodes Instance = new AppendTableElementNodes();
        }

        /// <summary>
        /// Same ordering as the table element, for an element without a table reference: child
        /// nodes first, then properties.
        /// </summary>
        [Serializable]
        internal sealed class AppendElementNodes : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<XmlPortNode, IEnumerable<PositionalNode>>, Folded<Property, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>>
        {
            [DebuggerNonUserCode]
            internal AppendElementNodes()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Identifier name, Folded<XmlPortNode, IEnumerable<PositionalNode>> nacc, Folded<Property, IEnumerable<PositionalNode>> pacc)
            {
                return SeqModule.Append<PositionalNode>(nacc.Result, pacc.Result);
            }
            internal static readonly AppendElementNodes Instance = new AppendElementNodes();
        }

        /// <summary>
        /// Unlike the other element callbacks, this one returns a curried closure of type
        /// FSharpFunc&lt;Position, ...&gt;. The folder must apply that closure to a position before
        /// any nodes are produced.
        /// </summary>
        [Serializable]
        internal sealed class FieldElementFolder : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Expression, IEnumerable<PositionalNode>>, Folded<XmlPortNode, IEnumerable<PositionalNode>>, Folded<Property, IEnumerable<PositionalNode>>, FSharpFunc<Position, IEnumerable<PositionalNode>>>
        {
            [DebuggerNonUserCode]
            internal FieldElementFolder()
            {
            }

            [DebuggerNonUserCode]
            public override FSharpFunc<Position, IEnumerable<PositionalNode>> Invoke(NodePath ctx, Identifier name, Folded<Expression, IEnumerable<PositionalNode>> eacc, Folded<XmlPortNode, IEnumerable<PositionalNode>> nacc, Folded<Property, IEnumerable<PositionalNode>> pacc)
            {
                // Captures the five arguments, along with this folder, in a new
                // FieldElementAtPosition. Nothing is appended here, so the accumulators' Result
                // values are not read until the returned closure is invoked.
                return new FieldElementAtPosition(this, ctx, name, eacc, nacc, pacc);
            }
            internal static readonly FieldElementFolder Instance = new FieldElementFolder();
        }

        /// <summary>
        /// Second stage of FieldElementFolder. It keeps the captured arguments until a position is
        /// applied, and then concatenates the captured accumulators.
        /// </summary>
        [Serializable]
        internal sealed class FieldElementAtPosition : FSharpFunc<Position, IEnumerable<PositionalNode>>
        {
            /// <summary>
            /// Back-reference to the folder that built this closure. Invoke does not read it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FieldElementFolder parent;

            public NodePath ctx;

            public Identifier name;

            /// <summary>
            /// Nodes folded from the field's expression. They lead the result.
            /// </summary>
            public Folded<Expression, IEnumerable<PositionalNode>> eacc;

            /// <summary>
            /// Nodes from the element's child XmlPort nodes. They go between the expression nodes
            /// and the property nodes.
            /// </summary>
            public Folded<XmlPortNode, IEnumerable<PositionalNode>> nacc;

            public Folded<Property, IEnumerable<PositionalNode>> pacc;

            [DebuggerNonUserCode]
            internal FieldElementAtPosition(FieldElementFolder parent, NodePath ctx, Identifier name, Folded<Expression, IEnumerable<PositionalNode>> eacc, Folded<XmlPortNode, IEnumerable<PositionalNode>> nacc, Folded<Property, IEnumerable<PositionalNode>> pacc)
            {
                this.parent = parent;
                this.ctx = ctx;
                this.name = name;
                this.eacc = eacc;
                this.nacc = nacc;
                this.pacc = pacc;
            }

            /// <summary>
            /// The position epos does not change the output. The nested appends give expression
            /// nodes, then child nodes, then property nodes. For example, if eacc yields [x], nacc
            /// yields nothing and pacc yields [y, z], enumeration gives x, y, z.
            /// </summary>
            public override IEnumerable<PositionalNode> Invoke(Position epos)
            {
                return SeqModule.Append<PositionalNode>(SeqModule.Append<PositionalNode>(eacc.Result, nacc.Result), pacc.Result);
            }
        }

        /// <summary>
        /// For nodes that carry only properties, the property accumulator's result is the whole
        /// output.
        /// </summary>
        [Serializable]
        internal sealed class PropertiesOnly : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>>
        {
            [DebuggerNonUserCode]
            internal PropertiesOnly()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Identifier name, Folded<Property, IEnumerable<PositionalNode>> pacc)
            {
                return pacc.Result;
            }
            internal static readonly PropertiesOnly Instance = new PropertiesOnly();
        }

        /// <summary>
        /// Uncurried sibling of the field element pattern, without child nodes. The position is
        /// taken directly as a fifth argument, and the result is expression nodes followed by
        /// property nodes.
        /// </summary>
        [Serializable]
        internal sealed class AppendExpressionAndProperties : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Expression, IEnumerable<PositionalNode>>, Folded<Property, IEnumerable<PositionalNode>>, Position, IEnumerable<PositionalNode>>
        {
            [DebuggerNonUserCode]
            internal AppendExpressionAndProperties()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Identifier name, Folded<Expression, IEnumerable<PositionalNode>> eacc, Folded<Property, IEnumerable<PositionalNode>> pacc, Position epos)
            {
                return SeqModule.Append<PositionalNode>(eacc.Result, pacc.Result);
            }
            internal static readonly AppendExpressionAndProperties Instance = new AppendExpressionAndProperties();
        }

        /// <summary>
        /// Seed for folding a list of enum values. It works like the XmlPort seed and returns the
        /// stored sequence for any path.
        /// </summary>
        [Serializable]
        internal sealed class InitialEnumValues : FSharpFunc<NodePath, IEnumerable<PositionalNode>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<PositionalNode> initial;

            [DebuggerNonUserCode]
            internal InitialEnumValues(IEnumerable<PositionalNode> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Joins two enum value accumulators, keeping the first one's nodes ahead of the second's.
        /// </summary>
        [Serializable]
        internal sealed class AppendEnumValues : OptimizedClosures.FSharpFunc<NodePath, Folded<EnumValue, IEnumerable<PositionalNode>>, Folded<EnumValue, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>>
        {
            [DebuggerNonUserCode]
            internal AppendEnumValues()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Folded<EnumValue, IEnumerable<PositionalNode>> ev1acc, Folded<EnumValue, IEnumerable<PositionalNode>> ev2acc)
            {
                return SeqModule.Append<PositionalNode>(ev1acc.Result, ev2acc.Result);
            }
            internal static readonly AppendEnumValues Instance = new AppendEnumValues();
        }

        /// <summary>
        /// An enum value contributes only its property nodes. Neither the integer id nor the name
        /// appears in the result.
        /// </summary>
        [Serializable]
        internal sealed class EnumValueProperties : OptimizedClosures.FSharpFunc<NodePath, int, Identifier, Folded<Property, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            [DebuggerNonUserCode]
            internal EnumValueProperties()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, int id, Identifier name, Folded<Property, IEnumerable<PositionalNode>> pacc, ImmutableArray<Position> p)
            {
                return pacc.Result;
            }
            internal static readonly EnumValueProperties Instance = new EnumValueProperties();
        }

        /// <summary>
        /// Seed for folding the list of .NET assemblies. It returns the sequence given at
        /// construction for any path.
        /// </summary>
        [Serializable]
        internal sealed class InitialAssemblies : FSharpFunc<NodePath, IEnumerable<PositionalNode>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<PositionalNode> initial;

            [DebuggerNonUserCode]
            internal InitialAssemblies(IEnumerable<PositionalNode> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Joins two assembly accumulators in argument order.
        /// </summary>
        [Serializable]
        internal sealed class AppendAssemblies : OptimizedClosures.FSharpFunc<NodePath, Folded<DotNetAssembly, IEnumerable<PositionalNode>>, Folded<DotNetAssembly, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>>
        {
            [DebuggerNonUserCode]
            internal AppendAssemblies()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Folded<DotNetAssembly, IEnumerable<PositionalNode>> a1acc, Folded<DotNetAssembly, IEnumerable<PositionalNode>> a2acc)
            {
                return SeqModule.Append<PositionalNode>(a1acc.Result, a2acc.Result);
            }
            internal static readonly AppendAssemblies Instance = new AppendAssemblies();
        }

        /// <summary>
        /// An assembly yields its own property nodes first and then the nodes of all its type
        /// declarations. As a result, every type's nodes come after the assembly's properties.
        /// </summary>
        [Serializable]
        internal sealed class AppendAssemblyContent : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, IEnumerable<PositionalNode>>, Folded<DotNetTypeDeclaration, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            [DebuggerNonUserCode]
            internal AppendAssemblyContent()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Identifier id, Folded<Property, IEnumerable<PositionalNode>> pacc, Folded<DotNetTypeDeclaration, IEnumerable<PositionalNode>> tacc, ImmutableArray<Position> p)
            {
                return SeqModule.Append<PositionalNode>(pacc.Result, tacc.Result);
            }
            internal static readonly AppendAssemblyContent Instance = new AppendAssemblyContent();
        }

        /// <summary>
        /// Seed for folding a list of type declarations. It follows the same pattern as the other
        /// Initial classes.
        /// </summary>
        [Serializable]
        internal sealed class InitialTypeDeclarations : FSharpFunc<NodePath, IEnumerable<PositionalNode>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<PositionalNode> initial;

            [DebuggerNonUserCode]
            internal InitialTypeDeclarations(IEnumerable<PositionalNode> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Joins two type declaration accumulators, first then second.
        /// </summary>
        [Serializable]
        internal sealed class AppendTypeDeclarations : OptimizedClosures.FSharpFunc<NodePath, Folded<DotNetTypeDeclaration, IEnumerable<PositionalNode>>, Folded<DotNetTypeDeclaration, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>>
        {
            [DebuggerNonUserCode]
            internal AppendTypeDeclarations()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Folded<DotNetTypeDeclaration, IEnumerable<PositionalNode>> t1acc, Folded<DotNetTypeDeclaration, IEnumerable<PositionalNode>> t2acc)
            {
                return SeqModule.Append<PositionalNode>(t1acc.Result, t2acc.Result);
            }
            internal static readonly AppendTypeDeclarations Instance = new AppendTypeDeclarations();
        }

        /// <summary>
        /// Returns a closure that waits for an ImmutableArray&lt;Position&gt;, like
        /// FieldElementFolder does for a single Position. The expression and alias arrive as raw
        /// syntax rather than as accumulators, so they have no folded nodes to add.
        /// </summary>
        [Serializable]
        internal sealed class TypeDeclarationFolder : OptimizedClosures.FSharpFunc<NodePath, Identifier, Expression, FSharpOption<Identifier>, Folded<Property, IEnumerable<PositionalNode>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<PositionalNode>>>
        {
            [DebuggerNonUserCode]
            internal TypeDeclarationFolder()
            {
            }

            [DebuggerNonUserCode]
            public override FSharpFunc<ImmutableArray<Position>, IEnumerable<PositionalNode>> Invoke(NodePath ctx, Identifier id, Expression exp, FSharpOption<Identifier> alias, Folded<Property, IEnumerable<PositionalNode>> pacc)
            {
                // Captures the arguments in a TypeDeclarationAtPositions without reading pacc yet.
                // The property nodes are fetched only when the closure is applied.
                return new TypeDeclarationAtPositions(this, ctx, id, exp, alias, pacc);
            }
            internal static readonly TypeDeclarationFolder Instance = new TypeDeclarationFolder();
        }

        [Serializable]
        internal sealed partial class TypeDeclarationAtPositions : FSharpFunc<ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            /// <summary>
            /// Back-reference to the creating folder. Invoke does not read it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public TypeDeclarationFolder parent;

            public NodePath ctx;

            public Identifier id;

            /// <summary>
            /// Raw expression of the declaration. It is not an accumulator, so no nodes come from
            /// it here.
            /// </summary>
            public Expression exp;

            /// <summary>
            /// Optional alias. It may be None, and Invoke gives the same result either way.
            /// </summary>
            public FSharpOption<Identifier> alias;

            /// <summary>
            /// Folded property nodes of the declaration, which become the closure's whole output.
            /// </summary>
            public Folded<Property, IEnumerable<PositionalNode>> pacc;

            /// <summary>
            /// Stores each argument in a public field of the same name, so a debugger or other code
            /// in the assembly can inspect what was captured.
            /// </summary>
            [DebuggerNonUserCode]
            internal TypeDeclarationAtPositions(TypeDeclarationFolder parent, NodePath ctx, Identifier id, Expression exp, FSharpOption<Identifier> alias, Folded<Property, IEnumerable<PositionalNode>> pacc)
            {
                this.parent = parent;
                this.ctx = ctx;
                this.id = id;
                this.exp = exp;
                this.alias = alias;
                this.pacc = pacc;
            }

            public override IEnumerable<PositionalNode> Invoke(ImmutableArray<Position> p)
            {
                // Like an enum value, a type declaration contributes only its property nodes.
                return pacc.Result;
            }
        }
    }
}
