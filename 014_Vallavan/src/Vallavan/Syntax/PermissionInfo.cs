/*
 * Holds one permission entry as an immutable record of an identifier, an optional reference and a
 * permission string, all fixed at construction. Equality, hashing and printing use FSharp.Core
 * helpers. The comparer-taking Equals and GetHashCode do the work, and the plain overloads pass
 * LanguagePrimitives.GenericEqualityComparer, so both paths agree and two entries built from equal
 * parts are equal.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// One permission entry: object type keyword, object and the permission letters (RIMDX).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class PermissionInfo : IEquatable<PermissionInfo>, IStructuralEquatable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Identifier identifier;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<Reference> reference;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string permissions;

    /// <summary>
    /// Stores the arguments as given, with no checks. Whatever value is passed, even a null string,
    /// later takes part in equality and hashing.
    /// </summary>
    public PermissionInfo(Identifier identifier, FSharpOption<Reference> reference, string permissions)
    {
        this.identifier = identifier;
        this.reference = reference;
        this.permissions = permissions;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Identifier Identifier => identifier;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpOption<Reference> Reference => reference;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string Permissions => permissions;

    public bool Equals(PermissionInfo obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Fields are compared in declaration order, and the && stops at the first mismatch. A null
        // argument returns false rather than throwing.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, identifier, obj.identifier) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<Reference>>(comp, reference, obj.reference) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, permissions, obj.permissions);
    }

    public bool Equals(PermissionInfo obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is PermissionInfo o && Equals(o, comp);

    /// <summary>
    /// An argument of another type, or null, fails the pattern test and is unequal without reaching
    /// the typed Equals.
    /// </summary>
    public override bool Equals(object obj) => obj is PermissionInfo o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // Mixes the fields into num in reverse declaration order, permissions first. Each step
        // adds a fixed constant, the field hash, and num shifted left 6 plus num shifted right 2.
        // If permissions hashed to 5, this step gives -1640531527 + 5 + 0 = -1640531522, which
        // then feeds the shifts of the next step. Reordering these lines therefore changes every
        // hash value.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, permissions) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<Reference>>(comp, reference) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, identifier) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // Runs only for the DebuggerDisplay attribute. It uses the %+0.8A format, not the %+A of
        // ToString, so debugger text and ToString output can differ.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PermissionInfo, string>>(new PrintfFormat<FSharpFunc<PermissionInfo, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PermissionInfo, string>>(new PrintfFormat<FSharpFunc<PermissionInfo, string>, Unit, string, string, PermissionInfo>("%+A")).Invoke(this);
    }
}
