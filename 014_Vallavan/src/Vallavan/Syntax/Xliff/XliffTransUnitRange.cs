/*
 * Bundles five numbers into a read-only value: an int exposed as File, an int Namespaces, a long
 * Start, an int Length and an int Count. It only stores and exposes them. ToString prints every
 * field through the FSharp.Core %+A structured printer.
 */
using Microsoft.FSharp.Core;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Vallavan.Syntax.Xliff;

[CompilationMapping(SourceConstructFlags.RecordType)]
[NoEquality]
[NoComparison]
public readonly struct XliffTransUnitRange {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int FileIndex;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int namespaces;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly long start;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int length;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int count;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int File => FileIndex;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int Namespaces => namespaces;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public long Start => start;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public int Length => length;

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public int Count => count;

    /// <summary>
    /// Stores each argument as given, with no range or sign checks. The file argument goes into
    /// FileIndex and is read back through File.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(XliffTransUnitRange))]
    public XliffTransUnitRange(int @file, int namespaces, long start, int length, int count) {
        FileIndex = @file;
        this.namespaces = namespaces;
        this.start = start;
        this.length = length;
        this.count = count;
    }

    public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<XliffTransUnitRange, string>, Unit, string, string, XliffTransUnitRange>("%+A")).Invoke(this);
    }
}
