/*
 * Resolves prism paths against a small workspace index. A procedure path yields a declaration that
 * is an external reference wrapping a procedure declaration reference. A path naming a field the
 * table lacks yields an error whose message names that field.
 */
using Vallavan.Semantics;
using Vallavan.Services.WorkspaceQuery;
using Vallavan.Syntax.PrismPath;

namespace Vallavan.Tests.WorkspaceQuery;

public sealed class PrismPathIndexLookupTests
{
    /// A member path resolves to the member in its object's context; a missing member names itself.
    [Fact]
    public async Task Resolves_a_procedure_path_and_reports_a_missing_field()
    {
        using var ws = await TinyWorkspace.LoadAsync();

        var found = PrismPathIndexLookup.lookupPrismPath(PrismPathModule.parseUriString("prism:codeunit/Greeter/procedure/Greet", true), ws.Index, null);
        var declaration = Assert.IsType<PrismPathLookupResult.Declaration>(found.ResultValue).Item;
        var external = Assert.IsType<DeclarationReference.ExternalReference>(declaration);
        // Localize gives the declaration as seen inside its own object, and here it must be a
        // procedure reference.
        Assert.IsType<DeclarationReference.ProcedureDeclarationReference>(external.Localize);

        var missing = PrismPathIndexLookup.lookupPrismPath(PrismPathModule.parseUriString("prism:table/Greeting/field/Nope", true), ws.Index, null);
        // A missing member comes back as an error result, not as an exception.
        Assert.True(missing.IsError);
        Assert.Equal("Field not found: Nope", missing.ErrorValue);
    }
}
