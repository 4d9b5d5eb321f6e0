/*
 * These classes are callbacks for a tree fold in which every child node has already been reduced
 * to a Folded value. Each one merges those children's Result sequences into one stream of semantic
 * spans for the enclosing node. Their Invoke methods ignore the NodePath context and any position
 * array, so the output depends only on child results and on captured constants. Classes with no
 * state expose one static shared instance; the others capture a fixed initial sequence when
 * constructed.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;
using SemanticSpan = System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class CodeColoring
{
    internal sealed partial class ProcedureDeclarationFolder : OptimizedClosures.FSharpFunc<NodePath, ProcedureDeclaration, Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, IEnumerable<SemanticSpan>>, FSharpOption<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<SemanticSpan>>>, ImmutableArray<Position>, IEnumerable<SemanticSpan>>
    {
        /// <summary>
        /// The procedure node is not inspected. The result is the header's spans, followed by the
        /// body's spans when a body is present.
        /// </summary>
        public override IEnumerable<SemanticSpan> Invoke(NodePath ctx, ProcedureDeclaration node, Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, IEnumerable<SemanticSpan>> phacc, FSharpOption<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<SemanticSpan>>> pbacc, ImmutableArray<Position> p)
        {
            IEnumerable<SemanticSpan> headerTokens = phacc.Result;
            // F# represents None as null in .NET, so a null pbacc means the procedure has no body.
            // For example, a declaration with only a header yields just its header spans.
            if (pbacc == null)
            {
                return headerTokens;
            }
            // Seq.append is lazy, so neither sequence is enumerated here. Header spans are
            // enumerated before body spans.
            return SeqModule.Append(headerTokens, pbacc.Value.Result);
        }

        /// <summary>
        /// The folder holds no state, so this one instance can be reused for every procedure
        /// declaration.
        /// </summary>
        internal static readonly ProcedureDeclarationFolder ProcedureMergerInstance = new ProcedureDeclarationFolder();
    }

    /// <summary>
    /// This joiner combines a parameter-style node's annotation spans with its parameter
    /// declaration spans.
    /// </summary>
    internal sealed class AnnotationParameterJoiner : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpList<Annotation>, IEnumerable<SemanticSpan>>, Identifier, Folded<ParameterDeclaration, IEnumerable<SemanticSpan>>, ImmutableArray<Position>, IEnumerable<SemanticSpan>>
    {
        internal AnnotationParameterJoiner()
        {
        }

        /// <summary>
        /// The identifier and positions add no spans of their own, and annotation spans always
        /// precede parameter spans.
        /// </summary>
        public override IEnumerable<SemanticSpan> Invoke(NodePath ctx, Folded<FSharpList<Annotation>, IEnumerable<SemanticSpan>> annosacc, Identifier id, Folded<ParameterDeclaration, IEnumerable<SemanticSpan>> pdacc, ImmutableArray<Position> p)
        {
            return SeqModule.Append(annosacc.Result, pdacc.Result);
        }

        internal static readonly AnnotationParameterJoiner AnnotationJoinerInstance = new AnnotationParameterJoiner();
    }

    /// <summary>
    /// This is a one-argument function that returns the sequence captured at construction, whatever
    /// path it is given.
    /// </summary>
    internal sealed class ConstantSequenceFunction2 : FSharpFunc<NodePath, IEnumerable<SemanticSpan>>
    {
        /// <summary>
        /// Every call returns this same sequence object; it is not copied or rebuilt.
        /// </summary>
        public IEnumerable<SemanticSpan> initial;

        internal ConstantSequenceFunction2(IEnumerable<SemanticSpan> initial)
        {
            this.initial = initial;
        }

        public override IEnumerable<SemanticSpan> Invoke(NodePath ctx)
        {
            return initial;
        }
    }

    /// <summary>
    /// This joiner merges the folded results of two event declarations into one sequence.
    /// </summary>
    internal sealed class EventSequenceJoiner : OptimizedClosures.FSharpFunc<NodePath, Folded<EventDeclaration, IEnumerable<SemanticSpan>>, Folded<EventDeclaration, IEnumerable<SemanticSpan>>, IEnumerable<SemanticSpan>>
    {
        internal EventSequenceJoiner()
        {
        }

        public override IEnumerable<SemanticSpan> Invoke(NodePath ctx, Folded<EventDeclaration, IEnumerable<SemanticSpan>> ed1acc, Folded<EventDeclaration, IEnumerable<SemanticSpan>> ed2acc)
        {
            // The first event's spans are enumerated before the second's, so swapping the
            // arguments reverses their order in the output.
            return SeqModule.Append(ed1acc.Result, ed2acc.Result);
        }

        internal static readonly EventSequenceJoiner EventJoinerInstance = new EventSequenceJoiner();
    }

    /// <summary>
    /// This selector passes the folded parameter-style result through unchanged and adds nothing of
    /// its own.
    /// </summary>
    internal sealed class ParameterResultSelector : OptimizedClosures.FSharpFunc<NodePath, Folded<Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>>, IEnumerable<SemanticSpan>>, IEnumerable<SemanticSpan>>
    {
        internal ParameterResultSelector()
        {
        }

        public override IEnumerable<SemanticSpan> Invoke(NodePath ctx, Folded<Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>>, IEnumerable<SemanticSpan>> ehacc)
        {
            return ehacc.Result;
        }

        internal static readonly ParameterResultSelector ParameterSelectorInstance = new ParameterResultSelector();
    }

    /// <summary>
    /// The joiner concatenates a captured leading sequence with the spans of variable declarations,
    /// a procedure and an event, in that fixed order.
    /// </summary>
    internal sealed class DeclarationSequenceJoiner : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpList<VariableDeclarations>, IEnumerable<SemanticSpan>>, Folded<ProcedureDeclaration, IEnumerable<SemanticSpan>>, Folded<EventDeclaration, IEnumerable<SemanticSpan>>, ImmutableArray<Position>, IEnumerable<SemanticSpan>>
    {
        public IEnumerable<SemanticSpan> initial;

        internal DeclarationSequenceJoiner(IEnumerable<SemanticSpan> initial)
        {
            this.initial = initial;
        }

        public override IEnumerable<SemanticSpan> Invoke(NodePath ctx, Folded<FSharpList<VariableDeclarations>, IEnumerable<SemanticSpan>> vdsacc, Folded<ProcedureDeclaration, IEnumerable<SemanticSpan>> pdacc, Folded<EventDeclaration, IEnumerable<SemanticSpan>> edacc, ImmutableArray<Position> p)
        {
            // Appends nest left to right. For example, initial [a], variable spans [b, c],
            // procedure spans [] and event spans [d] give a, b, c, d.
            return SeqModule.Append(SeqModule.Append(SeqModule.Append(initial, vdsacc.Result), pdacc.Result), edacc.Result);
        }
    }

    internal sealed class QualifiedNameSelector : OptimizedClosures.FSharpFunc<NodePath, TypeDefinition, Folded<QualifiedName, IEnumerable<SemanticSpan>>, ImmutableArray<Position>, IEnumerable<SemanticSpan>>
    {
        internal QualifiedNameSelector()
        {
        }

        /// <summary>
        /// The type definition itself contributes nothing; only the qualified name's spans are
        /// returned.
        /// </summary>
        public override IEnumerable<SemanticSpan> Invoke(NodePath ctx, TypeDefinition td, Folded<QualifiedName, IEnumerable<SemanticSpan>> qnacc, ImmutableArray<Position> p)
        {
            return qnacc.Result;
        }

        internal static readonly QualifiedNameSelector QualifiedNameSelectorInstance = new QualifiedNameSelector();
    }

    internal sealed class OptionValuesSelector : OptimizedClosures.FSharpFunc<NodePath, TypeDefinition, Folded<FSharpList<FSharpOption<Identifier>>, IEnumerable<SemanticSpan>>, ImmutableArray<Position>, IEnumerable<SemanticSpan>>
    {
        internal OptionValuesSelector()
        {
        }

        /// <summary>
        /// Only the spans folded from the list of optional identifiers are returned; the type
        /// definition and positions are ignored.
        /// </summary>
        public override IEnumerable<SemanticSpan> Invoke(NodePath ctx, TypeDefinition td, Folded<FSharpList<FSharpOption<Identifier>>, IEnumerable<SemanticSpan>> valuesacc, ImmutableArray<Position> p)
        {
            return valuesacc.Result;
        }

        internal static readonly OptionValuesSelector OptionValuesSelectorInstance = new OptionValuesSelector();
    }

    /// <summary>
    /// This constant callback returns the same captured sequence for any option value, without
    /// reading the value.
    /// </summary>
    internal sealed class OptionValueConstant : OptimizedClosures.FSharpFunc<NodePath, OptionValue, IEnumerable<SemanticSpan>>
    {
        public IEnumerable<SemanticSpan> initial;

        internal OptionValueConstant(IEnumerable<SemanticSpan> initial)
        {
            this.initial = initial;
        }

        /// <summary>
        /// The ov argument is unused, so every option value maps to the same span sequence object.
        /// </summary>
        public override IEnumerable<SemanticSpan> Invoke(NodePath ctx, OptionValue ov)
        {
            return initial;
        }
    }

    internal sealed partial class AppendIdentifierFolder : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpOption<Identifier>, IEnumerable<SemanticSpan>>, Folded<FSharpList<FSharpOption<Identifier>>, IEnumerable<SemanticSpan>>, IEnumerable<SemanticSpan>>
    {
        internal AppendIdentifierFolder()
        {
        }
    }
}
