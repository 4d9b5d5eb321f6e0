using System;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Control;
using Vallavan.Workspace;
using System.ComponentModel;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
    /// <summary>
    /// RequireQualifiedAccess is an F# attribute. It makes F# callers write
    /// GetModuleMcpData.Request and similar qualified names, and it has no effect on C# callers.
    /// </summary>
    [RequireQualifiedAccess]
    public static class GetModuleMcpData
    {
        /// <summary>
        /// Optional detail level controlling how much metadata to return.
        /// </summary>
        [Serializable]
        [Description("Optional detail level controlling how much metadata to return.")]
        [JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
        public enum DetailLevel
        {
            /// <summary>Returns core metadata including direct dependencies list.</summary>
            [JsonStringEnumMemberName("standard")]
            [Description("Returns core metadata including direct dependencies list.")]
            Standard = 0,
            /// <summary>Standard plus idRanges, runtime, target, internalsVisibleTo, preprocessorSymbols, and all remaining app.json/NavxManifest.xml properties.</summary>
            [JsonStringEnumMemberName("full")]
            [Description("Standard plus idRanges, runtime, target, internalsVisibleTo, preprocessorSymbols, and all remaining app.json/NavxManifest.xml properties.")]
            Full = 1,
        }

        /// <summary>
        /// Request to get detailed metadata for a single module.
        /// </summary>
        [Serializable]
        [Description("Request to get detailed metadata for a single module.")]
        public sealed record Request
        {
            /// <summary>
            /// The detail level is an option. None means the caller omitted it, and the
            /// descriptions treat that the same as Standard. DetailLevel.Standard is 0, so
            /// default(DetailLevel) is also Standard.
            /// </summary>
            public Request(Guid moduleId, FSharpOption<GetModuleMcpData.DetailLevel> detailLevel)
            {
                // A Guid is a value type, so an absent or unparsed id reaches here as Guid.Empty,
                // not as null.
                ModuleId = moduleId;
                // Kept as an option, not collapsed to Standard, so "not given" and "asked for
                // standard" stay distinguishable. In .NET, an FSharpOption with None is
                // represented as null.
                DetailLevel = detailLevel;
            }

            /// <summary>Module identifier (GUID) of the module to retrieve.</summary>
            [JsonPropertyName("moduleId")]
            [JsonPropertyOrder(0)]
            [Description("Module identifier (GUID) of the module to retrieve.")]
            public Guid ModuleId { get; }

            /// <summary>Optional: detail level — 'standard' (default) or 'full'.</summary>
            [JsonPropertyName("detailLevel")]
            [JsonPropertyOrder(1)]
            [Description("Optional: detail level — 'standard' (default) or 'full'.")]
            public FSharpOption<GetModuleMcpData.DetailLevel> DetailLevel { get; }
        }

        /// <summary>
        /// A dependency of a module.
        /// </summary>
        [Serializable]
        [Description("A dependency of a module.")]
        public sealed record ModuleDependencyEntry
        {
            /// <summary>
            /// System.Text.Json binds constructor parameters to properties by name. Renaming a
            /// parameter so it no longer matches its property breaks deserialization of this
            /// record.
            /// </summary>
            public ModuleDependencyEntry(Guid moduleId, string name, string publisher, string version, FSharpOption<string> compatibilityId, McpData.DependencyOrigin origin)
            {
                ModuleId = moduleId;
                Name = name;
                Publisher = publisher;
                Version = version;
                // CompatibilityId stays None below full detail. The type allows Some at any level,
                // so whoever builds the entry must keep to that rule.
                CompatibilityId = compatibilityId;
                // Origin is the only field that says whether this entry came from the manifest's
                // dependencies array. Filtering on it is how a caller separates declared
                // dependencies from implied or propagated ones.
                Origin = origin;
            }

            /// <summary>Module identifier of the dependency.</summary>
            [JsonPropertyName("moduleId")]
            [JsonPropertyOrder(0)]
            [Description("Module identifier of the dependency.")]
            public Guid ModuleId { get; }

            /// <summary>Name of the dependency module.</summary>
            [JsonPropertyName("name")]
            [JsonPropertyOrder(1)]
            [Description("Name of the dependency module.")]
            public string Name { get; }

            /// <summary>Publisher of the dependency module.</summary>
            [JsonPropertyName("publisher")]
            [JsonPropertyOrder(2)]
            [Description("Publisher of the dependency module.")]
            public string Publisher { get; }

            /// <summary>Minimum version required.</summary>
            [JsonPropertyName("version")]
            [JsonPropertyOrder(3)]
            [Description("Minimum version required.")]
            public string Version { get; }

            /// <summary>Compatibility identifier. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("compatibilityId")]
            [JsonPropertyOrder(4)]
            [Description("Compatibility identifier. Present when detailLevel is 'full'.")]
            public FSharpOption<string> CompatibilityId { get; }

            /// <summary>How the dependency arose; only Declared entries appear in the manifest's dependencies array. See mcp://tools/guide/get_module.</summary>
            [JsonPropertyName("origin")]
            [JsonPropertyOrder(5)]
            [Description("How the dependency arose; only Declared entries appear in the manifest's dependencies array. See mcp://tools/guide/get_module.")]
            public McpData.DependencyOrigin Origin { get; }
        }

        /// <summary>
        /// An object ID range.
        /// </summary>
        [Serializable]
        [Description("An object ID range.")]
        public sealed record IdRangeEntry
        {
            /// <summary>
            /// From and To are stored as given. The constructor neither orders them nor checks that
            /// From is at most To.
            /// </summary>
            public IdRangeEntry(int from, int to)
            {
                From = from;
                To = to;
            }

            /// <summary>Start of the ID range.</summary>
            [JsonPropertyName("from")]
            [JsonPropertyOrder(0)]
            [Description("Start of the ID range.")]
            public int From { get; }

            /// <summary>End of the ID range.</summary>
            [JsonPropertyName("to")]
            [JsonPropertyOrder(1)]
            [Description("End of the ID range.")]
            public int To { get; }
        }

        /// <summary>
        /// A module visible to another via InternalsVisibleTo.
        /// </summary>
        [Serializable]
        [Description("A module visible to another via InternalsVisibleTo.")]
        public sealed record InternalsVisibleToEntry
        {
            /// <summary>
            /// Name and Publisher are carried next to ModuleId so the entry can be shown without
            /// resolving the id again. Nothing here checks that they agree with it.
            /// </summary>
            public InternalsVisibleToEntry(Guid moduleId, string name, string publisher)
            {
                ModuleId = moduleId;
                Name = name;
                Publisher = publisher;
            }

            /// <summary>Module identifier.</summary>
            [JsonPropertyName("moduleId")]
            [JsonPropertyOrder(0)]
            [Description("Module identifier.")]
            public Guid ModuleId { get; }

            /// <summary>Module name.</summary>
            [JsonPropertyName("name")]
            [JsonPropertyOrder(1)]
            [Description("Module name.")]
            public string Name { get; }

            /// <summary>Module publisher.</summary>
            [JsonPropertyName("publisher")]
            [JsonPropertyOrder(2)]
            [Description("Module publisher.")]
            public string Publisher { get; }
        }

        /// <summary>
        /// Controls access to code resources.
        /// </summary>
        [Serializable]
        [Description("Controls access to code resources.")]
        public sealed record ResourceExposurePolicyEntry
        {
            /// <summary>
            /// Each flag is a separate option so that "not declared in the manifest" (None) is kept
            /// apart from an explicit false.
            /// </summary>
            public ResourceExposurePolicyEntry(FSharpOption<bool> allowDebugging, FSharpOption<bool> allowDownloadingSource, FSharpOption<bool> includeSourceInSymbolFile)
            {
                // These declared policy values do not decide ModuleDetail.SourceProvenance. That
                // field reports what source is actually present.
                AllowDebugging = allowDebugging;
                AllowDownloadingSource = allowDownloadingSource;
                IncludeSourceInSymbolFile = includeSourceInSymbolFile;
            }

            /// <summary>Whether debugging is allowed.</summary>
            [JsonPropertyName("allowDebugging")]
            [JsonPropertyOrder(0)]
            [Description("Whether debugging is allowed.")]
            public FSharpOption<bool> AllowDebugging { get; }

            /// <summary>Whether downloading source is allowed.</summary>
            [JsonPropertyName("allowDownloadingSource")]
            [JsonPropertyOrder(1)]
            [Description("Whether downloading source is allowed.")]
            public FSharpOption<bool> AllowDownloadingSource { get; }

            /// <summary>Whether source is included in the symbol file.</summary>
            [JsonPropertyName("includeSourceInSymbolFile")]
            [JsonPropertyOrder(2)]
            [Description("Whether source is included in the symbol file.")]
            public FSharpOption<bool> IncludeSourceInSymbolFile { get; }
        }

        /// <summary>
        /// Source control metadata for the module.
        /// </summary>
        [Serializable]
        [Description("Source control metadata for the module.")]
        public sealed record SourceEntry
        {
            /// <summary>
            /// Both parts are optional on their own, so a commit may be present without a
            /// repository URL, and the reverse.
            /// </summary>
            public SourceEntry(FSharpOption<string> repositoryUrl, FSharpOption<string> commit)
            {
                RepositoryUrl = repositoryUrl;
                Commit = commit;
            }

            /// <summary>Repository URL.</summary>
            [JsonPropertyName("repositoryUrl")]
            [JsonPropertyOrder(0)]
            [Description("Repository URL.")]
            public FSharpOption<string> RepositoryUrl { get; }

            /// <summary>Commit identifier.</summary>
            [JsonPropertyName("commit")]
            [JsonPropertyOrder(1)]
            [Description("Commit identifier.")]
            public FSharpOption<string> Commit { get; }
        }

        /// <summary>
        /// Build metadata for the module.
        /// </summary>
        [Serializable]
        [Description("Build metadata for the module.")]
        public sealed record BuildEntry
        {
            /// <summary>
            /// Timestamp and CompilerVersion are kept as strings, not parsed. An unusual format
            /// passes through unchanged and cannot make construction fail.
            /// </summary>
            public BuildEntry(FSharpOption<string> by, FSharpOption<string> url, FSharpOption<string> timestamp, FSharpOption<string> compilerVersion)
            {
                By = by;
                Url = url;
                Timestamp = timestamp;
                CompilerVersion = compilerVersion;
            }

            /// <summary>Build agent or system that orchestrated the build.</summary>
            [JsonPropertyName("by")]
            [JsonPropertyOrder(0)]
            [Description("Build agent or system that orchestrated the build.")]
            public FSharpOption<string> By { get; }

            /// <summary>URL to the build invocation.</summary>
            [JsonPropertyName("url")]
            [JsonPropertyOrder(1)]
            [Description("URL to the build invocation.")]
            public FSharpOption<string> Url { get; }

            /// <summary>Build timestamp.</summary>
            [JsonPropertyName("timestamp")]
            [JsonPropertyOrder(2)]
            [Description("Build timestamp.")]
            public FSharpOption<string> Timestamp { get; }

            /// <summary>Compiler version used.</summary>
            [JsonPropertyName("compilerVersion")]
            [JsonPropertyOrder(3)]
            [Description("Compiler version used.")]
            public FSharpOption<string> CompilerVersion { get; }
        }

        /// <summary>
        /// An app property from a Directory.App.Props.json file.
        /// </summary>
        [Serializable]
        [Description("An app property from a Directory.App.Props.json file.")]
        public sealed record AppPropertyEntry
        {
            /// <summary>
            /// Value is the raw expression. $(variable) references are kept unexpanded, so the text
            /// can differ from the value the module finally receives.
            /// </summary>
            public AppPropertyEntry(string name, string value)
            {
                Name = name;
                Value = value;
            }

            /// <summary>Property name (e.g. 'publisher', 'version').</summary>
            [JsonPropertyName("name")]
            [JsonPropertyOrder(0)]
            [Description("Property name (e.g. 'publisher', 'version').")]
            public string Name { get; }

            /// <summary>Property value expression (may contain $(variable) references).</summary>
            [JsonPropertyName("value")]
            [JsonPropertyOrder(1)]
            [Description("Property value expression (may contain $(variable) references).")]
            public string Value { get; }
        }

        /// <summary>
        /// A variable from a Directory.App.Props.json file.
        /// </summary>
        [Serializable]
        [Description("A variable from a Directory.App.Props.json file.")]
        public sealed record AppVariableEntry
        {
            /// <summary>
            /// Variables share the name/value shape of properties but are a separate type, so the
            /// two lists cannot be mixed up at compile time.
            /// </summary>
            public AppVariableEntry(string name, string value)
            {
                Name = name;
                Value = value;
            }

            /// <summary>Variable name.</summary>
            [JsonPropertyName("name")]
            [JsonPropertyOrder(0)]
            [Description("Variable name.")]
            public string Name { get; }

            /// <summary>Variable value expression (may contain $(variable) references).</summary>
            [JsonPropertyName("value")]
            [JsonPropertyOrder(1)]
            [Description("Variable value expression (may contain $(variable) references).")]
            public string Value { get; }
        }

        /// <summary>
        /// Metadata about a Directory.App.Props.json file affecting a module.
        /// </summary>
        [Serializable]
        [Description("Metadata about a Directory.App.Props.json file affecting a module.")]
        public sealed record DirectoryAppPropsEntry
        {
            /// <summary>
            /// Both lists are FSharpList, which is immutable. An empty file section is represented
            /// as an empty list, never as None.
            /// </summary>
            public DirectoryAppPropsEntry(string filePath, FSharpList<AppVariableEntry> variables, FSharpList<AppPropertyEntry> properties)
            {
                FilePath = filePath;
                // Variables and Properties are kept in separate lists. Property values may refer
                // to these variables through $(name), and that link stays visible to the caller.
                Variables = variables;
                Properties = properties;
            }

            /// <summary>Physical file path of the Directory.App.Props.json file.</summary>
            [JsonPropertyName("filePath")]
            [JsonPropertyOrder(0)]
            [Description("Physical file path of the Directory.App.Props.json file.")]
            public string FilePath { get; }

            /// <summary>Variables defined in the file.</summary>
            [JsonPropertyName("variables")]
            [JsonPropertyOrder(1)]
            [Description("Variables defined in the file.")]
            public FSharpList<AppVariableEntry> Variables { get; }

            /// <summary>Properties defined in the file.</summary>
            [JsonPropertyName("properties")]
            [JsonPropertyOrder(2)]
            [Description("Properties defined in the file.")]
            public FSharpList<AppPropertyEntry> Properties { get; }
        }

        /// <summary>
        /// Detailed module (app) metadata.
        /// </summary>
        [Serializable]
        [Description("Detailed module (app) metadata.")]
        public sealed record ModuleDetail
        {
            /// <summary>
            /// This constructor takes many positional parameters, and neighbours often share a
            /// type. Examples are eula and privacyStatement, applicationInsightsKey and
            /// applicationInsightsConnectionString, and the several FSharpList&lt;string&gt;
            /// options. Swapped arguments still compile, so named arguments are the way to catch
            /// such mistakes.
            /// </summary>
            public ModuleDetail(
                Guid moduleId,
                string name,
                string publisher,
                string version,
                FSharpOption<string> brief,
                FSharpOption<string> description,
                FSharpOption<string> application,
                FSharpOption<string> platform,
                int objectCount,
                int dependencyCount,
                int declaredDependencyCount,
                FSharpOption<McpData.ModuleOrigin> origin,
                McpData.SourceProvenance sourceProvenance,
                FSharpOption<FSharpList<ModuleDependencyEntry>> dependencies,
                FSharpOption<FSharpList<IdRangeEntry>> idRanges,
                FSharpOption<string> runtime,
                FSharpOption<string> target,
                FSharpOption<bool> propagateDependencies,
                FSharpOption<FSharpList<InternalsVisibleToEntry>> internalsVisibleTo,
                FSharpOption<FSharpList<string>> preprocessorSymbols,
                FSharpOption<bool> showMyCode,
                FSharpOption<ResourceExposurePolicyEntry> resourceExposurePolicy,
                FSharpOption<FSharpList<string>> features,
                FSharpOption<string> compatibilityId,
                FSharpOption<string> contextSensitiveHelpUrl,
                FSharpOption<string> helpBaseUrl,
                FSharpOption<string> eula,
                FSharpOption<string> privacyStatement,
                FSharpOption<string> help,
                FSharpOption<string> url,
                FSharpOption<string> logo,
                FSharpOption<FSharpList<string>> screenshots,
                FSharpOption<FSharpList<string>> supportedLocales,
                FSharpOption<string> applicationInsightsKey,
                FSharpOption<string> applicationInsightsConnectionString,
                FSharpOption<FSharpList<string>> keyVaultUrls,
                FSharpOption<FSharpList<string>> suppressWarnings,
                FSharpOption<string> test,
                FSharpOption<SourceEntry> source,
                FSharpOption<BuildEntry> build,
                FSharpOption<FSharpList<string>> alternateIds,
                FSharpOption<FSharpList<string>> resourceFolders,
                FSharpOption<DirectoryAppPropsEntry> directoryAppProps)
            {
                // Assignments mirror the parameter list one to one. JSON output order is fixed by
                // JsonPropertyOrder, not by the order in this list.
                ModuleId = moduleId;
                Name = name;
                Publisher = publisher;
                Version = version;
                Brief = brief;
                Description = description;
                Application = application;
                Platform = platform;
                // ObjectCount is a plain int, so a module with no objects reports 0 and not None.
                ObjectCount = objectCount;
                // DependencyCount counts resolved dependencies, including ones implied by
                // application, platform or propagation. It can therefore exceed
                // DeclaredDependencyCount. Nothing here checks how the two relate or how they
                // match the Dependencies list.
                DependencyCount = dependencyCount;
                // DeclaredDependencyCount counts only manifest entries. For example, 2 declared
                // dependencies plus application and platform implied ones would give 2 here and 4
                // in DependencyCount.
                DeclaredDependencyCount = declaredDependencyCount;
                // Origin is optional, unlike SourceProvenance. A module whose discovery origin is
                // unknown reports None here but still has a provenance.
                Origin = origin;
                // SourceProvenance is required. It decides whether a missing procedure body means
                // "not available here" or really means an empty body.
                SourceProvenance = sourceProvenance;
                // Dependencies is an option around a list. None means the list was not produced,
                // while Some of an empty list means it was produced and there are no dependencies.
                Dependencies = dependencies;
                // IdRanges, like the other full-detail fields that follow, is expected to be None
                // unless the request asked for full detail.
                IdRanges = idRanges;
                Runtime = runtime;
                Target = target;
                PropagateDependencies = propagateDependencies;
                InternalsVisibleTo = internalsVisibleTo;
                PreprocessorSymbols = preprocessorSymbols;
                ShowMyCode = showMyCode;
                // The policy is declared metadata. Setting it does not change SourceProvenance,
                // which is assigned separately above.
                ResourceExposurePolicy = resourceExposurePolicy;
                Features = features;
                CompatibilityId = compatibilityId;
                ContextSensitiveHelpUrl = contextSensitiveHelpUrl;
                HelpBaseUrl = helpBaseUrl;
                Eula = eula;
                PrivacyStatement = privacyStatement;
                Help = help;
                Url = url;
                Logo = logo;
                Screenshots = screenshots;
                SupportedLocales = supportedLocales;
                // The instrumentation key and the connection string are separate strings of the
                // same type. Keep them in this order when calling the constructor.
                ApplicationInsightsKey = applicationInsightsKey;
                ApplicationInsightsConnectionString = applicationInsightsConnectionString;
                KeyVaultUrls = keyVaultUrls;
                SuppressWarnings = suppressWarnings;
                Test = test;
                Source = source;
                Build = build;
                AlternateIds = alternateIds;
                ResourceFolders = resourceFolders;
                // DirectoryAppProps is Some only at full detail and when a props file exists. At
                // full detail, None can still mean that no such file affects the module.
                DirectoryAppProps = directoryAppProps;
            }

            /// <summary>Unique module identifier (GUID).</summary>
            [JsonPropertyName("moduleId")]
            [JsonPropertyOrder(0)]
            [Description("Unique module identifier (GUID).")]
            public Guid ModuleId { get; }

            /// <summary>Module name.</summary>
            [JsonPropertyName("name")]
            [JsonPropertyOrder(1)]
            [Description("Module name.")]
            public string Name { get; }

            /// <summary>Module publisher.</summary>
            [JsonPropertyName("publisher")]
            [JsonPropertyOrder(2)]
            [Description("Module publisher.")]
            public string Publisher { get; }

            /// <summary>Module version.</summary>
            [JsonPropertyName("version")]
            [JsonPropertyOrder(3)]
            [Description("Module version.")]
            public string Version { get; }

            /// <summary>Short description.</summary>
            [JsonPropertyName("brief")]
            [JsonPropertyOrder(4)]
            [Description("Short description.")]
            public FSharpOption<string> Brief { get; }

            /// <summary>Longer description.</summary>
            [JsonPropertyName("description")]
            [JsonPropertyOrder(5)]
            [Description("Longer description.")]
            public FSharpOption<string> Description { get; }

            /// <summary>Minimum application version.</summary>
            [JsonPropertyName("application")]
            [JsonPropertyOrder(6)]
            [Description("Minimum application version.")]
            public FSharpOption<string> Application { get; }

            /// <summary>Minimum platform version.</summary>
            [JsonPropertyName("platform")]
            [JsonPropertyOrder(7)]
            [Description("Minimum platform version.")]
            public FSharpOption<string> Platform { get; }

            /// <summary>Number of AL objects in this module.</summary>
            [JsonPropertyName("objectCount")]
            [JsonPropertyOrder(8)]
            [Description("Number of AL objects in this module.")]
            public int ObjectCount { get; }

            /// <summary>Number of resolved dependencies, including those implied by application and platform or propagated. See mcp://tools/guide/get_module.</summary>
            [JsonPropertyName("dependencyCount")]
            [JsonPropertyOrder(9)]
            [Description("Number of resolved dependencies, including those implied by application and platform or propagated. See mcp://tools/guide/get_module.")]
            public int DependencyCount { get; }

            /// <summary>Number of dependencies listed in the manifest's dependencies array.</summary>
            [JsonPropertyName("declaredDependencyCount")]
            [JsonPropertyOrder(10)]
            [Description("Number of dependencies listed in the manifest's dependencies array.")]
            public int DeclaredDependencyCount { get; }

            /// <summary>Where this module was discovered. Use as the value for the 'moduleOrigins' filter on find_symbols.</summary>
            [JsonPropertyName("origin")]
            [JsonPropertyOrder(11)]
            [Description("Where this module was discovered. Use as the value for the 'moduleOrigins' filter on find_symbols.")]
            public FSharpOption<McpData.ModuleOrigin> Origin { get; }

            /// <summary>Whether this module's objects carry real AL source or only symbol metadata (declarations and signatures, no procedure bodies) — under SymbolsUnavailable an absent body means 'unavailable here', never 'does nothing'. The declared showMyCode/resourceExposurePolicy values do not determine this field. See mcp://tools/guide/source-provenance.</summary>
            [JsonPropertyName("sourceProvenance")]
            [JsonPropertyOrder(12)]
            [Description("Whether this module's objects carry real AL source or only symbol metadata (declarations and signatures, no procedure bodies) — under SymbolsUnavailable an absent body means 'unavailable here', never 'does nothing'. The declared showMyCode/resourceExposurePolicy values do not determine this field. See mcp://tools/guide/source-provenance.")]
            public McpData.SourceProvenance SourceProvenance { get; }

            /// <summary>Resolved dependencies of this module.</summary>
            [JsonPropertyName("dependencies")]
            [JsonPropertyOrder(13)]
            [Description("Resolved dependencies of this module.")]
            public FSharpOption<FSharpList<ModuleDependencyEntry>> Dependencies { get; }

            /// <summary>Object ID ranges. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("idRanges")]
            [JsonPropertyOrder(14)]
            [Description("Object ID ranges. Present when detailLevel is 'full'.")]
            public FSharpOption<FSharpList<IdRangeEntry>> IdRanges { get; }

            /// <summary>AL runtime version. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("runtime")]
            [JsonPropertyOrder(15)]
            [Description("AL runtime version. Present when detailLevel is 'full'.")]
            public FSharpOption<string> Runtime { get; }

            /// <summary>Deployment target ('OnPremise' or 'Cloud'). Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("target")]
            [JsonPropertyOrder(16)]
            [Description("Deployment target ('OnPremise' or 'Cloud'). Present when detailLevel is 'full'.")]
            public FSharpOption<string> Target { get; }

            /// <summary>Whether this module propagates its dependencies. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("propagateDependencies")]
            [JsonPropertyOrder(17)]
            [Description("Whether this module propagates its dependencies. Present when detailLevel is 'full'.")]
            public FSharpOption<bool> PropagateDependencies { get; }

            /// <summary>Modules that have access to internal members. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("internalsVisibleTo")]
            [JsonPropertyOrder(18)]
            [Description("Modules that have access to internal members. Present when detailLevel is 'full'.")]
            public FSharpOption<FSharpList<InternalsVisibleToEntry>> InternalsVisibleTo { get; }

            /// <summary>Preprocessor symbols defined in the module. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("preprocessorSymbols")]
            [JsonPropertyOrder(19)]
            [Description("Preprocessor symbols defined in the module. Present when detailLevel is 'full'.")]
            public FSharpOption<FSharpList<string>> PreprocessorSymbols { get; }

            /// <summary>Whether source code is visible when debugging. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("showMyCode")]
            [JsonPropertyOrder(20)]
            [Description("Whether source code is visible when debugging. Present when detailLevel is 'full'.")]
            public FSharpOption<bool> ShowMyCode { get; }

            /// <summary>Controls access to code resources. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("resourceExposurePolicy")]
            [JsonPropertyOrder(21)]
            [Description("Controls access to code resources. Present when detailLevel is 'full'.")]
            public FSharpOption<ResourceExposurePolicyEntry> ResourceExposurePolicy { get; }

            /// <summary>Enabled features such as TranslationFile or GenerateCaptions. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("features")]
            [JsonPropertyOrder(22)]
            [Description("Enabled features such as TranslationFile or GenerateCaptions. Present when detailLevel is 'full'.")]
            public FSharpOption<FSharpList<string>> Features { get; }

            /// <summary>Compatibility identifier. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("compatibilityId")]
            [JsonPropertyOrder(23)]
            [Description("Compatibility identifier. Present when detailLevel is 'full'.")]
            public FSharpOption<string> CompatibilityId { get; }

            /// <summary>URL for context-sensitive help. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("contextSensitiveHelpUrl")]
            [JsonPropertyOrder(24)]
            [Description("URL for context-sensitive help. Present when detailLevel is 'full'.")]
            public FSharpOption<string> ContextSensitiveHelpUrl { get; }

            /// <summary>Base URL that overtakes all help for supported locales. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("helpBaseUrl")]
            [JsonPropertyOrder(25)]
            [Description("Base URL that overtakes all help for supported locales. Present when detailLevel is 'full'.")]
            public FSharpOption<string> HelpBaseUrl { get; }

            /// <summary>URL to the license terms. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("eula")]
            [JsonPropertyOrder(26)]
            [Description("URL to the license terms. Present when detailLevel is 'full'.")]
            public FSharpOption<string> Eula { get; }

            /// <summary>URL to the privacy statement. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("privacyStatement")]
            [JsonPropertyOrder(27)]
            [Description("URL to the privacy statement. Present when detailLevel is 'full'.")]
            public FSharpOption<string> PrivacyStatement { get; }

            /// <summary>URL to online help. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("help")]
            [JsonPropertyOrder(28)]
            [Description("URL to online help. Present when detailLevel is 'full'.")]
            public FSharpOption<string> Help { get; }

            /// <summary>URL to the extension's web page. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("url")]
            [JsonPropertyOrder(29)]
            [Description("URL to the extension's web page. Present when detailLevel is 'full'.")]
            public FSharpOption<string> Url { get; }

            /// <summary>Relative path to the app logo. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("logo")]
            [JsonPropertyOrder(30)]
            [Description("Relative path to the app logo. Present when detailLevel is 'full'.")]
            public FSharpOption<string> Logo { get; }

            /// <summary>Relative paths to screenshots. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("screenshots")]
            [JsonPropertyOrder(31)]
            [Description("Relative paths to screenshots. Present when detailLevel is 'full'.")]
            public FSharpOption<FSharpList<string>> Screenshots { get; }

            /// <summary>Supported locales for context-sensitive help. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("supportedLocales")]
            [JsonPropertyOrder(32)]
            [Description("Supported locales for context-sensitive help. Present when detailLevel is 'full'.")]
            public FSharpOption<FSharpList<string>> SupportedLocales { get; }

            /// <summary>Azure Application Insights instrumentation key (deprecated). Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("applicationInsightsKey")]
            [JsonPropertyOrder(33)]
            [Description("Azure Application Insights instrumentation key (deprecated). Present when detailLevel is 'full'.")]
            public FSharpOption<string> ApplicationInsightsKey { get; }

            /// <summary>Azure Application Insights connection string. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("applicationInsightsConnectionString")]
            [JsonPropertyOrder(34)]
            [Description("Azure Application Insights connection string. Present when detailLevel is 'full'.")]
            public FSharpOption<string> ApplicationInsightsConnectionString { get; }

            /// <summary>Key vault URLs for secret retrieval. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("keyVaultUrls")]
            [JsonPropertyOrder(35)]
            [Description("Key vault URLs for secret retrieval. Present when detailLevel is 'full'.")]
            public FSharpOption<FSharpList<string>> KeyVaultUrls { get; }

            /// <summary>Suppressed warning IDs. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("suppressWarnings")]
            [JsonPropertyOrder(36)]
            [Description("Suppressed warning IDs. Present when detailLevel is 'full'.")]
            public FSharpOption<FSharpList<string>> SuppressWarnings { get; }

            /// <summary>Dependent test framework version. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("test")]
            [JsonPropertyOrder(37)]
            [Description("Dependent test framework version. Present when detailLevel is 'full'.")]
            public FSharpOption<string> Test { get; }

            /// <summary>Source control metadata. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("source")]
            [JsonPropertyOrder(38)]
            [Description("Source control metadata. Present when detailLevel is 'full'.")]
            public FSharpOption<SourceEntry> Source { get; }

            /// <summary>Build metadata. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("build")]
            [JsonPropertyOrder(39)]
            [Description("Build metadata. Present when detailLevel is 'full'.")]
            public FSharpOption<BuildEntry> Build { get; }

            /// <summary>Alternate application IDs replaced by this module. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("alternateIds")]
            [JsonPropertyOrder(40)]
            [Description("Alternate application IDs replaced by this module. Present when detailLevel is 'full'.")]
            public FSharpOption<FSharpList<string>> AlternateIds { get; }

            /// <summary>Resource folder paths. Present when detailLevel is 'full'.</summary>
            [JsonPropertyName("resourceFolders")]
            [JsonPropertyOrder(41)]
            [Description("Resource folder paths. Present when detailLevel is 'full'.")]
            public FSharpOption<FSharpList<string>> ResourceFolders { get; }

            /// <summary>Metadata about the Directory.App.Props.json file affecting this module. Present when detailLevel is 'full' and a props file exists.</summary>
            [JsonPropertyName("directoryAppProps")]
            [JsonPropertyOrder(42)]
            [Description("Metadata about the Directory.App.Props.json file affecting this module. Present when detailLevel is 'full' and a props file exists.")]
            public FSharpOption<DirectoryAppPropsEntry> DirectoryAppProps { get; }
        }

        /// <summary>
        /// Looks the module up by id, counts its objects and, at the full level, reads the
        /// Directory.App.Props.json in scope of its manifest; an unknown id is ModuleNotFound.
        /// </summary>
        public static async System.Threading.Tasks.Task<McpData.Result<ModuleDetail>> GetModuleAsync(
            Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, Request request, System.Threading.CancellationToken ct)
        {
            try
            {
              // Modules are matched only by moduleId; an unknown id returns a ModuleNotFound result.
              var m = symbols.AllModules.FirstOrDefault(module => module.Id == request.ModuleId);
              if (m == null)
                return McpErrorModule.failureWith<ModuleDetail>($"No module with id '{request.ModuleId}' exists in the workspace.", McpError.ModuleNotFound);
              var detailLevel = request.DetailLevel?.Value ?? DetailLevel.Standard;
              var objectCount = new FSharpRef<int>(0);
              foreach (var node in symbols.ObjectNodes)
                if (node.ModuleId == m.Id)
                  objectCount.contents++;
              // Directory properties belong to the full level; a module without a file on disk, or
              // without a readable props file in scope, is returned without them.
              FSharpOption<DirectoryAppPropsEntry> props = null;
              if (detailLevel == DetailLevel.Full
                && symbols.TryGetModuleFile(m.Id) is { Value: var moduleFile }
                && moduleFile.Filestamp.PhysicalPath is { Value: var diskPath }
                && Path.GetDirectoryName(diskPath.Name) is { } containingDir
                && ModuleParser.findDirectoryAppPropsJsonInScope(containingDir) is { Value: var propsPath }
                && await FSharpAsync.StartAsTask(ModuleParser.directoryAppPropsFileAsync(containingDir), null, FSharpOption<System.Threading.CancellationToken>.Some(ct)) is { Value.Result: { IsOk: true, ResultValue: var appProps } })
                props = FSharpOption<DirectoryAppPropsEntry>.Some(GetModuleTool.toDirectoryAppPropsEntry(propsPath, appProps));
              return Analysis.ModuleDetailFactory.BuildModuleDetail(new GetModuleTool(symbols), detailLevel, m, objectCount, props);
            }
            catch (Exception ex) when (!Vallavan.Basis.Ex.isCancel(ex))
            {
              return McpErrorModule.failureWith<ModuleDetail>(McpErrorModule.detailOf(ex), McpError.UnknownError);
            }
        }
    }
}
