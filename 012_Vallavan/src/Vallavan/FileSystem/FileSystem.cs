namespace Vallavan.FileSystem;

using System.Runtime.InteropServices;
using global::System;
using global::System.Collections;
using global::System.Collections.Generic;
using global::System.Runtime.CompilerServices;
using global::System.Diagnostics;
using global::System.Globalization;
using global::System.IO;
using global::System.Reactive.Subjects;
using global::System.Reactive.Linq;
using global::System.Threading;
using global::Microsoft.FSharp.Core;
using global::Microsoft.FSharp.Collections;
using global::Vallavan.Basis;
using static Vallavan.Basis.OperatorPrelude;
using static Vallavan.Basis.String;

/// <summary>
/// A logical physical path. Uses OS syntax with canonical path separator.
/// </summary>
[Struct]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{Name}")]
public readonly partial struct FilePath
    : IEquatable<FilePath>
    , IStructuralEquatable
    , IComparable<FilePath>
    , IComparable
    , IStructuralComparable
{
    /// <summary>
    /// Holds text that has already passed Make: it is validated, has canonical separators, and has
    /// its dots resolved. The exception is a default(FilePath), whose item is null; members that
    /// dereference it will then throw.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string item;

    /// <summary>
    /// Stores the text without checking it. Outside Make, only already-validated or deliberately
    /// empty strings should reach it.
    /// </summary>
    private FilePath(string item) => this.item = item;

    /// <summary>
    /// Skips validation entirely. Empty uses it to hold "", which Make might not accept.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    internal static FilePath NewFilePath(string item) => new FilePath(item);

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    [DebuggerNonUserCode]
    internal string Item => this.item;

    /// <summary>
    /// The type has a single case, so the tag is always 0.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int Tag => 0;

    /// <summary>
    /// Prints the whole structure with F# "%+A" formatting rather than returning the bare path. Use
    /// Name for the plain text.
    /// </summary>
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<FilePath, string>, Unit, string, string, FilePath>("%+A")).Invoke(this);

    public int CompareTo(FilePath obj)
    {
        // Ordinal comparison: ordering is by UTF-16 code unit, so it is culture-independent and
        // case-sensitive, and "B" sorts before "a". This matches Equals, which is also ordinal.
        return string.CompareOrdinal(this.item, obj.item);
    }

    /// <summary>
    /// Passing a non-FilePath, or null, throws from the cast rather than returning a sort position.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((FilePath)obj);

    /// <summary>
    /// The comparer argument is ignored and the result is the same ordinal ordering as
    /// CompareTo(FilePath). Passing a non-FilePath throws InvalidCastException; a null argument
    /// throws NullReferenceException.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        FilePath other = (FilePath)obj;
        return string.CompareOrdinal(this.item, other.item);
    }

    /// <summary>
    /// Adds the item's hash to a fixed constant, and a null item contributes 0, so a
    /// default-constructed FilePath hashes without throwing. The comparer argument is never used,
    /// so the hash stays consistent with the ordinal string equality below.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => -1640531527 + (this.item?.GetHashCode() ?? 0);

    public override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// The comparer argument is ignored. Equality is always an exact, case-sensitive string match,
    /// even where the file system ignores case.
    /// </summary>
    public bool Equals(FilePath obj, IEqualityComparer comp) => string.Equals(this.item, obj.item);

    public bool Equals(object obj, IEqualityComparer comp) => obj is FilePath other && string.Equals(this.item, other.item);
    
    public string Name => this.item;

    public Uri FileUri => (this.item.StartsWith('/') ? $"file://{this.item}" : $"file:///{this.item}")
        .Apply(s => new Uri(s));

    /// <summary>
    /// The parent directory of this path.
    /// </summary>
    /// <exception cref="Exception">Raised if the underlying path is a root (so has no parent).</exception>
    public FilePath Parent => this.TryParent is { } p ? p.Value : PrintfModule.PrintFormatToStringThenFail(new PrintfFormat<FSharpFunc<string, FilePath>, Unit, string, FilePath, string>("Path '%s' has no parent")).Invoke(this.item);

    /// <summary>
    /// The parent directory of this path.
    /// </summary>
    public FSharpOption<FilePath> TryParent => this.item.
        Apply(Path.GetDirectoryName)
        .Apply(s => Make(s));

    /// <summary>
    /// The first path name of this path.
    /// </summary>
    public ReadOnlySpan<char> FirstName => PathSyntax.FirstName(this.item);

    /// <summary>
    /// The last path name of this path.
    /// </summary>
    public ReadOnlySpan<char> LastName => Path.GetFileName(this.item);

    /// <summary>
    /// This path as a path name.
    /// </summary>
    public FilePath LastNameAsPath => new[] { Path.GetFileName(this.item).ToString() }
        .Apply(New);

    /// <summary>
    /// Is this empty path?
    /// </summary>
    public bool IsEmpty => this.item?.Length is 0;

    /// <summary>
    /// List of the segments on this path.
    /// </summary>
    public string[] Segments => PathSyntax.PathSegments(this.item);

    /// <summary>
    /// Is this path rooted at an OS-specific root?
    /// </summary>
    public bool IsRooted => Path.IsPathRooted(this.item);

    /// <summary>
    /// Does this path have the same name as another (by simple string comparison)?
    /// </summary>
    public bool HasName(FilePath other, PathComparison comparison) => string.Equals(this.item, other.item, comparison.Tag == 1 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);

    /// <summary>
    /// Does this path have the given first name?
    /// </summary>
    public bool HasFirstName(ReadOnlySpan<char> firstName, PathComparison comparison) => MemoryExtensions.Equals(this.FirstName, firstName, comparison.Tag == 1 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);

    /// <summary>
    /// Does this path have the given last name?
    /// </summary>
    public bool HasLastName(ReadOnlySpan<char> lastName, PathComparison comparison) => MemoryExtensions.Equals(this.LastName, lastName, comparison.Tag == 1 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);

    /// <summary>
    /// Does this path have the same last name as another?
    /// </summary>
    public bool HasLastName(FilePath other, PathComparison comparison) => MemoryExtensions.Equals(this.LastName, Path.GetFileName(other.item), comparison.Tag == 1 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);

    /// <summary>
    /// Does this path have the same name as another (ignoring case)?
    /// </summary>
    public bool HasWindowsName(FilePath other) => this.HasName(other, PathComparison.CaseInsensitive);

    /// <summary>
    /// Is this path an ancestor of (i.e. has this path as a parent) another?
    /// </summary>
    /// <param name="other">The other.</param>
    /// <param name="comparison">The comparison to use, or Exact for no root or segment normalization.</param>
    public bool IsAncestorOf(FilePath other, PathComparison comparison) => PathSyntax.IsAncestorOf(this.item, other.item, comparison);

    /// <summary>
    /// This path with the first name stripped.
    /// </summary>
    public FSharpOption<FilePath> TryStripFirstName => PathSyntax
        .StripFirstName(this.item)
        .Apply(s => Make(s));

    /// <summary>
    /// The depth of this path.
    /// </summary>
    public int Depth => this.item
        .Apply((System.Collections.Generic.IEnumerable<char> c) => SeqModule.Filter<char>(global::FileQueries.PathFunctionHelpers.PathSeparatorPredicate.Instance, c))
        .Apply(SeqModule.Length);

    /// <summary>
    /// Does this path have the same name as another (ignoring case)?
    /// </summary>
    public bool HasWindowsName(string other) => other.Apply(s => Make(s)) is { } x && this.HasName(x.Value, PathComparison.CaseInsensitive);

    /// <summary>
    /// Combine another path to this one.
    /// </summary>
    public FilePath Combine(params string[] segments) => new[] { new[] { this.item }, segments }
        .Apply(ArrayModule.Concat)
        .Apply(array => Path
            .Combine(array)
            .Apply(s => Make(s)) is { } p
                ? p.Value
                : PrintfModule.PrintFormatToStringThenFail(new PrintfFormat<FSharpFunc<string, FilePath>, Unit, string, FilePath, string>("Invalid combined path: %s")).Invoke(Path.Combine(array)));

    /// <summary>
    /// Changes the extension of this path.
    /// </summary>
    /// <param name="extension">The extension to change to.</param>
    public FilePath ChangeExtension(string extension) => Path
        .ChangeExtension(this.item, extension)
        .Apply(s => New(s));

    /// <summary>
    /// Does this path end with the given extension?
    /// </summary>
    /// <param name="extension">The extension to check.</param>
    /// <param name="comparison">The comparison to use.</param>
    public bool HasExtension(ReadOnlySpan<char> extension, PathComparison comparison) => extension.Length > 0 && MemoryExtensions.EndsWith(this.item.AsSpan(), extension, comparison.Tag == 1 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);

    /// <summary>
    /// Throws with both inputs in the message when the combined text is not a valid path.
    /// TryCombine returns None in that case instead.
    /// </summary>
    public FilePath Combine(FilePath other) => this.TryCombine(other) is { } p
        ? p.Value
        : FSharpFunc<string, string>.InvokeFast(PrintfModule.PrintFormatToStringThenFail(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FilePath>>, Unit, string, FilePath, Tuple<string, string>>("Cannot combine '%s' with '%s'")), this.item, other.item);

    /// <summary>
    /// Combine another path to this one.
    /// </summary>
    /// <param name="other">The other path, not allowed to contain rooted elements.</param>
    public FSharpOption<FilePath> TryCombine(FilePath other) => Path
        .Combine(this.item, other.item)
        .Apply(s => Make(s));

    /// <summary>
    /// Combine another path to this one.
    /// </summary>
    /// <param name="other">The other path.</param>
    public FSharpOption<FilePath> TryCombine(string other) => Path
        .Combine(this.item, other)
        .Apply(s => Make(s));

    /// <summary>
    /// Does this path match a pattern?
    /// </summary>
    public bool Matches(FilePathPattern pattern) => pattern.Compile.Invoke(this.item);

    /// <summary>
    /// An empty path.
    /// </summary>
    public static FilePath Empty => FilePath.NewFilePath("");
        
    /// <summary>
    /// Make a path from a string.
    /// </summary>
    /// <param name="name">The path name.</param>
    public static FSharpOption<FilePath> Make(ReadOnlySpan<char> name) => (PathSyntax.IsValidPath(name)
            ? FSharpOption<string>.Some(name.ToString())
            : null)
        .Apply(s => s is null ? null : FSharpOption<string>.Some(PathSyntax.NormalizePathSeparator(s.Value)))
        .Apply(s => s is null ? null : PathSyntax.TryResolveDots(s.Value))
        .Apply(s => s is null ? null : FSharpOption<FilePath>.Some(FilePath.NewFilePath(s.Value)));

    /// <summary>
    /// Throws when Make returns None, that is, for an invalid path.
    /// </summary>
    public static FilePath Of(ReadOnlySpan<char> name) => Make(name).Value;
    public static FilePath New(ReadOnlySpan<char> name) => Make(name).Value;
    /// <summary>
    /// A single name is parsed on its own. Several names are joined with Path.Combine first, so a
    /// later rooted name replaces the earlier ones, e.g. ("a", "/b") becomes "/b".
    /// </summary>
    public static FilePath New(params string[] names) => names.Length is 1 ? New(names[0].AsSpan()) : new[] { Path.Combine(names) }.Apply(New);
    /// <summary>
    /// Resolves the URI's local path to a full path, then upper-cases the first character, e.g.
    /// "c:\x" becomes "C:\x", so drive letters compare equal in ordinal comparisons. An empty full
    /// path would throw on t[0].
    /// </summary>
    public static FilePath New(Uri uri) => uri.LocalPath.Apply(s => new System.IO.FileInfo(s)).FullName.Apply(t => new[] { char.ToUpper(t[0]) + t[1..] }).Apply(New);
    /// <summary>
    /// None maps to the empty path rather than throwing.
    /// </summary>
    public static FilePath FromOption(FSharpOption<FilePath> fpOpt) => fpOpt is null ? Empty : fpOpt.Value;
    /// <summary>
    /// A path of one name, a new GUID, so no other path has it.
    /// </summary>
    public static FilePath FromGuid => New(Guid.NewGuid().ToString());
    /// <summary>
    /// Uses the OS temp directory. The text returned usually ends with a separator, which Make then
    /// normalises.
    /// </summary>
    public static FilePath PhysicalTemp => new[] { Path.GetTempPath() }.Apply(New);
    /// <summary>
    /// Path.GetTempFileName creates a zero-byte file on disk, so every read of this property leaves
    /// a new file behind.
    /// </summary>
    public static FilePath PhysicalTempFile => new[] { Path.GetTempFileName() }.Apply(New);

    /// <summary>
    /// A new file path with a prefix and a timestamp.
    /// </summary>
    public static FilePath PhysicalTempTimestamp => PhysicalTemp.Combine(DateTime.Now.ToString("yyyyMMddHHmmss"));

    /// <summary>
    /// A new file path with a timestamp and a custom prefix.
    /// </summary>
    /// <param name="prefix">A custom prefix to add to the name.</param>
    public static FilePath PhysicalTempTimestampWithPrefix(string prefix) => PhysicalTemp.Combine(prefix + DateTime.Now.ToString("yyyyMMddHHmmss"));

    /// <summary>
    /// Exact ordinal match of the stored, already-normalised text. Use HasName or
    /// FilePathEqualityComparer when case should be ignored.
    /// </summary>
    public bool Equals(FilePath obj) => string.Equals(this.item, obj.item);

    /// <summary>
    /// Boxed values compare by content. Any non-FilePath argument, including null, gives false.
    /// </summary>
    public override bool Equals(object obj) => obj is FilePath x && string.Equals(this.item, x.item);

}

