/*
 * Defines stateless function objects that a fold over query syntax calls at each node kind. Each
 * one builds that node's result from the Result values its children have already folded. Every
 * result is a sequence of pairs: a NodePath, and a triple of an optional VariableDeclarations, a
 * Statement and an ImmutableArray of Position. Selectors hand one child's sequence through
 * unchanged, while appenders join two or three sequences with Seq.append, keeping the order in
 * which the children are passed. Each object derives from the F# OptimizedClosures base for its
 * arity, so the fold can call the multi-argument Invoke directly instead of applying curried
 * arguments one at a time.
 */
namespace Vallavan.Services.WorkspaceQuery;

using Vallavan.Semantics;
using Vallavan.Syntax;

public static partial class CodeColoring
{
    /// <summary>
    /// Handles a filter-expression node that has a single folded child by returning that child's
    /// sequence as is. The ctx path is received but never read, so where the node sits in the tree
    /// does not change the result.
    /// </summary>
    [System.Serializable]
    internal sealed class FilterExpressionSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        Vallavan.Semantics.NodePath,
        Vallavan.Folder.Folded<Vallavan.Syntax.FilterExpression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>,
        System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        /// <summary>
        /// The constructor is internal and does nothing. Code outside the assembly cannot create
        /// copies, and the shared Instance below is the one the fold is expected to use.
        /// DebuggerNonUserCode makes the debugger step over it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal FilterExpressionSelector() { }
        /// <summary>
        /// Takes two arguments, ctx and feacc, matching the two-argument OptimizedClosures base, so
        /// a curried call with both arguments reaches this override directly.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(
            Vallavan.Semantics.NodePath ctx,
            Vallavan.Folder.Folded<Vallavan.Syntax.FilterExpression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> feacc)
        {
            // Passes the child's sequence through by reference. A caller that enumerates the
            // result enumerates the child's own sequence, including any deferred work it holds.
            return feacc.Result;
        }

        /// <summary>
        /// The class has no fields, so one shared instance can serve every fold and every call. The
        /// type's static initializer creates it, and nothing replaces it afterwards.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.FilterExpressionSelector Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.FilterExpressionSelector();
    }


    /// <summary>
    /// Handles an expression node with one folded child: the node adds no entries of its own and
    /// its children's results go upward unchanged. Unlike FilterExpressionSelector, it works on
    /// Folded values of Expression rather than FilterExpression.
    /// </summary>
    [System.Serializable]
    internal sealed class ExpressionSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        Vallavan.Semantics.NodePath,
        Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>,
        System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        /// <summary>
        /// Internal and empty like every other constructor here. Use Instance rather than creating
        /// new copies, since the object holds no state that would make copies differ.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal ExpressionSelector() { }
        /// <summary>
        /// The leading underscore on _ctx marks it as deliberately unused. The result depends only
        /// on eacc.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(
            Vallavan.Semantics.NodePath _ctx,
            Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> eacc)
        {
            // Returns the child's sequence without copying or enumerating it, so this step costs
            // the same no matter how many entries the child produced.
            return eacc.Result;
        }

        /// <summary>
        /// Single shared instance, created once when the type's static state is first initialized.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.ExpressionSelector Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.ExpressionSelector();
    }


    /// <summary>
    /// Handles an expression that pairs an operator string with one operand. The operator text is
    /// dropped, and only the operand's folded sequence becomes the result. With operator "not" and
    /// an operand whose sequence holds two entries, the result is those same two entries.
    /// </summary>
    [System.Serializable]
    internal sealed class OperatorExpressionSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        Vallavan.Semantics.NodePath,
        string,
        Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>,
        System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        /// <summary>
        /// Internal, empty constructor; the shared Instance is the intended way to reach this
        /// object.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal OperatorExpressionSelector() { }
        /// <summary>
        /// Three arguments, so it matches the three-argument OptimizedClosures base. _ctx and _op
        /// are both ignored.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(
            Vallavan.Semantics.NodePath _ctx,
            string _op,
            Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> eacc)
        {
            // Only the operand's Result is returned, so the operator string never affects which
            // entries are reported.
            return eacc.Result;
        }

        /// <summary>
        /// The class keeps no per-call state, so one instance can be reused across all folds.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.OperatorExpressionSelector Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.OperatorExpressionSelector();
    }


    /// <summary>
    /// Has the same shape as ExpressionSelector: it takes a node path and one folded Expression and
    /// returns that child's sequence. It is a separate singleton, so the fold can plug it into a
    /// different node case while the passing-through behaviour stays the same.
    /// </summary>
    [System.Serializable]
    internal sealed class ExpressionResultPicker : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        Vallavan.Semantics.NodePath,
        Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>,
        System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        /// <summary>
        /// Internal, empty constructor; the object is reached through Instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal ExpressionResultPicker() { }
        /// <summary>
        /// _ctx is unused. The output is exactly eacc.Result.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(
            Vallavan.Semantics.NodePath _ctx,
            Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> eacc)
        {
            // Returns the child's sequence unchanged. An empty child sequence therefore gives an
            // empty result for this node.
            return eacc.Result;
        }

        /// <summary>
        /// Shared singleton for this picker.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.ExpressionResultPicker Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.ExpressionResultPicker();
    }


    /// <summary>
    /// Handles a binary expression. The result is the left operand's entries followed by the right
    /// operand's entries, and the operator between them is ignored.
    /// </summary>
    [System.Serializable]
    internal sealed class ExpressionBinaryAppender : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        Vallavan.Semantics.NodePath,
        Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>,
        string,
        Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>,
        System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        /// <summary>
        /// Internal, empty constructor; use Instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal ExpressionBinaryAppender() { }
        /// <summary>
        /// Four arguments match the four-argument OptimizedClosures base. The left child comes
        /// before the operator and the right child after it, so swapping fe1acc and fe2acc at a
        /// call site would reverse the output order.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(
            Vallavan.Semantics.NodePath _ctx,
            Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> fe1acc,
            string _op,
            Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> fe2acc)
        {
            // Seq.append is lazy: neither sequence is enumerated here, and each enumeration of the
            // result walks the left sequence and then the right one again. If the left yields L1,
            // L2 and the right yields R1, the result yields L1, L2, R1. If either side is empty,
            // the result is just the other side.
            return Microsoft.FSharp.Collections.SeqModule.Append<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>(fe1acc.Result, fe2acc.Result);
        }

        /// <summary>
        /// Shared singleton. Because the class has no fields, the same object can serve every
        /// binary expression in every fold.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.ExpressionBinaryAppender Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.ExpressionBinaryAppender();
    }


    /// <summary>
    /// Does for binary filter expressions what ExpressionBinaryAppender does for expressions. It
    /// concatenates the folded sequences of the two filter operands in source order and ignores the
    /// operator.
    /// </summary>
    [System.Serializable]
    internal sealed class FilterExpressionBinaryAppender : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        Vallavan.Semantics.NodePath,
        Vallavan.Folder.Folded<Vallavan.Syntax.FilterExpression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>,
        string,
        Vallavan.Folder.Folded<Vallavan.Syntax.FilterExpression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>,
        System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        /// <summary>
        /// Internal, empty constructor; the object is reached through Instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal FilterExpressionBinaryAppender() { }
        /// <summary>
        /// Takes the left operand, the operator string and the right operand, in that order. ctx
        /// and op are not read.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(
            Vallavan.Semantics.NodePath _ctx,
            Vallavan.Folder.Folded<Vallavan.Syntax.FilterExpression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> fe1acc,
            string _op,
            Vallavan.Folder.Folded<Vallavan.Syntax.FilterExpression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> fe2acc)
        {
            // Lazily appends the right operand's entries after the left's. With left L1 and right
            // R1, R2, enumeration gives L1, R1, R2. Nothing is materialised, so the cost falls on
            // whoever enumerates the result.
            return Microsoft.FSharp.Collections.SeqModule.Append<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>(fe1acc.Result, fe2acc.Result);
        }

        /// <summary>
        /// Shared singleton for binary filter expressions.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.FilterExpressionBinaryAppender Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.FilterExpressionBinaryAppender();
    }


    /// <summary>
    /// Handles a field filter that has an identifier and an optional FieldFilterExpressionExtra.
    /// Only the identifier's folded sequence is returned.
    /// </summary>
    [System.Serializable]
    internal sealed class FieldIdentifierSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        Vallavan.Semantics.NodePath,
        Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>,
        Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.FieldFilterExpressionExtra>,
        System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        /// <summary>
        /// Internal, empty constructor; use Instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal FieldIdentifierSelector() { }
        /// <summary>
        /// extraOpt may be Some or None, and the result is the same either way, because only
        /// fieldacc is read.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(
            Vallavan.Semantics.NodePath ctx,
            Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> fieldacc,
            Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.FieldFilterExpressionExtra> extraOpt)
        {
            // Returns the identifier's sequence as is. Entries that the extra part might carry are
            // not included in this node's result.
            return fieldacc.Result;
        }

        /// <summary>
        /// Shared singleton for field filters.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.FieldIdentifierSelector Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.FieldIdentifierSelector();
    }


    /// <summary>
    /// Joins two folded identifiers in order: first diacc, then fieldacc. This is how a two-part
    /// identifier reports the entries from both of its parts.
    /// </summary>
    [System.Serializable]
    internal sealed class IdentifierSequenceAppender : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        Vallavan.Semantics.NodePath,
        Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>,
        Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>,
        System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        /// <summary>
        /// Internal, empty constructor; the object is reached through Instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal IdentifierSequenceAppender() { }
        /// <summary>
        /// ctx is received but not used. Argument order decides output order, so diacc's entries
        /// always come first.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(
            Vallavan.Semantics.NodePath ctx,
            Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> diacc,
            Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> fieldacc)
        {
            // A lazy append. If diacc yields D1 and fieldacc yields F1, F2, the result yields D1,
            // F1, F2 each time it is enumerated.
            return Microsoft.FSharp.Collections.SeqModule.Append<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>(diacc.Result, fieldacc.Result);
        }

        /// <summary>
        /// Shared singleton for identifier pairs.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierSequenceAppender Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierSequenceAppender();
    }


    /// <summary>
    /// Builds the result for a calc node: the entries captured at construction come first, then
    /// those of the destination name, then those of the condition list. It has no shared Instance,
    /// because each object carries its own initial sequence.
    /// </summary>
    [System.Serializable]
    internal sealed class CalcDestinationConditionsBuilder : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        Vallavan.Semantics.NodePath,
        Vallavan.Syntax.CalcMethod,
        bool,
        Vallavan.Folder.Folded<Vallavan.Syntax.QualifiedName, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>,
        Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Condition>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>,
        System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        /// <summary>
        /// Holds the sequence that leads every result this object returns. The constructor sets it,
        /// and Invoke reads it on each call. Hidden from debugger views by the DebuggerBrowsable
        /// attribute.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial;

        /// <summary>
        /// Stores the given sequence without copying or enumerating it. If the sequence is lazy,
        /// its work runs only when a returned result is enumerated, and it runs again on each
        /// enumeration.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal CalcDestinationConditionsBuilder(System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial)
            => this.initial = initial;

        /// <summary>
        /// Five arguments match the five-argument OptimizedClosures base. The CalcMethod cm and the
        /// neg flag are accepted but not read, so neither changes the output.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(
            Vallavan.Semantics.NodePath ctx,
            Vallavan.Syntax.CalcMethod cm,
            bool neg,
            Vallavan.Folder.Folded<Vallavan.Syntax.QualifiedName, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> destinationacc,
            Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Condition>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> conditionsacc)
        {
            // The inner append puts initial before the destination's entries, and the outer append
            // adds the conditions after both. With initial I1, destination D1 and conditions C1,
            // C2, the result yields I1, D1, C1, C2. The field is read when Invoke runs, so a
            // result already returned keeps the sequence that was current at that moment.
            return Microsoft.FSharp.Collections.SeqModule.Append<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>(
                Microsoft.FSharp.Collections.SeqModule.Append<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>(this.initial, destinationacc.Result),
                conditionsacc.Result);
        }
    }


    /// <summary>
    /// Handles a list of order-by expressions written as a head and a tail. The head's folded
    /// entries are joined with the entries already folded for the rest of the list.
    /// </summary>
    [System.Serializable]
    internal sealed class OrderByExpressionSequenceAppender : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        Vallavan.Semantics.NodePath,
        Vallavan.Folder.Folded<Vallavan.Syntax.OrderByExpression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>,
        Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.OrderByExpression>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>,
        System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        /// <summary>
        /// Internal, empty constructor; the object is reached through Instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal OrderByExpressionSequenceAppender() { }
        /// <summary>
        /// cacc is the folded head item and csacc the folded remainder. Putting cacc first keeps
        /// the entries in list order as the fold works through the list.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(
            Vallavan.Semantics.NodePath ctx,
            Vallavan.Folder.Folded<Vallavan.Syntax.OrderByExpression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> cacc,
            Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.OrderByExpression>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> csacc)
        {
            // A lazy append of head then tail. For a list of three items whose entries are A, B
            // and C, the nested appends give A, B, C. An empty tail sequence leaves just the
            // head's entries.
            return Microsoft.FSharp.Collections.SeqModule.Append<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>(cacc.Result, csacc.Result);
        }

        /// <summary>
        /// Shared singleton for order-by lists.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.OrderByExpressionSequenceAppender Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.OrderByExpressionSequenceAppender();
    }


    /// <summary>
    /// Handles a sort clause with a SortDirection and a list of field identifiers. The direction is
    /// ignored, and only the fields' folded sequence is returned.
    /// </summary>
    [System.Serializable]
    internal sealed class SortFieldSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        Vallavan.Semantics.NodePath,
        Vallavan.Syntax.SortDirection,
        Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>,
        System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        /// <summary>
        /// Internal, empty constructor; use Instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal SortFieldSelector() { }
        /// <summary>
        /// sd is never read, so ascending and descending clauses over the same fields give the same
        /// result.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(
            Vallavan.Semantics.NodePath ctx,
            Vallavan.Syntax.SortDirection sd,
            Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> fieldsacc)
        {
            // Returns the fields' sequence unchanged. An empty field list gives whatever that
            // list's Result is, with no added entries.
            return fieldsacc.Result;
        }

        /// <summary>
        /// Shared singleton for sort clauses.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.SortFieldSelector Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.SortFieldSelector();
    }


    [System.Serializable]
    internal sealed partial class ConcatFieldsAndConditions : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        Vallavan.Semantics.NodePath,
        Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>,
        Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.SortDirection>,
        Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Condition>, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>,
        System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
        /// <summary>
        /// An empty, internal constructor marked DebuggerNonUserCode, like the other function
        /// objects here. It takes no arguments, so creating this object needs no captured sequence,
        /// unlike CalcDestinationConditionsBuilder.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal ConcatFieldsAndConditions() { }
    }
}
