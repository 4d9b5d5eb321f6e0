/*
 * Turns NavxManifest.xml text into a Module in one synchronous pass; parseAsync wraps the same
 * work in a deferred async. parse finds the root element and its App child, then reads attributes
 * and list elements through local helpers that match names by local name, ignoring case. Every
 * Module field is filled with the value found, a default, or None. A missing root, App element or
 * App Id raises an exception, as do malformed Guids and integers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// Reads a package's NavxManifest.xml into a module: the App element's attributes, and the
/// IdRanges, Dependencies, InternalsVisibleTo, SupportedLocales, Features, PreprocessorSymbols,
/// ResourceExposurePolicy, Source and Build elements. Element and attribute names are matched
/// regardless of the manifest's XML namespace.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class NavxManifestXmlParser
{
    /// <summary>
    /// Because of Delay, parsing starts only when the async runs, and any parse exception surfaces
    /// there rather than at this call.
    /// </summary>
    public static FSharpAsync<Module> parseAsync(string xml) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc(() => ExtraTopLevelOperators.DefaultAsyncBuilder.Return(parse(xml))));

    public static Module parse(string xml)
    {
        XElement package = XDocument.Parse(xml).Root ?? throw new Exception("NavxManifest.xml has no root element");
        XElement app = Child(package, "App") ?? throw new Exception("NavxManifest.xml has no App element");

        // Returns null when the element is null or has no attribute with that local name.
        string Attr(XElement e, string name) => e?.Attributes().FirstOrDefault(a => a.Name.LocalName.Equals(name, StringComparison.OrdinalIgnoreCase))?.Value;
        FSharpOption<string> OptAttr(XElement e, string name) => string.IsNullOrEmpty(Attr(e, name)) ? null : FSharpOption<string>.Some(Attr(e, name));
        // Only absolute URIs become Some; a missing or relative value gives None.
        FSharpOption<Uri> OptUri(string name) => Uri.TryCreate(Attr(app, name), UriKind.Absolute, out Uri uri) ? FSharpOption<Uri>.Some(uri) : null;
        // Only text that bool.TryParse accepts, such as true or False, becomes Some; anything
        // else, including a missing attribute, gives None.
        FSharpOption<bool> OptBool(XElement e, string name) => bool.TryParse(Attr(e, name), out bool b) ? FSharpOption<bool>.Some(b) : null;
        // A missing list element gives an empty sequence, so a section that is absent produces an
        // empty set or list.
        IEnumerable<XElement> Items(string list) => Child(package, list)?.Elements() ?? Enumerable.Empty<XElement>();
        IEnumerable<string> Texts(string list, string attribute) =>
            Items(list).Select(e => attribute != null ? Attr(e, attribute) : e.Value).Where(s => !string.IsNullOrEmpty(s));

        Guid id = Guid.Parse(Attr(app, "Id") ?? throw new Exception("NavxManifest.xml App has no Id"));
        // Each dependency's id comes from Id, else AppId; if both are missing, Guid.Parse receives
        // null and throws. Magic is None because these dependencies are declared.
        var dependencies = Items("Dependencies").Select(d => new ModuleDependency(
            Guid.Parse(Attr(d, "Id") ?? Attr(d, "AppId")), Attr(d, "Name"), Attr(d, "Publisher"), Attr(d, "Version"), Attr(d, "MinVersion"), Attr(d, "CompatibilityId"), null));
        // A missing bound defaults to 0 and a non-numeric bound throws, so MinObjectId 50000 and
        // MaxObjectId 50100 give IdRange(50000, 50100).
        var idRanges = Items("IdRanges").Select(r => new IdRange(int.Parse(Attr(r, "MinObjectId") ?? "0"), int.Parse(Attr(r, "MaxObjectId") ?? "0")));
        // An entry without an Id is kept, with Guid.Empty as its id.
        var internalsVisibleTo = Items("InternalsVisibleTo").Select(m => new ModuleVisibility(Guid.Parse(Attr(m, "Id") ?? Guid.Empty.ToString()), Attr(m, "Name"), Attr(m, "Publisher")));
        XElement exposure = Child(package, "ResourceExposurePolicy");
        XElement source = Child(package, "Source");
        XElement build = Child(package, "Build");
        // A missing or empty Target gives None; any other text goes to
        // AppJsonPartialParser.parseTargetString.
        string target = Attr(app, "Target");

        // Missing Name, Publisher and Brief become empty strings, and a missing Version becomes
        // 0.0.0.0. Sets built with SetModule.OfSeq drop duplicates, while Features, AlternateIds
        // and ResourceFolders are lists that keep order and duplicates.
        return new Module(
            id,
            Attr(app, "Name") ?? "",
            Attr(app, "Publisher") ?? "",
            Attr(app, "Brief") ?? "",
            OptAttr(app, "Description"),
            Attr(app, "Version") ?? "0.0.0.0",
            OptUri("EULA"),
            OptUri("PrivacyStatement"),
            OptUri("Help"),
            OptUri("Url"),
            OptAttr(app, "Logo"),
            SetModule.OfSeq(dependencies),
            SetModule.OfSeq(Texts("ScreenShots", "Path")),
            OptAttr(app, "Platform"),
            SetModule.OfSeq(idRanges),
            OptBool(app, "ShowMyCode"),
            exposure != null ? FSharpOption<ResourceExposurePolicy>.Some(new ResourceExposurePolicy(OptBool(exposure, "AllowDebugging"), OptBool(exposure, "AllowDownloadingSource"), OptBool(exposure, "IncludeSourceInSymbolFile"))) : null,
            string.IsNullOrEmpty(target) ? null : AppJsonPartialParser.parseTargetString(target),
            OptUri("ContextSensitiveHelpUrl"),
            OptUri("HelpBaseUrl"),
            SetModule.OfSeq(Texts("SupportedLocales", "Local")),
            OptAttr(app, "Runtime"),
            ListModule.OfSeq(Texts("Features", null)),
            SetModule.OfSeq(internalsVisibleTo),
            OptAttr(app, "CompatibilityId"),
            OptAttr(app, "Application"),
            OptBool(app, "PropagateDependencies"),
            SetModule.OfSeq(Texts("PreprocessorSymbols", "Name").Select(Vallavan.Syntax.PreprocessorSymbol.NewName)),
            OptAttr(app, "ApplicationInsightsKey"),
            OptAttr(app, "ApplicationInsightsConnectionString"),
            SetModule.OfSeq(Texts("KeyVaultUrls", null)),
            SetModule.OfSeq(Texts("SuppressWarnings", null)),
            null,
            source != null ? FSharpOption<ModuleCommit>.Some(new ModuleCommit(Uri.TryCreate(Attr(source, "RepositoryUrl"), UriKind.Absolute, out Uri repo) ? FSharpOption<Uri>.Some(repo) : null, OptAttr(source, "Commit"))) : null,
            build != null ? FSharpOption<ModuleBuild>.Some(new ModuleBuild(OptAttr(build, "By"), Uri.TryCreate(Attr(build, "Url"), UriKind.Absolute, out Uri url) ? FSharpOption<Uri>.Some(url) : null, null, OptAttr(build, "CompilerVersion"))) : null,
            ListModule.OfSeq(Texts("AlternateIds", "Id")),
            ListModule.OfSeq(Texts("ResourceFolders", null)));
    }

    /// <summary>
    /// Searches only direct children and returns the first match, or null when none matches.
    /// </summary>
    private static XElement Child(XElement parent, string name) =>
        parent.Elements().FirstOrDefault(e => e.Name.LocalName.Equals(name, StringComparison.OrdinalIgnoreCase));
}
