/*
 * Runs AL source text through AlParser and checks the tree it builds. Parse and Unit wrap the
 * parser entry, and Unit fails the test with the parser's message on a syntax error. Procedures,
 * Statements and Fields flatten the parser's binary sequence nodes into source-ordered lists so
 * that assertions can index them. The tests cover a codeunit in a namespace, one source holding
 * ten object kinds, a permission-set extension, a syntax error's diagnostic, and the ParseProperty
 * and ParseExpression entries that place results at a caller-given offset.
 */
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
    /// <summary>
    /// Each extra string becomes a PreprocessorSymbol name in the F# set passed in the parse state,
    /// so calling with no symbols gives an empty set. "test.al" is passed as the optional file
    /// name.
    /// </summary>
    private static ParseResult Parse(string source, params string[] symbols) =>
        AlParser.Parse(source, FSharpOption<string>.Some("test.al"), FSharpOption<int>.None,
            new ParserHelper.AlParseState(0, SetModule.OfArray(symbols.Select(PreprocessorSymbol.NewName).ToArray())));

    /// <summary>
    /// Assert.Fail throws, so the cast below runs only on a Success. A Failure reports the parser's
    /// short message and position instead of an invalid-cast error.
    /// </summary>
    private static ParsedCompilationUnit Unit(string source, params string[] symbols)
    {
        var result = Parse(source, symbols);
        if (result is ParseResult.Failure failure)
            Assert.Fail(failure.Item.ShortMessage() + " at " + failure.Item.Position());
        return ((ParseResult.Success)result).Item;
    }

    /// <summary>
    /// Declarations form a binary tree of sequence nodes. Visiting the left item before the right
    /// keeps source order. Any case that is neither a sequence nor a declaration contributes
    /// nothing.
    /// </summary>
    private static IEnumerable<ProcedureDeclaration> Procedures(ProcedureDeclaration p) => p switch
    {
        ProcedureDeclaration.ProcedureDeclarationSequence s => Procedures(s.Item.Item1).Concat(Procedures(s.Item.Item2)),
        ProcedureDeclaration._ProcedureDeclaration d => new[] { d },
        _ => Enumerable.Empty<ProcedureDeclaration>(),
    };

    /// <summary>
    /// Only top-level statements are listed: a sequence is split, a block is unwrapped, and empty
    /// statements are dropped. Any other statement is kept whole without descending, so statements
    /// nested inside if, for, foreach or case are not included.
    /// </summary>
    private static IEnumerable<Statement> Statements(Statement s) => s switch
    {
        Statement.StmtSequence q => Statements(q.Item.Item1).Concat(Statements(q.Item.Item2)),
        Statement.StmtBlock b => Statements(b.Item.Item1),
        { IsStmtEmpty: true } => Enumerable.Empty<Statement>(),
        _ => new[] { s },
    };

    /// <summary>
    /// Plain fields and modify() entries are kept. Every other case is dropped.
    /// </summary>
    private static IEnumerable<Field> Fields(Field f) => f switch
    {
        Field.FieldSequence s => Fields(s.Item.Item1).Concat(Fields(s.Item.Item2)),
        Field._Field or Field.FieldModification => new[] { f },
        _ => Enumerable.Empty<Field>(),
    };

    /// <summary>
    /// The raw literal's closing-quote indentation is stripped from every line, so the namespace
    /// starts at column zero.
    /// </summary>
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
        // Namespace is an F# option, and .Value throws if no namespace was parsed. The dotted name
        // comes back split into its identifiers.
        Assert.Equal(new[] { "Contoso", "Sales" }, unit.Namespace.Value.Identifiers.Select(i => i.Name));
        Assert.Equal("System.Utilities", string.Join(".", Assert.Single(unit.Usings).Identifiers.Select(i => i.Name)));
        var codeunit = Assert.IsType<AlObject.Codeunit>(Assert.Single(unit.Objects));
        // For the Codeunit case, Item1 is the object ID and Item2 the name, stored without its
        // quotes.
        Assert.Equal((50101, "Sales Mgt."), (codeunit.Item1, codeunit.Item2));
        // The global and the procedure's local variable.
        Assert.Equal(new[] { "Counter", "Total" }, Extensions.GetVariableDeclarations(codeunit).Select(v => v.Identifier.Name));

        // The cast relies on Procedures yielding only _ProcedureDeclaration nodes.
        // Item.Item1.Item3 is the procedure's name identifier.
        var procedures = Procedures(Extensions.GetProcedure(codeunit)).Cast<ProcedureDeclaration._ProcedureDeclaration>().ToList();
        Assert.Equal(new[] { "Compute", "Reset" }, procedures.Select(p => p.Item.Item1.Item3.Name));
        var name = procedures[0].Item.Item1.Item3.Position;
        // Positions count from the object's first token (line 4, offset 51 of the file).
        Assert.Equal((5, 14, 79, 85), (name.Line, name.Column, name.StartIndex, name.StopIndex));

        // Item2 is the optional body, and .Value would throw for a procedure without one. Its
        // Item2 is the statement tree, and the local var block is not counted among the
        // statements.
        var statements = Statements(procedures[0].Item.Item2.Value.Item2).ToList();
        Assert.Equal(2, statements.Count);
        var assign = Assert.IsType<Statement.StmtAssign>(statements[0]);
        // Counter + (Factor * 2): multiplication binds tighter.
        var sum = Assert.IsType<Expression.BinaryOp>(assign.Item.Item3);
        Assert.Equal(BinaryOperator.Add, sum.Item.Item2);
        Assert.Equal(BinaryOperator.Multiply, Assert.IsType<Expression.BinaryOp>(sum.Item.Item3).Item.Item2);
        // Item2 is the then-branch and Item3 the else-branch. The first exit has no semicolon
        // because it is followed by else.
        var branch = Assert.IsType<Statement.StmtIfThenElse>(statements[1]);
        Assert.IsType<Statement.StmtExit>(branch.Item.Item2);
        Assert.IsType<Statement.StmtExit>(branch.Item.Item3);
    }

    /// <summary>
    /// Ten objects in one compilation unit, one per kind, in the same order as the tag list
    /// asserted below. They cover triggers, a FlowField, keys, page areas and actions, nested data
    /// items, enum implementations, loops and extensions.
    /// </summary>
    private const string Objects = """
        table 50100 "Sales Header Ext"
        {
            Caption = 'Sales Header';
            fields
            {
                field(1; "No."; Code[20])
                {
                    trigger OnValidate()
                    begin
                        if "No." = '' then
                            Error('Empty');
                    end;
                }
                field(2; Amount; Decimal) { DecimalPlaces = 0 : 2; }
                field(3; Total; Decimal)
                {
                    FieldClass = FlowField;
                    CalcFormula = sum("Sales Line".Amount where("Document No." = field("No.")));
                }
            }
            keys
            {
                key(PK; "No.") { Clustered = true; }
            }
            trigger OnInsert()
            begin
                Amount := 0;
            end;
        }
        page 50102 "Sales Card"
        {
            PageType = Card;
            SourceTable = "Sales Header Ext";
            layout
            {
                area(Content)
                {
                    group(General)
                    {
                        field("No."; Rec."No.") { ApplicationArea = All; }
                    }
                    part(Lines; "Sales Lines") { SubPageLink = "Document No." = field("No."); }
                }
            }
            actions
            {
                area(Processing)
                {
                    action(Post)
                    {
                        trigger OnAction()
                        begin
                            Message('Posted');
                        end;
                    }
                }
            }
        }
        report 50103 "Sales List"
        {
            dataset
            {
                dataitem(Header; "Sales Header Ext")
                {
                    column(No; "No.") { }
                    dataitem(Line; "Sales Line")
                    {
                        DataItemLink = "Document No." = field("No.");
                        column(LineNo; "Line No.") { }
                    }
                }
            }
        }
        enum 50104 "Sales Kind" implements "ISales Kind"
        {
            Extensible = true;
            value(0; None) { Caption = 'None'; }
            value(1; Retail) { Implementation = "ISales Kind" = "Retail Impl"; }
        }
        interface "ISales Kind"
        {
            procedure Describe(): Text;
        }
        codeunit 50105 "Retail Impl" implements "ISales Kind"
        {
            procedure Describe(): Text
            var
                Kinds: List of [Text];
                Kind: Text;
                i: Integer;
            begin
                for i := 1 to 3 do
                    Kinds.Add(Format(i));
                foreach Kind in Kinds do
                    while StrLen(Kind) < 3 do
                        Kind += '.';
                repeat
                    i -= 1;
                until i <= 0;
                case i of
                    0, 1:
                        exit('Retail');
                    else
                        with Kinds do
                            exit(Get(1));
                end;
            end;
        }
        query 50106 "Sales Query"
        {
            elements
            {
                dataitem(Header; "Sales Header Ext")
                {
                    column(No; "No.") { }
                    column(Amount; Amount) { Method = Sum; }
                    filter(Kind; Kind) { }
                }
            }
        }
        xmlport 50107 "Sales Export"
        {
            schema
            {
                textelement(Root)
                {
                    tableelement(Header; "Sales Header Ext")
                    {
                        fieldelement(No; Header."No.") { }
                        fieldattribute(Amount; Header.Amount) { }
                    }
                }
            }
        }
        tableextension 50108 "Customer Ext" extends Customer
        {
            fields
            {
                field(50100; "Loyalty Points"; Integer) { }
                modify(Name) { Caption = 'Full Name'; }
            }
        }
        pageextension 50109 "Customer Card Ext" extends "Customer Card"
        {
            layout
            {
                addafter(Name)
                {
                    field("Loyalty Points"; Rec."Loyalty Points") { }
                }
            }
        }
        """;

    [Fact]
    public void EachObjectKindParsesWithItsMembers()
    {
        var objects = Unit(Objects).Objects.ToList();
        Assert.Equal(new[] { AlObject.Tags.Table, AlObject.Tags.Page, AlObject.Tags.Report, AlObject.Tags.Enum, AlObject.Tags.Interface,
            AlObject.Tags.Codeunit, AlObject.Tags.Query, AlObject.Tags.XmlPort, AlObject.Tags.TableExtension, AlObject.Tags.PageExtension },
            objects.Select(o => o.Tag));
        var table = (AlObject.Table)objects[0];
        Assert.Equal((50100, "Sales Header Ext"), (table.Item1, table.Item2));
        // The cast to _Field assumes the table has no modify() entries. Item.Item1.Item2 is each
        // field's name, with quotes removed.
        Assert.Equal(new[] { "No.", "Amount", "Total" }, Fields(table.Item3.Item2.Item.Item1).Select(f => ((Field._Field)f).Item.Item1.Item2.Name));
        // The single key still sits in a KeySequence whose first item is the key. The cast would
        // fail if the grammar produced a bare key.
        var key = Assert.IsType<Key._Key>(((Key.KeySequence)table.Item3.Item3.Item.Item1).Item.Item1);
        Assert.Equal(("PK", "No."), (key.Item.Item2.Name, Assert.Single(key.Item.Item3).Name));
        // Triggers are kept among the properties.
        var trigger = Assert.Single(Extensions.GetProperties(table).OfType<Property.TriggerProperty>()).Item;
        Assert.Equal("OnInsert", trigger.Identifier.Name);
        // The OnInsert body holds exactly one top-level assignment.
        Assert.IsType<Statement.StmtAssign>(Statements(trigger.Body.Item2).Single());
        // The layout's areas may be a bare area or a sequence. The if takes the first area in the
        // sequence case, so both shapes reach the Content area.
        var area = ((AlObject.Page)objects[1]).Item3.Item2.Value.Item.Item1;
        if (area is PageControlArea.PageControlAreaSequence areas) area = areas.Item.Item1;
        Assert.Equal("Content", ((PageControlArea._PageControlArea)area).Item.Item1.Name);
        // Only the outer Header is returned. The nested Line data item is not part of this
        // enumeration.
        var header = Assert.Single(Extensions.EnumerateReportDataItems(((AlObject.Report)objects[2]).Item3.Item2.Value.Item.Item1));
        Assert.Equal(("Header", "Sales Header Ext"), (header.Identifier.Name, header.Table.Reference.qname.Identifiers.Single().Name));
        // Index 8 is the table extension and index 5 the Retail Impl codeunit, following the
        // source order checked above. Item3 is the extended target and Item4 holds the fields.
        var extension = (AlObject.TableExtension)objects[8];
        Assert.Equal("Customer", extension.Item3.Reference.qname.Identifiers.Single().Name);
        // The last field is modify(Name), which parses as a FieldModification rather than a new
        // field.
        Assert.IsType<Field.FieldModification>(Fields(extension.Item4.Item2.Item.Item1).Last());
        var implementation = (AlObject.Codeunit)objects[5];
        Assert.Equal("ISales Kind", Assert.Single(implementation.Item3).Reference.qname.Identifiers.Single().Name);
        // Describe has four top-level statements. The while inside foreach and the with inside
        // case are nested, so Statements does not list them.
        var statements = Statements(((ProcedureDeclaration._ProcedureDeclaration)Extensions.GetProcedure(implementation)).Item.Item2.Value.Item2);
        Assert.Equal(new[] { typeof(Statement.StmtFor), typeof(Statement.StmtForEach), typeof(Statement.StmtRepeat), typeof(Statement.StmtCase) },
            statements.Select(st => st.GetType()));
    }

    [Fact]
    public void PermissionSetExtensionTargetsAPermissionSet()
    {
        // Unit fails the test on a parse error, and Single requires exactly one object.
        var extension = Assert.IsType<AlObject.PermissionSetExtension>(Unit("""
            permissionsetextension 50110 "Sales Ext" extends "Sales Basic"
            {
                Permissions = tabledata Customer = R;
            }
            """).Objects.Single());
        // The extended name is typed as a permission set, not left as a plain name.
        Assert.Equal(ObjectType.PermissionSet, extension.Item3.Type);
        Assert.Equal("Sales Basic", extension.Item3.Reference.qname.Identifiers.Single().Name);
    }

    [Fact]
    public void SyntaxErrorFailsAtTheUnexpectedToken()
    {
        // The semicolon after "Total := 1" is missing, so "Counter" cannot continue the statement.
        const string source = "codeunit 1 X\n{\n    trigger OnRun()\n    begin\n        Total := 1\n        Counter := 2;\n    end;\n}\n";
        var failure = Assert.IsType<ParseResult.Failure>(Parse(source));
        var diagnostic = failure.Item.Diagnostic();
        // Line 5, column 8: the statement after the missing semicolon.
        Assert.Equal(source.IndexOf("Counter"), diagnostic.Offset);
        Assert.Equal("Syntax error: unexpected 'Counter'", diagnostic.Summary);
        Assert.Equal("Counter", failure.Item.Fragment());
        // The statement list has been closed by the default reductions: what can follow it is named.
        Assert.Contains(ExpectedItem.NewToken("end"), diagnostic.Expected.Value);
    }

    [Fact]
    public void PropertyValuesAndExpressionsParseAtTheirOffset()
    {
        // The identifier's own zero position is not kept. 30 is ten characters before the value
        // offset 40, the same length as the text "Caption = ".
        var property = AlParser.ParseProperty(new Identifier("Caption", new Position(0, 0, 0, 0)), "'Sales'", 40);
        // Caption's value is a label; the name is placed before the value's offset.
        var label = Assert.IsType<Property.LabelProperty>(property);
        Assert.Equal(("Caption", 30, "Sales"), (label.Item.Item1.Name, label.Item.Item1.Position.StartIndex, label.Item.Item2));
        // Member access binds tighter than multiplication, so the left operand is Rec.Amount as a
        // Member BinaryOp. Rec spans 100 to 102: it starts at the given offset, and the stop index
        // is inclusive for its three letters.
        var expression = Assert.IsType<Expression.BinaryOp>(AlParser.ParseExpression("Rec.Amount * 2", 100));
        var record = Assert.IsType<Expression.BinaryOp>(expression.Item.Item1);
        Assert.Equal(BinaryOperator.Member, record.Item.Item2);
        var rec = Assert.IsType<Expression.Identifier>(record.Item.Item1).Item;
        Assert.Equal(("Rec", 100, 102), (rec.Name, rec.Position.StartIndex, rec.Position.StopIndex));
    }
}
