/*
 * Classifies identifier usages in parsed procedure code into CodeToken cases for coloring, and
 * provides async entry points that load an object and build its colored spans. ClassifyIdentifier
 * and ClassifyBuiltInCall resolve each usage's declaration through the NodePath and the symbol
 * index, then choose a case: Keyword for break/continue, TableTrigger, SetCurrentKey,
 * TransferFields, ClearRecord, or Identifier as the fallback. ClassifyIntegerArgumentReference can
 * replace an integer first argument with an ObjectReference token. Helpers compute absolute token
 * positions from a shared offset, merge buffered tokens into one span, and extract interned token
 * text. CodeToken is a tagged union whose _tag selects the case.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Syntax;
using Vallavan.Semantics;
using Vallavan.Index.Symbol;
using W = Vallavan.Workspace;
using ProcedureBody = System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class CodeColoring
{
    /// <summary>
    /// Delay defers the work until the async is run, so each run of the returned async executes
    /// LoadObjectComputation anew.
    /// </summary>
    public static FSharpAsync<FSharpResult<LoadedObject, string>> loadObject(WorkspaceSymbolIndex symbols, int objectSymbol)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpResult<LoadedObject, string>>(
            new LoadObjectComputation(symbols, objectSymbol));
    }

    public static CodeSpan[] spansWithin(
        WorkspaceSymbolIndex symbols,
        LoadedObject loaded,
        int start,
        int stop)
    {
        // The pipeline enumerates the loaded AST's procedure bodies and keeps those
        // StatementInRangeFilter accepts for start..stop. It collects each body's spans through
        // SpanCollector, then orders them by the integer key from CodeSpanKeySelector; Seq.sortBy
        // is stable, so spans with equal keys keep their collection order.
        return SeqModule.ToArray(
            SeqModule.SortBy<CodeSpan, int>(CodeSpanKeySelector.Instance,
                SeqModule.Collect<ProcedureBody, IEnumerable<CodeSpan>, CodeSpan>(new SpanCollector(symbols, loaded),
                    SeqModule.Filter<ProcedureBody>(new StatementInRangeFilter(start, stop),
                        procedureBodies(symbols, loaded.ast, loaded.nodePath)))));
    }

    public static FSharpAsync<FSharpResult<ColoredSource, string>> objectSpans(
        WorkspaceSymbolIndex symbols,
        int objectSymbol)
    {
        // Uses the same deferred pattern as loadObject; ColoredSourceLoader runs only when the
        // async starts.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpResult<ColoredSource, string>>(
            new ColoredSourceLoader(symbols, objectSymbol));
    }

    /// <summary>
    /// Returns TableTrigger only when the scope resolves to a table symbol and that table has a
    /// basis object symbol. Otherwise, including when either lookup yields ValueNone, it falls back
    /// to a plain Identifier with the same position and declaration.
    /// </summary>
    internal static CodeToken ClassifyTableTriggerOrIdentifier(
        WorkspaceSymbolIndex index,
        NodePath nodePath,
        Position p,
        Syntax.Identifier usage,
        DeclarationReference search,
        Syntax.BuiltInFunctionDefinition sfd,
        ScopeModule.Scope scope)
    {
        if (scope.TryTableSymbol(index) is { IsValueSome: true } tableSymbol)
        {
            // Both callers check TryOfFunctionName before calling in, so reading Value relies on
            // that precondition.
            var tableTrigger = TableTrigger.TryOfFunctionName(sfd.Name).Value;
            var objectSymbol = index.TryBasisObjectSymbol(tableSymbol.Value);
            if (objectSymbol is {IsValueSome: true })
                return CodeToken.NewTableTrigger(p, usage, search,
                                    nodePath.SeekFunctionTrigger(objectSymbol.Value, tableTrigger, index));
        }
        return CodeToken.NewIdentifier(p, usage, search);
    }

    /// <summary>
    /// Both the name and the covered source length must fit. For example, a usage named "Break"
    /// spanning 10..15 covers 5 characters and matches "break"; the same name over a span of any
    /// other width does not.
    /// </summary>
    internal static bool MatchesKeywordText(Syntax.Identifier usage, Position p, string target)
    {
        return string.Equals(usage.Name, target, StringComparison.OrdinalIgnoreCase) && (p.StopIndex - p.StartIndex) == target.Length;
    }

    internal static CodeToken ClassifyIdentifier(WorkspaceSymbolIndex index, NodePath nodePath, Syntax.Identifier usage)
    {
        var pos = usage.Position;
        DeclarationReference search = nodePath.SemanticsDeclarationOfReference(usage, index);
        // Only break and continue become Keyword tokens. Other keyword references fall through
        // and, since they are not built-in function references, end as Identifier.
        if (search.IsKeywordReference)
            if (MatchesKeywordText(usage, pos, "break") || MatchesKeywordText(usage, pos, "continue"))
                return CodeToken.NewKeyword(pos);

        // A built-in whose name is a table trigger name needs its receiver scope; a missing scope
        // throws instead of guessing a table.
        if (search is DeclarationReference.BuiltInFunctionDeclarationReference { Item1: { } sfd } builtIn
            && TableTrigger.TryOfFunctionName(sfd.Name) is {})
        {
            if (builtIn.Item2 is null)
                throw new Exception("Expected scope to be Some");
            return ClassifyTableTriggerOrIdentifier(index, nodePath, pos, usage, search, sfd, builtIn.Item2.Value);
        }
        return CodeToken.NewIdentifier(pos, usage, search);
    }

    /// <summary>
    /// The result has three states: None when the first argument's scope cannot be found,
    /// Some(ValueNone) when the scope is not a table, and Some(ValueSome symbol) for a table. A
    /// call with no arguments throws, with the declaration printed via %A in the message.
    /// </summary>
    internal static FSharpOption<FSharpValueOption<int>> TryGetArgumentTableSymbol(
        WorkspaceSymbolIndex index,
        NodePath nodePath,
        Expression args,
        DeclarationReference search,
        Unit unitVar0)
    {
        if (SeqModule.TryHead(args.EnumerateArguments()) is not { Value: {} arg })
        {
            var described = PrintfModule.PrintFormatToStringThen<FSharpFunc<DeclarationReference, string>>(
                new PrintfFormat<FSharpFunc<DeclarationReference, string>, Unit, string, string, DeclarationReference>("%A")).Invoke(search);
            throw new Exception("Syntax error: Expected an argument: " + described);
        }

        switch (nodePath.TryScopeOfArgument(arg, index))
        {
            case FSharpOption<ScopeModule.Scope> { Value: { } scope }:
                return FSharpOption<FSharpValueOption<int>>.Some(scope.TryTableSymbol(index));
            default:
                return null;
        }
    }

    /// <summary>
    /// The checks run in a fixed order. A built-in without a receiver scope can only become
    /// ClearRecord. Otherwise SETCURRENTKEY, TRANSFERFIELDS and then table trigger names are
    /// tested, and everything else is an Identifier.
    /// </summary>
    internal static CodeToken ClassifyBuiltInCall(WorkspaceSymbolIndex index, NodePath nodePath, Syntax.Identifier usage, Expression args)
    {
        var pos = usage.Position;
        DeclarationReference search = nodePath.SemanticsDeclarationOfReference(usage, index);
        if (search is DeclarationReference.BuiltInFunctionDeclarationReference builtIn)
        {
            var name = builtIn.Item1.Name;
            if (builtIn.Item2 is null)
            {
                // Because && short-circuits, TryGetArgumentTableSymbol, which throws on an empty
                // argument list, is only reached for CLEAR. Only a table-typed first argument
                // yields ClearRecord.
                if (string.Equals(name, "CLEAR", StringComparison.OrdinalIgnoreCase)
                    && TryGetArgumentTableSymbol(index, nodePath, args, search, null) is { Value.IsValueSome: true })
                    return CodeToken.NewClearRecord(pos, usage, search);
                return CodeToken.NewIdentifier(pos, usage, search);
            }

            if (string.Equals(name, "SETCURRENTKEY", StringComparison.OrdinalIgnoreCase))
            {
                // Only the first simple argument is passed to SeekSetCurrentKey, as an F# list of
                // at most one element.
                if (builtIn.Item2.Value.TryTableSymbol(index) is {IsValueSome: true } tableSymbol)
                    return CodeToken.NewSetCurrentKey(pos, usage, search,
                        nodePath.SeekSetCurrentKey(tableSymbol.Value, SeqModule.ToList(SeqModule.Truncate(1, args.EnumerateSimpleArguments())), index));
                return CodeToken.NewIdentifier(pos, usage, search);
            }

            if (string.Equals(name, "TRANSFERFIELDS", StringComparison.OrdinalIgnoreCase))
            {
                // TRANSFERFIELDS always yields a TransferFields token. Its fourth item is the
                // argument table's qualified object reference, or None when the argument's scope
                // or table cannot be resolved.
                var argumentTable = TryGetArgumentTableSymbol(index, nodePath, args, search, null);
                return CodeToken.NewTransferFields(pos, usage, search,
                    argumentTable is { Value: { IsValueSome: true, Value: var sym } }
                        ? FSharpOption<W.QualifiedObjectReference>.Some(index.Object(sym).QualifiedNameReference)
                        : null);
            }

            // Item2 is non-null here because the null case already returned above.
            if (TableTrigger.TryOfFunctionName(name) is {})
                return ClassifyTableTriggerOrIdentifier(index, nodePath, pos, usage, search, builtIn.Item1, builtIn.Item2.Value);
        }
        return CodeToken.NewIdentifier(pos, usage, search);
    }

    internal static IEnumerable<CodeToken> ClassifyIntegerArgumentReference(
        WorkspaceSymbolIndex index,
        NodePath ctx,
        int n,
        Position p,
        IEnumerable<CodeToken> numeric,
        Unit unitVar)
    {
        // The cast requires ctx to be a CallStep and throws otherwise.
        var cex = ((NodePath.CallStep)ctx).Item.Node;
        // All conditions must hold: the call's first argument is an integer literal equal to n,
        // that literal starts where p starts, and the function resolves to a built-in with a
        // scope. For example, n = 18 at StartIndex 40 proceeds only if the first argument is the
        // literal 18 whose first position starts at 40.
        if (SeqModule.TryHead<Expression>(cex.Arguments) is { Value: Expression.Integer { Item: var (n0, ps) } }
            && n0 == n
            && SeqModule.TryHead(ps) is { Value: var firstPos }
            && firstPos.StartIndex == p.StartIndex
            && ctx.Up.SemanticsDeclarationOfReference(cex.Function, index) is DeclarationReference.BuiltInFunctionDeclarationReference {Item2: { } funScope})
        {
            // With a reified object type and n > 0, the number is treated as an object id. A
            // failed id lookup returns an empty sequence, which drops the numeric token; n = 0
            // keeps the numeric tokens.
            if (funScope.Value.FindReifiedObjectTypeRef() is { IsValueSome: true } reified && n > 0)
            {
                if (reified.Value.Item1.TryGetObjectIdReference(n) is {IsValueSome: true, Value: var objectReference })
                {
                    var objectSymbol = index.TryObjectSymbol(ctx.ObjectSymbol, objectReference);
                    // The declaration is present only when the object symbol resolves; the token
                    // still carries the raw reference either way.
                    var declaration = objectSymbol.IsValueSome
                        ? FSharpValueOption<DeclarationReference>.NewValueSome(
                            DeclarationReference.NewObjectReference(new W.QualifiedObjectReference(index.ModuleId(objectSymbol.Value), objectReference)))
                        : FSharpValueOption<DeclarationReference>.ValueNone;
                    return SeqModule.Singleton(CodeToken.NewObjectReference(p, objectReference, objectSymbol, declaration));
                }
                return SeqModule.Empty<CodeToken>();
            }
        }
        return numeric;
    }

    /// <summary>
    /// Relative offsets become absolute indices: with offset 100, a range start of 8, startOffset 2
    /// and stopOffset 5, the result spans 110..113. The column is always 0, and offset is read at
    /// the time of the call.
    /// </summary>
    internal static Position CreateTokenPosition(
        Vallavan.Basis.LineTokenInfo token,
        FSharpRef<int> offset,
        int startOffset,
        int stopOffset)
        => new Position(
            token.LineNo,
            0,
            offset.contents + token.Range.StartIndex + startOffset,
            offset.contents + token.Range.StartIndex + stopOffset);

    internal static IEnumerable<CodeToken> CreateTokenSequenceFromText(
        FSharpRef<int> offset,
        string text)
    {
        // The sequence starts from default range and line-token values, which LineTokenSequence
        // replaces as it advances.
        var nextPos = default(Vallavan.Basis.StringRange);
        var step = default(Vallavan.Basis.LineTokenInfo);
        return new LineTokenSequence(offset, text, nextPos, step, null, nextPos, null, 0, null);
    }

    internal static IEnumerable<CodeToken> CreateTokenSequenceFromSource(
        string source,
        FSharpRef<int> offset,
        int nextPos)
    {
        return new SourceSliceTokenSequence(source, offset, nextPos, null, 0, null);
    }

    /// <summary>
    /// Scans at most indent characters from startIndex and returns the relative index of the first
    /// character that is not whitespace or is '\n'. For example, "  x" with indent 4 and startIndex
    /// 0 gives ValueSome 2. It returns ValueNone when every scanned character is non-newline
    /// whitespace, and startIndex plus the scanned count must stay inside source.
    /// </summary>
    internal static FSharpValueOption<int> FindFirstNonWhitespace(string source, int indent, int startIndex)
    {
        var indentEditor = FSharpValueOption<int>.ValueNone;
        int i = 0;
        while (i < indent && indentEditor is {IsValueNone: true})
        {
            var ch = source[startIndex + i];
            if (!(char.IsWhiteSpace(ch) && ch != '\n'))
                indentEditor = FSharpValueOption<int>.NewValueSome(i);
            ++i;
        }
        return indentEditor;
    }

    /// <summary>
    /// The buffer must be non-empty, since buffer[0] throws on an empty list. The merged span runs
    /// from the first token's start to the last token's stop on the first token's line; tokens at
    /// 10..14 and 15..20 give 10..20. The driving token wins if one is set, otherwise the last
    /// token is used.
    /// </summary>
    internal static CodeToken FlushBufferedToken(List<CodeToken> buffer, FSharpRef<FSharpValueOption<CodeToken>> driving, Unit unitVar0)
    {
        var first = buffer[0];
        var last = buffer[^1];
        var p = new Position(
            first.Position.Line,
            0,
            first.Position.StartIndex,
            last.Position.StopIndex);

        buffer.Clear();
        var result = (driving.contents.IsValueSome ? driving.contents.Value : last).WithPosition(p);
        // Resetting driving and clearing the buffer lets the next group start fresh.
        driving.contents = FSharpValueOption<CodeToken>.ValueNone;
        return result;
    }

    internal static string ExtractTokenText(string source, CodeToken token, Unit unitVar0)
    {
        var pos = token.Position;
        // A reversed position throws, with the token printed via %A in the message.
        if (pos.StopIndex < pos.StartIndex)
        {
            var err = "Position mismatch - stop < start: " + PrintfModule.PrintFormatToStringThen<FSharpFunc<CodeToken, string>>(
                new PrintfFormat<FSharpFunc<CodeToken, string>, Unit, string, string, CodeToken>("%A")).Invoke(token);
            throw new Exception(err);
        }
        // Interning makes repeated token texts share one string instance; a span of 4..9 yields 5
        // characters.
        return string.Intern(source.Substring(pos.StartIndex, pos.StopIndex - pos.StartIndex));
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [NoEquality]
    [NoComparison]
    [RequireQualifiedAccess]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class CodeToken
    {
        /// <summary>
        /// The case number, matching the UnionCase index on each factory; the Is* properties
        /// compare Tag against 0 through 5.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes |
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(CodeToken))]
        [DebuggerNonUserCode]
        internal CodeToken(int _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// Keyword carries only its position, with no identifier or declaration.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        public static CodeToken NewKeyword(Position item) => new CodeToken.Keyword(item);

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsKeyword
        {
            [DebuggerNonUserCode]
            get => Tag == 0;
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode]
        public static CodeToken NewIdentifier(
            Position item1,
            Syntax.Identifier item2,
            DeclarationReference item3)
            => new CodeToken.Identifier(item1, item2, item3);

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsIdentifier
        {
            [DebuggerNonUserCode]
            get => Tag == 1;
        }

        /// <summary>
        /// The second DeclarationReference is the key declaration found by SeekSetCurrentKey.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        [DebuggerNonUserCode]
        public static CodeToken NewSetCurrentKey(
            Position item1,
            Syntax.Identifier item2,
            DeclarationReference item3,
            DeclarationReference item4)
            => new CodeToken.SetCurrentKey(item1, item2, item3, item4);

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsSetCurrentKey
        {
            [DebuggerNonUserCode]
            get => Tag == 2;
        }

        /// <summary>
        /// The fourth item is None when the argument's table object could not be resolved.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        [DebuggerNonUserCode]
        public static CodeToken NewTransferFields(
            Position item1,
            Syntax.Identifier item2,
            DeclarationReference item3,
            FSharpOption<W.QualifiedObjectReference> item4)
            => new CodeToken.TransferFields(item1, item2, item3, item4);

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsTransferFields
        {
            [DebuggerNonUserCode]
            get => Tag == 3;
        }

        /// <summary>
        /// Produced only for CLEAR on a table-typed first argument when the built-in has no
        /// receiver scope.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        [DebuggerNonUserCode]
        public static CodeToken NewClearRecord(
            Position item1,
            Syntax.Identifier item2,
            DeclarationReference item3)
            => new CodeToken.ClearRecord(item1, item2, item3);

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsClearRecord
        {
            [DebuggerNonUserCode]
            get => Tag == 4;
        }

        /// <summary>
        /// The fourth item is the trigger declaration found by SeekFunctionTrigger on the table's
        /// basis object.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
        [DebuggerNonUserCode]
        public static CodeToken NewTableTrigger(
            Position item1,
            Syntax.Identifier item2,
            DeclarationReference item3,
            DeclarationReference item4)
            => new CodeToken.TableTrigger(item1, item2, item3, item4);
    }
}
