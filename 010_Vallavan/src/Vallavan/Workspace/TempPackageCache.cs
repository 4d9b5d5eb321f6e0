/*
 * Names temporary package cache directories as prefix, process id and ULID, and parses such names
 * back into TempPackageCacheDirectoryInfo. The finder methods list the top level of the
 * PackageCache folder under PrismEnv.LocalApplicationDataPath and keep only names that parse. The
 * abandoned-directory finder then drops any entry whose owning process IsAlivePrismProcess reports
 * as alive. Parsing is the inverse of NewTempDirectoryName, so the two formats must change
 * together.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Workspace
{
    public static partial class TempPackageCache
    {
        /// <summary>
        /// Directory name prefix for temporary package cache directories,
        /// e.g. PackageCache/_Temp-12345-01H...
        /// </summary>
        public const string SearchPrefix = "_Temp-";

        public static string NewTempDirectoryName()
        {
            var ulid = Ulid.NewUlid();
            var ourPid = Environment.ProcessId;
            // For process 4242 this produces "_Temp-4242-" followed by the 26-character ULID. The
            // invariant culture keeps the id plain digits. A ULID string contains no '-', so the
            // later split yields exactly two parts.
            return SearchPrefix + ourPid.ToString(null, CultureInfo.InvariantCulture) + "-" + (ulid.ToString() ?? "");
        }

        /// <summary>
        /// The method returns None when the prefix is missing, when the rest does not split into
        /// exactly two pieces, or when either piece fails to parse. For example, "_Temp-12-34-X"
        /// splits into three pieces and gives None.
        /// </summary>
        public static FSharpOption<TempPackageCacheDirectoryInfo> TryParseTempPackageCacheDirectoryFileName(string directoryPath)
        {
            // e.g. "_Temp-PID-Ulid"
            var directoryName = Path.GetFileName(directoryPath);

            // StartsWith(string) is case-sensitive. A "_temp-" folder that Windows'
            // case-insensitive enumeration lets through is rejected here.
            if (directoryName.StartsWith(SearchPrefix))
            {
                var parts = directoryName.Substring(SearchPrefix.Length).Split('-');

                if (parts.Length == 2)
                {
                    var hasProcessId = int.TryParse(parts[0], out var processId);
                    var hasUlid = Ulid.TryParse(parts[1], out var ulid);

                    if (hasProcessId && hasUlid)
                    {
                        return FSharpOption<TempPackageCacheDirectoryInfo>.Some(
                            new TempPackageCacheDirectoryInfo(directoryPath, processId, ulid));
                    }
                    else
                    {
                        return FSharpOption<TempPackageCacheDirectoryInfo>.None;
                    }
                }
                else
                {
                    return FSharpOption<TempPackageCacheDirectoryInfo>.None;
                }
            }
            else
            {
                return FSharpOption<TempPackageCacheDirectoryInfo>.None;
            }
        }

        public static IEnumerable<TempPackageCacheDirectoryInfo> FindTempPackageCacheDirectories()
        {
            var packageCacheDir =
                Path.Combine(PrismEnv.LocalApplicationDataPath, "PackageCache");

            // The search covers the top level only, skips entries that cannot be accessed, and
            // matches the pattern case-insensitively on Windows and case-sensitively elsewhere.
            var enumerationOptions = new EnumerationOptions();
            enumerationOptions.IgnoreInaccessible = true;
            enumerationOptions.RecurseSubdirectories = false;
            enumerationOptions.MatchCasing = MatchCasing.PlatformDefault;

            // Because this is an iterator, a missing PackageCache folder throws
            // DirectoryNotFoundException only when enumeration begins, not when the method is
            // called.
            foreach (var path in Directory.EnumerateDirectories(
                packageCacheDir,
                SearchPrefix + "*",
                enumerationOptions))
            {
                var state = TryParseTempPackageCacheDirectoryFileName(path);
                // F# represents None as null, so this null check separates Some from None.
                if (state != null)
                {
                    yield return state.Value;
                }
            }
        }

        public static IEnumerable<TempPackageCacheDirectoryInfo> FindAbandonedTempPackageCacheDirectories()
        {
            // The filter is lazy. Each enumeration checks liveness again, so the result can change
            // between runs.
            return FindTempPackageCacheDirectories()
                .Where(x => !IsAlivePrismProcess(x.ownerProcessId));
        }
    }
}
