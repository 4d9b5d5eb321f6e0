/*
 * Reports what the first bytes of a package stream look like, as one of five cases keyed by an
 * integer tag. The four cases without a payload (Zip, Navx, NavxNea, Unknown) are shared single
 * instances. Error is built through NewError and carries the exception raised while reading.
 * ToString takes the case name from caseNames by tag and appends the exception text only for
 * Error.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// What the leading bytes of a package stream show: a plain zip, a NAVX header followed by a zip, a NAVX header with no zip after it (NavxNea), something else, or a read failure.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class PackageFormatAnalysisResult
{
    /// <summary>
    /// This value chooses the case everywhere in the class. It must agree with Tags, with the
    /// base(n) call in each subclass and with the order of caseNames.
    /// </summary>
    internal readonly int _tag;

    internal PackageFormatAnalysisResult(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int Zip = 0;
        public const int Navx = 1;
        public const int NavxNea = 2;
        public const int Unknown = 3;
        public const int Error = 4;
    }

    /// <summary>
    /// Each of these single instances is built once, so reading Zip twice gives the same reference.
    /// Code that keeps results can rely on that for the payloadless cases.
    /// </summary>
    internal static readonly PackageFormatAnalysisResult _unique_Zip = new _Zip();
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PackageFormatAnalysisResult Zip => _unique_Zip;
    public bool IsZip => _tag == 0;

    [Serializable]
    public sealed class _Zip : PackageFormatAnalysisResult
    {
        internal _Zip() : base(0) { }
    }

    internal static readonly PackageFormatAnalysisResult _unique_Navx = new _Navx();
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static PackageFormatAnalysisResult Navx => _unique_Navx;
    public bool IsNavx => _tag == 1;

    [Serializable]
    public sealed class _Navx : PackageFormatAnalysisResult
    {
        internal _Navx() : base(1) { }
    }

    internal static readonly PackageFormatAnalysisResult _unique_NavxNea = new _NavxNea();
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static PackageFormatAnalysisResult NavxNea => _unique_NavxNea;
    public bool IsNavxNea => _tag == 2;

    [Serializable]
    public sealed class _NavxNea : PackageFormatAnalysisResult
    {
        internal _NavxNea() : base(2) { }
    }

    internal static readonly PackageFormatAnalysisResult _unique_Unknown = new _Unknown();
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static PackageFormatAnalysisResult Unknown => _unique_Unknown;
    public bool IsUnknown => _tag == 3;

    [Serializable]
    public sealed class _Unknown : PackageFormatAnalysisResult
    {
        internal _Unknown() : base(3) { }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static PackageFormatAnalysisResult NewError(Exception item) => new Error(item);
    public bool IsError => _tag == 4;

    [Serializable]
    public sealed class Error : PackageFormatAnalysisResult
    {
        internal readonly Exception item;
        internal Error(Exception item) : base(4)
        {
            this.item = item;
        }
        public Exception Item => item;
    }

    /// <summary>
    /// Error is the only case with data. Every other tag yields an empty array, so ToString prints
    /// only the case name for those.
    /// </summary>
    private object[] Payload => _tag switch
    {
        4 => new object[] { ((Error)this).item },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "Zip", "Navx", "NavxNea", "Unknown", "Error" };

    /// <summary>
    /// An Error case prints as "Error " followed by the exception's own ToString, which usually
    /// includes its type and message.
    /// </summary>
    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));


}
