/*
 * Rewrites and inspects path text without touching the file system. Separators are unified to the
 * platform directory separator and trimmed while keeping any root. Names "." and ".." are resolved
 * against a stack of earlier names, and the first name of a path can be split off or stripped.
 * Separator sets live in SeparatorConstants and reach callers through PathSyntax properties, while
 * small FSharpFunc classes carry the per-character tests passed to F# collection functions.
 */
using System;
using System.Buffers;
using System.IO;
using FileQueries;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem
{
    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class PathSyntax
    {
        internal static string normalizePathSeparator(string fileName)
        {
            return StringModule.Map(PathSeparatorNormalizer.Instance, fileName);
        }

        internal static string trimPathSeparators(string path)
        {
            // The root is recorded before trimming because trimming can remove it. With '/' as
            // separator, "/a/b/" trims to "a/b", which is not rooted, so GetPathRoot restores "/"
            // and the result is "/a/b". Only DirectorySeparatorChar is trimmed, which is why
            // NormalizePathSeparator maps alternates first.
            var isRooted = Path.IsPathRooted(path);
            var trimmed = path.Trim(Path.DirectorySeparatorChar);
            if (isRooted && !Path.IsPathRooted(trimmed))
                return Path.GetPathRoot(path) + trimmed;
            return trimmed;
        }

        public static bool IsDotted(ReadOnlySpan<char> fileName)
        {
            if (fileName.Length == 0)
                return false;
            // Any dot counts, so "file.txt" is dotted just like "./x"; this is a cheap pre-test,
            // not proof of a "." segment.
            return fileName.Contains(".".AsSpan(), StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsDotDotted(ReadOnlySpan<char> fileName)
        {
            if (fileName.Length == 0)
                return false;
            return fileName.Contains("..".AsSpan(), StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsAltSeparated(ReadOnlySpan<char> fileName)
        {
            if (fileName.Length == 0)
                return false;
            return fileName.Contains(Path.AltDirectorySeparatorChar);
        }

        public static bool IsAncestorOf(string candidateAncestorFileName, string candidateDescendantFileName, PathComparison comparison)
        {
            // The empty path is the provider's root, the ancestor of every other path.
            if (candidateAncestorFileName is { Length: 0 } && candidateDescendantFileName is { Length: > 0 })
                return true;
            // The length test requires at least one character after the separator that follows the
            // ancestor. With "a/b" and "a/b/c", the prefix matches and index 3 holds '/', so the
            // result is true. "a/bc" has 'c' at that index and "a/b/" is too short, so both give
            // false. An ancestor written with a trailing separator, such as "a/", finds 'b' at
            // that index in "a/b" and gives false.
            if (candidateAncestorFileName != null
                && candidateDescendantFileName != null
                && candidateDescendantFileName.Length > candidateAncestorFileName.Length + 1)
            {
                var stringComparison = comparison.IsCaseInsensitive
                    ? StringComparison.InvariantCultureIgnoreCase
                    : StringComparison.InvariantCulture;
                if (candidateDescendantFileName.StartsWith(candidateAncestorFileName, stringComparison))
                    return IsPathSeparatorChar(candidateDescendantFileName[candidateAncestorFileName.Length]);
            }
            return false;
        }

        public static string NormalizePathSeparator(string path)
        {
            // The mapping runs only when an alternate separator appears, and it changes nothing
            // where both separators are the same character.
            var normalisedPath = IsAltSeparated(path)
                ? normalizePathSeparator(path)
                : path;
            return trimPathSeparators(normalisedPath);
        }

        public static FSharpOption<string> TryResolveDots(string path)
        {
            if (path == null)
                return null;

            // Text without any dot comes back unchanged, empty names included. Dotted text is
            // rebuilt, so with '/' as separator "a//file.txt" returns as "a/file.txt".
            if (!IsDotted(path))
                return FSharpOption<string>.Some(path);

            var segments = ListModule.OfArray(path.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
            // The list is kept in reverse, with the most recent name at the head, so ".." drops
            // that name with Tail and a single Reverse restores the order at the end.
            var resolvedSegments = FSharpList<string>.Empty;
            var isValid = true;

            while (isValid && !segments.IsEmpty)
            {
                var segment = segments.Head;
                segments = segments.Tail;
                switch (segment)
                {
                    case "":
                    case ".":
                        break;
                    case "..":
                        // A ".." with nothing left to remove would climb above the start, so the
                        // whole result becomes None: both "../x" and "a/../../b" fail.
                        if (resolvedSegments.IsEmpty)
                            isValid = false;
                        else
                            resolvedSegments = resolvedSegments.Tail;
                        break;
                    default:
                        resolvedSegments = FSharpList<string>.Cons(segment, resolvedSegments);
                        break;
                }
            }

            if (!isValid)
                return null;

            var resolvedReversed = ListModule.Reverse(resolvedSegments);
            // Trace of "a/./b/../c": a is pushed, "." is skipped, b is pushed, ".." pops b, and c
            // is pushed, giving "a/c". For "/a/.." the leading empty name is dropped and the join
            // yields "", so the root is prepended again and the result is "/".
            var res = StringModule.Concat(DirectorySeparatorCharString, resolvedReversed);
            var resolvedPath = Path.IsPathRooted(path) && !Path.IsPathRooted(res)
                ? Path.GetPathRoot(path) + res
                : res;
            return FSharpOption<string>.Some(resolvedPath);
        }

        public static string StripFirstName(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                return path;

            // Only the two directory separators count here: "a/b/c" gives "b/c", "/a" gives "a",
            // and both "a" and "a/" give "".
            var separatorIndex = SeqModule.TryFindIndex(PathSeparatorMatcher.Instance, path);
            if (separatorIndex == null)
                return "";

            var index = separatorIndex.Value;
            if (index == path.Length - 1)
                return "";
            return path.Substring(index + 1);
        }

        public static ReadOnlySpan<char> FirstName(ReadOnlySpan<char> path)
        {
            if (path.IsWhiteSpace())
                return ReadOnlySpan<char>.Empty;

            // SeparatorCharValues also holds the path-list and volume separators, so unlike
            // StripFirstName this splits at those too; on Windows "C:\x" yields "C". An empty or
            // all-whitespace span returns empty, as does "a/", whose only separator is at the end.
            var separatorIndex = path.IndexOfAny(SeparatorCharValues);
            if (separatorIndex == -1)
                return path;

            if (separatorIndex == path.Length - 1)
                return ReadOnlySpan<char>.Empty;
            return path.Slice(0, separatorIndex);
        }

        internal static SearchValues<char> InvalidFileNameChars => SeparatorConstants.InvalidFileNameCharValues;

        internal static SearchValues<char> InvalidPathChars => SeparatorConstants.InvalidPathCharValues;

        internal static string DirectorySeparatorCharString => SeparatorConstants.DirectorySeparatorString;

        internal static char DirectorySeparatorChar
        {
            get => SeparatorConstants.DirectorySeparatorCharValue;
            // DirectorySeparatorCharString was built once from the initial value, so setting this
            // does not change it.
            set => SeparatorConstants.DirectorySeparatorCharValue = value;
        }

        internal static char[] SeparatorChars => SeparatorConstants.SeparatorCharArray;

        /// <summary>True when the text holds no character that paths may not contain.</summary>
        public static bool IsValidPath(ReadOnlySpan<char> path) => path.IndexOfAny(Path.GetInvalidPathChars()) < 0;

        /// <summary>The names of a path, split at either separator, empty names dropped.</summary>
        public static string[] PathSegments(string path) =>
            path.Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);

        /// <summary>True for the directory separator and the alternate one.</summary>
        public static bool IsPathSeparatorChar(char ch) => ch == Path.DirectorySeparatorChar || ch == Path.AltDirectorySeparatorChar;

        internal static SearchValues<char> SeparatorCharValues => SeparatorConstants.SeparatorSearchValues;

        internal sealed class PathSeparatorNormalizer : FSharpFunc<char, char>
        {
            internal PathSeparatorNormalizer()
            {
            }

            public override char Invoke(char ch)
            {
                if (ch == Path.DirectorySeparatorChar || ch == Path.AltDirectorySeparatorChar)
                    return Path.DirectorySeparatorChar;
                return ch;
            }

            internal static readonly PathSeparatorNormalizer Instance = new PathSeparatorNormalizer();
        }

        internal sealed class PathSeparatorPredicate : FSharpFunc<char, bool>
        {
            internal PathSeparatorPredicate()
            {
            }

            public override bool Invoke(char ch)
            {
                return IsPathSeparatorChar(ch);
            }

            internal static readonly PathSeparatorPredicate Instance = new PathSeparatorPredicate();
        }

        internal sealed class PathSeparatorMatcher : FSharpFunc<char, bool>
        {
            internal PathSeparatorMatcher()
            {
            }

            public override bool Invoke(char ch)
            {
                return IsPathSeparatorChar(ch);
            }

            internal static readonly PathSeparatorMatcher Instance = new PathSeparatorMatcher();
        }
    }
}

namespace FileQueries
{
    internal static class SeparatorConstants
    {
        internal static readonly SearchValues<char> InvalidFileNameCharValues =
            SearchValues.Create(Path.GetInvalidFileNameChars());

        internal static readonly SearchValues<char> InvalidPathCharValues =
            SearchValues.Create(Path.GetInvalidPathChars());

        internal static char DirectorySeparatorCharValue = Path.DirectorySeparatorChar;

        /// <summary>
        /// Static fields initialize in declaration order, so DirectorySeparatorCharValue is already
        /// assigned when this reads it.
        /// </summary>
        internal static readonly string DirectorySeparatorString = DirectorySeparatorCharValue.ToString();

        internal static readonly char[] SeparatorCharArray =
        {
            Path.DirectorySeparatorChar,
            Path.AltDirectorySeparatorChar,
            Path.PathSeparator,
            Path.VolumeSeparatorChar
        };

        /// <summary>
        /// This reads SeparatorCharArray back through PathSyntax while this class is still
        /// initializing, which works only because that field is declared, and so assigned, earlier.
        /// </summary>
        internal static readonly SearchValues<char> SeparatorSearchValues =
            SearchValues.Create(Vallavan.FileSystem.PathSyntax.SeparatorChars);
    }
}
