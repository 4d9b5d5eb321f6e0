/*
 * Enumerates the five codeunit subtypes, Normal, Test, TestRunner, Install and Upgrade, as single
 * shared instances returned by static properties. Each nested class passes its number to the base
 * constructor, and that tag decides Tag, the Is* tests, equality and hashing. The values carry no
 * data, so two subtypes are equal exactly when their tags match, and the hash is the tag itself.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The Subtype of a codeunit.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class CodeunitSubtype : IEquatable<CodeunitSubtype>, IStructuralEquatable
{
    /// <summary>
    /// Normal is 0 and Upgrade is 4; these numbers must match the base constructor arguments and
    /// the Is* checks.
    /// </summary>
    public static class Tags
    {
        public const int Normal = 0;
        public const int Test = 1;
        public const int TestRunner = 2;
        public const int Install = 3;
        public const int Upgrade = 4;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Built once at type initialisation, so every read of Normal, Test or the others returns one
    /// of these objects.
    /// </summary>
    internal static readonly CodeunitSubtype _unique_Normal = new _Normal();
    internal static readonly CodeunitSubtype _unique_Test = new _Test();
    internal static readonly CodeunitSubtype _unique_TestRunner = new _TestRunner();
    internal static readonly CodeunitSubtype _unique_Install = new _Install();
    internal static readonly CodeunitSubtype _unique_Upgrade = new _Upgrade();

    /// <summary>
    /// Internal, so no code outside this assembly can create another subtype.
    /// </summary>
    internal CodeunitSubtype(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static CodeunitSubtype Normal => _unique_Normal;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsNormal => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static CodeunitSubtype Test => _unique_Test;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTest => _tag == 1;

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static CodeunitSubtype TestRunner => _unique_TestRunner;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTestRunner => _tag == 2;

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static CodeunitSubtype Install => _unique_Install;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsInstall => _tag == 3;

    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static CodeunitSubtype Upgrade => _unique_Upgrade;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsUpgrade => _tag == 4;

    [Serializable]
    internal sealed class _Normal : CodeunitSubtype
    {
        internal _Normal() : base(0) { }
    }

    [Serializable]
    internal sealed class _Test : CodeunitSubtype
    {
        internal _Test() : base(1) { }
    }

    [Serializable]
    internal sealed class _TestRunner : CodeunitSubtype
    {
        internal _TestRunner() : base(2) { }
    }

    [Serializable]
    internal sealed class _Install : CodeunitSubtype
    {
        internal _Install() : base(3) { }
    }

    [Serializable]
    internal sealed class _Upgrade : CodeunitSubtype
    {
        internal _Upgrade() : base(4) { }
    }

    /// <summary>
    /// comp is ignored because only the tags matter, and null is never equal.
    /// </summary>
    public bool Equals(CodeunitSubtype obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        return true;
    }

    public bool Equals(CodeunitSubtype obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is CodeunitSubtype o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is CodeunitSubtype o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Returns the tag, so Test hashes to 1 and Install to 3.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        return _tag;
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Backs the DebuggerDisplay attribute; both it and ToString use FSharp.Core's %A-style
    /// formatting.
    /// </summary>
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CodeunitSubtype, string>>(new PrintfFormat<FSharpFunc<CodeunitSubtype, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CodeunitSubtype, string>>(new PrintfFormat<FSharpFunc<CodeunitSubtype, string>, Unit, string, string, CodeunitSubtype>("%+A")).Invoke(this);
    }
}
