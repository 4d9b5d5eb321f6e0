/*
 * Checks the prism URI form: parsing into kind-and-value steps, reading back the object reference,
 * and writing the same string again. Names compare without regard to case, and canonical output
 * lower-cases them and drops an overload index of 1. Unknown kinds and non-numeric overloads fail
 * during parsing, while a step kind that cannot start a path fails validation.
 */
using System.Linq;
using Vallavan.Syntax;
using Vallavan.Syntax.PrismPath;

namespace Vallavan.Tests.Syntax;

public class PrismPathTests
{
    [Fact]
    public void ParsesStepsAndWritesThemBack()
    {
        var uri = "prism:codeunit/my.namespace.%22Sales.Post%22/procedure/Run%20It/overload/2";
        // The object kind and its qualified name form a single step. Percent escapes such as %20
        // and %22 are decoded, and the quoted part keeps its inner dot.
        var path = PrismPathModule.parseUriString(uri, true);

        var steps = path.Steps.ToArray();
        Assert.Equal(3, steps.Length);
        Assert.Equal(PrismPathStepKind.Codeunit, steps[0].Kind);
        Assert.Equal(PrismPathStepKind.Procedure, steps[1].Kind);
        Assert.Equal("Run It", Assert.IsType<PrismPathStepValue.Name>(steps[1].Value).Text);
        Assert.Equal(2, Assert.IsType<PrismPathStepValue.Index>(steps[2].Value).Position);

        var reference = path.TryObjectReference.Value;
        Assert.Equal(ObjectType.Codeunit, reference.Type);
        Assert.Equal(new[] { "my", "namespace", "Sales.Post" }, reference.Reference.qname.Identifiers.Select(i => i.Name));

        Assert.Equal(uri, path.ToUriString(false));
        Assert.Equal(path, PrismPathModule.parseUriString(path.ToUriString(false), true));
        // Localize drops the leading object step, leaving the procedure and overload steps.
        Assert.Equal(2, path.Localize.Length);
    }

    [Fact]
    public void NamesCompareIgnoringCaseAndTheFirstOverloadIsImplicitInCanonicalForm()
    {
        var a = PrismPathModule.parseUriString("prism:table/Customer/field/City/trigger/OnValidate", true);
        var b = PrismPathModule.parseUriString("prism:table/CUSTOMER/field/city/trigger/onvalidate", true);
        Assert.Equal(a, b);
        Assert.Equal(a.GetHashCode(), b.GetHashCode());
        Assert.Equal(a.ToUriString(true), b.ToUriString(true));

        var first = PrismPathModule.parseUriString("prism:codeunit/X/procedure/P/overload/1", true);
        // Canonical form lower-cases every name and omits the overload 1 step.
        Assert.Equal("prism:codeunit/x/procedure/p", first.ToUriString(true));
    }

    [Fact]
    public void QuotedNamesRoundTrip()
    {
        var name = new QualifiedName(System.Collections.Immutable.ImmutableArray.Create(
            new Identifier("ns", new Position(0, 0, 0, 0)), new Identifier("A \"B\".C", new Position(0, 0, 0, 0))));
        var text = PrismPathNameParser.DotQuoteQualifiedName(name);
        // A name containing dots or quotes is wrapped in quotes, and any inner quotes are doubled.
        Assert.Equal("ns.\"A \"\"B\"\".C\"", text);
        Assert.Equal(name, PrismPathNameParser.ParseQualifiedName(text));
    }

    [Fact]
    public void InvalidPathsAreRejected()
    {
        Assert.Throws<PrismPathParseException>(() => PrismPathModule.parseUriString("prism:nosuchkind/X", true));
        Assert.Throws<PrismPathParseException>(() => PrismPathModule.parseUriString("prism:codeunit/X/overload/first", true));
        var e = Assert.Throws<PrismPathValidationException>(() => PrismPathModule.parseUriString("prism:procedure/P", true));
        Assert.Contains(PrismPathValidationError.IllegalInitialStepKind, e.Errors);
        // With false, this path parses without throwing, so validateLocal can report the table
        // step that follows the first.
        var local = PrismPathModule.parseUriString("prism:table/T/overload/1/table/U", false).Localize;
        Assert.Contains(PrismPathValidationError.IllegalLocalStepKind, PrismPathModule.validateLocal(local));
    }
}
