/*
 * Represents the access modifier of a global var section as a closed set of cases with a single
 * case, Protected, which exists as one shared instance created once in a static field. Each case
 * stores an integer tag fixed by its constructor. Tag, IsProtected, equality and hashing all read
 * only that tag, so two values are equal exactly when their tags match. Text for ToString and the
 * debugger comes from FSharp.Core's %A formatting.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The access modifier of a global var section.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class VariableAccessModifier : IEquatable<VariableAccessModifier>, IStructuralEquatable
{
    public static class Tags
    {
        /// <summary>
        /// Tag number of the Protected case; it must match the value _Protected passes to the base
        /// constructor and the value IsProtected tests.
        /// </summary>
        public const int Protected = 0;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// The single shared instance returned by Protected, so every use of that case refers to the
    /// same object.
    /// </summary>
    internal static readonly VariableAccessModifier _unique_Protected = new _Protected();

    /// <summary>
    /// Internal so that only nested case classes in this assembly can derive, which keeps the set
    /// of cases closed.
    /// </summary>
    internal VariableAccessModifier(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static VariableAccessModifier Protected => _unique_Protected;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsProtected => _tag == 0;

    [Serializable]
    internal sealed class _Protected : VariableAccessModifier
    {
        internal _Protected() : base(0) { }
    }

    /// <summary>
    /// The comparer is never used because no case carries data. A null argument gives false, and
    /// otherwise matching tags are enough.
    /// </summary>
    public bool Equals(VariableAccessModifier obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        return true;
    }

    public bool Equals(VariableAccessModifier obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is VariableAccessModifier o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is VariableAccessModifier o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // The hash is the tag itself, so Protected always hashes to 0.
        return _tag;
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // Debugger text uses the %+0.8A format, while ToString below uses plain %+A.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<VariableAccessModifier, string>>(new PrintfFormat<FSharpFunc<VariableAccessModifier, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<VariableAccessModifier, string>>(new PrintfFormat<FSharpFunc<VariableAccessModifier, string>, Unit, string, string, VariableAccessModifier>("%+A")).Invoke(this);
    }
}
