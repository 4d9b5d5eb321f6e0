/*
 * Function objects that a fold over the syntax tree calls to turn each kind of node into a
 * sequence of PositionalNode values. Each class derives from FSharpFunc or its OptimizedClosures
 * multi-argument form, so F# callers can pass several arguments in one call instead of one at a
 * time. Some return a fixed sequence captured at construction, whatever arguments they get. Others
 * take the already folded results of child nodes (Folded values) and join their Result sequences
 * with SeqModule.Append, which concatenates lazily. Types with no fields are shared through a
 * static Instance, and the two factories take the leading arguments and return a second object
 * that waits for the rest.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Folding
{
    internal static partial class FoldClosures
    {
        /// <summary>
        /// Three-argument function (path, string, positions) that ignores all of its inputs and
        /// returns the sequence given to the constructor, so a node carrying text adds exactly that
        /// fixed sequence to the fold.
        /// </summary>
        [Serializable]
        internal sealed class ConstantNodesWithString : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            /// <summary>
            /// Public and assignable, so a change after construction alters what later calls
            /// return. Each call hands back this same reference, and enumerating it twice
            /// enumerates the underlying sequence twice.
            /// </summary>
            public IEnumerable<PositionalNode> initial;

            internal ConstantNodesWithString(IEnumerable<PositionalNode> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, string s, ImmutableArray<Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Same signature and behaviour as ConstantNodesWithString: it returns the captured
        /// sequence and ignores the path, the string and the positions.
        /// </summary>
        [Serializable]
        internal sealed class ConstantNodesWithStringAlt : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            public IEnumerable<PositionalNode> initial;

            internal ConstantNodesWithStringAlt(IEnumerable<PositionalNode> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, string s, ImmutableArray<Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Two-argument variant of the constant function: it takes a path and positions, ignores
        /// both, and returns the captured sequence.
        /// </summary>
        [Serializable]
        internal sealed class ConstantPositionNodes : OptimizedClosures.FSharpFunc<NodePath, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            public IEnumerable<PositionalNode> initial;

            internal ConstantPositionNodes(IEnumerable<PositionalNode> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, ImmutableArray<Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// One-argument variant that takes only the path and returns the captured sequence
        /// unchanged.
        /// </summary>
        [Serializable]
        internal sealed class ConstantNodes : FSharpFunc<NodePath, IEnumerable<PositionalNode>>
        {
            public IEnumerable<PositionalNode> initial;

            internal ConstantNodes(IEnumerable<PositionalNode> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Merges the folded results of two (VariableDeclaration, VariableScope) pairs. Order is
        /// kept: if d1acc.Result yields a and d2acc.Result yields b, c, the result yields a, b, c.
        /// </summary>
        [Serializable]
        internal sealed class AppendVariableDeclarationFolds : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Tuple<VariableDeclaration, VariableScope>, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<Tuple<VariableDeclaration, VariableScope>, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>>
        {
            internal AppendVariableDeclarationFolds()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<Tuple<VariableDeclaration, VariableScope>, IEnumerable<PositionalNode>> d1acc, Vallavan.Folder.Folded<Tuple<VariableDeclaration, VariableScope>, IEnumerable<PositionalNode>> d2acc)
            {
                // SeqModule.Append does not enumerate either input here; both Result sequences are
                // walked only when the combined sequence is enumerated, first d1acc then d2acc.
                return SeqModule.Append<PositionalNode>(d1acc.Result, d2acc.Result);
            }

            /// <summary>
            /// Shared single instance; the type has no fields, so one object serves every call.
            /// </summary>
            internal static readonly AppendVariableDeclarationFolds Instance = new AppendVariableDeclarationFolds();
        }

        /// <summary>
        /// Takes the first five arguments of a declaration (path, folded annotations, identifier,
        /// folded type, scope) and returns a function that still needs the position array. The
        /// split lets a caller supply those five at once and the positions later.
        /// </summary>
        [Serializable]
        internal sealed class DeclarationClosureFactory : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<FSharpList<Annotation>, IEnumerable<PositionalNode>>, Identifier, Vallavan.Folder.Folded<TypeDefinition, IEnumerable<PositionalNode>>, VariableScope, FSharpFunc<ImmutableArray<Position>, IEnumerable<PositionalNode>>>
        {
            internal DeclarationClosureFactory()
            {
            }

            public override FSharpFunc<ImmutableArray<Position>, IEnumerable<PositionalNode>> Invoke(NodePath ctx, Vallavan.Folder.Folded<FSharpList<Annotation>, IEnumerable<PositionalNode>> annosacc, Identifier id, Vallavan.Folder.Folded<TypeDefinition, IEnumerable<PositionalNode>> tacc, VariableScope scope)
            {
                // Passes itself along with every argument so that the returned object holds the
                // whole argument set until the positions arrive.
                return new DeclarationClosure(this, ctx, annosacc, id, tacc, scope);
            }

            internal static readonly DeclarationClosureFactory Instance = new DeclarationClosureFactory();
        }

        /// <summary>
        /// Result of DeclarationClosureFactory: it holds the five arguments given to the factory
        /// plus the factory itself, and yields nodes once it is called with positions.
        /// </summary>
        [Serializable]
        internal sealed class DeclarationClosure : FSharpFunc<ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            public DeclarationClosureFactory factory;
            public NodePath ctx;
            public Vallavan.Folder.Folded<FSharpList<Annotation>, IEnumerable<PositionalNode>> annosacc;
            public Identifier id;
            public Vallavan.Folder.Folded<TypeDefinition, IEnumerable<PositionalNode>> tacc;
            public VariableScope scope;

            internal DeclarationClosure(DeclarationClosureFactory factory, NodePath ctx, Vallavan.Folder.Folded<FSharpList<Annotation>, IEnumerable<PositionalNode>> annosacc, Identifier id, Vallavan.Folder.Folded<TypeDefinition, IEnumerable<PositionalNode>> tacc, VariableScope scope)
            {
                this.factory = factory;
                this.ctx = ctx;
                this.annosacc = annosacc;
                this.id = id;
                this.tacc = tacc;
                this.scope = scope;
            }

            /// <summary>
            /// The result is the annotation nodes followed by the type nodes. The positions
            /// argument does not change the result, and the identifier and scope add no nodes.
            /// </summary>
            public override IEnumerable<PositionalNode> Invoke(ImmutableArray<Position> p)
            {
                return SeqModule.Append<PositionalNode>(annosacc.Result, tacc.Result);
            }
        }

        /// <summary>
        /// Four-argument function that passes through the folded variable declaration's nodes. The
        /// optional access modifier and the positions have no effect on the result.
        /// </summary>
        [Serializable]
        internal sealed class SelectVariableDeclaration : OptimizedClosures.FSharpFunc<NodePath, FSharpOption<VariableAccessModifier>, Vallavan.Folder.Folded<VariableDeclaration, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            internal SelectVariableDeclaration()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, FSharpOption<VariableAccessModifier> vam, Vallavan.Folder.Folded<VariableDeclaration, IEnumerable<PositionalNode>> vacc, ImmutableArray<Position> p)
            {
                return vacc.Result;
            }

            internal static readonly SelectVariableDeclaration Instance = new SelectVariableDeclaration();
        }

        /// <summary>
        /// Joins the nodes of one VariableDeclarations group with the already folded nodes of a
        /// list of groups. With head nodes h and list nodes t1, t2, the result yields h, t1, t2, so
        /// applying this at each list cell keeps source order.
        /// </summary>
        [Serializable]
        internal sealed class AppendVariableDeclarationLists : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<VariableDeclarations, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<FSharpList<VariableDeclarations>, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>>
        {
            internal AppendVariableDeclarationLists()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<VariableDeclarations, IEnumerable<PositionalNode>> vdsacc, Vallavan.Folder.Folded<FSharpList<VariableDeclarations>, IEnumerable<PositionalNode>> vdssacc)
            {
                return SeqModule.Append<PositionalNode>(vdsacc.Result, vdssacc.Result);
            }

            internal static readonly AppendVariableDeclarationLists Instance = new AppendVariableDeclarationLists();
        }

        /// <summary>
        /// Another path-only constant: Invoke returns the captured sequence for any path.
        /// </summary>
        [Serializable]
        internal sealed class ConstantScopedNodes : FSharpFunc<NodePath, IEnumerable<PositionalNode>>
        {
            public IEnumerable<PositionalNode> initial;

            internal ConstantScopedNodes(IEnumerable<PositionalNode> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Concatenates the nodes of two folded parameter declarations, first d1acc then d2acc. The
        /// trailing positions argument is accepted but has no effect on the result.
        /// </summary>
        [Serializable]
        internal sealed class AppendParameterDeclarationFolds : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<ParameterDeclaration, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<ParameterDeclaration, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            internal AppendParameterDeclarationFolds()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<ParameterDeclaration, IEnumerable<PositionalNode>> d1acc, Vallavan.Folder.Folded<ParameterDeclaration, IEnumerable<PositionalNode>> d2acc, ImmutableArray<Position> p)
            {
                return SeqModule.Append<PositionalNode>(d1acc.Result, d2acc.Result);
            }

            internal static readonly AppendParameterDeclarationFolds Instance = new AppendParameterDeclarationFolds();
        }

        /// <summary>
        /// Yields only the nodes folded from the parameter's type definition. The
        /// ParameterEvaluation value, the identifier and the positions contribute nothing.
        /// </summary>
        [Serializable]
        internal sealed class SelectParameterType : OptimizedClosures.FSharpFunc<NodePath, ParameterEvaluation, Identifier, Vallavan.Folder.Folded<TypeDefinition, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            internal SelectParameterType()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, ParameterEvaluation pe, Identifier id, Vallavan.Folder.Folded<TypeDefinition, IEnumerable<PositionalNode>> tacc, ImmutableArray<Position> p)
            {
                return tacc.Result;
            }

            internal static readonly SelectParameterType Instance = new SelectParameterType();
        }

        /// <summary>
        /// Builds a body's nodes from a captured starting sequence, optional folded variable
        /// declarations and a folded statement.
        /// </summary>
        [Serializable]
        internal sealed class AppendStatementNodes : OptimizedClosures.FSharpFunc<NodePath, FSharpOption<Vallavan.Folder.Folded<VariableDeclarations, IEnumerable<PositionalNode>>>, Vallavan.Folder.Folded<Statement, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            /// <summary>
            /// Always emitted first, before any declaration or statement nodes.
            /// </summary>
            public IEnumerable<PositionalNode> initial;

            internal AppendStatementNodes(IEnumerable<PositionalNode> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, FSharpOption<Vallavan.Folder.Folded<VariableDeclarations, IEnumerable<PositionalNode>>> vacc, Vallavan.Folder.Folded<Statement, IEnumerable<PositionalNode>> sacc, ImmutableArray<Position> p)
            {
                IEnumerable<PositionalNode> nodes;
                // F# represents None of FSharpOption as null, so this null test is the "no
                // declarations" case. vacc.Value is only read in the else branch, where the option
                // is known to be Some.
                if (vacc == null)
                {
                    nodes = initial;
                }
                else
                {
                    // Example: with initial yielding i, declarations yielding d and the statement
                    // yielding s, the result is i, d, s. Without declarations, it is i, s.
                    nodes = SeqModule.Append<PositionalNode>(initial, vacc.Value.Result);
                }
                // The statement's nodes always come last, whether or not declarations were
                // present.
                return SeqModule.Append<PositionalNode>(nodes, sacc.Result);
            }
        }

        /// <summary>
        /// Returns the nodes of the folded type definition whether or not an identifier is present.
        /// The optional identifier has no effect on the result.
        /// </summary>
        [Serializable]
        internal sealed class SelectTypeDefinition : OptimizedClosures.FSharpFunc<NodePath, FSharpOption<Identifier>, Vallavan.Folder.Folded<TypeDefinition, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>>
        {
            internal SelectTypeDefinition()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, FSharpOption<Identifier> idOpt, Vallavan.Folder.Folded<TypeDefinition, IEnumerable<PositionalNode>> tdacc)
            {
                return tdacc.Result;
            }

            internal static readonly SelectTypeDefinition Instance = new SelectTypeDefinition();
        }

        /// <summary>
        /// Takes path, folded annotations, procedure scope, identifier and folded parameter
        /// declarations, and returns a curried function that still needs the folded return type and
        /// then the positions.
        /// </summary>
        [Serializable]
        internal sealed class ProcedureClosureFactory : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<FSharpList<Annotation>, IEnumerable<PositionalNode>>, ProcedureScope, Identifier, Vallavan.Folder.Folded<ParameterDeclaration, IEnumerable<PositionalNode>>, FSharpFunc<Vallavan.Folder.Folded<FSharpOption<ReturnType>, IEnumerable<PositionalNode>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<PositionalNode>>>>
        {
            internal ProcedureClosureFactory()
            {
            }

            public override FSharpFunc<Vallavan.Folder.Folded<FSharpOption<ReturnType>, IEnumerable<PositionalNode>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<PositionalNode>>> Invoke(NodePath ctx, Vallavan.Folder.Folded<FSharpList<Annotation>, IEnumerable<PositionalNode>> annoacc, ProcedureScope ps, Identifier id, Vallavan.Folder.Folded<ParameterDeclaration, IEnumerable<PositionalNode>> pdacc)
            {
                // The returned object keeps every argument plus this factory, so the pending
                // return type and positions can be supplied later.
                return new ProcedureClosure(this, ctx, annoacc, ps, id, pdacc);
            }

            internal static readonly ProcedureClosureFactory Instance = new ProcedureClosureFactory();
        }

        /// <summary>
        /// Holds the procedure's first arguments and derives from the two-argument optimized form,
        /// so a caller can pass the folded return type and the positions in one call.
        /// </summary>
        [Serializable]
        internal sealed class ProcedureClosure : OptimizedClosures.FSharpFunc<Vallavan.Folder.Folded<FSharpOption<ReturnType>, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            public ProcedureClosureFactory factory;
            public NodePath ctx;
            public Vallavan.Folder.Folded<FSharpList<Annotation>, IEnumerable<PositionalNode>> annoacc;
            public ProcedureScope ps;
            public Identifier id;
            public Vallavan.Folder.Folded<ParameterDeclaration, IEnumerable<PositionalNode>> pdacc;

            internal ProcedureClosure(ProcedureClosureFactory factory, NodePath ctx, Vallavan.Folder.Folded<FSharpList<Annotation>, IEnumerable<PositionalNode>> annoacc, ProcedureScope ps, Identifier id, Vallavan.Folder.Folded<ParameterDeclaration, IEnumerable<PositionalNode>> pdacc)
            {
                this.factory = factory;
                this.ctx = ctx;
                this.annoacc = annoacc;
                this.ps = ps;
                this.id = id;
                this.pdacc = pdacc;
            }

            public override IEnumerable<PositionalNode> Invoke(Vallavan.Folder.Folded<FSharpOption<ReturnType>, IEnumerable<PositionalNode>> rtoacc, ImmutableArray<Position> p)
            {
                // Order is annotations, then parameters, then return type. For example, a, p1, p2
                // and r give a, p1, p2, r. The scope, identifier and positions add no nodes.
                return SeqModule.Append<PositionalNode>(SeqModule.Append<PositionalNode>(annoacc.Result, pdacc.Result), rtoacc.Result);
            }
        }

        /// <summary>
        /// Path-only constant: Invoke returns the captured initial sequence for any path.
        /// </summary>
        [Serializable]
        internal sealed class ConstantNodeSource : FSharpFunc<NodePath, IEnumerable<PositionalNode>>
        {
            public IEnumerable<PositionalNode> initial;

            internal ConstantNodeSource(IEnumerable<PositionalNode> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Concatenates the nodes of two folded procedure declarations in argument order, pd1acc
        /// first, which keeps the procedures in source order when this is applied across a sequence
        /// of them.
        /// </summary>
        [Serializable]
        internal sealed class AppendProcedureDeclarationFolds : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<ProcedureDeclaration, IEnumerable<PositionalNode>>, Vallavan.Folder.Folded<ProcedureDeclaration, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>>
        {
            internal AppendProcedureDeclarationFolds()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Vallavan.Folder.Folded<ProcedureDeclaration, IEnumerable<PositionalNode>> pd1acc, Vallavan.Folder.Folded<ProcedureDeclaration, IEnumerable<PositionalNode>> pd2acc)
            {
                return SeqModule.Append<PositionalNode>(pd1acc.Result, pd2acc.Result);
            }

            /// <summary>
            /// Shared single instance; the type has no fields.
            /// </summary>
            internal static readonly AppendProcedureDeclarationFolds Instance = new AppendProcedureDeclarationFolds();
        }

        [Serializable]
        internal sealed partial class ProcedureDeclarationFolder : OptimizedClosures.FSharpFunc<NodePath, ProcedureDeclaration, Vallavan.Folder.Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, IEnumerable<PositionalNode>>, FSharpOption<Vallavan.Folder.Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<PositionalNode>>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            /// <summary>
            /// Parameterless; per its base type the object is later invoked with a path, a
            /// procedure declaration, the folded procedure header, an optional folded body and
            /// positions, returning the procedure's nodes.
            /// </summary>
            internal ProcedureDeclarationFolder()
            {
            }
        }
    }
}
