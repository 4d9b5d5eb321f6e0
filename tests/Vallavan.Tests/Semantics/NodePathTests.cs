using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.ALParser;
using Vallavan.ALParser.Common;
using Vallavan.Folder;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Vallavan.Tests.Semantics;

/// <summary>Node paths built by the fold through NodePathContextBuilder, as the find-usages fold builds them.</summary>
public class NodePathTests
{
    const string Source = """
        codeunit 50101 "Sales Mgt."
        {
            var
                Counter: Integer;

            procedure Compute(Factor: Integer): Decimal
            var
                Total: Decimal;
            begin
                Total := Counter + Factor;
                exit(Total);
            end;
        }
        """;

    [Fact]
    public void EveryDeclarationGetsThePathOfItsEnclosingDeclarations()
    {
        var parsed = AlParser.Parse(Source, FSharpOption<string>.Some("test.al"), FSharpOption<int>.None,
            new ParserHelper.AlParseState(0, SetModule.Empty<PreprocessorSymbol>()));
        AlObject codeunit = Assert.Single(((ParseResult.Success)parsed).Item.Objects);

        var paths = new List<NodePath>();
        var options = new NodePathContextBuilder.NodePathContextBuilderOptions(true, false, false, true, null,
            FSharpOption<FSharpFunc<NodePath, Unit>>.Some(FuncConvert.FromAction<NodePath>(paths.Add)));
        NodePath top = NodePath.NewTop(new ObjectMetadataStep(Guid.Empty, 7));
        Vallavan.Folder.Folder.fold(codeunit, top, NodePathContextBuilder.enm(options), RecursionControlModule.NoAl,
            SystemFields.None, (Unit)null, SuperCombiner.ContextUnitCombiners(top));

        string PathOf(string label) => paths.Single(p => p.Label(true) == label).PathLabel(true, true, "/");
        // The local variable and the parameter sit under their procedure; the global does not.
        Assert.Contains("/Procedure[Compute]/", PathOf("Variable[Total]"));
        Assert.Contains("/Procedure[Compute]/", PathOf("Parameter[Factor]"));
        Assert.DoesNotContain("Procedure", PathOf("Variable[Counter]"));
        Assert.StartsWith("Top", PathOf("Variable[Counter]"));
        Assert.Equal(7, paths.Single(p => p.Label(true) == "Variable[Total]").ObjectSymbol);
    }

    [Fact]
    public async Task APageWithATemporarySourceTableTypesItsTableAsATemporaryRecord()
    {
        string root = Directory.CreateTempSubdirectory("nodepath-").FullName;
        try
        {
            File.WriteAllText(Path.Combine(root, "app.json"),
                """{ "id": "11111111-0000-0000-0000-000000000003", "name": "Buf", "publisher": "Me", "version": "1.0.0.0" }""");
            File.WriteAllText(Path.Combine(root, "Buffer.al"), """
                table 50300 "Buffer Line" { fields { field(1; "No."; Code[20]) { } } }
                page 50301 "Buffer Lines" { SourceTable = "Buffer Line"; SourceTableTemporary = true; }
                """);
            WorkspaceSymbolIndex index = await FindUsagesTests.LoadAsync(root);
            int Symbol(string name) => index.ObjectSymbols.Single(s => index.Object(s).Name == name);
            int page = Symbol("Buffer Lines");
            // Seen from the page, its source table's record (Rec) is the temporary one the page declares.
            NodePath top = NodePath.NewTop(new ObjectMetadataStep(index.ModuleId(page), page));
            Assert.IsType<TypeDefinition.TypeTemporaryRecord>(top.TryTypeDefinition(Symbol("Buffer Line"), index).Value);
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public void AReportColumnPathHasTheReportColumnTranslationNodeKindOnly()
    {
        NodePath column = NodePath.NewReportColumnStep(new Step<Identifier>(new Identifier("Amount", new Position(0, 0, 0, 0)),
            NodePath.NewTop(new ObjectMetadataStep(Guid.Empty, 7))));
        Assert.True(Vallavan.Semantics.Xliff.XliffId.hasTranslationNodeKind(column, Vallavan.Syntax.Xliff.TranslationNodeKind.ReportColumn));
        Assert.False(Vallavan.Semantics.Xliff.XliffId.hasTranslationNodeKind(column, Vallavan.Syntax.Xliff.TranslationNodeKind.Field));
    }
}
