using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Serilog;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// One-time relocation of package directories from the unversioned package
/// cache root into the versioned schema directory beneath it.
///
/// <para>
/// When the resolved schema directory is missing or holds no package
/// entries, every package directory still lying in its parent (the cache
/// root) is moved into it. Existing destinations are never overwritten.
/// </para>
///
/// <para>
/// Distinguishing a "package directory" from a sibling that lives under the
/// root is done via reserved-name filters: the cross-process <c>.locks</c>
/// directory and any <c>v</c>/<c>V</c> entry followed only by digits (schema
/// directories). Any other entry in the root is treated as a
/// previously-cached package.
/// </para>
/// </summary>
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static class PackageCacheMigration
{
  /// <summary>
  /// Reserved subdirectory names anywhere under the package cache root.
  /// These must NOT be treated as package roots when scanning for a
  /// one-time migration.
  /// </summary>
  internal static bool isReservedRootEntry(string name)
  {
    // Null or empty names count as reserved, so they are never taken for a package.
    if (string.IsNullOrEmpty(name))
      return true;
    if (string.Equals(name, ".locks", StringComparison.OrdinalIgnoreCase))
      return true;
    // Needs at least one character after the prefix. "v12" and "V3" are reserved, but a lone "v"
    // or "v1a" is a package name.
    if ((name.Length >= 2) && ((name[0]=='v')||(name[0]=='V'))) {
      var ver = name.Substring(1);
      return ver.All(c => Char.IsDigit(c));
    }
    return false;
  }

  /// <summary>
  /// Best-effort migration of the package directories found in the parent
  /// of <paramref name="cachePath"/> into <paramref name="cachePath"/>, which
  /// must name a reserved schema directory. Returns the number of
  /// directories moved. Never throws.
  /// </summary>
  [CompilationArgumentCounts(new[] { 1, 1 })]
  public static int tryMigrateUnversionedSchema(string cachePath, ILogger logger)
  {
    try {
      if (String.IsNullOrWhiteSpace(cachePath))
        return 0;

      // Trailing separators are stripped first. Without this, "root/v5/" would give an empty file
      // name and the call would stop.
      var legacyClean = cachePath.TrimEnd(
        Path.DirectorySeparatorChar,
        Path.AltDirectorySeparatorChar);
      var schemaName = Path.GetFileName(legacyClean);
      var schemaDir = Path.GetDirectoryName(legacyClean);

      // A bare drive or root path has no parent, so there is nothing to migrate.
      if (String.IsNullOrEmpty(schemaName) || String.IsNullOrEmpty(schemaDir))
        return 0;
      // Only a schema-style leaf such as "v5" is accepted. A cache path naming anything else is
      // left untouched.
      if (!isReservedRootEntry(schemaName))
        return 0;
      if (!Directory.Exists(schemaDir))
        return 0;

      // The trimmed path is passed as schemaDir and its parent as cacheRoot, matching the callee's
      // parameter order.
      return MigrateLegacyDirectories(logger, legacyClean, schemaDir, null);
    } catch (Exception e) {
      // Any failure, including one while enumerating, is logged and counted as 0 moves, so startup
      // goes on.
      logger.Warning(e, "PackageCache migration: top-level failure; continuing with empty schema directory.");
      return 0;
    }
  }

  /// <summary>
  /// Relocates every package subdirectory under <paramref name="cacheRoot"/>
  /// into <paramref name="schemaDir"/> if <paramref name="schemaDir"/> is
  /// missing or empty of non-reserved entries. Returns the number of
  /// directories moved; <c>0</c> if the migration was a no-op.
  /// </summary>
  internal static int MigrateLegacyDirectories(ILogger logger, string schemaDir, string cacheRoot, Unit unitVar)
  {
    // If the schema dir already holds any non-reserved entry, treat it
    // as already-populated and do nothing.
    if (Directory.Exists(schemaDir)) {
      // Reserved names inside the schema directory, such as its own ".locks", do not count as
      // content. A directory holding only those is still migrated into.
      bool anyNonReserved = Directory
        .EnumerateFileSystemEntries(schemaDir)
        .Any(entry => !isReservedRootEntry(Path.GetFileName(entry)));
      if (anyNonReserved)
        return 0;
    }

    // Only directories are moved. Loose files in the root are never picked up.
    var packageRoots = Directory.EnumerateDirectories(cacheRoot)
      .Where(dir => !isReservedRootEntry(Path.GetFileName(dir)))
      .ToList();

    // Returning here, before CreateDirectory, means an empty root does not create the schema
    // directory.
    if (packageRoots.Count == 0)
      return 0;

    // Make sure the schema dir exists before we start moving.
    Directory.CreateDirectory(schemaDir);

    int moved = 0;
    logger.Information(
      "PackageCache migration: found {count} legacy package director(y/ies) at {root}; moving into {schemaDir}.",
      packageRoots.Count, cacheRoot, schemaDir);

    foreach (var src in packageRoots) {
      var leaf = Path.GetFileName(src);
      var dst = Path.Combine(schemaDir, leaf);

      // Skip if the destination already exists - something already landed
      // there, possibly from a partial earlier migration. Never overwrite.
      if (Directory.Exists(dst)) {
        logger.Warning(
          "PackageCache migration: destination {dst} already exists; leaving {src} in place.",
          dst, src);
        continue;
      }

      try {
        // Each move is wrapped on its own, so one failure leaves that entry in place and the rest
        // still run.
        Directory.Move(src, dst);
        moved += 1;
      } catch (Exception e) {
        logger.Warning(e, "PackageCache migration: failed to move {src} -> {dst}; leaving in place.",
          src, dst);
      }
    }

    if (moved > 0)
      logger.Information("PackageCache migration: moved {count} directory(ies) into {schemaDir}.",
        moved, schemaDir);

    return moved;
  }
}