[Sealed]
public sealed partial class FilePathEqualityComparer : EqualityComparer<FilePath>
{
    /// <summary>
    /// Decides both equality and hashing, so two paths that are equal under it always hash alike.
    /// </summary>
    internal StringComparer strComp;

    public static IEqualityComparer<FilePath> New(PathComparison comparison) => new FilePathEqualityComparer(comparison);

    public override bool Equals(FilePath path1, FilePath path2) => this.strComp.Equals(path1.item, path2.item);

    /// <summary>
    /// The fixed seed separates these hashes from plain string hashes. A null item is passed to the
    /// string comparer as it stands.
    /// </summary>
    public override int GetHashCode(FilePath path) => HashCode.Combine(345934598, this.strComp.GetHashCode(path.item));
}

[Sealed]
[DebuggerDisplay("{Path}")]
public sealed partial class DisposablePhysicalDirectory : IDisposable
{
    /// <summary>
    /// The directory this wrapper owns, which is removed when it is disposed.
    /// </summary>
    internal FilePath path;
    internal Serilog.ILogger logger;

    /// <summary>
    /// Shared by all instances. InstanceCount is static too, so it counts across the whole process.
    /// </summary>
    internal static Trace<DisposablePhysicalDirectory> trace;
    internal static int InstanceCount;

