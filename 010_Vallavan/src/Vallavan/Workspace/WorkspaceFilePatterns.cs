using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// The path patterns the workspace walks with: module manifests, AL compilation units, packages,
/// mounted symbol files and translation files. Names are matched ignoring case.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class WorkspaceFilePatterns
{
    public static readonly FilePathPattern AppJsonFilePathPattern =
        FilePathPattern.HasLastName("app.json", FSharpOption<PathComparison>.Some(PathComparison.CaseInsensitive));

    public static readonly FilePathPattern NavxManifestFilePathPattern =
        FilePathPattern.HasLastName(PackageConstants.PackageManifestFileName, FSharpOption<PathComparison>.Some(PathComparison.CaseInsensitive));

    /// <summary>The workspace module manifest, app.json.</summary>
    public static readonly FilePathPattern ModuleFilePathPattern = AppJsonFilePathPattern;

    public static readonly FilePathPattern ALFilePathPattern = FilePathPattern.HasExtension(PackageConstants.ALCompilationUnitFileExtension);

    public static readonly FilePathPattern CompilationUnitFilePathPattern = ALFilePathPattern;

    public static readonly FilePathPattern PackageFilePathPattern = FilePathPattern.HasExtension(PackageConstants.PackageFileExtension);

    public static readonly FilePathPattern MountableSymbolReferenceFilePathPattern = FilePathPattern.HasExtension(PackageConstants.PrismSymbolCompilationUnitFileExtension);

    public static readonly FilePathPattern XlfFilePathPattern = FilePathPattern.HasExtension(PackageConstants.TranslationFileExtension);

    public static readonly FilePathPattern LZ4XlfFilePathPattern = FilePathPattern.HasExtension(PackageConstants.LZ4TranslationFileExtension);

    /// <summary>
    /// The manifest files of the accepted formats: app.json, NavxManifest.xml, or both (All). The
    /// NavxManifestXml bit tells the formats apart, since AppJson is zero.
    /// </summary>
    public static FilePathPattern GetModulePattern(ModuleFormats formats) =>
        formats == ModuleFormats.AppJson ? AppJsonFilePathPattern
        : formats == ModuleFormats.NavxManifestXml ? NavxManifestFilePathPattern
        : FilePathPattern.NewOr(AppJsonFilePathPattern, NavxManifestFilePathPattern);
}
