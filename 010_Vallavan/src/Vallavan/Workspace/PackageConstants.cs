/*
 * Holds the names, file extensions and schema number the package layer shares, plus two computed
 * cache paths. Both paths join PrismEnv.LocalApplicationDataPath with the PackageCache directory
 * name. The current default adds the "v2" schema segment. The legacy default stops at
 * PackageCache, one level above the current one.
 */
using System.IO;
using Vallavan.Basis;

namespace Vallavan.Workspace;

/// <summary>Package-layer constants.</summary>
public static class PackageConstants {
  public const string PackageCacheScopeName = "packages";
  public const string PackageFileExtension = ".app";
  public const string ReadyToRunManifestName = "readytorunappmanifest.json";
  public const string ALCompilationUnitFileExtension = ".al";
  /// <summary>
  /// The LZ4 and snapshot extensions below are built from this value, giving ".xlf.lz4" and
  /// ".xlf.snapshot", so changing it renames both.
  /// </summary>
  public const string TranslationFileExtension = ".xlf";
  /// <summary>Compressed translation context bundle (LZ4-framed).</summary>
  public const string LZ4TranslationFileExtension = TranslationFileExtension + ".lz4";
  /// <summary>Per-translation snapshot sidecar.</summary>
  public const string TranslationFileIndexExtension = TranslationFileExtension + ".snapshot";
  public const string PrismSymbolCompilationUnitFileExtension = ".prism-symbol";
  public const string PackagesDirectoryName = ".alpackages";
  public const string PackageManifestFileName = "NavxManifest.xml";
  public const string SymbolReferenceFileName = "SymbolReference.json";
  public const string SymbolReferencePartitionSuffix = "partition";
  public const string PackageCacheCommitFileName = ".prism-commit";
  public const string PackageCacheDirectoryName = "PackageCache";
  /// <summary>
  /// The version number and the "v2" directory name are separate literals.
  /// DefaultPackageCacheDirectory uses only the directory name, so the two must be changed together
  /// to stay in agreement.
  /// </summary>
  public const int PackageCacheSchemaVersion = 2;
  public const string PackageCacheSchemaDirectoryName = "v2";

  /// <summary>Schema-versioned default cache directory under the user's
  /// platform-specific local-application-data root.</summary>
  public static string DefaultPackageCacheDirectory =>
    Path.Join(
      Path.Join(PrismEnv.LocalApplicationDataPath, PackageCacheDirectoryName),
      PackageCacheSchemaDirectoryName);

  /// <summary>Pre-schema-v2 unversioned default — startup sweep target.</summary>
  public static string LegacyUnversionedDefaultPackageCacheDirectory =>
    Path.Join(PrismEnv.LocalApplicationDataPath, PackageCacheDirectoryName);
}
