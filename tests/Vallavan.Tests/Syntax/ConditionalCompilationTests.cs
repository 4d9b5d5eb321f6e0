/*
 * Drives the AL preprocessor state by hand, feeding directive lines with their offsets as the
 * lexer would, and checks which stretches are skipped. Each step returns a new
 * PrecompilationState, while the parse state collects skipped ranges, defined symbols and every
 * directive seen. Offsets must increase from call to call, because a skipped range runs from the
 * end of the directive that opens the skip to the start of the one that ends it.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using LexPosition = FSharp.Text.Lexing.Position;

namespace Vallavan.Tests.Syntax;

public class ConditionalCompilationTests
{
    /// <summary>Feeds a directive line at [start, end) to the state the way the lexer does.</summary>
    private static PrecompilationState Step(ParserHelper.AlParseState state, PrecompilationState current, string line, int start, int end) =>
        state.CompilerDirectiveTransition(CompilerDirectiveParser.Parse(line, new CompilationUnitPosition(start, end)), current,
            FSharpValueOption<LexPosition>.NewValueSome(new LexPosition(start)), FSharpValueOption<LexPosition>.NewValueSome(new LexPosition(end)));

    private static FSharpSet<PreprocessorSymbol> Symbols(params string[] names) =>
        SetModule.OfArray(System.Array.ConvertAll(names, PreprocessorSymbol.NewName));

    [Fact]
    public void UndefinedBranchIsSkippedAndTheElseBranchCompiled()
    {
        var state = ParserHelper.AlParseState.ObjectConditionalState(1, Symbols("CLOUD"), FSharpList<CompilerDirective>.Empty);
        // ONPREM is not defined, so the condition is false and skipping starts after this
        // directive, at offset 34.
        var s = Step(state, PrecompilationState.Initial, "#if ONPREM and not CLOUD", 10, 34);
        Assert.True(s.IsSkipping);
        // A directive in skipped code changes nothing: the nested #if stays off and #define is ignored.
        s = Step(state, s, "#if CLOUD", 50, 59);
        s = Step(state, s, "#define ONPREM", 60, 74);
        s = Step(state, s, "#endif", 75, 81);
        Assert.True(s.IsSkipping);
        s = Step(state, s, "#else", 90, 95);
        Assert.False(s.IsSkipping);
        s = Step(state, s, "#endif", 120, 126);
        Assert.False(s.IsSkipping);
        var skipped = Assert.Single(state.SkippedCode);
        // The skipped range runs from the end of the first #if (34) to the start of #else (90);
        // the nested directives inside it do not split the range.
        Assert.Equal((34, 90), (skipped.Item.StartOffset, skipped.Item.EndOffset));
        Assert.False(state.preprocessorSymbols.Contains(PreprocessorSymbol.NewName("ONPREM")));
        // All six directive lines are recorded, including the ones in skipped code.
        Assert.Equal(6, state.CompilerDirectives.Length);
    }

    [Fact]
    public void ElifTakesTheFirstTrueBranchOnly()
    {
        var state = ParserHelper.AlParseState.ObjectConditionalState(1, Symbols(), ListModule.OfArray(new[]
        {
            CompilerDirective.NewPreprocessorDefine(PreprocessorSymbol.NewName("A"), new CompilationUnitPosition(0, 9)),
        }));
        // A is defined through the directive list given to the state, so this branch compiles and
        // every later branch of the same #if is skipped.
        var s = Step(state, PrecompilationState.Initial, "#if (B or A) // either", 0, 22);
        Assert.False(s.IsSkipping);
        s = Step(state, s, "#elif A", 30, 37);
        Assert.True(s.IsSkipping);
        s = Step(state, s, "#else", 40, 45);
        Assert.True(s.IsSkipping);
        s = Step(state, s, "#endif", 50, 56);
        Assert.False(s.IsSkipping);
        // Whitespace before the directive is allowed, and the region name is kept as written.
        Assert.Equal(CompilerDirective.NewPreprocessorRegion("Helpers", new CompilationUnitPosition(1, 2)), CompilerDirectiveParser.Parse("  #region Helpers", new CompilationUnitPosition(1, 2)));
        // An unknown directive keyword throws FormatException rather than producing a directive.
        Assert.Throws<System.FormatException>(() => CompilerDirectiveParser.Parse("#iff A", new CompilationUnitPosition(0, 6)));
    }
}
