using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.ALParser;
using Vallavan.ALParser.Common;
using Vallavan.Syntax;

namespace Vallavan.Tests.Parser;

/// <summary>AL source through the program's own entry, AlParser (lexer, LALR tables, reduction actions).</summary>
public class AlParserTests
{
    private static ParseResult Parse(string source, params string[] symbols) =>
        AlParser.Parse(source, FSharpOption<string>.Some("test.al"), FSharpOption<int>.None,
            new ParserHelper.AlParseState(0, SetModule.OfArray(symbols.Select(PreprocessorSymbol.NewName).ToArray())));

    private static ParsedCompilationUnit Unit(string source, params string[] symbols)
    {
        var result = Parse(source, symbols);
        if (result is ParseResult.Failure failure)
            Assert.Fail(failure.Item.ShortMessage() + " at " + failure.Item.Position());
        return ((ParseResult.Success)result).Item;
    }

    private static IEnumerable<ProcedureDeclaration> Procedures(ProcedureDeclaration p) => p switch
    {
        ProcedureDeclaration.ProcedureDeclarationSequence s => Procedures(s.Item.Item1).Concat(Procedures(s.Item.Item2)),
        ProcedureDeclaration._ProcedureDeclaration d => new[] { d },
        _ => Enumerable.Empty<ProcedureDeclaration>(),
    };

    private static IEnumerable<Statement> Statements(Statement s) => s switch
    {
        Statement.StmtSequence q => Statements(q.Item.Item1).Concat(Statements(q.Item.Item2)),
        Statement.StmtBlock b => Statements(b.Item.Item1),
        { IsStmtEmpty: true } => Enumerable.Empty<Statement>(),
        _ => new[] { s },
    };

    private const string Codeunit = """
        namespace Contoso.Sales;

        using System.Utilities;

        codeunit 50101 "Sales Mgt."
        {
            var
                Counter: Integer;

            procedure Compute(Factor: Decimal): Decimal
            var
                Total: Decimal;
            begin
                Total := Counter + Factor * 2;
                if Total > 100 then
                    exit(Total)
                else
                    exit(0);
            end;

            local procedure Reset()
            begin
                Counter := 0;
            end;
        }
        """;

    [Fact]
    public void CodeunitParsesIntoItsTree()
    {
        var unit = Unit(Codeunit);
        Assert.Equal(new[] { "Contoso", "Sales" }, unit.Namespace.Value.Identifiers.Select(i => i.Name));
        Assert.Equal("System.Utilities", string.Join(".", Assert.Single(unit.Usings).Identifiers.Select(i => i.Name)));
        var codeunit = Assert.IsType<AlObject.Codeunit>(Assert.Single(unit.Objects));
        Assert.Equal((50101, "Sales Mgt."), (codeunit.Item1, codeunit.Item2));
        // The global and the procedure's local variable.
        Assert.Equal(new[] { "Counter", "Total" }, Extensions.GetVariableDeclarations(codeunit).Select(v => v.Identifier.Name));

        var procedures = Procedures(Extensions.GetProcedure(codeunit)).Cast<ProcedureDeclaration._ProcedureDeclaration>().ToList();
        Assert.Equal(new[] { "Compute", "Reset" }, procedures.Select(p => p.Item.Item1.Item3.Name));
        var name = procedures[0].Item.Item1.Item3.Position;
        // Positions count from the object's first token (line 4, offset 51 of the file).
        Assert.Equal((5, 14, 79, 85), (name.Line, name.Column, name.StartIndex, name.StopIndex));

        var statements = Statements(procedures[0].Item.Item2.Value.Item2).ToList();
        Assert.Equal(2, statements.Count);
        var assign = Assert.IsType<Statement.StmtAssign>(statements[0]);
        // Counter + (Factor * 2): multiplication binds tighter.
        var sum = Assert.IsType<Expression.BinaryOp>(assign.Item.Item3);
        Assert.Equal(BinaryOperator.Add, sum.Item.Item2);
        Assert.Equal(BinaryOperator.Multiply, Assert.IsType<Expression.BinaryOp>(sum.Item.Item3).Item.Item2);
        var branch = Assert.IsType<Statement.StmtIfThenElse>(statements[1]);
        Assert.IsType<Statement.StmtExit>(branch.Item.Item2);
        Assert.IsType<Statement.StmtExit>(branch.Item.Item3);
    }
}
