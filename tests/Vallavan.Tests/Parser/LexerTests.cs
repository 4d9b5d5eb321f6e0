using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.ALParser;
using Vallavan.ALParser.Common;
using Vallavan.Syntax;

namespace Vallavan.Tests.Parser;

/// <summary>The lexer rules the parse rests on, seen through AlParser.</summary>
public class LexerTests
{
    private static ParseResult Parse(string source, params string[] symbols) =>
        AlParser.Parse(source, FSharpOption<string>.None, FSharpOption<int>.None,
            new ParserHelper.AlParseState(0, SetModule.OfArray(symbols.Select(PreprocessorSymbol.NewName).ToArray())));

    [Fact]
    public void LiteralsAndQuotedIdentifiersLex()
    {
        Assert.Equal("20240131D", Assert.IsType<Expression.Date>(AlParser.ParseExpression("20240131D", 0)).Item.Item1);
        Assert.Equal("120000T", Assert.IsType<Expression.Time>(AlParser.ParseExpression("120000T", 0)).Item.Item1);
        Assert.Equal("0DT", Assert.IsType<Expression.DateTime>(AlParser.ParseExpression("0DT", 0)).Item.Item1);
        Assert.Equal("1.5", Assert.IsType<Expression.Real>(AlParser.ParseExpression("1.5", 0)).Item.Item1);
        // "1..10" is a range of two integers, not a decimal.
        var range = Assert.IsType<Expression.BinaryOp>(Assert.IsType<Expression.In>(AlParser.ParseExpression("i in [1..10]", 0)).Item.Item2);
        Assert.Equal((1, BinaryOperator.BinaryRange, 10), (((Expression.Integer)range.Item.Item1).Item.Item1, range.Item.Item2, ((Expression.Integer)range.Item.Item3).Item.Item1));
        Assert.Equal("It's", Assert.IsType<Expression.String>(AlParser.ParseExpression("'It''s'", 0)).Item.Item1);
        Assert.Equal("a\nb", Assert.IsType<Expression.String>(AlParser.ParseExpression("@'a\nb'", 0)).Item.Item1);
        // A quoted name loses its quotes; its position spans them.
        var member = Assert.IsType<Expression.BinaryOp>(AlParser.ParseExpression("Rec.\"Sales Header\"", 0));
        var name = Assert.IsType<Expression.Identifier>(member.Item.Item3).Item;
        Assert.Equal(("Sales Header", 4, 17), (name.Name, name.Position.StartIndex, name.Position.StopIndex));
    }

    private const string Conditional = """
        codeunit 1 C
        {
            #region Setup
            trigger OnRun()
            begin
        #if CLOUD
                x := 1;
        #else
                ))) no AL at all
        #endif
        #pragma warning disable AA0001
            end;
            #endregion
        }
        """;

    [Fact]
    public void InactiveDirectiveBranchesAreSkipped()
    {
        var defined = Assert.IsType<ParseResult.Success>(Parse(Conditional, "CLOUD")).Item;
        Assert.Equal(6, defined.CompilerDirectives.Length);
        var skipped = Assert.Single(defined.SkippedCode).Item;
        Assert.Equal("))) no AL at all", Conditional.Substring(skipped.StartOffset, skipped.EndOffset - skipped.StartOffset).Trim());
        // Without the symbol the #if branch is left out and the other one does not parse.
        var failure = Assert.IsType<ParseResult.Failure>(Parse(Conditional));
        Assert.Equal(Conditional.IndexOf(")))"), failure.Item.Position());
    }

    [Fact]
    public void TextThatStartsNoTokenFailsAtItsOffset()
    {
        const string source = "codeunit 1 C\n{\n    trigger OnRun()\n    begin\n        x := $;\n    end;\n}\n";
        var failure = Assert.IsType<ParseResult.Failure>(Parse(source));
        Assert.Equal(source.IndexOf('$'), failure.Item.Diagnostic().Offset);
        Assert.Equal("$", failure.Item.Fragment());
        // A quote left open fails on its own line, not at a quote lines further on.
        const string open = "codeunit 1 C\n{\n    trigger OnRun()\n    begin\n        Message('Hello);\n        Message('World');\n    end;\n}\n";
        Assert.Equal(open.IndexOf("'Hello"), Assert.IsType<ParseResult.Failure>(Parse(open)).Item.Diagnostic().Offset);
        string name = open.Replace("'Hello);", "\"No.;");
        Assert.Equal(name.IndexOf('"'), Assert.IsType<ParseResult.Failure>(Parse(name)).Item.Diagnostic().Offset);
    }
}
