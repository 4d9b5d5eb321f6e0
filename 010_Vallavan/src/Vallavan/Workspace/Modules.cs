/*
 * Provides version parsing and comparison helpers plus a set of well-known module values. Apart
 * from the two version methods, every member is a property that forwards to a member of
 * PackageCacheAsync.ModuleDefaults, so each read returns whatever that member holds. The version
 * helpers are independent of those defaults: TryParseVersion feeds IsVersionCompatibleString,
 * which falls back to plain text comparison when either side does not parse.
 */
using System;
using System.Collections.Frozen;
using System.Threading.Channels;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Vallavan.Basis;
using IcedTasks;

namespace Vallavan.Workspace
{
  [RequireQualifiedAccess]
  public static class Modules
  {
    /// <summary>
    /// Wraps Version.TryParse in an option. Version needs at least major.minor, so "2" yields no
    /// value while "2.0" parses.
    /// </summary>
    public static FSharpOption<Version> TryParseVersion(string version)
    {
      if(Version.TryParse(version, out var parsedVersion))
        return FSharpOption<Version>.Some(parsedVersion);
      // In .NET an F# None option is represented as null, which is why callers test the result
      // against null.
      return null;
    }
    /// <summary>
    /// Both arguments must be non-null, because the fallback branch calls Trim on them.
    /// </summary>
    public static bool IsVersionCompatibleString(string sourceVersion, string targetVersion)
    {
      var parsedSourceVersion=Modules.TryParseVersion(sourceVersion);
      var parsedTargetVersion=Modules.TryParseVersion(targetVersion);
      // When both sides parse, only the major parts are compared: "2.1" against "2.9" gives true,
      // while "1.0" against "2.0" gives false. If either side fails, for example "2" against
      // "2.0", the trimmed strings must match exactly and case-sensitively.
      if(parsedSourceVersion is not null && parsedTargetVersion is not null)
        return parsedSourceVersion.Value.Major == parsedTargetVersion.Value.Major;
      else
        return string.Equals(sourceVersion.Trim(), targetVersion.Trim());
    }
    /// <summary>
    /// The remaining properties each return the ModuleDefaults member they name. Several property
    /// names differ from their source member, for example DefaultPublisher reads OptionalStringOne,
    /// so go by the member that is read.
    /// </summary>
    public static Module Empty => PackageCacheAsync.ModuleDefaults.EmptyModule;
    internal static Guid EmptyModuleId => PackageCacheAsync.ModuleDefaults.EmptyModuleId;
    internal static FSharpOption<string> DefaultPublisher => PackageCacheAsync.ModuleDefaults.OptionalStringOne;
    internal static FSharpOption<string> DefaultName => PackageCacheAsync.ModuleDefaults.OptionalStringTwo;
    internal static FSharpOption<Uri> HelpUri => PackageCacheAsync.ModuleDefaults.PrimaryUrl;
    internal static FSharpOption<Uri> ContactUri => PackageCacheAsync.ModuleDefaults.SecondaryUrl;
    internal static FSharpOption<Uri> PrivacyUri => PackageCacheAsync.ModuleDefaults.TertiaryUrl;
    internal static FSharpOption<Uri> TermsUri => PackageCacheAsync.ModuleDefaults.QuaternaryUrl;
    internal static FSharpOption<Uri> LicenseUri => PackageCacheAsync.ModuleDefaults.QuinaryUrl;
    internal static FSharpOption<string> SupportEmail => PackageCacheAsync.ModuleDefaults.OptionalStringThree;
    internal static FSharpOption<Uri> ProjectUri => PackageCacheAsync.ModuleDefaults.SenaryUrl;
    internal static FSharpOption<string> ReleaseNotes => PackageCacheAsync.ModuleDefaults.OptionalStringFour;
    internal static FSharpOption<string> ChangeLog => PackageCacheAsync.ModuleDefaults.OptionalStringFive;
    internal static FSharpOption<ModuleTarget> DefaultTarget => PackageCacheAsync.ModuleDefaults.OptionalModuleTarget;
    internal static FSharpSet<IdRange> SourceRanges => PackageCacheAsync.ModuleDefaults.EmptyIdRanges;
    internal static FSharpSet<ModuleDependency> Dependencies => PackageCacheAsync.ModuleDefaults.EmptyDependencies;
    internal static FSharpSet<ModuleVisibility> Visibilities => PackageCacheAsync.ModuleDefaults.EmptyVisibilities;
    internal static FSharpOption<bool> IsDebuggable => PackageCacheAsync.ModuleDefaults.OptionalFlag;
    internal static FSharpOption<ResourceExposurePolicy> DefaultExposurePolicy => PackageCacheAsync.ModuleDefaults.OptionalExposurePolicy;
    /// <summary>
    /// System supplies the Id and asDependency values that the module extension methods use to
    /// recognise and add the system dependency.
    /// </summary>
    public static BasicModuleData System => PackageCacheAsync.ModuleDefaults.SystemModuleReference;
    internal static BasicModuleData ApplicationBase => PackageCacheAsync.ModuleDefaults.SystemModuleData;
    internal static ModuleDependency DefaultDependency => PackageCacheAsync.ModuleDefaults.SystemDependency;
    public static BasicModuleData SystemApplication => PackageCacheAsync.ModuleDefaults.SystemApplicationModuleData;
    public static BasicModuleData Application => PackageCacheAsync.ModuleDefaults.ApplicationModuleData;
    public static BasicModuleData BaseApplication => PackageCacheAsync.ModuleDefaults.BaseApplicationModuleData;
    public static Module Artificial => PackageCacheAsync.ModuleDefaults.PlaceholderModule;
    internal static Guid ArtificialId => PackageCacheAsync.ModuleDefaults.PlaceholderModuleId;
    internal static FSharpOption<string> ArtificialPublisher => PackageCacheAsync.ModuleDefaults.PlaceholderDescription;
    /// <summary>
    /// ArtificialName returns ModuleDefaults.DefaultVersion, and ArtificialVersion returns
    /// FallbackVersion.
    /// </summary>
    internal static FSharpOption<string> ArtificialName => PackageCacheAsync.ModuleDefaults.DefaultVersion;
    internal static FSharpOption<string> ArtificialVersion => PackageCacheAsync.ModuleDefaults.FallbackVersion;
  }
}
