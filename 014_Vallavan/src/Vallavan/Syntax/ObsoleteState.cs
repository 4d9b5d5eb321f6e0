/*
 * Represents a declaration's obsolete state as a union of five cases that carry no data, each
 * backed by one shared instance, so values are compared only by their tag. Tags run in declaration
 * order from No (0) to Removed (4), and that order drives both the hash and the sort order.
 * TryParse maps the case names, in any letter case, back to the shared instances and is the way in
 * from text.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The ObsoleteState of a declaration.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ObsoleteState : IEquatable<ObsoleteState>, IStructuralEquatable, IComparable<ObsoleteState>, IComparable, IStructuralComparable
{
    /// <summary>
    /// These constants equal the _tag each case passes to the base constructor, so a switch on Tag
    /// can use them.
    /// </summary>
    public static class Tags
    {
        public const int No = 0;
        public const int Pending = 1;
        public const int PendingMove = 2;
        public const int Moved = 3;
        public const int Removed = 4;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// The cases have no data, so each is created once here and the static properties hand out
    /// these instances.
    /// </summary>
    internal static readonly ObsoleteState _unique_No = new _No();
    internal static readonly ObsoleteState _unique_Pending = new _Pending();
    internal static readonly ObsoleteState _unique_PendingMove = new _PendingMove();
    internal static readonly ObsoleteState _unique_Moved = new _Moved();
    internal static readonly ObsoleteState _unique_Removed = new _Removed();

    internal ObsoleteState(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ObsoleteState No => _unique_No;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsNo => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ObsoleteState Pending => _unique_Pending;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPending => _tag == 1;

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ObsoleteState PendingMove => _unique_PendingMove;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPendingMove => _tag == 2;

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static ObsoleteState Moved => _unique_Moved;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsMoved => _tag == 3;

    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static ObsoleteState Removed => _unique_Removed;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsRemoved => _tag == 4;

    [Serializable]
    internal sealed class _No : ObsoleteState
    {
        internal _No() : base(0) { }
    }

    [Serializable]
    internal sealed class _Pending : ObsoleteState
    {
        internal _Pending() : base(1) { }
    }

    [Serializable]
    internal sealed class _PendingMove : ObsoleteState
    {
        internal _PendingMove() : base(2) { }
    }

    [Serializable]
    internal sealed class _Moved : ObsoleteState
    {
        internal _Moved() : base(3) { }
    }

    [Serializable]
    internal sealed class _Removed : ObsoleteState
    {
        internal _Removed() : base(4) { }
    }

    /// <summary>
    /// Two states are equal exactly when their tags are; the comparer is never consulted because no
    /// case has data.
    /// </summary>
    public bool Equals(ObsoleteState obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        return true;
    }

    public bool Equals(ObsoleteState obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ObsoleteState o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is ObsoleteState o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// The hash is the tag itself, 0 to 4, which gives the five states distinct hashes.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        return _tag;
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Orders by tag, so No &lt; Pending &lt; PendingMove &lt; Moved &lt; Removed. For example,
    /// Pending against Moved compares 1 with 3 and returns -1. The result is always -1, 0 or 1, and
    /// a null argument gives 1.
    /// </summary>
    public int CompareTo(ObsoleteState obj, IComparer comp)
    {
        if (obj is null) return 1;
        if (_tag != obj._tag) return _tag < obj._tag ? -1 : 1;
        return 0;
    }

    public int CompareTo(ObsoleteState obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    /// <summary>
    /// Casting a non-ObsoleteState throws InvalidCastException; null casts through and yields 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((ObsoleteState)obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj, IComparer comp) => CompareTo((ObsoleteState)obj, comp);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ObsoleteState, string>>(new PrintfFormat<FSharpFunc<ObsoleteState, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ObsoleteState, string>>(new PrintfFormat<FSharpFunc<ObsoleteState, string>, Unit, string, string, ObsoleteState>("%+A")).Invoke(this);
    }

    /// <summary>The state named by the text (without regard to case); none for other text.</summary>
    public static FSharpValueOption<ObsoleteState> TryParse(string text)
    {
        // Each name is tried in turn with OrdinalIgnoreCase, so "pendingmove" yields PendingMove,
        // while "Pending Move" or text with surrounding spaces matches nothing.
        if (string.Equals(text, "No", StringComparison.OrdinalIgnoreCase)) return FSharpValueOption<ObsoleteState>.NewValueSome(No);
        if (string.Equals(text, "Pending", StringComparison.OrdinalIgnoreCase)) return FSharpValueOption<ObsoleteState>.NewValueSome(Pending);
        if (string.Equals(text, "PendingMove", StringComparison.OrdinalIgnoreCase)) return FSharpValueOption<ObsoleteState>.NewValueSome(PendingMove);
        if (string.Equals(text, "Moved", StringComparison.OrdinalIgnoreCase)) return FSharpValueOption<ObsoleteState>.NewValueSome(Moved);
        if (string.Equals(text, "Removed", StringComparison.OrdinalIgnoreCase)) return FSharpValueOption<ObsoleteState>.NewValueSome(Removed);
        // Text that names no state, including null, falls through to ValueNone rather than
        // throwing.
        return FSharpValueOption<ObsoleteState>.ValueNone;
    }
}
