/*
 * Checks that LexicalColoring.ofText turns AL text into spans with zero-based line, column, length
 * and kind. The text mixes \r\n and \n line ends, a trailing comment, a doubled quote, an inactive
 * #if block, a data type and s::Open.
 */
using Vallavan.Services.WorkspaceQuery;

namespace Vallavan.Tests.WorkspaceQuery;

public class LexicalColoringTests
{
    [Fact]
    public void Snippet_spans_carry_kind_line_and_column()
    {
        var text = "if Qty > 10 then // more\r\n    Msg := 'It''s';\n#if CLEAN\nold;\n#endif\nx: Integer; s::Open";
        var spans = LexicalColoring.ofText(text)
            .Select(s => (s.Line, s.Column, s.Length, s.Kind)).ToList();

        Assert.Contains((0, 0, 2, CodeKind.Keyword), spans);
        Assert.Contains((0, 7, 1, CodeKind.SymbolOperator), spans);
        Assert.Contains((0, 9, 2, CodeKind.NumericLiteral), spans);
        Assert.Contains((0, 17, 7, CodeKind.Comment), spans);  // "\r" not in the span
        Assert.Contains((1, 8, 2, CodeKind.AssignOperator), spans);
        // 'It''s' spans 7 characters, both outer quotes and the doubled quote included, so the
        // escape stays inside one text literal.
        Assert.Contains((1, 11, 7, CodeKind.TextLiteral), spans);
        Assert.Contains((2, 0, 9, CodeKind.Keyword), spans);   // #if: CLEAN is not defined,
        Assert.Contains((3, 0, 4, CodeKind.Comment), spans);   // so the code under it is left out
        Assert.Contains((5, 3, 7, CodeKind.DataType), spans);  // from KeywordTables
        // Only "Open" after s:: is the enum literal, at column 15 with length 4.
        Assert.Contains((5, 15, 4, CodeKind.EnumLiteral), spans);
        Assert.DoesNotContain(spans, s => s.Kind == CodeKind.SyntaxError);
    }
}
