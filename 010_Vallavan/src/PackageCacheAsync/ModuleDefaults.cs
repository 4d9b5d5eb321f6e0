/*
 * Builds a fixed set of shared default values for module metadata once, when the type is first
 * used: unset F# options, empty F# sets, two prebuilt Module records, identity records for
 * platform modules, and a case-aware target-name lookup. The static constructor assigns each
 * readonly field once, in a fixed order. Several values are read from Modules and ModuleTargets,
 * so those types are initialized as part of this. Callers read the results through the static
 * fields; options stored as null read as None on the F# side.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace PackageCacheAsync
{
/// <summary>
/// Holds only static state, so all of its values are shared across every caller in the process.
/// </summary>
internal static class ModuleDefaults
{
    internal static readonly Module EmptyModule;

    internal static readonly Guid EmptyModuleId;

    /// <summary>
    /// The option fields below hold null, which the F# runtime treats as None, so they act as
    /// ready-made "not set" values.
    /// </summary>
    internal static readonly FSharpOption<string> OptionalStringOne;

    internal static readonly FSharpOption<string> OptionalStringTwo;

    internal static readonly FSharpOption<Uri> PrimaryUrl;

    internal static readonly FSharpOption<Uri> SecondaryUrl;

    internal static readonly FSharpOption<Uri> TertiaryUrl;

    internal static readonly FSharpOption<Uri> QuaternaryUrl;

    internal static readonly FSharpOption<Uri> QuinaryUrl;

    internal static readonly FSharpOption<string> OptionalStringThree;

    internal static readonly FSharpOption<Uri> SenaryUrl;

    internal static readonly FSharpOption<string> OptionalStringFour;

    internal static readonly FSharpOption<string> OptionalStringFive;

    internal static readonly FSharpOption<ModuleTarget> OptionalModuleTarget;

    /// <summary>
    /// Empty F# sets are immutable, so one shared instance can be handed out without any risk of a
    /// caller changing it.
    /// </summary>
    internal static readonly FSharpSet<IdRange> EmptyIdRanges;

    internal static readonly FSharpSet<ModuleDependency> EmptyDependencies;

    internal static readonly FSharpSet<ModuleVisibility> EmptyVisibilities;

    internal static readonly FSharpOption<bool> OptionalFlag;

    internal static readonly FSharpOption<ResourceExposurePolicy> OptionalExposurePolicy;

    /// <summary>
    /// Each BasicModuleData pairs an id, a name and a publisher with an optional dependency; None
    /// means the module references nothing further.
    /// </summary>
    internal static readonly BasicModuleData SystemModuleReference;

    internal static readonly BasicModuleData SystemModuleData;

    internal static readonly ModuleDependency SystemDependency;

    internal static readonly BasicModuleData SystemApplicationModuleData;

    internal static readonly BasicModuleData ApplicationModuleData;

    internal static readonly BasicModuleData BaseApplicationModuleData;

    internal static readonly Module PlaceholderModule;

    internal static readonly Guid PlaceholderModuleId;

    internal static readonly FSharpOption<string> PlaceholderDescription;

    internal static readonly FSharpOption<string> DefaultVersion;

    internal static readonly FSharpOption<string> FallbackVersion;

    /// <summary>
    /// A read-optimized snapshot of the target names; it does not change after the static
    /// constructor builds it.
    /// </summary>
    internal static readonly FrozenDictionary<string, ModuleTarget> FrozenTargetLookup;

    internal static readonly StringComparer IgnoreCaseComparer;

    internal static readonly Dictionary<string, ModuleTarget> TargetLookup;

    internal static int ModuleCounter;
    /// <summary>
    /// Runs once, before the first access to any static member. An exception here makes the type
    /// unusable for the rest of the process.
    /// </summary>
    static ModuleDefaults()
    {
        ModuleDefaults.EmptyModuleId = Guid.Empty;
        // Assigning null to an FSharpOption yields None, because the F# runtime represents None as
        // null.
        ModuleDefaults.OptionalStringOne = null;
        ModuleDefaults.OptionalStringTwo = null;
        ModuleDefaults.PrimaryUrl = null;
        ModuleDefaults.SecondaryUrl = null;
        ModuleDefaults.TertiaryUrl = null;
        ModuleDefaults.QuaternaryUrl = null;
        ModuleDefaults.QuinaryUrl = null;
        ModuleDefaults.OptionalStringThree = null;
        ModuleDefaults.SenaryUrl = null;
        ModuleDefaults.OptionalStringFour = null;
        ModuleDefaults.OptionalStringFive = null;
        ModuleDefaults.OptionalModuleTarget = null;
        ModuleDefaults.EmptyIdRanges = SetModule.Empty<IdRange>();
        ModuleDefaults.EmptyDependencies = SetModule.Empty<ModuleDependency>();
        ModuleDefaults.EmptyVisibilities = SetModule.Empty<ModuleVisibility>();
        ModuleDefaults.OptionalFlag = null;
        ModuleDefaults.OptionalExposurePolicy = null;
        // Every argument comes from Modules or is an empty collection or null, so the result is a
        // module with no real identity or content. The argument order must match the Module
        // constructor's parameter order exactly.
        ModuleDefaults.EmptyModule = new Module(Modules.EmptyModuleId, "", "", "", Modules.DefaultPublisher, "", Modules.ContactUri, Modules.HelpUri, Modules.PrivacyUri, Modules.TermsUri, Modules.SupportEmail, Modules.Dependencies, SetModule.Empty<string>(), Modules.ReleaseNotes, Modules.SourceRanges, Modules.IsDebuggable, Modules.DefaultExposurePolicy, Modules.DefaultTarget, Modules.ProjectUri, Modules.LicenseUri, SetModule.Empty<string>(), Modules.ChangeLog, ListModule.Empty<string>(), Modules.Visibilities, Modules.DefaultName, null, null, SetModule.Empty<PreprocessorSymbol>(), null, null, SetModule.Empty<string>(), SetModule.Empty<string>(), null, null, null, ListModule.Empty<string>(), ListModule.Empty<string>());
        ModuleDefaults.SystemModuleData = new BasicModuleData(new Guid("8874ed3a-0643-4247-9ced-7a7002f7135d"), "System", "Microsoft", null);
        // The DependencyMagic.System marker tags this dependency as the platform one, unlike the
        // plain ModuleDependency built for BaseApplicationModuleData.
        ModuleDefaults.SystemDependency = new ModuleDependency(Modules.ApplicationBase.moduleId, "System", "Microsoft", null, "15.0.0.0", null, FSharpOption<DependencyMagic>.Some(DependencyMagic.System));
        // Shares its name and publisher with SystemModuleData but takes its id from
        // Modules.ApplicationBase and carries Modules.DefaultDependency.
        ModuleDefaults.SystemModuleReference = new BasicModuleData(Modules.ApplicationBase.moduleId, "System", "Microsoft", FSharpOption<ModuleDependency>.Some(Modules.DefaultDependency));
        ModuleDefaults.SystemApplicationModuleData = new BasicModuleData(new Guid("63ca2fa4-4f03-4f2b-a480-172fef340d3f"), "System Application", "Microsoft", null);
        ModuleDefaults.ApplicationModuleData = new BasicModuleData(new Guid("c1335042-3002-4257-bf8a-75c898ccb1b8"), "Application", "Microsoft", null);
        // Its dependency is built from the three identity fields of Modules.SystemApplication,
        // with every optional part left as None.
        ModuleDefaults.BaseApplicationModuleData = new BasicModuleData(new Guid("437dbf0e-84ff-417a-965d-ed2bb9650972"), "Base Application", "Microsoft", FSharpOption<ModuleDependency>.Some(new ModuleDependency(Modules.SystemApplication.moduleId, Modules.SystemApplication.moduleName, Modules.SystemApplication.modulePublisher, null, null, null, null)));
        ModuleDefaults.PlaceholderModuleId = new Guid("054935ad-3a12-4346-9d37-4cb86a6b5c16");
        ModuleDefaults.PlaceholderDescription = FSharpOption<string>.Some("Artificial module used for as a placeholder for directory workspaces without any app.json files.");
        ModuleDefaults.DefaultVersion = FSharpOption<string>.Some("0.0.0.0");
        ModuleDefaults.FallbackVersion = FSharpOption<string>.Some("0.0.0.0");
        // Unlike EmptyModule, it sets a name, a publisher, a description and a version, and sets
        // the flag argument to Some(true). It has no dependencies, and most other values are
        // copied from Modules.Empty.
        ModuleDefaults.PlaceholderModule = new Module(Modules.ArtificialId, "Artificial", "Vallavan", "Artificial module used for as a placeholder for directory workspaces without any app.json files.", Modules.ArtificialPublisher, "0.0.0.0", Modules.Empty.eulaUrl, Modules.Empty.privacyStatementUrl, Modules.Empty.helpUrl, Modules.Empty.homeUrl, Modules.Empty.logoPath, SetModule.Empty<ModuleDependency>(), Modules.Empty.screenshotSet, Modules.ArtificialVersion, Modules.Empty.idRangeSet, FSharpOption<bool>.Some(true), Modules.Empty.resourceExposurePolicyValue, Modules.Empty.targetValue, Modules.Empty.contextHelpUrl, Modules.Empty.helpBaseAddress, Modules.Empty.supportedLocaleSet, Modules.Empty.runtimeName, Modules.Empty.featureList, Modules.Empty.internalsVisibleSet, Modules.Empty.compatibilityKey, Modules.ArtificialName, Modules.Empty.propagateDependenciesFlag, Modules.Empty.preprocessorSymbolSet, Modules.Empty.insightsKey, Modules.Empty.insightsConnectionText, Modules.Empty.keyVaultUrlSet, Modules.Empty.suppressedWarningSet, Modules.Empty.testCommand, Modules.Empty.moduleCommit, Modules.Empty.buildInfo, Modules.Empty.alternateIdList, Modules.Empty.resourceFolderNames);
        // Ordinal comparison ignores culture, so for example "cloud" and "CLOUD" compare equal the
        // same way on every machine.
        ModuleDefaults.IgnoreCaseComparer = StringComparer.OrdinalIgnoreCase;
        ModuleDefaults.TargetLookup = new Dictionary<string, ModuleTarget>(ModuleTargets.TargetNameComparer);
        // The entries are written into ModuleTargets.TargetLookup, the dictionary that the frozen
        // lookup below is built from.
        ModuleTargets.TargetLookup["Cloud"] = ModuleTarget.Cloud;
        ModuleTargets.TargetLookup["OnPremise"] = ModuleTarget.OnPremise;
        // "OnPrem" is an alias: both it and "OnPremise" resolve to ModuleTarget.OnPremise.
        ModuleTargets.TargetLookup["OnPrem"] = ModuleTarget.OnPremise;
        // The frozen copy takes the entries present at this moment and uses the same comparer, so
        // lookups match names the same way as the source dictionary.
        ModuleDefaults.FrozenTargetLookup = ModuleTargets.TargetLookup.ToFrozenDictionary(ModuleTargets.TargetNameComparer);
    }
}
}
