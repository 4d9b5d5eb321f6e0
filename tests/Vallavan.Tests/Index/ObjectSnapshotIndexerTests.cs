/*
 * Parses an AL table and runs it through ObjectSnapshotIndexer, then picks results out with the
 * same ObjectIndexSearch values used to search the index. The first test finds the object's
 * OnInsert trigger, the Recalculate procedure with its parameter and variable, the "Line No."
 * field with its own OnValidate trigger, and the primary key. The second widens the key to two
 * fields and checks that a key search matches the whole field list only, not a leading part of it.
 */
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.ALParser;
using Vallavan.ALParser.Common;
using Vallavan.Folder.ContextBuilder;
using Vallavan.Index;
using Vallavan.Index.Snapshot;
using Vallavan.Syntax;

namespace Vallavan.Tests.Index;

/// <summary>A parsed table through the snapshot indexer, searched the way the index is searched.</summary>
public class ObjectSnapshotIndexerTests
{
    /// <summary>
    /// An empty subclass, needed only because the indexer options take a ContextBuilder.
    /// </summary>
    sealed class NoContext : ContextBuilder<string> { }

    /// <summary>
    /// Two fields (the first with an OnValidate trigger declaring a variable), one key, an object
    /// trigger and a procedure. The second test rewrites the key line of this text.
    /// </summary>
    private const string Table = """
        table 50100 "Sales Line Buffer"
        {
            fields
            {
                field(1; "Line No."; Integer)
                {
                    trigger OnValidate()
                    var
                        Check: Boolean;
                    begin
                    end;
                }
                field(2; Amount; Decimal) { }
            }
            keys
            {
                key(PK; "Line No.") { Clustered = true; }
            }
            trigger OnInsert()
            begin
            end;

            procedure Recalculate(Factor: Decimal): Decimal
            var
                Total: Decimal;
            begin
            end;
        }
        """;

    [Fact]
    public void Index_finds_triggers_procedures_fields_and_keys_by_search()
    {
        // Parses with the file name t.al, no int option and a start state with no preprocessor
        // symbols.
        var parsed = AlParser.Parse(Table, FSharpOption<string>.Some("t.al"), FSharpOption<int>.None,
            new ParserHelper.AlParseState(0, SetModule.Empty<PreprocessorSymbol>()));
        // The cast to Success throws if parsing failed, so a parse error fails the test here.
        var table = Assert.Single(((ParseResult.Success)parsed).Item.Objects);

        // "Sales Line Buffer" is passed as the context, and results carry it back, as the next
        // assertions check.
        var results = ObjectSnapshotIndexer.index(new ObjectSnapshotIndexer.Options<string>(
            table, FSharpList<SystemField>.Empty, "Sales Line Buffer", new NoContext())).ToList();

        // The search text "oninsert" still finds the OnInsert trigger.
        var trigger = Assert.Single(results, r => r.Matches(ObjectIndexSearch.NewTriggerSearch("oninsert")));
        Assert.Equal("Sales Line Buffer", trigger.Context);
        var procedure = (ObjectIndexSearchResult<string>.ProcedureIndex)Assert.Single(results,
            r => r.Matches(ObjectIndexSearch.NewProcedureSearch("Recalculate", FSharpOption<int>.None)));
        Assert.Equal(new[] { "Factor" }, procedure.Item.Parameters.Select(p => p.Identifier.Name));
        Assert.Equal(new[] { "Total" }, procedure.Item.Variables.Select(v => v.Identifier.Name));
        // A procedure result also offers a way to reach its type definition.
        Assert.NotNull(procedure.TryGetTypeDefinition);

        // The field trigger is held inside its field, not listed beside the object's own trigger.
        var field = (ObjectIndexSearchResult<string>.FieldIndex)Assert.Single(results, r => r.Matches(ObjectIndexSearch.NewFieldSearch("Line No.")));
        // The OnValidate trigger is the field's only trigger.
        var validate = Assert.Single(field.Item.Triggers);
        Assert.Equal("OnValidate", validate.Identifier.Name);
        Assert.Equal("Check", Assert.Single(validate.Variables).Identifier.Name);
        // A key search with exactly the key's single field finds exactly one result.
        Assert.Single(results, r => r.Matches(ObjectIndexSearch.NewKeySearch(ListModule.OfSeq(new[] { new Identifier("Line No.", new Position(1, 0, 0, 0)) }))));
    }

    [Fact]
    public void Key_search_does_not_match_a_longer_key_that_begins_with_the_searched_fields()
    {
        // The replaced key line gives PK two fields: "Line No." and Amount.
        var parsed = AlParser.Parse(Table.Replace("key(PK; \"Line No.\")", "key(PK; \"Line No.\", Amount)"), FSharpOption<string>.Some("t.al"),
            FSharpOption<int>.None, new ParserHelper.AlParseState(0, SetModule.Empty<PreprocessorSymbol>()));
        var results = ObjectSnapshotIndexer.index(new ObjectSnapshotIndexer.Options<string>(
            Assert.Single(((ParseResult.Success)parsed).Item.Objects), FSharpList<SystemField>.Empty, "Sales Line Buffer", new NoContext())).ToList();

        // Builds a key search from the names in order, each with the same Position.
        ObjectIndexSearch Key(params string[] names) => ObjectIndexSearch.NewKeySearch(ListModule.OfSeq(names.Select(n => new Identifier(n, new Position(1, 0, 0, 0)))));
        Assert.Single(results, r => r.Matches(Key("Line No.", "Amount")));
        // Searching by "Line No." alone must not match PK, although PK starts with that field.
        Assert.DoesNotContain(results, r => r.Matches(Key("Line No.")));
    }
}
