/*
 * Models the five assignment operators as a closed set of cases, each one shared instance reached
 * through a static property such as AssignSet. Each nested subclass only passes its number to the
 * base constructor, and that number, held in _tag, drives Tag, the Is* tests, equality and
 * hashing. The Tags constants, the constructor arguments and the Is* checks must therefore use the
 * same numbers. Equality and hashing go by the tag alone, so callers need not rely on reference
 * identity. Text output goes through FSharp.Core's structured printf formatting.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The assignment operator of an assignment statement.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class AssignOperator : IEquatable<AssignOperator>, IStructuralEquatable
{
    /// <summary>
    /// Numeric tag of each case, matching the value each nested subclass passes to the base
    /// constructor, so code can switch on Tag against these constants.
    /// </summary>
    public static class Tags
    {
        public const int AssignSet = 0;
        public const int AssignSetLeft = 1;
        public const int AssignSetRight = 2;
        public const int AssignClone = 3;
        public const int AssignCloneLeft = 4;
    }

    /// <summary>
    /// Hidden from the debugger view because Tag and the Is* properties already expose it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// One instance per case, created once when the type is initialised; the static properties
    /// below return these rather than allocating.
    /// </summary>
    internal static readonly AssignOperator _unique_AssignSet = new _AssignSet();
    internal static readonly AssignOperator _unique_AssignSetLeft = new _AssignSetLeft();
    internal static readonly AssignOperator _unique_AssignSetRight = new _AssignSetRight();
    internal static readonly AssignOperator _unique_AssignClone = new _AssignClone();
    internal static readonly AssignOperator _unique_AssignCloneLeft = new _AssignCloneLeft();

    /// <summary>
    /// Internal, so no code outside this assembly can create further cases.
    /// </summary>
    internal AssignOperator(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static AssignOperator AssignSet => _unique_AssignSet;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAssignSet => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static AssignOperator AssignSetLeft => _unique_AssignSetLeft;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAssignSetLeft => _tag == 1;

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static AssignOperator AssignSetRight => _unique_AssignSetRight;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAssignSetRight => _tag == 2;

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static AssignOperator AssignClone => _unique_AssignClone;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAssignClone => _tag == 3;

    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static AssignOperator AssignCloneLeft => _unique_AssignCloneLeft;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAssignCloneLeft => _tag == 4;

    [Serializable]
    internal sealed class _AssignSet : AssignOperator
    {
        internal _AssignSet() : base(0) { }
    }

    [Serializable]
    internal sealed class _AssignSetLeft : AssignOperator
    {
        internal _AssignSetLeft() : base(1) { }
    }

    [Serializable]
    internal sealed class _AssignSetRight : AssignOperator
    {
        internal _AssignSetRight() : base(2) { }
    }

    [Serializable]
    internal sealed class _AssignClone : AssignOperator
    {
        internal _AssignClone() : base(3) { }
    }

    [Serializable]
    internal sealed class _AssignCloneLeft : AssignOperator
    {
        internal _AssignCloneLeft() : base(4) { }
    }

    /// <summary>
    /// Two operators are equal exactly when their tags match; comp is not consulted because no case
    /// carries data, and null is never equal.
    /// </summary>
    public bool Equals(AssignOperator obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        return true;
    }

    /// <summary>
    /// Passes FSharp.Core's generic equality comparer, so it gives the same answer as the comparer
    /// overload.
    /// </summary>
    public bool Equals(AssignOperator obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is AssignOperator o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is AssignOperator o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// The hash is the tag itself, so AssignSet hashes to 0 and AssignCloneLeft to 4, which keeps
    /// it consistent with tag-only equality.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        return _tag;
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Backs the DebuggerDisplay attribute on the class; it renders the value with FSharp.Core's
    /// %A-style structured formatting.
    /// </summary>
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AssignOperator, string>>(new PrintfFormat<FSharpFunc<AssignOperator, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AssignOperator, string>>(new PrintfFormat<FSharpFunc<AssignOperator, string>, Unit, string, string, AssignOperator>("%+A")).Invoke(this);
    }
}
