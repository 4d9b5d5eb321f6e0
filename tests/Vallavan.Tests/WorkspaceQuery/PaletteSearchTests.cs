/*
 * Exercises palette search end to end: parsing typed text into a filter plus the remaining query
 * text, then object search over the index with a scope predicate built from that filter. It also
 * covers member search over a member index built from the same index, completions for an
 * unfinished filter token, and splitting finished filter tokens off a query.
 */
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Services.WorkspaceQuery;
using Vallavan.Syntax;

namespace Vallavan.Tests.WorkspaceQuery;

public sealed class PaletteSearchTests
{
    /// Part of an object name finds the object, a kind word ranks its kind first, and a member query finds the procedure.
    [Fact]
    public async Task Typed_query_finds_objects_and_a_member_query_finds_the_procedure()
    {
        using var ws = await TinyWorkspace.LoadAsync();
        // Answers false for every node; objectScope receives it as its view predicate.
        var notInView = FuncConvert.FromFunc<ObjectSymbolIndexNode, bool>(_ => false);
        FSharpFunc<ObjectSymbolIndexNode, bool> Scope(PaletteFilter filter) =>
            FuncConvert.FromFunc<ObjectSymbolIndexNode, bool>(node => PaletteFilterModule.objectScope(ws.Index, notInView, filter, node));

        var (filter, text) = PaletteFilterModule.parse("greete");
        var objects = PaletteObjectSearch.run(ws.Index, PaletteUsage.None, Scope(filter), ParsedQueryModule.parse(text), 10, default);
        Assert.Equal("Greeter", objects.Head.Object.Name);

        var typed = PaletteObjectSearch.run(ws.Index, PaletteUsage.None, Scope(filter), ParsedQueryModule.parse("t50100"), 10, default);
        Assert.Equal(ObjectType.Table, typed.Head.Object.ObjectType);

        // The k:procedure token goes into memberFilter, and only "gret" is searched as text;
        // acceptsMember then applies the filter to each candidate member.
        var (memberFilter, memberText) = PaletteFilterModule.parse("k:procedure gret");
        var hits = PaletteMemberSearch.run(PaletteMemberIndex.build(ws.Index), PaletteUsage.None,
            FuncConvert.FromFunc<PaletteMember, bool>(member => PaletteFilterModule.acceptsMember(memberFilter, member)),
            ParsedQueryModule.parse(memberText), 10, default);
        var hit = Assert.Single(hits);
        Assert.Equal(("Greet", "Greeter"), (hit.Member.Name, hit.Member.Object.Name));
        // The unfinished last token "of:greete" completes to "of:Greeter", spelled as the object
        // is named in the index.
        Assert.Equal("of:Greeter", PaletteFilterModule.completions(ws.Index, "k:procedure of:greete", 5).Head.Token);
    }

    /// Tokens a space closed become pills, a kind token keeps its words, and a word no key knows is kept as rejected.
    [Fact]
    public void Finished_tokens_become_filters_and_unknown_words_are_rejected()
    {
        // Only tokens followed by a space count as finished; "sal" has none after it, so it stays
        // as the rest.
        var (taken, rest) = PaletteFilterModule.takeFinishedTokens("k:table,codeunit is:publisher sal");
        Assert.Equal(["k:table,codeunit", "is:publisher"], taken);
        Assert.Equal("sal", rest);
        Assert.Equal(["table", "codeunit"], PaletteFilterModule.kindWordsOf(taken[0]));

        // The unknown kind word "foo" is split off as its own rejected token "k:foo", while
        // "table" still reaches ObjectTypes.
        var (filter, text) = PaletteFilterModule.parse("k:table,foo cust");
        Assert.Equal("cust", text);
        Assert.Contains(ObjectType.Table, filter.ObjectTypes);
        Assert.Equal(["k:foo"], filter.Invalid);
    }
}
