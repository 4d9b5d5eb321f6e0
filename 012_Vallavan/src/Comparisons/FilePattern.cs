/*
 * Orders FilePathPattern values and builds string predicates over paths as F# function objects.
 * CompareFilePathPatterns picks the case of the first pattern, casts the second pattern to that
 * same case, and compares their fields in order, with ordinal text first. Each predicate class
 * wraps one test on a path: accept or reject everything, a directory segment, the final name by
 * text or by regex, an extension, or the short-circuit union of two other predicates. Predicates
 * that take an optional PathComparison resolve it through ToComparisonOrDefault on every call, so
 * an absent option means case-insensitive matching.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Comparisons;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Comparisons
{
    internal static class FilePathPatternComparer
    {
        /// <summary>
        /// Compare two file-path patterns.
        /// </summary>
        /// <param name="this"> First pattern. </param>
        /// <param name="obj"> Second pattern. </param>
        /// <returns>
        /// Returns an indicator as to which pattern is greater.
        /// </returns>
        internal static int CompareFilePathPatterns(FilePathPattern @this, FilePathPattern obj, Unit unitVar)
        {
            // Both patterns must be the same case, because the second is cast to the case of the
            // first and a mismatch fails at that cast. Text fields use CompareOrdinal, so ordering
            // is case-sensitive even for patterns that match case-insensitively: "A" (65) sorts
            // before "a" (97) and the result is negative. A null first pattern, or a case not
            // listed, falls to default and yields 0.
            switch (@this)
            {
                case FilePathPattern.LastName left:
                {
                    var right = (FilePathPattern.LastName)obj;
                    // Both nonzero checks return c unchanged, so any difference in the first field
                    // decides the order, and only equal text reaches the F# generic comparison of
                    // the second field.
                    var c = string.CompareOrdinal(left.item1, right.item1);
                    if (c < 0) return c;
                    if (c > 0) return c;
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, left.item2, right.item2);
                }
                case FilePathPattern.LastNamePattern left:
                {
                    var right = (FilePathPattern.LastNamePattern)obj;
                    var c = string.CompareOrdinal(left.item1, right.item1);
                    if (c < 0) return c;
                    if (c > 0) return c;
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, left.item2, right.item2);
                }
                case FilePathPattern.Extension left:
                {
                    var right = (FilePathPattern.Extension)obj;
                    return string.CompareOrdinal(left.item, right.item);
                }
                case FilePathPattern.ParentSegment left:
                {
                    var right = (FilePathPattern.ParentSegment)obj;
                    var c = string.CompareOrdinal(left.item1, right.item1);
                    if (c < 0) return c;
                    if (c > 0) return c;
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, left.item2, right.item2);
                }
                case FilePathPattern.Or left:
                {
                    var right = (FilePathPattern.Or)obj;
                    // Or patterns compare their left sub-patterns first through their own
                    // CompareTo with the F# generic comparer, and compare the right ones only when
                    // the left ones tie.
                    var c = left.item1.CompareTo(right.item1, LanguagePrimitives.GenericComparer);
                    if (c < 0) return c;
                    if (c > 0) return c;
                    return left.item2.CompareTo(right.item2, LanguagePrimitives.GenericComparer);
                }
                default:
                    return 0;
            }
        }

        internal static PathComparison ToComparisonOrDefault(FSharpOption<PathComparison> comparisonOption)
        {
            // An absent option arrives as null (F# None) and gives CaseInsensitive; Some(x)
            // returns x unchanged.
            var defaultComparison = PathComparison.CaseInsensitive;
            if (comparisonOption == null)
                return defaultComparison;
            return comparisonOption.Value;
        }
    }
}

namespace FileQueries
{
    internal static class PathPredicates
    {
        internal sealed class AcceptAllPathsPredicate : FSharpFunc<string, bool>
        {
            internal AcceptAllPathsPredicate()
            {
            }

            public override bool Invoke(string path)
            {
                return true;
            }

            /// <summary>
            /// The class has no state, so this one shared Instance serves every caller.
            /// </summary>
            internal static readonly AcceptAllPathsPredicate Instance = new AcceptAllPathsPredicate();
        }

        internal sealed class AcceptAllNamesPredicate : FSharpFunc<string, bool>
        {
            internal AcceptAllNamesPredicate()
            {
            }

            public override bool Invoke(string path)
            {
                return true;
            }

            internal static readonly AcceptAllNamesPredicate Instance = new AcceptAllNamesPredicate();
        }

        internal sealed class RejectAllNamesPredicate : FSharpFunc<string, bool>
        {
            internal RejectAllNamesPredicate()
            {
            }

            public override bool Invoke(string path)
            {
                return false;
            }

            internal static readonly RejectAllNamesPredicate Instance = new RejectAllNamesPredicate();
        }

        /// <summary>
        /// Is true only when segmentName is a whole directory segment, not a substring of one and
        /// not the final name. For "bin", "src/bin/app.dll" splits into src, bin, app.dll; the
        /// match is at index 1, below the last index 2, so the result is true. "src/bin" matches at
        /// its last index and gives false, and "src/binary/x" passes the substring test but has no
        /// equal segment.
        /// </summary>
        internal sealed class SegmentContainsPredicate : FSharpFunc<string, bool>
        {
            public string segmentName;
            public FSharpOption<PathComparison> compOption;

            internal SegmentContainsPredicate(string segmentName, FSharpOption<PathComparison> compOption)
            {
                this.segmentName = segmentName;
                this.compOption = compOption;
            }

            public override bool Invoke(string path)
            {
                var strComp = FilePathPatternComparer.ToComparisonOrDefault(compOption).IsCaseInsensitive
                    ? StringComparison.InvariantCultureIgnoreCase
                    : StringComparison.InvariantCulture;
                // This substring test is cheaper than splitting: if the text is absent under the
                // same comparison, no segment can equal it.
                if (path.IndexOf(segmentName, strComp) == -1)
                    return false;

                var segments = PathSyntax.PathSegments(path);
                // TryFindIndex returns the first equal segment, so "bin/bin" finds index 0 and
                // gives true.
                var nameIndex = ArrayModule.TryFindIndex(new SegmentEqualsPredicate(segmentName, strComp), segments);
                if (nameIndex == null)
                    return false;
                return nameIndex.Value < segments.Length - 1;
            }
        }

        internal sealed class SegmentEqualsPredicate : FSharpFunc<string, bool>
        {
            public string segmentName;
            public StringComparison strComp;

            internal SegmentEqualsPredicate(string segmentName, StringComparison strComp)
            {
                this.segmentName = segmentName;
                this.strComp = strComp;
            }

            public override bool Invoke(string s)
            {
                return string.Equals(s, segmentName, strComp);
            }
        }

        internal sealed class LastNameEqualsPredicate : FSharpFunc<string, bool>
        {
            public string lastName;
            public FSharpOption<PathComparison> compOption;

            internal LastNameEqualsPredicate(string lastName, FSharpOption<PathComparison> compOption)
            {
                this.lastName = lastName;
                this.compOption = compOption;
            }

            public override bool Invoke(string path)
            {
                // Path.GetFileName keeps only the text after the last separator, so
                // "docs/Readme.md" is tested as "Readme.md", which equals "readme.md" under the
                // default case-insensitive option. A path ending in a separator yields an empty
                // name.
                var fileName = Path.GetFileName(path.AsSpan());
                var strComp = FilePathPatternComparer.ToComparisonOrDefault(compOption).IsCaseInsensitive
                    ? StringComparison.InvariantCultureIgnoreCase
                    : StringComparison.InvariantCulture;
                return MemoryExtensions.Equals(lastName.AsSpan(), fileName, strComp);
            }
        }

        internal sealed class RegexFileNamePredicate : FSharpFunc<string, bool>
        {
            public Regex regex;

            internal RegexFileNamePredicate(Regex regex)
            {
                this.regex = regex;
            }

            public override bool Invoke(string path)
            {
                // The regex sees only the final name, so an anchor such as ^ binds to the name's
                // first character rather than to the start of the path.
                return regex.IsMatch(Path.GetFileName(path.AsSpan()));
            }
        }

        internal sealed class ExtensionPredicate : FSharpFunc<string, bool>
        {
            public string Extension;

            internal ExtensionPredicate(string extension)
            {
                Extension = extension;
            }

            public override bool Invoke(string path)
            {
                var fileName = Path.GetFileName(path.AsSpan());
                // A missing leading dot is added, so "txt" and ".txt" behave alike. "notes.TXT"
                // matches because the suffix test always ignores case here, while a file named
                // just "txt" does not end with ".txt".
                var dottedExtension = Extension.StartsWith(".")
                    ? Extension
                    : string.Concat(".", Extension);
                return fileName.EndsWith(dottedExtension.AsSpan(), StringComparison.OrdinalIgnoreCase);
            }
        }

        internal sealed class OrPredicate : FSharpFunc<string, bool>
        {
            public FSharpFunc<string, bool> Left;
            public FSharpFunc<string, bool> Right;

            internal OrPredicate(FSharpFunc<string, bool> left, FSharpFunc<string, bool> right)
            {
                Left = left;
                Right = right;
            }

            public override bool Invoke(string path)
            {
                // Right runs only when Left rejects the path, so nested OrPredicates test their
                // parts left to right and stop at the first acceptance.
                if (Left.Invoke(path))
                    return true;
                return Right.Invoke(path);
            }
        }
    }
}
