/*
 * Supplies function values that a fold over expressions, statements and names can call to build a
 * sequence of statement entries. Each entry pairs a node path with an optional variable
 * declaration, a statement and its positions. The combining functions take the folded results of a
 * node's children and lazily concatenate them in argument order. They ignore the node path and
 * positions they are also given. The leaf functions hold one sequence, set at construction, and
 * return it for any input. Stateless combiners are shared through a static Instance, while each
 * leaf function needs its own object to carry its sequence.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Syntax = Vallavan.Syntax;
using Semantics = Vallavan.Semantics;
using Folder = Vallavan.Folder;
using Positions = System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>;
using StatementEntry = System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>;
using StatementEntries = System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>;

namespace Vallavan.Services.WorkspaceQuery {

public static partial class CodeColoring
{
    /// <summary>
    /// Combines a node with two expression children and one statement child. The result yields
    /// every entry of the first expression, then the second, then the statement. For example, child
    /// results [a], [b] and [c] give a, b, c.
    /// </summary>
    [System.Serializable]
    internal sealed class CombineExpressionAndStatementFolds : OptimizedClosures.FSharpFunc<Semantics.NodePath, Folder.Folded<Syntax.Expression, StatementEntries>, Folder.Folded<Syntax.Expression, StatementEntries>, Folder.Folded<Syntax.Statement, StatementEntries>, Positions, StatementEntries>
    {
        internal CombineExpressionAndStatementFolds()
        {
        }

        /// <summary>
        /// The nested Append keeps the order fixed and stays lazy, so no child sequence is
        /// enumerated until the combined one is. Neither ctx nor p affects the result.
        /// </summary>
        public override StatementEntries Invoke(Semantics.NodePath ctx, Folder.Folded<Syntax.Expression, StatementEntries> e1acc, Folder.Folded<Syntax.Expression, StatementEntries> e2acc, Folder.Folded<Syntax.Statement, StatementEntries> sacc, Positions p)
        {
            return SeqModule.Append<StatementEntry>(SeqModule.Append<StatementEntry>(e1acc.Result, e2acc.Result), sacc.Result);
        }

        /// <summary>
        /// The class holds no fields, so this one shared instance serves every call.
        /// </summary>
        internal static readonly CombineExpressionAndStatementFolds Instance = new CombineExpressionAndStatementFolds();
    }

    /// <summary>
    /// Concatenates the entries of one expression child ahead of those of one statement child. The
    /// path and positions are dropped.
    /// </summary>
    [System.Serializable]
    internal sealed class AppendExpressionAndStatementFolds : OptimizedClosures.FSharpFunc<Semantics.NodePath, Folder.Folded<Syntax.Expression, StatementEntries>, Folder.Folded<Syntax.Statement, StatementEntries>, Positions, StatementEntries>
    {
        internal AppendExpressionAndStatementFolds()
        {
        }

        public override StatementEntries Invoke(Semantics.NodePath ctx, Folder.Folded<Syntax.Expression, StatementEntries> eacc, Folder.Folded<Syntax.Statement, StatementEntries> sacc, Positions p)
        {
            return SeqModule.Append<StatementEntry>(eacc.Result, sacc.Result);
        }

        internal static readonly AppendExpressionAndStatementFolds Instance = new AppendExpressionAndStatementFolds();
    }

    /// <summary>
    /// Returns the sequence it was built with for whatever path and positions it is called with. A
    /// node of this shape therefore contributes exactly that sequence to the fold.
    /// </summary>
    [System.Serializable]
    internal sealed class ConstantSequenceFunc : OptimizedClosures.FSharpFunc<Semantics.NodePath, Positions, StatementEntries>
    {
        /// <summary>
        /// Returned as is on each call, not copied, so whatever the caller passed, including null,
        /// is what the fold receives.
        /// </summary>
        public StatementEntries initial;

        internal ConstantSequenceFunc(StatementEntries initial)
        {
            this.initial = initial;
        }

        public override StatementEntries Invoke(Semantics.NodePath ctx, Positions p)
        {
            return initial;
        }
    }

    /// <summary>
    /// Passes a single expression child's result through unchanged, so the enclosing node adds no
    /// entries of its own.
    /// </summary>
    [System.Serializable]
    internal sealed class ExpressionResultSelector3 : OptimizedClosures.FSharpFunc<Semantics.NodePath, Folder.Folded<Syntax.Expression, StatementEntries>, Positions, StatementEntries>
    {
        internal ExpressionResultSelector3()
        {
        }

        public override StatementEntries Invoke(Semantics.NodePath ctx, Folder.Folded<Syntax.Expression, StatementEntries> eacc, Positions p)
        {
            return eacc.Result;
        }

        internal static readonly ExpressionResultSelector3 Instance = new ExpressionResultSelector3();
    }

    /// <summary>
    /// Behaves like ConstantSequenceFunc: the stored sequence is returned for any path and
    /// positions.
    /// </summary>
    [System.Serializable]
    internal sealed class ConstantSequenceClosure : OptimizedClosures.FSharpFunc<Semantics.NodePath, Positions, StatementEntries>
    {
        public StatementEntries initial;

        internal ConstantSequenceClosure(StatementEntries initial)
        {
            this.initial = initial;
        }

        public override StatementEntries Invoke(Semantics.NodePath ctx, Positions p)
        {
            return initial;
        }
    }

    /// <summary>
    /// Passes through the result of a single statement child, dropping the path and positions.
    /// </summary>
    [System.Serializable]
    internal sealed class StatementResultSelector3 : OptimizedClosures.FSharpFunc<Semantics.NodePath, Folder.Folded<Syntax.Statement, StatementEntries>, Positions, StatementEntries>
    {
        internal StatementResultSelector3()
        {
        }

        public override StatementEntries Invoke(Semantics.NodePath ctx, Folder.Folded<Syntax.Statement, StatementEntries> sacc, Positions p)
        {
            return sacc.Result;
        }

        internal static readonly StatementResultSelector3 Instance = new StatementResultSelector3();
    }

    /// <summary>
    /// Takes only the node path, unlike the other leaf functions that also receive positions. It
    /// returns the stored sequence unchanged.
    /// </summary>
    [System.Serializable]
    internal sealed class ConstantSequenceThunk : FSharpFunc<Semantics.NodePath, StatementEntries>
    {
        public StatementEntries initial;

        internal ConstantSequenceThunk(StatementEntries initial)
        {
            this.initial = initial;
        }

        public override StatementEntries Invoke(Semantics.NodePath ctx)
        {
            return initial;
        }
    }

    /// <summary>
    /// Appends the entries from an identifier to those from a list of identifiers, with the
    /// identifier's entries first. No positions are passed to this shape.
    /// </summary>
    [System.Serializable]
    internal sealed class AppendIdentifierAndNameFolds : OptimizedClosures.FSharpFunc<Semantics.NodePath, Folder.Folded<Syntax.Identifier, StatementEntries>, Folder.Folded<FSharpList<Syntax.Identifier>, StatementEntries>, StatementEntries>
    {
        internal AppendIdentifierAndNameFolds()
        {
        }

        public override StatementEntries Invoke(Semantics.NodePath ctx, Folder.Folded<Syntax.Identifier, StatementEntries> id1acc, Folder.Folded<FSharpList<Syntax.Identifier>, StatementEntries> id2acc)
        {
            return SeqModule.Append<StatementEntry>(id1acc.Result, id2acc.Result);
        }

        internal static readonly AppendIdentifierAndNameFolds Instance = new AppendIdentifierAndNameFolds();
    }

    /// <summary>
    /// Concatenates the entries of two expression children, first then second. Unlike
    /// CombineExpressionAndStatementFolds, this shape has no statement child.
    /// </summary>
    [System.Serializable]
    internal sealed class AppendExpressionFolds : OptimizedClosures.FSharpFunc<Semantics.NodePath, Folder.Folded<Syntax.Expression, StatementEntries>, Folder.Folded<Syntax.Expression, StatementEntries>, Positions, StatementEntries>
    {
        internal AppendExpressionFolds()
        {
        }

        public override StatementEntries Invoke(Semantics.NodePath ctx, Folder.Folded<Syntax.Expression, StatementEntries> e1acc, Folder.Folded<Syntax.Expression, StatementEntries> e2acc, Positions p)
        {
            return SeqModule.Append<StatementEntry>(e1acc.Result, e2acc.Result);
        }

        internal static readonly AppendExpressionFolds Instance = new AppendExpressionFolds();
    }

    /// <summary>
    /// Ignores the identifier and the path and returns the stored sequence. An identifier folded
    /// this way adds nothing beyond that sequence.
    /// </summary>
    [System.Serializable]
    internal sealed class IdentifierIgnoringSequence : OptimizedClosures.FSharpFunc<Semantics.NodePath, Syntax.Identifier, StatementEntries>
    {
        public StatementEntries initial;

        internal IdentifierIgnoringSequence(StatementEntries initial)
        {
            this.initial = initial;
        }

        public override StatementEntries Invoke(Semantics.NodePath ctx, Syntax.Identifier id)
        {
            return initial;
        }
    }

    /// <summary>
    /// Uses the same ordering as AppendIdentifierAndNameFolds, but the second result comes from a
    /// qualified name rather than an identifier list.
    /// </summary>
    [System.Serializable]
    internal sealed class AppendIdentifierAndQualifiedNameFolds : OptimizedClosures.FSharpFunc<Semantics.NodePath, Folder.Folded<Syntax.Identifier, StatementEntries>, Folder.Folded<Syntax.QualifiedName, StatementEntries>, StatementEntries>
    {
        internal AppendIdentifierAndQualifiedNameFolds()
        {
        }

        public override StatementEntries Invoke(Semantics.NodePath ctx, Folder.Folded<Syntax.Identifier, StatementEntries> id1acc, Folder.Folded<Syntax.QualifiedName, StatementEntries> id2acc)
        {
            return SeqModule.Append<StatementEntry>(id1acc.Result, id2acc.Result);
        }

        internal static readonly AppendIdentifierAndQualifiedNameFolds Instance = new AppendIdentifierAndQualifiedNameFolds();
    }

    /// <summary>
    /// Receives a string, a path and positions, none of which reach the result; only the stored
    /// sequence does.
    /// </summary>
    [System.Serializable]
    internal sealed class StringIgnoringSequence : OptimizedClosures.FSharpFunc<Semantics.NodePath, string, Positions, StatementEntries>
    {
        public StatementEntries initial;

        internal StringIgnoringSequence(StatementEntries initial)
        {
            this.initial = initial;
        }

        public override StatementEntries Invoke(Semantics.NodePath ctx, string n, Positions p)
        {
            return initial;
        }
    }
}

}
