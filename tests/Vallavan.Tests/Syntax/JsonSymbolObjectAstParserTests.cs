using System.Collections.Generic;
using System.Linq;
using System.Text;
using Vallavan.Basis;
using Vallavan.SymbolReference.Parser;
using Vallavan.Syntax;

namespace Vallavan.Tests.Syntax;

public class JsonSymbolObjectAstParserTests
{
    private const string Document = """
        {
          "Codeunits": [ { "Id": 50100, "Name": "Lend Book", "Target": "OnPrem",
            "Methods": [
              { "Name": "Lend", "Parameters": [ { "Name": "BookNo", "TypeDefinition": { "Name": "Code[20]" } } ] },
              { "Name": "Return", "MethodKind": 0 } ] } ],
          "EnumTypes": [ { "Id": 50100, "Name": "Book Kind", "Values": [ { "Ordinal": 0, "Name": "Novel" }, { "Ordinal": 1, "Name": "Poem" } ] } ]
        }
        """;

    private static IEnumerable<ProcedureDeclaration._ProcedureDeclaration> Procedures(ProcedureDeclaration p) => p switch
    {
        ProcedureDeclaration.ProcedureDeclarationSequence s => Procedures(s.Item.Item1).Concat(Procedures(s.Item.Item2)),
        ProcedureDeclaration._ProcedureDeclaration d => new[] { d },
        _ => Enumerable.Empty<ProcedureDeclaration._ProcedureDeclaration>(),
    };

    private static IEnumerable<string> Values(EnumValue v) => v switch
    {
        EnumValue.EnumValueSequence s => Values(s.Item.Item1).Concat(Values(s.Item.Item2)),
        EnumValue._EnumValue e => new[] { e.Item.Item2.Name },
        _ => Enumerable.Empty<string>(),
    };

    private static (JsonSymbolObjectAstParser parser, JsonPositionedElement root) Parser()
    {
        var root = JsonPositionedElement.Parse(Encoding.UTF8.GetBytes(Document));
        return (new JsonSymbolObjectAstParser(Serilog.Core.Logger.None, "symbols.json", root), root);
    }

    [Fact]
    public void CodeunitAndEnumBecomeSyntaxTrees()
    {
        var (parser, root) = Parser();
        var codeunit = Assert.IsType<AlObject.Codeunit>(parser.ParseCodeunit(root.GetProperty("Codeunits").EnumerateArray()[0]).Item);
        Assert.Equal((50100, "Lend Book"), (codeunit.Item1, codeunit.Item2));
        var procedures = Procedures(codeunit.Item4.Item2.Item2).ToList();
        Assert.Equal(new[] { "Lend", "Return" }, procedures.Select(p => p.Item.Item1.Item3.Name));
        var parameter = Assert.IsType<ParameterDeclaration._ParameterDeclaration>(procedures[0].Item.Item1.Item4);
        Assert.Equal(TypeDefinition.NewTypeCode(20, System.Collections.Immutable.ImmutableArray<Position>.Empty), parameter.Item.Item3);

        var enumType = Assert.IsType<AlObject.Enum>(parser.ParseEnumType(root.GetProperty("EnumTypes").EnumerateArray()[0]).Item);
        Assert.Equal("Book Kind", enumType.Item2);
        Assert.Equal(new[] { "Novel", "Poem" }, Values(enumType.Item4.Item2));
    }

    [Fact]
    public void IntegerPropertyZeroOrOneStaysAnInteger()
    {
        var (parser, _) = Parser();
        foreach (var value in new[] { "0", "1" })
        {
            var element = JsonPositionedElement.Parse(Encoding.UTF8.GetBytes($$"""{ "Name": "MaxLength", "Value": "{{value}}" }"""));
            Assert.IsType<Property.IntProperty>(parser.ParseProperty(element));
        }
    }
}
