/*
 * Gives every app.json property kind its JSON name and builds lookup tables from those names. It
 * also offers helpers that read property text with variables replaced. AppJsonPropertyNames maps a
 * case to its name through the case's tag, so each name array must follow the case order.
 * AppJsonProperties pairs every case of each property type with that name in a Vocabulary, and
 * JsonIndex turns such pairs into a lookup by name. Typex_JsonEnv reads single properties of a
 * JSON object and converts their evaluated text to numbers, GUIDs, booleans or URIs.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>The JSON names of the app.json properties and of the properties nested in them.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class AppJsonPropertyNames
{
    /// <summary>
    /// Indexed by AppProperty.Tag, so position i must hold the name of the case with tag i: tag 6
    /// (Eula) gives "EULA", tag 14 gives "idRanges" and tag 37 (IdRange) gives "idRange".
    /// </summary>
    private static readonly string[] appPropertyNames =
    {
        "id", "name", "publisher", "brief", "description", "version", "EULA", "privacyStatement", "help", "url", "logo",
        "dependencies", "screenshots", "platform", "idRanges", "showMyCode", "resourceExposurePolicy", "target",
        "contextSensitiveHelpUrl", "helpBaseUrl", "supportedLocales", "runtime", "features", "internalsVisibleTo",
        "compatibilityId", "application", "propagateDependencies", "preprocessorSymbols", "applicationInsightsKey",
        "applicationInsightsConnectionString", "keyVaultUrls", "suppressWarnings", "test", "source", "build",
        "alternateIds", "resourceFolders", "idRange",
    };

    /// <summary>
    /// A tag beyond the end of the array throws IndexOutOfRangeException, so a new AppProperty case
    /// also needs a name here.
    /// </summary>
    public static string appPropertyName(AppProperty property) => appPropertyNames[property.Tag];

    /// <summary>
    /// Builds a new array on every call and indexes it by tag; tag 1, for example, gives "appId".
    /// </summary>
    public static string dependencyPropertyName(DependencyAppProperty property) =>
        new[] { "id", "appId", "name", "publisher", "version", "minVersion", "compatibilityId" }[property.Tag];

    public static string resourceExposurePolicyPropertyName(ResourceExposurePolicyAppProperty property) =>
        new[] { "allowDebugging", "allowDownloadingSource", "includeSourceInSymbolFile" }[property.Tag];

    /// <summary>
    /// Every case other than From maps to "to". sourcePropertyName, buildPropertyName and
    /// directoryAppPropsPropertyName below split their cases the same two-way manner.
    /// </summary>
    public static string idRangePropertyName(IdRangeAppProperty property) => property.IsFrom ? "from" : "to";

    public static string internalsVisibleToPropertyName(InternalsVisibleToAppProperty property) =>
        new[] { "id", "name", "publisher" }[property.Tag];

    public static string sourcePropertyName(SourceAppProperty property) => property.IsRepositoryUrl ? "repositoryUrl" : "commit";

    public static string buildPropertyName(BuildAppProperty property) => property.IsBy ? "by" : "url";

    public static string directoryAppPropsPropertyName(DirectoryAppPropsProperty property) => property.IsVariables ? "variables" : "properties";
}

/// <summary>The app.json vocabularies: every property kind with its JSON name, and lookups by name.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class AppJsonProperties
{
    /// <summary>The property kinds of one vocabulary, each with its JSON name.</summary>
    public sealed class Vocabulary<T>
    {
        /// <summary>
        /// Kinds whose name function returns null are left out of Entries, so a case can exist
        /// without a JSON name.
        /// </summary>
        internal Vocabulary(IEnumerable<T> kinds, Func<T, string> name)
        {
            Entries = kinds.Select(k => Tuple.Create(name(k), k)).Where(e => e.Item1 != null).ToImmutableArray();
        }

        public ImmutableArray<Tuple<string, T>> Entries { get; }
    }

    /// <summary>
    /// The static vocabularies are built once, when the class is first used, from every union case
    /// that reflection finds. A new case therefore appears here without further edits, as long as
    /// its name function covers it.
    /// </summary>
    public static Vocabulary<AppProperty> AppPropertyVocabulary { get; } = new(Vallavan.Basis.Reflection.getAllUnionCases<AppProperty>(), AppJsonPropertyNames.appPropertyName);
    public static Vocabulary<DependencyAppProperty> DependencyVocabulary { get; } = new(Vallavan.Basis.Reflection.getAllUnionCases<DependencyAppProperty>(), AppJsonPropertyNames.dependencyPropertyName);
    public static Vocabulary<ResourceExposurePolicyAppProperty> ResourceExposurePolicyVocabulary { get; } = new(Vallavan.Basis.Reflection.getAllUnionCases<ResourceExposurePolicyAppProperty>(), AppJsonPropertyNames.resourceExposurePolicyPropertyName);
    public static Vocabulary<IdRangeAppProperty> IdRangeVocabulary { get; } = new(Vallavan.Basis.Reflection.getAllUnionCases<IdRangeAppProperty>(), AppJsonPropertyNames.idRangePropertyName);
    public static Vocabulary<InternalsVisibleToAppProperty> InternalsVisibleToVocabulary { get; } = new(Vallavan.Basis.Reflection.getAllUnionCases<InternalsVisibleToAppProperty>(), AppJsonPropertyNames.internalsVisibleToPropertyName);
    public static Vocabulary<SourceAppProperty> SourceVocabulary { get; } = new(Vallavan.Basis.Reflection.getAllUnionCases<SourceAppProperty>(), AppJsonPropertyNames.sourcePropertyName);
    public static Vocabulary<BuildAppProperty> BuildVocabulary { get; } = new(Vallavan.Basis.Reflection.getAllUnionCases<BuildAppProperty>(), AppJsonPropertyNames.buildPropertyName);
    /// <summary>
    /// The props file has just two top-level properties, so its cases are listed directly instead
    /// of found by reflection.
    /// </summary>
    public static Vocabulary<DirectoryAppPropsProperty> DirectoryAppPropsVocabulary { get; } = new(new[] { DirectoryAppPropsProperty.Variables, DirectoryAppPropsProperty.Properties }, AppJsonPropertyNames.directoryAppPropsPropertyName);

    /// <summary>The value of an app properties file's "variables" or "properties", when present.</summary>
    public static FSharpOption<JsonElement> tryFind(JsonElement root, DirectoryAppPropsProperty property)
    {
        // Returns on the first entry for the property; null means the file does not have it.
        foreach (var entry in PackageCacheAsync.AppPropertyIndexes.DirectoryAppPropsIndex.Enumerate(root))
        {
            if (entry.Item1.Equals(property))
            {
                return FSharpOption<JsonElement>.Some(entry.Item2.Value);
            }
        }
        return null;
    }
}

public sealed partial class JsonIndex<T>
{
    /// <summary>An index of the given (name, kind) entries; names match regardless of case.</summary>
    public JsonIndex(IEnumerable<Tuple<string, T>> entries)
    {
        // "eula", "Eula" and "EULA" all reach the same entry, and the frozen dictionary cannot
        // change after construction.
        index = entries.ToFrozenDictionary(e => e.Item1, e => e.Item2, StringComparer.OrdinalIgnoreCase);
    }
}

/// <summary>Evaluation of app property text against the variables in scope.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class AppPropertyHelpers
{
    /// <summary>The text with its variables replaced by their values (a text without variables comes back as it is).</summary>
    public static string evaluateString(ImmutableDictionary<string, AppExpression> env, string text) =>
        AppExpressionEvaluator.evaluatePropertyExpression(AppExpressionParser.parse(text), env).ToEvaluatedString();
}

/// <summary>Reads app.json properties whose text may hold variables.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class Typex_JsonEnv
{
    /// <summary>
    /// Scans the object's properties in order and returns the first whose name matches ignoring
    /// case, so {"Name": 1, "name": 2} yields 1. A null name or a non-object element gives
    /// ValueNone.
    /// </summary>
    private static FSharpValueOption<JsonElement> TryGetProperty(JsonElement element, string name)
    {
        if (name != null && element.ValueKind == JsonValueKind.Object)
        {
            foreach (JsonProperty property in element.EnumerateObject())
            {
                if (string.Equals(property.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return FSharpValueOption<JsonElement>.NewValueSome(property.Value);
                }
            }
        }
        return FSharpValueOption<JsonElement>.ValueNone;
    }

    /// <summary>A property's text (its variables evaluated), or the JSON text of a non-string value; ValueNone when absent or null.</summary>
    public static FSharpValueOption<string> TryGetString(JsonElement element, string name, ImmutableDictionary<string, AppExpression> env)
    {
        var value = TryGetProperty(element, name);
        // A JSON null counts as absent, so "url": null behaves like no url at all.
        if (value.IsNone || value.Item.ValueKind == JsonValueKind.Null)
        {
            return FSharpValueOption<string>.ValueNone;
        }
        // Non-string values keep their JSON text: 50000 becomes "50000" and true becomes "true".
        // The typed readers below can therefore parse numbers and booleans written either way.
        string text = value.Item.ValueKind == JsonValueKind.String ? value.Item.GetString() : value.Item.GetRawText();
        return FSharpValueOption<string>.NewValueSome(AppPropertyHelpers.evaluateString(env, text));
    }

    /// <summary>A property's text; fails when it is absent.</summary>
    public static string GetString(JsonElement element, string name, ImmutableDictionary<string, AppExpression> env)
    {
        var text = TryGetString(element, name, env);
        // Also throws for a property that is present but null, because TryGetString reports that
        // case as ValueNone.
        return text.IsSome ? text.Item : throw new KeyNotFoundException("Missing property \"" + name + "\"");
    }

    public static FSharpValueOption<int> TryGetInt32(JsonElement element, string name, ImmutableDictionary<string, AppExpression> env)
    {
        var text = TryGetString(element, name, env);
        // int.TryParse fails on fractions, exponents and values outside the int range, so "50000"
        // gives 50000 while "3000000000" and "5e4" give ValueNone.
        return text.IsSome && int.TryParse(text.Item, out int value) ? FSharpValueOption<int>.NewValueSome(value) : FSharpValueOption<int>.ValueNone;
    }

    public static FSharpValueOption<Guid> TryGetGuid(JsonElement element, string name, ImmutableDictionary<string, AppExpression> env)
    {
        var text = TryGetString(element, name, env);
        return text.IsSome && Guid.TryParse(text.Item, out Guid value) ? FSharpValueOption<Guid>.NewValueSome(value) : FSharpValueOption<Guid>.ValueNone;
    }

    public static FSharpValueOption<bool> TryGetBoolean(JsonElement element, string name, ImmutableDictionary<string, AppExpression> env)
    {
        var text = TryGetString(element, name, env);
        // bool.TryParse accepts only true or false, in any case, so "True" parses while "1" and
        // "yes" give ValueNone.
        return text.IsSome && bool.TryParse(text.Item, out bool value) ? FSharpValueOption<bool>.NewValueSome(value) : FSharpValueOption<bool>.ValueNone;
    }

    /// <summary>A property's absolute URI; ValueNone when absent, empty or not a URI.</summary>
    public static FSharpValueOption<Uri> TryGetUri(JsonElement element, string name, ImmutableDictionary<string, AppExpression> env)
    {
        var text = TryGetString(element, name, env);
        // Whitespace-only text and relative references such as "docs/help.html" give ValueNone;
        // only absolute URIs pass.
        return text.IsSome && !string.IsNullOrWhiteSpace(text.Item) && Uri.TryCreate(text.Item, UriKind.Absolute, out Uri value)
            ? FSharpValueOption<Uri>.NewValueSome(value)
            : FSharpValueOption<Uri>.ValueNone;
    }
}