    /// <summary>
    /// Directory.CreateDirectory also succeeds when the directory already exists, and it creates
    /// any missing parents.
    /// </summary>
    public static DisposablePhysicalDirectory Create(FilePath path, Serilog.ILogger logger) => Directory
        .CreateDirectory(path.item)
        .Apply(_ => new DisposablePhysicalDirectory(path, logger));

    /// <summary>
    /// The directory may already exist; it is used as found.
    /// </summary>
    public static DisposablePhysicalDirectory CreateOrUse(FilePath path, Serilog.ILogger logger) => Io.mkdirOptUNSAFE(path.item)
        .Apply(_ => new DisposablePhysicalDirectory(path, logger));

    /// <summary>
    /// Relies on CreateTransientTemp to choose the location and name, using the "_TEST_CASE_"
    /// marker.
    /// </summary>
    public static DisposablePhysicalDirectory CreateTestCaseTemp(Serilog.ILogger logger) => FileSystem.DisposablePhysicalDirectory.CreateTransientTemp("_TEST_CASE_", logger);

    public bool Exists => Directory.Exists(this.path.item);

    public FilePath Path => this.path;

    /// <summary>
    /// Combine throws if the joined path is invalid. Because Combine uses Path.Combine, a rooted
    /// subpath replaces this directory instead of nesting under it.
    /// </summary>
    public void CreateSubdirectory(FilePath subpath) => this.path
        .Combine(subpath)
        .Apply(x => Directory.CreateDirectory(x.item));
}
