/*
 * These closures are the combining steps of a fold over syntax nodes. Each step receives a
 * NodePath context and the folded results of a node's children, and it returns that node's
 * sequence of PositionalNode values. The stateless combiners either pass one child's Result
 * through unchanged or join several children's Results with Seq.append in argument order, so the
 * output order follows the order the fold passes the children. The Constant… closures return a
 * sequence captured when they are built and ignore the node they are handed. Classes without
 * fields share one Instance, while classes holding an initial sequence are built per use.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan;
using Vallavan.Semantics;
using Folder = Vallavan.Folder;
using Vallavan.Syntax;

namespace Folding
{
    internal static partial class FoldClosures
    {
        /// <summary>
        /// Joins the folded node sequences of two permission children. The NodePath and the
        /// position array are accepted only to fit the fold's signature and do not change the
        /// result.
        /// </summary>
        [Serializable]
        internal sealed class PermissionAppend : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Permission, IEnumerable<PositionalNode>>, Folder.Folded<Permission, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            internal PermissionAppend()
            {
            }

            /// <summary>
            /// Seq.append is lazy, so neither child sequence is enumerated here. Any work inside
            /// them runs when the final sequence is iterated, yielding p1acc's nodes first and then
            /// p2acc's.
            /// </summary>
            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Folder.Folded<global::Vallavan.Syntax.Permission, IEnumerable<PositionalNode>> p1acc, Folder.Folded<global::Vallavan.Syntax.Permission, IEnumerable<PositionalNode>> p2acc, ImmutableArray<Position> p)
            {
                return SeqModule.Append<PositionalNode>(p1acc.Result, p2acc.Result);
            }

            /// <summary>
            /// A single shared instance is enough because the class has no fields, so equal inputs
            /// always produce an equal concatenation.
            /// </summary>
            internal static readonly PermissionAppend Instance = new PermissionAppend();
        }

        /// <summary>
        /// For a node built from an identifier and an expression, this yields the expression's
        /// folded nodes alone. The Identifier argument adds no nodes to the result.
        /// </summary>
        [Serializable]
        internal sealed class ExpressionResult : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folder.Folded<Expression, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            internal ExpressionResult()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, global::Vallavan.Syntax.Identifier id, Folder.Folded<global::Vallavan.Syntax.Expression, IEnumerable<PositionalNode>> eacc, ImmutableArray<Position> p)
            {
                return eacc.Result;
            }

            internal static readonly ExpressionResult Instance = new ExpressionResult();
        }

        /// <summary>
        /// Returns the sequence captured in initial for any NodePath it is given. The same sequence
        /// object is returned on every call, so a lazy sequence is re-enumerated by each consumer
        /// that iterates it.
        /// </summary>
        [Serializable]
        internal sealed class ConstantNodes2 : FSharpFunc<NodePath, IEnumerable<PositionalNode>>
        {
            /// <summary>
            /// This is a public, non-readonly field, so assigning it later changes what every
            /// following Invoke call returns.
            /// </summary>
            public IEnumerable<PositionalNode> initial;

            internal ConstantNodes2(IEnumerable<PositionalNode> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Concatenates two event declaration results with ed1acc's nodes first. Unlike most of the
        /// combiners here, it takes no position array.
        /// </summary>
        [Serializable]
        internal sealed class EventPairAppend : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<EventDeclaration, IEnumerable<PositionalNode>>, Folder.Folded<EventDeclaration, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>>
        {
            internal EventPairAppend()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Folder.Folded<EventDeclaration, IEnumerable<PositionalNode>> ed1acc, Folder.Folded<EventDeclaration, IEnumerable<PositionalNode>> ed2acc)
            {
                return SeqModule.Append<PositionalNode>(ed1acc.Result, ed2acc.Result);
            }

            internal static readonly EventPairAppend Instance = new EventPairAppend();
        }

        /// <summary>
        /// Puts the captured initial sequence before the folded results of the variable
        /// declarations, the procedure declaration and the event declaration, in that order.
        /// </summary>
        [Serializable]
        internal sealed class VariableProcedureEventAppend : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<FSharpList<VariableDeclarations>, IEnumerable<PositionalNode>>, Folder.Folded<ProcedureDeclaration, IEnumerable<PositionalNode>>, Folder.Folded<EventDeclaration, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            public IEnumerable<PositionalNode> initial;

            internal VariableProcedureEventAppend(IEnumerable<PositionalNode> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Folder.Folded<FSharpList<VariableDeclarations>, IEnumerable<PositionalNode>> vdsacc, Folder.Folded<ProcedureDeclaration, IEnumerable<PositionalNode>> pdacc, Folder.Folded<EventDeclaration, IEnumerable<PositionalNode>> edacc, ImmutableArray<Position> p)
            {
                // The nested appends associate to the left. For example, if initial yields a, the
                // variables yield b and c, the procedure yields nothing and the event yields d,
                // the result enumerates a, b, c, d. An empty child simply contributes nothing.
                return SeqModule.Append<PositionalNode>(SeqModule.Append<PositionalNode>(SeqModule.Append<PositionalNode>(initial, vdsacc.Result), pdacc.Result), edacc.Result);
            }
        }

        /// <summary>
        /// Folds an annotation list one cell at a time by joining the head annotation's nodes with
        /// the already-folded tail. Because each step puts the head first, the list's nodes come
        /// out in source order: annotations x, y, z yield x's nodes, then y's, then z's.
        /// </summary>
        [Serializable]
        internal sealed class AnnotationListAppend : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Annotation, IEnumerable<PositionalNode>>, Folder.Folded<FSharpList<Annotation>, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>>
        {
            internal AnnotationListAppend()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Folder.Folded<global::Vallavan.Syntax.Annotation, IEnumerable<PositionalNode>> aacc, Folder.Folded<FSharpList<global::Vallavan.Syntax.Annotation>, IEnumerable<PositionalNode>> asacc)
            {
                return SeqModule.Append<PositionalNode>(aacc.Result, asacc.Result);
            }

            internal static readonly AnnotationListAppend Instance = new AnnotationListAppend();
        }

        /// <summary>
        /// Passes the folded event header through unchanged. The header tuple holds annotations, an
        /// identifier, a parameter declaration and positions, and its folded result already covers
        /// whatever of those produced nodes.
        /// </summary>
        [Serializable]
        internal sealed class EventHeaderResult : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>>, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>>
        {
            internal EventHeaderResult()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Folder.Folded<Tuple<FSharpList<global::Vallavan.Syntax.Annotation>, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.ParameterDeclaration, ImmutableArray<Position>>, IEnumerable<PositionalNode>> ehacc)
            {
                return ehacc.Result;
            }

            internal static readonly EventHeaderResult Instance = new EventHeaderResult();
        }

        /// <summary>
        /// Puts the annotation nodes before the parameter declaration nodes. The identifier and the
        /// position array are not part of the output.
        /// </summary>
        [Serializable]
        internal sealed class AnnotationParameterAppend : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<FSharpList<Annotation>, IEnumerable<PositionalNode>>, Identifier, Folder.Folded<ParameterDeclaration, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            internal AnnotationParameterAppend()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Folder.Folded<FSharpList<global::Vallavan.Syntax.Annotation>, IEnumerable<PositionalNode>> annosacc, global::Vallavan.Syntax.Identifier id, Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, IEnumerable<PositionalNode>> pdacc, ImmutableArray<Position> p)
            {
                return SeqModule.Append<PositionalNode>(annosacc.Result, pdacc.Result);
            }

            internal static readonly AnnotationParameterAppend Instance = new AnnotationParameterAppend();
        }

        /// <summary>
        /// Returns the folded qualified name. The TypeDefinition argument adds nothing, so the
        /// node's contribution comes entirely from its name.
        /// </summary>
        [Serializable]
        internal sealed class QualifiedNameResult : OptimizedClosures.FSharpFunc<NodePath, TypeDefinition, Folder.Folded<QualifiedName, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            internal QualifiedNameResult()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, global::Vallavan.Syntax.TypeDefinition td, Folder.Folded<QualifiedName, IEnumerable<PositionalNode>> qnacc, ImmutableArray<Position> p)
            {
                return qnacc.Result;
            }

            internal static readonly QualifiedNameResult Instance = new QualifiedNameResult();
        }

        /// <summary>
        /// Returns the folded inner type definition and ignores the dimensions list. Two nodes that
        /// differ only in their dimensions therefore fold to the same sequence.
        /// </summary>
        [Serializable]
        internal sealed class TypeDefinitionResult : OptimizedClosures.FSharpFunc<NodePath, TypeDefinition, FSharpList<int>, Folder.Folded<TypeDefinition, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            internal TypeDefinitionResult()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, global::Vallavan.Syntax.TypeDefinition td, FSharpList<int> dimensions, Folder.Folded<TypeDefinition, IEnumerable<PositionalNode>> tdacc, ImmutableArray<Position> p)
            {
                return tdacc.Result;
            }

            internal static readonly TypeDefinitionResult Instance = new TypeDefinitionResult();
        }

        /// <summary>
        /// Joins the key type's nodes with the value type's nodes, key first. The enclosing
        /// TypeDefinition is ignored.
        /// </summary>
        [Serializable]
        internal sealed class KeyValueAppend : OptimizedClosures.FSharpFunc<NodePath, TypeDefinition, Folder.Folded<TypeDefinition, IEnumerable<PositionalNode>>, Folder.Folded<TypeDefinition, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            internal KeyValueAppend()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, global::Vallavan.Syntax.TypeDefinition td, Folder.Folded<TypeDefinition, IEnumerable<PositionalNode>> keyacc, Folder.Folded<TypeDefinition, IEnumerable<PositionalNode>> valueacc, ImmutableArray<Position> p)
            {
                return SeqModule.Append<PositionalNode>(keyacc.Result, valueacc.Result);
            }

            internal static readonly KeyValueAppend Instance = new KeyValueAppend();
        }

        /// <summary>
        /// Gives the captured initial sequence for every type definition, whatever td it receives.
        /// It is used where a node's own content contributes nothing beyond this fixed sequence.
        /// </summary>
        [Serializable]
        internal sealed class ConstantTypeNodes : OptimizedClosures.FSharpFunc<NodePath, TypeDefinition, IEnumerable<PositionalNode>>
        {
            /// <summary>
            /// The field is public and mutable, and every call hands out the same reference.
            /// </summary>
            public IEnumerable<PositionalNode> initial;

            internal ConstantTypeNodes(IEnumerable<PositionalNode> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, global::Vallavan.Syntax.TypeDefinition td)
            {
                return initial;
            }
        }

        /// <summary>
        /// Passes the folded nested type definition through. The outer td and the positions are
        /// ignored.
        /// </summary>
        [Serializable]
        internal sealed class TypeResult : OptimizedClosures.FSharpFunc<NodePath, TypeDefinition, Folder.Folded<TypeDefinition, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            internal TypeResult()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, global::Vallavan.Syntax.TypeDefinition td, Folder.Folded<TypeDefinition, IEnumerable<PositionalNode>> eacc, ImmutableArray<Position> p)
            {
                return eacc.Result;
            }

            internal static readonly TypeResult Instance = new TypeResult();
        }

        /// <summary>
        /// Returns the folded list of optional identifiers as the node's whole result. The
        /// TypeDefinition argument contributes nothing.
        /// </summary>
        [Serializable]
        internal sealed class ValuesResult : OptimizedClosures.FSharpFunc<NodePath, TypeDefinition, Folder.Folded<FSharpList<FSharpOption<Identifier>>, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            internal ValuesResult()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, global::Vallavan.Syntax.TypeDefinition td, Folder.Folded<FSharpList<FSharpOption<global::Vallavan.Syntax.Identifier>>, IEnumerable<PositionalNode>> valuesacc, ImmutableArray<Position> p)
            {
                return valuesacc.Result;
            }

            internal static readonly ValuesResult Instance = new ValuesResult();
        }

        /// <summary>
        /// Cons-style step over a list of optional identifiers: the head's nodes come before the
        /// tail's. A None element still contributes whatever its own folded Result contains, which
        /// may be empty.
        /// </summary>
        [Serializable]
        internal sealed class IdentifierListAppend : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<FSharpOption<Identifier>, IEnumerable<PositionalNode>>, Folder.Folded<FSharpList<FSharpOption<Identifier>>, IEnumerable<PositionalNode>>, IEnumerable<PositionalNode>>
        {
            internal IdentifierListAppend()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Folder.Folded<FSharpOption<global::Vallavan.Syntax.Identifier>, IEnumerable<PositionalNode>> idacc, Folder.Folded<FSharpList<FSharpOption<global::Vallavan.Syntax.Identifier>>, IEnumerable<PositionalNode>> idsacc)
            {
                return SeqModule.Append<PositionalNode>(idacc.Result, idsacc.Result);
            }

            internal static readonly IdentifierListAppend Instance = new IdentifierListAppend();
        }

        /// <summary>
        /// Returns the captured sequence for any option value, so every OptionValue node yields the
        /// same nodes.
        /// </summary>
        [Serializable]
        internal sealed class ConstantOptionNodes : OptimizedClosures.FSharpFunc<NodePath, OptionValue, IEnumerable<PositionalNode>>
        {
            public IEnumerable<PositionalNode> initial;

            internal ConstantOptionNodes(IEnumerable<PositionalNode> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, OptionValue ov)
            {
                return initial;
            }
        }

        /// <summary>
        /// Returns the captured sequence whatever the property, permission info or positions are.
        /// </summary>
        [Serializable]
        internal sealed class ConstantPropertyNodes : OptimizedClosures.FSharpFunc<NodePath, Property, Vallavan.Syntax.PermissionInfo, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            /// <summary>
            /// The field is public and mutable, and the same reference is returned on each call.
            /// </summary>
            public IEnumerable<PositionalNode> initial;

            internal ConstantPropertyNodes(IEnumerable<PositionalNode> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, global::Vallavan.Syntax.Property node, Vallavan.Syntax.PermissionInfo pi, ImmutableArray<Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Joins two folded property results with p1acc's nodes first. The position array is
        /// ignored.
        /// </summary>
        [Serializable]
        internal sealed class PropertyAppend : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>>, Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            internal PropertyAppend()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<PositionalNode>> p1acc, Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<PositionalNode>> p2acc, ImmutableArray<Position> p)
            {
                return SeqModule.Append<PositionalNode>(p1acc.Result, p2acc.Result);
            }

            internal static readonly PropertyAppend Instance = new PropertyAppend();
        }

        /// <summary>
        /// Returns initial for any NodePath. It behaves the same as ConstantNodes2 and
        /// ConstantNodeSequence.
        /// </summary>
        [Serializable]
        internal sealed class ConstantPathNodes : FSharpFunc<NodePath, IEnumerable<PositionalNode>>
        {
            public IEnumerable<PositionalNode> initial;

            internal ConstantPathNodes(IEnumerable<PositionalNode> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Returns initial for any NodePath. Since nothing is copied, every consumer shares the one
        /// captured sequence.
        /// </summary>
        [Serializable]
        internal sealed class ConstantNodeSequence : FSharpFunc<NodePath, IEnumerable<PositionalNode>>
        {
            public IEnumerable<PositionalNode> initial;

            internal ConstantNodeSequence(IEnumerable<PositionalNode> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<PositionalNode> Invoke(NodePath ctx)
            {
                return initial;
            }
        }

        internal sealed partial class ProcedureDeclarationFolder : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Syntax.ProcedureDeclaration, Folder.Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, IEnumerable<PositionalNode>>, FSharpOption<Folder.Folded<Tuple<FSharpOption<VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Position>>, IEnumerable<PositionalNode>>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            /// <summary>
            /// Combines a procedure's folded header with its optional folded body. The header's
            /// nodes come first and the body's nodes, when there is a body, follow. The
            /// ProcedureDeclaration node itself and the position array are not read.
            /// </summary>
            public override IEnumerable<PositionalNode> Invoke(NodePath ctx, global::Vallavan.Syntax.ProcedureDeclaration node, Folder.Folded<Tuple<FSharpList<global::Vallavan.Syntax.Annotation>, ProcedureScope, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.ParameterDeclaration, FSharpOption<global::Vallavan.Syntax.ReturnType>, ImmutableArray<Position>>, IEnumerable<PositionalNode>> phacc, FSharpOption<Folder.Folded<Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, ImmutableArray<Position>>, IEnumerable<PositionalNode>>> pbacc, ImmutableArray<Position> p)
            {
                IEnumerable<PositionalNode> a = phacc.Result;
                // In compiled F#, an option's None is represented as null, so this check separates
                // a procedure that has a body from one that does not.
                if (pbacc != null)
                {
                    FSharpOption<Folder.Folded<Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, ImmutableArray<Position>>, IEnumerable<PositionalNode>>> b = pbacc;
                    IEnumerable<PositionalNode> d = a;
                    // Takes the body out of Some. For example, if the header yields h1 and h2 and
                    // the body yields s1, the result enumerates h1, h2, s1.
                    Folder.Folded<Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, ImmutableArray<Position>>, IEnumerable<PositionalNode>> c = b.Value;
                    return SeqModule.Append<PositionalNode>(d, c.Result);
                }

                // When there is no body, the header's sequence is returned as it is, without
                // wrapping it in a new Append.
                return a;
            }

            /// <summary>
            /// One shared instance is enough because Invoke reads no fields.
            /// </summary>
            internal static readonly ProcedureDeclarationFolder Instance = new ProcedureDeclarationFolder();
        }
    }
}
