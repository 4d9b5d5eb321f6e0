/*
 * FilePathPattern is a closed set of path tests made of five nested cases, each with a fixed tag.
 * Compile builds a new predicate on every read and recurses through Or. The regex case uses
 * IgnoreCase only when the comparison, or its default when none is given, is case-insensitive; any
 * other case accepts all paths. Patterns order by tag first, and patterns with equal tags are
 * handed to FilePathPatternComparer. Since every constructor is internal, outside code builds
 * cases only through the factory methods.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using Comparisons;
using FileQueries;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem;

/// <summary>
/// A pattern on paths: the last name equal to a name, the last name matching a regular
/// expression, an extension, a directory segment above the last name, or either of two patterns.
/// A missing comparison means case is ignored.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class FilePathPattern : IComparable<FilePathPattern>, IComparable, IStructuralComparable
{
    /// <summary>
    /// The internal constructor keeps all subclasses inside this assembly.
    /// </summary>
    internal FilePathPattern() { }

    public abstract int Tag { get; }

    /// <summary>
    /// Comparisons are optional; for the regex case, a missing one is resolved with
    /// ToComparisonOrDefault when compiling.
    /// </summary>
    public static FilePathPattern HasLastName(string name, FSharpOption<PathComparison> comparison) => new LastName(name, comparison);
    public static FilePathPattern HasLastNameMatching(string regex, FSharpOption<PathComparison> comparison) => new LastNamePattern(regex, comparison);
    /// <summary>
    /// An extension pattern takes no comparison.
    /// </summary>
    public static FilePathPattern HasExtension(string extension) => new Extension(extension);
    public static FilePathPattern HasParentSegment(string name, FSharpOption<PathComparison> comparison) => new ParentSegment(name, comparison);
    /// <summary>
    /// Or cases nest, so any number of alternatives can be combined, and Compile tests both sides
    /// of each.
    /// </summary>
    public static FilePathPattern NewOr(FilePathPattern item1, FilePathPattern item2) => new Or(item1, item2);

    /// <summary>The pattern as a test on a path's text.</summary>
    public FSharpFunc<string, bool> Compile => this switch
    {
        LastName p => new PathPredicates.LastNameEqualsPredicate(p.item1, p.item2),
        LastNamePattern p => new PathPredicates.RegexFileNamePredicate(new Regex(p.item1,
            FilePathPatternComparer.ToComparisonOrDefault(p.item2).IsCaseInsensitive ? RegexOptions.IgnoreCase | RegexOptions.CultureInvariant : RegexOptions.CultureInvariant)),
        Extension p => new PathPredicates.ExtensionPredicate(p.item),
        ParentSegment p => new PathPredicates.SegmentContainsPredicate(p.item1, p.item2),
        Or p => new PathPredicates.OrPredicate(p.item1.Compile, p.item2.Compile),
        _ => PathPredicates.AcceptAllPathsPredicate.Instance
    };

    public int CompareTo(FilePathPattern obj)
    {
        // A null pattern sorts first, so every pattern compares greater than it.
        if (obj is null) return 1;
        int c = Tag.CompareTo(obj.Tag);
        // Different cases order by tag alone, so LastName (0) comes before Extension (2), which
        // comes before Or (4); cases that are the same go to FilePathPatternComparer.
        return c != 0 ? c : FilePathPatternComparer.CompareFilePathPatterns(this, obj, null);
    }

    public int CompareTo(object obj) => CompareTo((FilePathPattern)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((FilePathPattern)obj);

    [Serializable]
    public sealed class LastName : FilePathPattern
    {
        internal readonly string item1;
        internal readonly FSharpOption<PathComparison> item2;
        internal LastName(string item1, FSharpOption<PathComparison> item2) { this.item1 = item1; this.item2 = item2; }
        /// <summary>
        /// Tags 0 to 4 follow the order in which the cases are declared and decide the ordering
        /// between cases.
        /// </summary>
        public override int Tag => 0;
    }

    [Serializable]
    public sealed class LastNamePattern : FilePathPattern
    {
        internal readonly string item1;
        internal readonly FSharpOption<PathComparison> item2;
        internal LastNamePattern(string item1, FSharpOption<PathComparison> item2) { this.item1 = item1; this.item2 = item2; }
        public override int Tag => 1;
    }

    [Serializable]
    public sealed class Extension : FilePathPattern
    {
        internal readonly string item;
        internal Extension(string item) { this.item = item; }
        public override int Tag => 2;
    }

    [Serializable]
    public sealed class ParentSegment : FilePathPattern
    {
        internal readonly string item1;
        internal readonly FSharpOption<PathComparison> item2;
        internal ParentSegment(string item1, FSharpOption<PathComparison> item2) { this.item1 = item1; this.item2 = item2; }
        public override int Tag => 3;
    }

    [Serializable]
    public sealed class Or : FilePathPattern
    {
        internal readonly FilePathPattern item1;
        internal readonly FilePathPattern item2;
        internal Or(FilePathPattern item1, FilePathPattern item2) { this.item1 = item1; this.item2 = item2; }
        public override int Tag => 4;
    }
}
