/*
 * Writes a one-table AL app to a temporary folder, loads it through FindUsagesTests.LoadAsync, and
 * resolves local prism paths inside that table. Resolve wraps resolveLocalPath, asserts that the
 * call succeeds and returns the optional node path, so a missing name appears as None rather than
 * as an error. The test also maps character offsets in the source text back to node paths through
 * tryNodePathAtPosition.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Semantics.PrismPath;
using Vallavan.Syntax;
using Vallavan.Syntax.PrismPath;
using Vallavan.Workspace;

namespace Vallavan.Tests.Semantics;

/// <summary>Local prism paths resolved to node paths inside an object of a loaded workspace.</summary>
public class PrismPathResolutionTests
{
    /// <summary>
    /// Builds a step that selects by name, which is the form used for fields here.
    /// </summary>
    static PrismPathStep Named(PrismPathStepKind kind, string name) => new(kind, PrismPathStepValue.NewName(name));

    [Fact]
    public async Task LocalPathsResolveToTheirNodesInALoadedObject()
    {
        string root = Directory.CreateTempSubdirectory("prism-").FullName;
        try
        {
            File.WriteAllText(Path.Combine(root, "app.json"),
                """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
            File.WriteAllText(Path.Combine(root, "Greeting.al"), """
                table 50100 Greeting
                {
                    fields
                    {
                        field(1; Code; Code[20]) { }
                        field(2; Text; Text[100]) { }
                    }
                }
                """);
            WorkspaceSymbolIndex index = await FindUsagesTests.LoadAsync(root);

            // The app holds a single object, so that symbol is the table's.
            int table = Assert.Single(index.ObjectSymbols);
            ModuleItem<AlObject> item = await FSharpAsync.StartAsTask(Typex_WorkspaceSymbolIndex.LoadModuleItemAsync(index, table), null, null);

            FSharpOption<NodePath> Resolve(params PrismPathStep[] steps)
            {
                var result = PrismPathResolution.resolveLocalPath(new Vallavan.Syntax.PrismPath.PrismPath(ListModule.OfArray(steps)), table, item.ModuleId, item.Item, index);
                // Every lookup here must return Ok; only the inner option tells found from not
                // found.
                Assert.True(result.IsOk);
                return result.ResultValue;
            }

            // Names are matched as AL matches them, without regard to case.
            NodePath field = Resolve(Named(PrismPathStepKind.Field, "text")).Value;
            Assert.Equal("Field(#2=Text)", field.Label(true));
            Assert.Equal(table, field.ObjectSymbol);
            // An unknown field name still returns Ok but with no node path, and an F# None option
            // is null when seen from C#, hence Assert.Null.
            Assert.Null(Resolve(Named(PrismPathStepKind.Field, "Missing")));
            // The empty path is the object itself.
            Assert.IsType<NodePath.ObjectStep>(Resolve().Value);

            // A position inside the field's name finds the field's path (the local-key fold); one elsewhere in its
            // declaration finds it through the enclosing declaration.
            string text = File.ReadAllText(Path.Combine(root, "Greeting.al"));
            // The offset is one past the start of "Text;", which falls inside the name of field 2.
            // The next lookup instead uses the offset of "[100]", which is in the type length and
            // outside the name.
            FSharpValueOption<NodePath> atName = PrismPathHelpers.tryNodePathAtPosition(table, text.IndexOf("Text;") + 1, item, index.Object(table));
            Assert.Equal("Field(#2=Text)", atName.Value.Label(true));
            Assert.Equal("Field(#2=Text)", PrismPathHelpers.tryNodePathAtPosition(table, text.IndexOf("[100]"), item, index.Object(table)).Value.Label(true));
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }
}
