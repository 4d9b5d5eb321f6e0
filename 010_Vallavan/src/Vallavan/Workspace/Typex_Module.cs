/*
 * Extension-style helpers for Module and ModuleDependency records, grouped into three kinds:
 * dependency editing and queries, version-constraint parsing, and text or log output. Modules are
 * never changed in place. WithDependency checks the new dependency and returns a rebuilt Module
 * whose dependency set has it added, and WithSystemDependency builds a dependency from
 * Modules.System's template before passing it to WithDependency. The describe, key and report
 * methods join publisher, name, version and GUID text in fixed formats. The ModuleDependency
 * helpers that take dependencyMagic branch on its union tag.
 */
using System;
using System.Collections.Frozen;
using System.Globalization;
using System.Threading.Channels;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Vallavan.Basis;
using IcedTasks;

namespace Vallavan.Workspace
{
  [AutoOpen]
  public static partial class Typex_Module
  {
    /// <summary>
    /// Returns true if any of the three policy options is set, including when it is set to false.
    /// </summary>
    public static bool HasAnyExposureFlag(ResourceExposurePolicy policy) => FSharpOption<bool>.get_IsSome(policy.allowDebugging) || FSharpOption<bool>.get_IsSome(policy.allowDownloadingSource) || FSharpOption<bool>.get_IsSome(policy.includeSourceInSymbolFile);
    /// <summary>
    /// Returns a new Module and leaves the original untouched. It throws rather than returning the
    /// module unchanged when the dependency is not allowed.
    /// </summary>
    public static Module WithDependency(Module @this, ModuleDependency dependency)
    {
      var ownId=@this.moduleGuid;
      var targetId=dependency.dependencyId;
      var comparedId=ownId;
      if(comparedId.Equals(targetId))
        throw new Exception("Module cannot have a dependency to itself.");
      // A dependency counts as redundant only when both its id and its magic equal those of an
      // existing one, so the same id with a different magic is accepted.
      if(SetModule.Exists<ModuleDependency>(FuncConvert.FromFunc<ModuleDependency, bool>(existing => existing.dependencyId.Equals(dependency.dependencyId) && object.Equals(existing.dependencyMagic, dependency.dependencyMagic)), @this.dependencySet) == true)
        throw new Exception("Module cannot have a redundant dependency.");
      // Copies every field positionally except the dependency set, which becomes a new F# set with
      // the dependency added. Any change to the Module constructor's parameter order must be
      // mirrored here.
      return new Module(@this.moduleGuid, @this.moduleName, @this.publisherName, @this.briefText, @this.descriptionText, @this.versionText, @this.eulaUrl, @this.privacyStatementUrl, @this.helpUrl, @this.homeUrl, @this.logoPath, @this.dependencySet.Add(dependency), @this.screenshotSet, @this.platformName, @this.idRangeSet, @this.showMyCodeFlag, @this.resourceExposurePolicyValue, @this.targetValue, @this.contextHelpUrl, @this.helpBaseAddress, @this.supportedLocaleSet, @this.runtimeName, @this.featureList, @this.internalsVisibleSet, @this.compatibilityKey, @this.applicationName, @this.propagateDependenciesFlag, @this.preprocessorSymbolSet, @this.insightsKey, @this.insightsConnectionText, @this.keyVaultUrlSet, @this.suppressedWarningSet, @this.testCommand, @this.sourceCommit, @this.buildInfo, @this.alternateIdList, @this.resourceFolderList);
    }
    /// <summary>
    /// Matches on dependency id alone, whatever the version or magic.
    /// </summary>
    public static bool DependsOnSystemModule(Module module) => SetModule.Exists<ModuleDependency>(FuncConvert.FromFunc<ModuleDependency, bool>(dep => dep.dependencyId.Equals(Modules.System.Id)), module.dependencySet);
    /// <summary>
    /// The system module itself never reports a constraint. Any other module does whenever
    /// platformName is set, even if the text would not parse as a version.
    /// </summary>
    public static bool HasVersionConstraintExceptSystem(Module module)
    {
      var ownId=module.moduleGuid;
      var systemId=Modules.System.Id;
      var comparedId=ownId;
      if(comparedId.Equals(systemId))
        return false;
      return FSharpOption<string>.get_IsSome(module.platformName);
    }
    /// <summary>
    /// Parses platformName into an AtLeast constraint. For example, "22.0" gives AtLeast 22.0,
    /// while a missing value or "22" gives None.
    /// </summary>
    public static FSharpOption<VersionConstraint> ParseVersionConstraint(Module module)
    {
      FSharpOption<string> platform=module.platformName;
      if(!FSharpOption<string>.get_IsSome(platform) || !Version.TryParse(platform.Value, out var parsedVersion))
        return null;
      return FSharpOption<VersionConstraint>.Some(VersionConstraint.NewAtLeast(parsedVersion));
    }
    public static Module WithSystemDependency(Module module)
    {
      var ownId=module.moduleGuid;
      var systemId=Modules.System.Id;
      var comparedId=ownId;
      // Returns the module unchanged, without throwing, when it is the system module itself or has
      // no platform text.
      if(comparedId.Equals(systemId) || !FSharpOption<string>.get_IsSome(module.platformName))
        return module;
      // The dependency is built from the system module's own dependency template. The fifth
      // constructor argument comes from this module's platform text, and the other fields are
      // copied from the template.
      var systemDependency=Modules.System.asDependency;
      var template=systemDependency.Value;
      var baseModule=module;
      var id=template.dependencyId;
      var name=template.dependencyName;
      var publisher=template.dependencyPublisher;
      var version=template.dependencyVersion;
      var platform=module.platformName;
      string platformVersion;
      if(!FSharpOption<string>.get_IsSome(platform))
        platformVersion=null;
      else
        platformVersion=platform.Value;
      // This goes through WithDependency, so it throws if the module already has a dependency with
      // the same id and magic.
      return WithDependency(baseModule, new ModuleDependency(id, name, publisher, version, platformVersion, template.dependencyDetails, template.dependencyMagic));
    }
    /// <summary>
    /// Resolution order: when showMyCodeFlag is set, the policy's includeSourceInSymbolFile
    /// overrides it if present. For example, Some(true) with includeSource Some(false) gives false.
    /// </summary>
    public static bool ResolveExposure(Module module)
    {
      var showMyCode=module.showMyCodeFlag;
      var policy=module.resourceExposurePolicyValue;
      if(FSharpOption<bool>.get_IsSome(showMyCode))
      {
        if(!FSharpOption<ResourceExposurePolicy>.get_IsSome(policy))
          return showMyCode.Value;
        var includeSource=policy.Value.includeSourceInSymbolFile;
        if(!FSharpOption<bool>.get_IsSome(includeSource))
          return showMyCode.Value;
        return includeSource.Value;
      }
      // Without showMyCodeFlag, the decision passes to PolicyAllowsExposure, or is false when
      // there is no policy.
      if(FSharpOption<ResourceExposurePolicy>.get_IsSome(policy))
        return PolicyAllowsExposure(policy.Value);
      return false;
    }
    /// <summary>
    /// Both name checks are case-insensitive exact matches, so "microsoft" counts but "Microsoft
    /// Corp" does not.
    /// </summary>
    public static bool IsMicrosoftPublished(Module module) => string.Equals("Microsoft", module.publisherName, StringComparison.OrdinalIgnoreCase);
    public static bool IsApplicationModule(Module module) => string.Equals("Application", module.moduleName, StringComparison.OrdinalIgnoreCase);
    public static bool MatchesRef(Module @this, ModuleRef moduleRef)
    {
      // A ModuleId reference matches on GUID. Every other reference case matches any module named
      // "Application", ignoring case.
      if(moduleRef is ModuleRef.ModuleId idRef)
        return idRef.Item.Equals(@this.moduleGuid);
      return string.Equals("Application", @this.moduleName, StringComparison.OrdinalIgnoreCase);
    }
    /// <summary>
    /// The GUID is formatted in the default hyphenated form, giving
    /// "&lt;guid&gt;/&lt;versionText&gt;".
    /// </summary>
    public static string ModuleKey(Module module)
    {
      var id=module.moduleGuid;
      var idText=id.ToString(null, CultureInfo.InvariantCulture);
      return idText + "/" + module.versionText;
    }
    /// <summary>
    /// Produces quoted publisher › quoted name, then the version and GUID in parentheses, separated
    /// by spaces.
    /// </summary>
    public static string DescribeWithId(Module module)
    {
      var publisher=module.publisherName;
      var publisherQuoting=Quoting.Qu;
      var quotedPublisher=Typex_String.Quoted(publisher, publisherQuoting, FSharpOption<char>.None);
      var name=module.moduleName;
      var nameQuoting=Quoting.Qu;
      var quotedName=Typex_String.Quoted(name, nameQuoting, FSharpOption<char>.None);
      var version=module.versionText;
      var id=module.moduleGuid;
      var idText=id.ToString(null, CultureInfo.InvariantCulture);
      return quotedPublisher + " › " + quotedName + " " + version + " (" + idText + ")";
    }
    /// <summary>
    /// Unlike DescribeWithId, this omits the GUID and puts a › separator before the version.
    /// </summary>
    public static string DescribeName(Module module)
    {
      var publisher=module.publisherName;
      var publisherQuoting=Quoting.Qu;
      var quotedPublisher=Typex_String.Quoted(publisher, publisherQuoting, FSharpOption<char>.None);
      var name=module.moduleName;
      var nameQuoting=Quoting.Qu;
      var quotedName=Typex_String.Quoted(name, nameQuoting, FSharpOption<char>.None);
      var version=module.versionText;
      return quotedPublisher + " › " + quotedName + " › " + version;
    }
    /// <summary>
    /// Works like ParseVersionConstraint but reads applicationName. Unparseable text such as "21"
    /// gives None, and "21.0" gives AtLeast 21.0.
    /// </summary>
    public static FSharpOption<VersionConstraint> ParseRequiredVersion(Module module)
    {
      FSharpOption<string> application=module.applicationName;
      if(!FSharpOption<string>.get_IsSome(application) || !Version.TryParse(application.Value, out var parsedVersion))
        return FSharpOption<VersionConstraint>.None;
      return FSharpOption<VersionConstraint>.Some(VersionConstraint.NewAtLeast(parsedVersion));
    }
    public static bool HasDependencyOn(Module @this, Guid moduleId)
    {
      var dependencies=@this.dependencySet;
      return SeqModule.Exists<ModuleDependency>(FuncConvert.FromFunc<ModuleDependency, bool>(dep => dep.dependencyId.Equals(moduleId)), dependencies);
    }
    /// <summary>
    /// Only a dependency that has the id and also passes check counts. check is called only for
    /// dependencies whose id matches.
    /// </summary>
    public static bool HasDependencyOn(Module @this, Guid moduleId, FSharpFunc<ModuleDependency, bool> check)
    {
      var dependencies=@this.dependencySet;
      return SeqModule.Exists<ModuleDependency>(FuncConvert.FromFunc<ModuleDependency, bool>(dep => dep.dependencyId.Equals(moduleId) && check.Invoke(dep)), dependencies);
    }
    /// <summary>
    /// Writes publisher / name / constraint. The GUID is left out only when withId is explicitly
    /// Some(false); a missing argument or Some(true) includes it.
    /// </summary>
    public static void WriteDetails(ModuleDependency @this, ILogWriter writer, [OptionalArgument] FSharpOption<bool> withId)
    {
      writer.Var("publisher", @this.dependencyPublisher);
      writer.Text(" / ");
      writer.Var("name", @this.dependencyName);
      writer.Text(" / ");
      var versionConstraint = Typex_Module.DependencyVersionConstraint(@this);
      // "-" stands in when the dependency yields no version constraint.
      if(versionConstraint is null)
        writer.Text("-");
      else
        versionConstraint.Value.Write(writer);
      if(!(withId is not null && withId.Value == false))
      {
        writer.Text(" (");
        writer.Var("moduleId", @this.dependencyId);
        writer.Text(" )");
      }
    }
    /// <summary>
    /// Writes a heading, then indents the full details (with GUID forced on) and the magic label,
    /// if any, so they sit under it.
    /// </summary>
    public static void WriteReport(ModuleDependency @this, ILogWriter writer)
    {
      Typex_ILogWriter.AppendLine(writer, "Module dependency");
      Typex_ILogWriter.WithIndent(writer, FuncConvert.FromAction(() => {
        Typex_Module.WriteDetails(@this, writer, FSharpOption<bool>.Some(true));
        // An empty instruction array ends the details line before the magic label is written.
        Typex_ILogWriter.AppendLine(writer, System.Array.Empty<LogInstr>());
        var magic = @this.dependencyMagic;
        if(magic is null)
          return;
        // Tags 1 and 2 get their own labels. Tag 0, and any other tag, falls to the "System"
        // label.
        switch(magic.Value.Tag)
        {
        case 1:
          writer.WriteEquality("DependencyMagic", "Application");
          return;
        case 2:
          writer.WriteEquality("DependencyMagic", "Propagted");
          return;
        default:
          writer.WriteEquality("DependencyMagic", "System");
          return;
        }
      }));
    }
    /// <summary>
    /// Returns true when there is no magic or the tag is neither 0 nor 2, so tag 1 counts as
    /// standard.
    /// </summary>
    public static bool IsStandardDependency(ModuleDependency dependency)
    {
      var magic=dependency.dependencyMagic;
      if(magic is not null)
        switch(magic.Value.Tag)
        {
          case 0:
          case 2:
            return false;
          default:
            break;
        }
      return true;
    }
    /// <summary>
    /// Uses the same "&lt;guid&gt;/&lt;version&gt;" shape as ModuleKey, so a module and a
    /// dependency on it give equal keys when their versions match.
    /// </summary>
    public static string DependencyKey(ModuleDependency dependency)
    {
      var id=dependency.dependencyId;
      var idText=id.ToString(null, CultureInfo.InvariantCulture);
      return idText + "/" + dependency.dependencyVersion;
    }
    /// <summary>
    /// Follows the same format as DescribeWithId and DescribeName, but uses the dependency's
    /// fields.
    /// </summary>
    public static string DescribeDependencyWithId(ModuleDependency dependency)
    {
      var publisher=dependency.dependencyPublisher;
      var publisherQuoting=Quoting.Qu;
      var quotedPublisher=Typex_String.Quoted(publisher, publisherQuoting, FSharpOption<char>.None);
      var name=dependency.dependencyName;
      var nameQuoting=Quoting.Qu;
      var quotedName=Typex_String.Quoted(name, nameQuoting, FSharpOption<char>.None);
      var version=dependency.dependencyVersion;
      var id=dependency.dependencyId;
      var idText=id.ToString(null, CultureInfo.InvariantCulture);
      return quotedPublisher + " › " + quotedName + " " + version + " (" + idText + ")";
    }
    public static string DescribeDependencyName(ModuleDependency dependency)
    {
      var publisher=dependency.dependencyPublisher;
      var publisherQuoting=Quoting.Qu;
      var quotedPublisher=Typex_String.Quoted(publisher, publisherQuoting, FSharpOption<char>.None);
      var name=dependency.dependencyName;
      var nameQuoting=Quoting.Qu;
      var quotedName=Typex_String.Quoted(name, nameQuoting, FSharpOption<char>.None);
      var version=dependency.dependencyVersion;
      return quotedPublisher + " › " + quotedName + " › " + version;
    }
  }
}
