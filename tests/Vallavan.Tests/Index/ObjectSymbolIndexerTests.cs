/*
 * Runs one parsed AL table through ObjectSymbolIndexer, the way the workspace index builder does,
 * and sorts the resulting index nodes by kind. A shared helper parses the source, takes the first
 * object and builds Options from it, a fixed SymbolContext and a container-level predicate. The
 * first test accepts every level and checks fields, the nested field trigger, the key, the
 * procedure and the property. The second test rejects the top level and checks that only
 * properties drop out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.ALParser;
using Vallavan.ALParser.Common;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Tests.Index;

/// <summary>One parsed AL object through the per-object symbol indexer, as the workspace index builder calls it.</summary>
public class ObjectSymbolIndexerTests
{
    /// <summary>
    /// Caption is set both on the table and on the field Name, which lets the tests see where
    /// property nodes come from.
    /// </summary>
    private const string Table = """
        table 50100 Customer
        {
            Caption = 'Customer';
            fields
            {
                field(1; "No."; Code[20]) { }
                field(2; Name; Text[100])
                {
                    Caption = 'Name';
                    trigger OnValidate()
                    begin
                    end;
                }
            }
            keys
            {
                key(PK; "No.") { }
            }

            procedure Rename(NewName: Text[100]): Boolean
            begin
                Name := NewName;
            end;
        }
        """;

    /// <summary>
    /// A new Guid is made once per test run, and the indexed procedure must hand back this exact
    /// value.
    /// </summary>
    private static readonly SymbolContext Context = SymbolContext.NewObject(new QualifiedObjectReference(Guid.NewGuid(),
        new ObjectReference(ObjectType.Table, Reference.NewIdReference(50100))));

    /// <summary>
    /// Parses fresh on every call, so the tests share no parse state and differ only in the
    /// predicate.
    /// </summary>
    private static List<ObjectIndexSearchResult<SymbolContext>> Index(Func<ContainerLevel, bool> acceptContainerLevel)
    {
        var parsed = AlParser.Parse(Table, FSharpOption<string>.Some("Customer.Table.al"), FSharpOption<int>.None,
            new ParserHelper.AlParseState(0, SetModule.Empty<PreprocessorSymbol>()));
        // Head throws on an empty object list, which fails the test if the parse found nothing.
        var obj = ListModule.Head(Assert.IsType<ParseResult.Success>(parsed).Item.Objects);
        // FuncConvert turns the .NET delegate into the F# function type that Options expects.
        var options = new ObjectSymbolIndexer.Options(obj, Context, FuncConvert.FromFunc(acceptContainerLevel));
        return ObjectSymbolIndexer.index(options).IndexNodes.ToList();
    }

    [Fact]
    public void IndexesFieldsTriggersKeysAndProcedures()
    {
        var nodes = Index(_ => true);

        // The order No., Name follows the declaration order in the source.
        Assert.Equal(new[] { "No.", "Name" }, nodes.OfType<ObjectIndexSearchResult<SymbolContext>.FieldIndex>().Select(f => f.Item1.Identifier.Name));
        // A trigger inside a field comes back as a NestedTriggerIndex, not as an object-level
        // trigger.
        Assert.Equal("OnValidate", Assert.Single(nodes.OfType<ObjectIndexSearchResult<SymbolContext>.NestedTriggerIndex>()).Item1.Identifier.Name);
        Assert.Equal("PK", Assert.Single(nodes.OfType<ObjectIndexSearchResult<SymbolContext>.KeyIndex>()).Item1.Identifier.Name);
        var procedure = Assert.Single(nodes.OfType<ObjectIndexSearchResult<SymbolContext>.ProcedureIndex>()).Item1;
        Assert.Equal("Rename", procedure.Identifier.Name);
        Assert.Equal(Context, procedure.Context.Value);
        Assert.NotNull(procedure.ReturnType); // a return type after parameters
        // Only one PropertyIndex appears even though field Name also sets Caption, so a field's
        // properties are not listed as property nodes here.
        Assert.Equal("Caption", Assert.Single(nodes.OfType<ObjectIndexSearchResult<SymbolContext>.PropertyIndex>()).Item1.Identifier.Name);
    }

    [Fact]
    public void PropertiesAtRejectedContainerLevelsAreLeftOut()
    {
        // Rejecting ContainerLevel.Top drops the table's Caption, and the two fields still come
        // back, so the predicate filters properties and not fields.
        var nodes = Index(level => !level.Equals(ContainerLevel.Top));

        Assert.Empty(nodes.OfType<ObjectIndexSearchResult<SymbolContext>.PropertyIndex>());
        Assert.Equal(2, nodes.OfType<ObjectIndexSearchResult<SymbolContext>.FieldIndex>().Count());
    }
}
