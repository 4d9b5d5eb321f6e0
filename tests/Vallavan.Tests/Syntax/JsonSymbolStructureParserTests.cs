/*
 * Parses a symbol JSON document into a flat list of structure entries and checks their order and
 * content. Objects inside namespaces come first with their namespace attached, and root-level
 * objects follow without one. App metadata comes next in AppId, Name, Publisher, Version order,
 * with InternalsVisibleTo last. Each object entry keeps its JSON element, so details such as
 * methods and fields are read straight from the document, which stays open for the whole test.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json;
using Vallavan.Syntax;
using Vallavan.SymbolReference.Parser;

namespace Vallavan.Tests.Syntax;

public class JsonSymbolStructureParserTests
{
    private const string Document = """
        {
          "AppId": "5d86850b-0d76-4eca-bd7b-951ad998e997",
          "Name": "Sample", "Publisher": "Tests", "Version": "1.0.0.0",
          "Tables": [ { "Id": 50100, "Name": "Book", "Fields": [ { "Id": 1, "Name": "No." }, { "Id": 2, "Name": "Title" } ] } ],
          "EnumTypes": [ { "Id": 50100, "Name": "Book Kind", "Values": [ { "Ordinal": 0, "Name": "Novel" }, { "Ordinal": 1, "Name": "Poem" } ] } ],
          "Namespaces": [ { "Name": "Library", "Codeunits": [ { "Id": 50100, "Name": "Lend Book",
            "Methods": [ { "Name": "Lend" }, { "Name": "Return" } ] } ] } ],
          "InternalsVisibleTo": [ { "Name": "Sample Tests" } ]
        }
        """;

    [Fact]
    public void ParseListsNamespacedObjectsFirstThenRootObjectsThenTheAppMetadata()
    {
        using var document = JsonDocument.Parse(Document);
        var entries = JsonSymbolStructureParser.Parse(document, new JsonSymbolStructureParserOptions(true)).ToList();

        var objects = entries.OfType<SymbolStructure.Object>().Select(o => o.Item).ToList();
        // The codeunit is listed first only because it sits in a namespace; the table and the enum
        // keep their document order at root level.
        Assert.Equal(new[] { ObjectType.Codeunit, ObjectType.Table, ObjectType.Enum }, objects.Select(o => o.ObjectType));
        Assert.Equal(new[] { "Lend Book", "Book", "Book Kind" }, objects.Select(o => o.NameReference.Item.qname.Identifiers.Single().Name));
        Assert.Equal("Library", objects[0].Namespace.Item.AlString);
        // Root-level objects carry a value-option None rather than a namespace.
        Assert.True(objects[1].Namespace.IsValueNone);
        Assert.Equal(new[] { "Lend", "Return" }, objects[0].Element.GetProperty("Methods").EnumerateArray().Select(m => m.GetProperty("Name").GetString()));
        Assert.Equal(2, objects[1].Element.GetProperty("Fields").GetArrayLength());

        var metadata = entries.OfType<SymbolStructure.Metadata>().Select(m => m.Item).ToList();
        Assert.Equal(Guid.Parse("5d86850b-0d76-4eca-bd7b-951ad998e997"), ((SymbolMetadata.AppId)metadata[0]).Item);
        // Skip(1) drops the AppId entry, and the remaining three entries are read in order
        // according to their case.
        Assert.Equal(new[] { "Sample", "Tests", "1.0.0.0" }, metadata.Skip(1).Select(m => m switch
        {
            SymbolMetadata.Name n => n.Item,
            SymbolMetadata.Publisher p => p.Item,
            SymbolMetadata.Version v => v.Item,
            _ => null,
        }));
        Assert.IsType<SymbolStructure.InternalsVisibleTo>(entries.Last());
    }

    [Fact]
    public void TryFindObjectSymbolMatchesTheNameWithoutRegardToCase()
    {
        using var document = JsonDocument.Parse(Document);
        var name = Reference.NewNameReference(new QualifiedName(ImmutableArray.Create(new Identifier("BOOK KIND", new Position(0, 0, 0, 0)))));
        // The name given in capitals still finds the enum Book Kind.
        var found = JsonSymbolStructureParser.TryFindObjectSymbol(document, new ObjectReference(ObjectType.Enum, name));
        Assert.Equal(50100, ((SymbolStructure.Object)found.Item).Item.Element.GetProperty("Id").GetInt32());
        // The object type is part of the match, so the same name looked up as a table finds
        // nothing.
        Assert.True(JsonSymbolStructureParser.TryFindObjectSymbol(document, new ObjectReference(ObjectType.Table, name)).IsValueNone);
    }
}
