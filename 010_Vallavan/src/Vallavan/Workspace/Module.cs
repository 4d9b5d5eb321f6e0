/*
 * Holds one module's manifest metadata as an immutable record: identity, publisher, version,
 * links, dependency and ID-range sets, source and build info, and many optional settings. The
 * constructor sets every value once, and getter-only properties return the backing fields
 * unchanged. Equality and hashing are structural. The comparer-based Equals checks Id, Name,
 * Publisher, Brief and Description itself, then passes the remaining fields to
 * StructuralEquality.ModuleFieldsEqual. The plain Equals and both GetHashCode overloads hand the
 * whole instance to helpers in App.PackageCacheMessages.StructuralEquality.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

[Serializable]
[NoComparison]
[DebuggerDisplay("{Publisher} › {Name} › {Version}")]
public sealed partial class Module : IEquatable<Module>, IStructuralEquatable
{
  /// <summary>
  /// Backing fields are internal, so code in the same assembly can read them directly. They are
  /// hidden from the debugger's variable view, so each value shows once, under its public property.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal Guid moduleGuid;

  /// <summary>
  /// The Id is the first value the comparer-based Equals checks, so two modules with different Ids
  /// are unequal whatever else they share.
  /// </summary>
  public Guid Id
  {
    [DebuggerNonUserCode]
    get
    {
      return moduleGuid;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal string moduleName;

  public string Name
  {
    [DebuggerNonUserCode]
    get
    {
      return moduleName;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal string publisherName;

  public string Publisher
  {
    [DebuggerNonUserCode]
    get
    {
      return publisherName;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal string briefText;

  public string Brief
  {
    [DebuggerNonUserCode]
    get
    {
      return briefText;
    }
  }

  /// <summary>
  /// Optional values use FSharpOption, and None is represented as null at runtime. Callers should
  /// test with FSharpOption&lt;T&gt;.get_IsSome or a null check rather than reading .Value, which
  /// throws on None.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<string> descriptionText;

  public FSharpOption<string> Description
  {
    [DebuggerNonUserCode]
    get
    {
      return descriptionText;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal string versionText;

  public string Version
  {
    [DebuggerNonUserCode]
    get
    {
      return versionText;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<Uri> eulaUrl;

  public FSharpOption<Uri> Eula
  {
    [DebuggerNonUserCode]
    get
    {
      return eulaUrl;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<Uri> privacyStatementUrl;

  public FSharpOption<Uri> PrivacyStatement
  {
    [DebuggerNonUserCode]
    get
    {
      return privacyStatementUrl;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<Uri> helpUrl;

  public FSharpOption<Uri> Help
  {
    [DebuggerNonUserCode]
    get
    {
      return helpUrl;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<Uri> homeUrl;

  public FSharpOption<Uri> Url
  {
    [DebuggerNonUserCode]
    get
    {
      return homeUrl;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<string> logoPath;

  public FSharpOption<string> Logo
  {
    [DebuggerNonUserCode]
    get
    {
      return logoPath;
    }
  }

  /// <summary>
  /// FSharpSet is immutable and ordered by comparing its elements. Duplicate entries collapse into
  /// one, and enumeration follows element order, not the order the caller supplied.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpSet<ModuleDependency> dependencySet;

  public FSharpSet<ModuleDependency> Dependencies
  {
    [DebuggerNonUserCode]
    get
    {
      return dependencySet;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpSet<string> screenshotSet;

  public FSharpSet<string> Screenshots
  {
    [DebuggerNonUserCode]
    get
    {
      return screenshotSet;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<string> platformName;

  public FSharpOption<string> Platform
  {
    [DebuggerNonUserCode]
    get
    {
      return platformName;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpSet<IdRange> idRangeSet;

  public FSharpSet<IdRange> IdRanges
  {
    [DebuggerNonUserCode]
    get
    {
      return idRangeSet;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<bool> showMyCodeFlag;

  public FSharpOption<bool> ShowMyCode
  {
    [DebuggerNonUserCode]
    get
    {
      return showMyCodeFlag;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<ResourceExposurePolicy> resourceExposurePolicyValue;

  public FSharpOption<ResourceExposurePolicy> ResourceExposurePolicy
  {
    [DebuggerNonUserCode]
    get
    {
      return resourceExposurePolicyValue;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<ModuleTarget> targetValue;

  public FSharpOption<ModuleTarget> Target
  {
    [DebuggerNonUserCode]
    get
    {
      return targetValue;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<Uri> contextHelpUrl;

  public FSharpOption<Uri> ContextSensitiveHelpUrl
  {
    [DebuggerNonUserCode]
    get
    {
      return contextHelpUrl;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<Uri> helpBaseAddress;

  public FSharpOption<Uri> HelpBaseUrl
  {
    [DebuggerNonUserCode]
    get
    {
      return helpBaseAddress;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpSet<string> supportedLocaleSet;

  public FSharpSet<string> SupportedLocales
  {
    [DebuggerNonUserCode]
    get
    {
      return supportedLocaleSet;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<string> runtimeName;

  public FSharpOption<string> Runtime
  {
    [DebuggerNonUserCode]
    get
    {
      return runtimeName;
    }
  }

  /// <summary>
  /// Unlike the sets, FSharpList keeps the order it was given in and may hold duplicate entries.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpList<string> featureList;

  public FSharpList<string> Features
  {
    [DebuggerNonUserCode]
    get
    {
      return featureList;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpSet<ModuleVisibility> internalsVisibleSet;

  public FSharpSet<ModuleVisibility> InternalsVisibleTo
  {
    [DebuggerNonUserCode]
    get
    {
      return internalsVisibleSet;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<string> compatibilityKey;

  public FSharpOption<string> CompatibilityId
  {
    [DebuggerNonUserCode]
    get
    {
      return compatibilityKey;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<string> applicationName;

  public FSharpOption<string> Application
  {
    [DebuggerNonUserCode]
    get
    {
      return applicationName;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<bool> propagateDependenciesFlag;

  public FSharpOption<bool> PropagateDependencies
  {
    [DebuggerNonUserCode]
    get
    {
      return propagateDependenciesFlag;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpSet<Vallavan.Syntax.PreprocessorSymbol> preprocessorSymbolSet;

  public FSharpSet<Vallavan.Syntax.PreprocessorSymbol> PreprocessorSymbols
  {
    [DebuggerNonUserCode]
    get
    {
      return preprocessorSymbolSet;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<string> insightsKey;

  public FSharpOption<string> ApplicationInsightsKey
  {
    [DebuggerNonUserCode]
    get
    {
      return insightsKey;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<string> insightsConnectionText;

  public FSharpOption<string> ApplicationInsightsConnectionString
  {
    [DebuggerNonUserCode]
    get
    {
      return insightsConnectionText;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpSet<string> keyVaultUrlSet;

  public FSharpSet<string> KeyVaultUrls
  {
    [DebuggerNonUserCode]
    get
    {
      return keyVaultUrlSet;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpSet<string> suppressedWarningSet;

  public FSharpSet<string> SuppressWarnings
  {
    [DebuggerNonUserCode]
    get
    {
      return suppressedWarningSet;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<string> testCommand;

  public FSharpOption<string> Test
  {
    [DebuggerNonUserCode]
    get
    {
      return testCommand;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<ModuleCommit> sourceCommit;

  public FSharpOption<ModuleCommit> Source
  {
    [DebuggerNonUserCode]
    get
    {
      return sourceCommit;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<ModuleBuild> buildInfo;

  public FSharpOption<ModuleBuild> Build
  {
    [DebuggerNonUserCode]
    get
    {
      return buildInfo;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpList<string> alternateIdList;

  public FSharpList<string> AlternateIds
  {
    [DebuggerNonUserCode]
    get
    {
      return alternateIdList;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpList<string> resourceFolderList;

  public FSharpList<string> ResourceFolders
  {
    [DebuggerNonUserCode]
    get
    {
      return resourceFolderList;
    }
  }

  /// <summary>
  /// Stores each argument in its field exactly as given, with no validation, so even the non-option
  /// strings such as name and version may be null. Many neighbouring parameters share a type, for
  /// example four FSharpOption&lt;Uri&gt; in a row for eula, privacyStatement, help and url.
  /// Swapping two of them still compiles, so positional callers must keep this order.
  /// </summary>
  public Module(Guid id, string name, string publisher, string brief, FSharpOption<string> description, string version, FSharpOption<Uri> eula, FSharpOption<Uri> privacyStatement, FSharpOption<Uri> help, FSharpOption<Uri> url, FSharpOption<string> logo, FSharpSet<ModuleDependency> dependencies, FSharpSet<string> screenshots, FSharpOption<string> platform, FSharpSet<IdRange> idRanges, FSharpOption<bool> showMyCode, FSharpOption<ResourceExposurePolicy> resourceExposurePolicy, FSharpOption<ModuleTarget> target, FSharpOption<Uri> contextSensitiveHelpUrl, FSharpOption<Uri> helpBaseUrl, FSharpSet<string> supportedLocales, FSharpOption<string> runtime, FSharpList<string> features, FSharpSet<ModuleVisibility> internalsVisibleTo, FSharpOption<string> compatibilityId, FSharpOption<string> application, FSharpOption<bool> propagateDependencies, FSharpSet<Vallavan.Syntax.PreprocessorSymbol> preprocessorSymbols, FSharpOption<string> applicationInsightsKey, FSharpOption<string> applicationInsightsConnectionString, FSharpSet<string> keyVaultUrls, FSharpSet<string> suppressWarnings, FSharpOption<string> test, FSharpOption<ModuleCommit> source, FSharpOption<ModuleBuild> build, FSharpList<string> alternateIds, FSharpList<string> resourceFolders)
  {
    moduleGuid = id;
    moduleName = name;
    publisherName = publisher;
    briefText = brief;
    descriptionText = description;
    versionText = version;
    eulaUrl = eula;
    privacyStatementUrl = privacyStatement;
    helpUrl = help;
    homeUrl = url;
    logoPath = logo;
    dependencySet = dependencies;
    screenshotSet = screenshots;
    platformName = platform;
    idRangeSet = idRanges;
    showMyCodeFlag = showMyCode;
    resourceExposurePolicyValue = resourceExposurePolicy;
    targetValue = target;
    contextHelpUrl = contextSensitiveHelpUrl;
    helpBaseAddress = helpBaseUrl;
    supportedLocaleSet = supportedLocales;
    runtimeName = runtime;
    featureList = features;
    internalsVisibleSet = internalsVisibleTo;
    compatibilityKey = compatibilityId;
    applicationName = application;
    propagateDependenciesFlag = propagateDependencies;
    preprocessorSymbolSet = preprocessorSymbols;
    insightsKey = applicationInsightsKey;
    insightsConnectionText = applicationInsightsConnectionString;
    keyVaultUrlSet = keyVaultUrls;
    suppressedWarningSet = suppressWarnings;
    testCommand = test;
    sourceCommit = source;
    buildInfo = build;
    alternateIdList = alternateIds;
    resourceFolderList = resourceFolders;
  }

  /// <summary>
  /// Shows only Id, Name, Publisher and Version, for example "Module { Id =
  /// 1b4e28ba-2fa1-11d2-883f-0016d3cca427, Name = Core, Publisher = Sample, Version = 1.0.0 }". The
  /// doubled braces in the format string print literal braces.
  /// </summary>
  public override string ToString()
  {
    return $"Module {{ Id = {this.Id}, Name = {this.Name}, Publisher = {this.Publisher}, Version = {this.Version} }}";
  }

  /// <summary>
  /// Hash for structural comparers: passes the supplied comparer and this instance to
  /// GetModuleHashCode.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp)
  {
    if (this != null)
    {
      return App.PackageCacheMessages.StructuralEquality.GetModuleHashCode(comp, this, null);
    }
    return 0;
  }

  /// <summary>
  /// Routes the plain hash through F#'s GenericEqualityComparer, so dictionary and hash-set lookups
  /// use the same structural hashing as the comparer overload.
  /// </summary>
  public sealed override int GetHashCode()
  {
    return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>
  /// Compares five leading fields in order and returns false at the first mismatch. Example: two
  /// modules with the same Id but Names "Core" and "core" fail at the Name check, because
  /// string.Equals is ordinal and case-sensitive, and ModuleFieldsEqual is never called. A null obj
  /// gives false.
  /// </summary>
  public bool Equals(Module obj, IEqualityComparer comp)
  {
    if (this != null)
    {
      if (obj != null)
      {
        // The Guid goes through the supplied comparer, so a custom structural comparer also
        // decides identity.
        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Guid>(comp, moduleGuid, obj.moduleGuid))
        {
          // Name, Publisher and Brief bypass the comparer: string.Equals(string, string) is
          // ordinal and treats two null strings as equal.
          if (string.Equals(moduleName, obj.moduleName))
          {
            if (string.Equals(publisherName, obj.publisherName))
            {
              if (string.Equals(briefText, obj.briefText))
              {
                // Description goes through the comparer because it is an option that may be None,
                // which is null at runtime.
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, descriptionText, obj.descriptionText))
                {
                  // Reached only when all five leading fields match. The remaining fields, from
                  // Version to ResourceFolders, are left to the helper along with the same
                  // comparer.
                  return App.PackageCacheMessages.StructuralEquality.ModuleFieldsEqual(this, obj, comp, null);
                }
                return false;
              }
              return false;
            }
            return false;
          }
          return false;
        }
        return false;
      }
      return false;
    }
    return !(obj is not null);
  }

  /// <summary>
  /// IStructuralEquatable entry point. Anything that is not a Module, including null, is unequal,
  /// because the type pattern fails on null. A Module is passed to the comparer overload above.
  /// </summary>
  public bool Equals(object obj, IEqualityComparer comp)
  {
    Module source = this;
    // The pattern match both tests the runtime type and binds the typed reference, so no separate
    // cast is needed.
    if (obj is Module obj2)
    {
      return source.Equals(obj2, comp);
    }
    return false;
  }

  /// <summary>
  /// IEquatable&lt;Module&gt; implementation. Unlike the comparer overload, it checks no fields
  /// itself and gives the whole comparison to ModulesEqual. How a field is compared can therefore
  /// differ depending on which overload a caller reaches.
  /// </summary>
  public bool Equals(Module obj)
  {
    if (this != null)
    {
      if (obj != null)
      {
        // Reached only with a non-null argument; a null obj has already returned false.
        return App.PackageCacheMessages.StructuralEquality.ModulesEqual(this, obj, null);
      }
      return false;
    }
    return !(obj is not null);
  }

  /// <summary>
  /// Object override. A null or non-Module argument yields false; otherwise the
  /// IEquatable&lt;Module&gt; overload decides, so object-keyed collections agree with typed
  /// comparisons.
  /// </summary>
  public sealed override bool Equals(object obj)
  {
    if (obj is Module obj2)
    {
      return Equals(obj2);
    }
    return false;
  }
}
