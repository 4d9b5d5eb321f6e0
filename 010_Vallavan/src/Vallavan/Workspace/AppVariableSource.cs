/*
 * Marks where an application variable came from, as one of two cases with no payload:
 * EnvironmentVariable (tag 0) or Variable (tag 1). The struct holds only _tag, so every equality,
 * hashing and ordering method reduces to comparing or returning that integer. AppVariable relies
 * on this when it orders, hashes or compares its Bound values.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// default(AppVariableSource) has tag 0 and is therefore EnvironmentVariable, which is what
/// AppVariable.NewFree stores.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
[Struct]
[RequireQualifiedAccess]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public readonly struct AppVariableSource : IEquatable<AppVariableSource>, IStructuralEquatable, IComparable<AppVariableSource>, IComparable, IStructuralComparable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static AppVariableSource EnvironmentVariable
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        get => new AppVariableSource(0);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEnvironmentVariable => Tag == 0;

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static AppVariableSource Variable
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        get => new AppVariableSource(1);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsVariable => Tag == 1;

    /// <summary>
    /// The attribute tells the trimmer to keep this type's fields and properties along with this
    /// constructor. Any int is accepted, and a tag other than 0 or 1 makes both
    /// IsEnvironmentVariable and IsVariable false.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AppVariableSource))]
    [DebuggerNonUserCode]
    internal AppVariableSource(int _tag)
    {
        this._tag = _tag;
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag => _tag;

    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AppVariableSource, string>>(
            new PrintfFormat<FSharpFunc<AppVariableSource, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AppVariableSource, string>>(
            new PrintfFormat<FSharpFunc<AppVariableSource, string>, Unit, string, string, AppVariableSource>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Ordering follows the tag, e.g. EnvironmentVariable against Variable gives 0 - 1 = -1; the
    /// equal-tag branch returns 0 directly.
    /// </summary>
    public int CompareTo(AppVariableSource obj)
    {
        if (_tag == obj._tag)
        {
            return 0;
        }
        return _tag - obj._tag;
    }

    public int CompareTo(object obj)
    {
        return CompareTo((AppVariableSource)obj);
    }

    /// <summary>
    /// comp is not consulted because there are no fields beyond the tag.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        var other = (AppVariableSource)obj;
        if (_tag == other._tag)
        {
            return 0;
        }
        return _tag - other._tag;
    }

    /// <summary>
    /// The hash is the tag itself, 0 for EnvironmentVariable and 1 for Variable; AppVariable folds
    /// this value into its Bound hash.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        return _tag;
    }

    public override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(AppVariableSource obj, IEqualityComparer comp)
    {
        return _tag == obj._tag;
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        if (obj is AppVariableSource other)
        {
            return Equals(other, comp);
        }
        return false;
    }

    public bool Equals(AppVariableSource obj)
    {
        return _tag == obj._tag;
    }

    public override bool Equals(object obj)
    {
        if (obj is AppVariableSource other)
        {
            return Equals(other);
        }
        return false;
    }
}
