using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Vallavan.Services.Dump.Canonical
{
    // workspaceRoot: the raw workspace root path exactly as supplied, for example
    // "C:/src/app/source". No normalization has been applied yet.
    //
    // path: the raw concrete file path. This may be a normal workspace path such as
    // "C:/src/app/src/Codeunit.al" or a path extracted from a snapshot under ".alpackages".
    public static partial class Normalization
    {
        // Extracted package folders have the shape
        // ".alpackages/<publisher>_<app>_<version>.app_<hash>/...".
        internal static Regex extractedAppSegment { get; } =
            new Regex("(^|/)([^/]+\\.app_[0-9A-Fa-f]{15})(?=/|$)", RegexOptions.Compiled);

        internal static string stripDriveLetter(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return s;
            }
            if (s.Length >= 2 && s[1] == ':' && char.IsLetter(s[0]))
            {
                string rest = s.Substring(2);
                // "C:foo" and "C:/foo" both become "/foo", so every drive collapses onto the same
                // rooted path.
                return rest.StartsWith('/') ? rest : "/" + rest;
            }
            return s;
        }

        public static string canonicalFilePath(string raw)
        {
            if (string.IsNullOrEmpty(raw))
            {
                return "";
            }
            string withSlash = stripDriveLetter(toForwardSlashes(raw));
            // A bare "/" is kept, since trimming it would leave an empty string that callers treat
            // as no path.
            if (withSlash.Length > 1 && withSlash.EndsWith('/'))
            {
                return withSlash.TrimEnd('/');
            }
            return withSlash;
        }

        public static string canonicalizeExtractedAppPath(string raw)
        {
            string normalised = canonicalFilePath(raw);
            if (string.IsNullOrEmpty(normalised))
            {
                return normalised;
            }
            MatchCollection matches = extractedAppSegment.Matches(normalised);
            if (matches.Count == 0)
            {
                return normalised;
            }
            Match lastMatch = matches[matches.Count - 1];
            // Cut at group 2's start, so a leading "/" matched by group 1 is dropped;
            // "/x/.alpackages/P_A_1.app_<hash>/src/A.al" becomes "P_A_1.app_<hash>/src/A.al". Only
            // the last match is used when package folders are nested.
            return normalised.Substring(lastMatch.Groups[2].Index);
        }

        public static string workspaceRelative(string workspaceRoot, string raw)
        {
            string root = canonicalFilePath(workspaceRoot);
            string path = canonicalFilePath(raw);
            if (string.IsNullOrEmpty(root))
            {
                return path;
            }
            // Appending the slash stops root "/src/app" from matching "/src/application/x.al".
            string prefix = root.EndsWith('/') ? root : root + "/";
            if (path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                return path.Substring(prefix.Length);
            }
            // The root itself maps to the empty relative path.
            if (string.Equals(path, root, StringComparison.OrdinalIgnoreCase))
            {
                return "";
            }
            // Paths outside the root are returned canonical but still absolute.
            return path;
        }

        public static string canonicalNamespace(string raw)
        {
            if (string.IsNullOrWhiteSpace(raw))
            {
                return "";
            }
            // Both slash kinds become dots and empty or blank segments are dropped, so " A//B. "
            // joins as two segments before canonicalAlIdentifier is applied.
            return string.Join(".",
                raw.Trim().Replace('/', '.').Replace('\\', '.').Split('.')
                    .Where(s => !string.IsNullOrWhiteSpace(s))
                    .Select(s => canonicalAlIdentifier(s)));
        }

        // A single compare point in ordinal space.
        public static int ordinalCompare(string a, string b)
        {
            return string.CompareOrdinal(a, b);
        }

        // Well-known package directories, followed by each additional root in
        // canonical lowercase form with exactly one trailing slash.
        internal static IEnumerable<string> packageRoots(IEnumerable<string> additionalRoots)
        {
            // These fixed roots are yielded first, before any additional root.
            yield return "/.alpackages/";
            yield return "/al packages/";
            foreach (string root in additionalRoots)
            {
                // Any run of trailing slashes collapses to one, so "C:/Pkgs//" yields "/pkgs/".
                yield return canonicalFilePath(root).ToLowerInvariant().TrimEnd('/') + "/";
            }
        }
    }
}
