/*
 * Turns the JSON root of an app.json into a Module together with a record of where each property
 * came from. parse first picks up the folder's app properties file, but only when that file was
 * read without error. It settles the file's variables with evaluateVariables, so every later text
 * lookup sees final values. It then gathers one raw value per property and builds every Module
 * field from that single table through local helpers. The same table, together with the original
 * and evaluated variables, becomes the provenance map returned next to the module.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// Reads an app.json file into a module. Properties that the app.json does not set come from the
/// folder's app properties file, when there is one; text in either may use the variables that the
/// app properties file defines (<c>${name}</c>, environment variables first). Where each property
/// came from is kept as the module's provenance.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class AppJsonParser
{
    public static Tuple<Module, ModuleProvenance> parse(JsonElement root, FSharpOption<DirectoryAppPropsFile> directoryAppPropsFile)
    {
        // A props file whose result is an error is treated like no file at all: no shared
        // properties and no variables.
        DirectoryAppProps shared = directoryAppPropsFile != null && directoryAppPropsFile.Value.result.IsOk ? directoryAppPropsFile.Value.result.ResultValue : null;
        // Without a props file, the empty variable set still uses the variable-name comparer, so
        // lookups behave the same as with a file.
        ImmutableDictionary<string, AppExpression> originalVars = shared != null
            ? shared.Variables
            : ImmutableDictionary<string, AppExpression>.Empty.WithComparers(AppExpressionEvaluator.variableNameComparer);
        // Evaluated once here. Every helper below reads values through env, while originalVars is
        // kept only for provenance.
        ImmutableDictionary<string, AppExpression> env = evaluateVariables(originalVars);

        // Maps each property to its source and its raw, unevaluated value; evaluation happens only
        // when a helper reads the value.
        var values = new Dictionary<AppProperty, Tuple<AppPropertySource, AppPropertyValue<JsonElement>>>();
        // Indexer assignment instead of Add means a property yielded twice keeps its last value
        // rather than throwing.
        foreach (var entry in PackageCacheAsync.AppPropertyIndexes.AppPropertyIndex.Enumerate(root))
        {
            values[entry.Item1] = Tuple.Create(AppPropertySource.AppJson, DirectoryAppPropsJsonParser.parseAppExpressionProperty(entry.Item2));
        }
        // Shared properties fill only the gaps: if both files set version, the app.json value
        // stays and its source remains AppJson.
        if (shared != null)
        {
            foreach (AppProperty property in shared.Properties.Properties)
            {
                if (!values.ContainsKey(property))
                {
                    values[property] = Tuple.Create(AppPropertySource.DirectoryAppProps, shared.Properties.Item(property));
                }
            }
        }

        // ValueNone both when the property is absent and when tryString yields nothing for its
        // value.
        FSharpValueOption<string> Text(AppProperty p) =>
            values.TryGetValue(p, out var v) ? AppJsonPropertyValueModule.tryString(env, v.Item2) : FSharpValueOption<string>.ValueNone;
        FSharpOption<string> OptText(AppProperty p) { var t = Text(p); return t.IsSome ? FSharpOption<string>.Some(t.Item) : null; }
        // The message uses the JSON name; a missing version, for example, reports app.json has no
        // "version".
        string Required(AppProperty p) { var t = Text(p); return t.IsSome ? t.Item : throw new Exception("app.json has no \"" + AppJsonPropertyNames.appPropertyName(p) + "\""); }
        FSharpOption<Uri> OptUri(AppProperty p)
        {
            if (!values.TryGetValue(p, out var v)) return null;
            var uri = AppJsonPropertyValueModule.tryUri(env, v.Item2);
            return uri.IsSome ? FSharpOption<Uri>.Some(uri.Item) : null;
        }
        FSharpOption<bool> OptBool(AppProperty p)
        {
            if (!values.TryGetValue(p, out var v)) return null;
            var flag = AppJsonPropertyValueModule.tryBoolean(env, v.Item2);
            return flag.IsSome ? FSharpOption<bool>.Some(flag.Item) : null;
        }
        // A single non-array value is treated as a one-item list, so "dependencies": {...} reads
        // like [{...}]. ToArray copies the items out before the enumeration ends.
        IEnumerable<JsonElement> Items(AppProperty p)
        {
            if (!values.TryGetValue(p, out var v)) return Enumerable.Empty<JsonElement>();
            var element = AppJsonPropertyValueModule.tryElement(v.Item2);
            if (element.IsNone) return Enumerable.Empty<JsonElement>();
            return element.Item.ValueKind == JsonValueKind.Array ? element.Item.EnumerateArray().ToArray() : new[] { element.Item };
        }
        FSharpOption<JsonElement> Element(AppProperty p)
        {
            if (!values.TryGetValue(p, out var v)) return null;
            var element = AppJsonPropertyValueModule.tryElement(v.Item2);
            return element.IsSome ? FSharpOption<JsonElement>.Some(element.Item) : null;
        }
        // Non-string items are dropped without error, and each kept string has its variables
        // evaluated.
        IEnumerable<string> Strings(AppProperty p) =>
            Items(p).Where(e => e.ValueKind == JsonValueKind.String).Select(e => AppPropertyHelpers.evaluateString(env, e.GetString()));

        // Id is read and checked before anything else, so a missing id or one that is not a GUID
        // is the first error reported.
        Guid id = Guid.TryParse(Required(AppProperty.Id), out Guid guid) ? guid : throw new Exception("app.json \"id\" is not a GUID");
        // Items under both idRanges and idRange end up in one set, so a range listed under both
        // names appears once.
        var idRanges = Items(AppProperty.IdRanges).Concat(Items(AppProperty.IdRange)).Select(e => AppJsonPartialParser.parseIdRange(env, e));
        var resourceExposurePolicy = Element(AppProperty.ResourceExposurePolicy);
        var source = Element(AppProperty.Source);
        var build = Element(AppProperty.Build);
        var preprocessorSymbols = Element(AppProperty.PreprocessorSymbols);
        var target = Text(AppProperty.Target);

        // The arguments are positional and must stay in the order of the Module constructor's
        // parameters. They are evaluated left to right, so when both name and version are missing
        // the error names "name".
        var module = new Module(
            id,
            Required(AppProperty.Name),
            Required(AppProperty.Publisher),
            Text(AppProperty.Brief).IsSome ? Text(AppProperty.Brief).Item : "",
            OptText(AppProperty.Description),
            Required(AppProperty.Version),
            OptUri(AppProperty.Eula),
            OptUri(AppProperty.PrivacyStatement),
            OptUri(AppProperty.Help),
            OptUri(AppProperty.Url),
            OptText(AppProperty.Logo),
            SetModule.OfSeq(Items(AppProperty.Dependencies).Select(e => AppJsonPartialParser.parseModuleDependency(env, e))),
            SetModule.OfSeq(Strings(AppProperty.Screenshots)),
            OptText(AppProperty.Platform),
            SetModule.OfSeq(idRanges),
            OptBool(AppProperty.ShowMyCode),
            resourceExposurePolicy != null ? FSharpOption<ResourceExposurePolicy>.Some(AppJsonPartialParser.parseResourceExposurePolicy(env, resourceExposurePolicy.Value)) : null,
            target.IsSome ? AppJsonPartialParser.parseTargetString(target.Item) : null,
            OptUri(AppProperty.ContextSensitiveHelpUrl),
            OptUri(AppProperty.HelpBaseUrl),
            SetModule.OfSeq(Strings(AppProperty.SupportedLocales)),
            OptText(AppProperty.Runtime),
            ListModule.OfSeq(Strings(AppProperty.Features)),
            SetModule.OfSeq(Items(AppProperty.InternalsVisibleTo).Select(e => AppJsonPartialParser.parseModuleVisible(env, e))),
            OptText(AppProperty.CompatibilityId),
            OptText(AppProperty.Application),
            OptBool(AppProperty.PropagateDependencies),
            preprocessorSymbols != null ? AppJsonPartialParser.parsePreprocessorSymbols(env, preprocessorSymbols.Value) : SetModule.Empty<Vallavan.Syntax.PreprocessorSymbol>(),
            OptText(AppProperty.ApplicationInsightsKey),
            OptText(AppProperty.ApplicationInsightsConnectionString),
            SetModule.OfSeq(Strings(AppProperty.KeyVaultUrls)),
            SetModule.OfSeq(Strings(AppProperty.SuppressWarnings)),
            OptText(AppProperty.Test),
            source != null ? FSharpOption<ModuleCommit>.Some(AppJsonPartialParser.parseCommit(env, source.Value)) : null,
            build != null ? FSharpOption<ModuleBuild>.Some(AppJsonPartialParser.parseBuild(env, build.Value)) : null,
            ListModule.OfSeq(Strings(AppProperty.AlternateIds)),
            ListModule.OfSeq(Strings(AppProperty.ResourceFolders)));

        // Provenance covers every property found in either file, including values a helper could
        // not convert, such as a EULA that is not a URI.
        FSharpMap<AppProperty, ProvenanceNode> provenance = MapModule.OfSeq(values.Select(kv =>
            Tuple.Create(kv.Key, ProvenanceNodeModule.build(kv.Value.Item1, kv.Value.Item2, originalVars, env))));
        return Tuple.Create(module, new ModuleProvenance(provenance));
    }

    /// <summary>The variables with their values: each definition evaluated against the others until nothing changes.</summary>
    internal static ImmutableDictionary<string, AppExpression> evaluateVariables(ImmutableDictionary<string, AppExpression> variables)
    {
        // Count + 1 passes bound the loop: a definition that never settles, such as one that
        // refers to itself, stops after that many passes and the last pass is returned. An empty
        // set ends after a single pass.
        ImmutableDictionary<string, AppExpression> env = variables;
        for (int pass = 0; pass <= variables.Count; pass++)
        {
            // Every value of the new pass is computed from the previous pass only, never from
            // values already updated in this pass; env.KeyComparer keeps the case rule for
            // variable names.
            ImmutableDictionary<string, AppExpression> next = env.ToImmutableDictionary(kv => kv.Key, kv => AppExpressionEvaluator.evaluatePropertyExpression(kv.Value, env), env.KeyComparer);
            // Stops as soon as a pass changes nothing; env already holds the result at that point.
            if (next.All(kv => kv.Value.Equals(env[kv.Key])))
            {
                break;
            }
            env = next;
        }
        return env;
    }
}
