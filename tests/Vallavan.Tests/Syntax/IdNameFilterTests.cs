/*
 * Checks the id-and-name filter syntax: alternatives are separated by |, id ranges are written
 * with .., and any other text is matched as a substring of the name, so "cust" accepts "My
 * Customer Ext". Blank text accepts everything, while a bare .. or a lone | is reported as a
 * validation error.
 */
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Syntax;
using Xunit;

namespace Vallavan.Tests.Syntax;

public class IdNameFilterTests
{
    static IdNameFilter Parse(string text) =>
        IdNameFilter.Parse(text, TextSearchKind.SubstringWithWildcards, FSharpOption<bool>.None, FSharpOption<bool>.None);

    [Fact]
    public void Alternatives_accept_ids_ranges_and_names()
    {
        var filter = Parse("50000..50010 | 18 | cust");
        Assert.True(filter.Accept(50005, "Sales Header"));
        Assert.True(filter.Accept(18, "Customer"));
        Assert.True(filter.Accept(null, "My Customer Ext"));
        Assert.False(filter.Accept(50011, "Vendor"));
        Assert.Empty(filter.ValidationErrors);
        Assert.True(Parse("  ").Accept(1, "x"));
        Assert.True(Parse("..10").Accept(3, "x"));
        // An id range never matches a null id, even when the name reads like a number inside the
        // range.
        Assert.False(Parse("..10").Accept(null, "10"));
    }

    [Fact]
    public void A_range_without_endpoints_is_an_error_that_accepts_nothing()
    {
        var filter = Parse("..");
        Assert.Single(filter.ValidationErrors);
        Assert.False(filter.Accept(1, ".."));
        Assert.Single(Parse("|").ValidationErrors);
    }
}
