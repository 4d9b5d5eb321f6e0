/*
 * Represents how a table extension changes a field group, as a closed set of cases that currently
 * holds only AddLast. The abstract base stores an integer tag, and each case is a nested sealed
 * subclass. AddLast carries no data, so one shared instance is created when the type initializes
 * and the AddLast property returns it. Equality and hashing follow the FSharp.Core
 * IStructuralEquatable pattern. Both ToString and the debugger display print through the F# %A
 * formatter.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// How a table extension changes a field group.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class FieldGroupModification : IEquatable<FieldGroupModification>, IStructuralEquatable
{
    /// <summary>
    /// These tag constants match the values stored in _tag and returned by Tag, so callers can
    /// switch on them without type tests.
    /// </summary>
    public static class Tags
    {
        public const int AddLast = 0;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// This is the single cached AddLast value. The constructors are internal, so code outside this
    /// assembly can only reach this instance.
    /// </summary>
    internal static readonly FieldGroupModification _unique_AddLast = new _AddLast();

    internal FieldGroupModification(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static FieldGroupModification AddLast => _unique_AddLast;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAddLast => _tag == 0;

    [Serializable]
    internal sealed class _AddLast : FieldGroupModification
    {
        /// <summary>
        /// The 0 passed to the base constructor must stay equal to Tags.AddLast.
        /// </summary>
        internal _AddLast() : base(0) { }
    }

    public bool Equals(FieldGroupModification obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // No case has fields, so matching tags is all that equality needs, and the comparer is
        // never consulted.
        if (_tag != obj._tag) return false;
        return true;
    }

    public bool Equals(FieldGroupModification obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is FieldGroupModification o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is FieldGroupModification o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // The hash is the tag itself, 0 for AddLast, which is consistent with tag-only equality.
        return _tag;
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FieldGroupModification, string>>(new PrintfFormat<FSharpFunc<FieldGroupModification, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FieldGroupModification, string>>(new PrintfFormat<FSharpFunc<FieldGroupModification, string>, Unit, string, string, FieldGroupModification>("%+A")).Invoke(this);
    }
}
