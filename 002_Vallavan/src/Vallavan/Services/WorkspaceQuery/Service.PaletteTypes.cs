/*
 * Defines the data shapes for palette queries: a two-case origin value and three immutable record
 * classes. PaletteOrigin has exactly two shared instances, and its equality, ordering and hashing
 * all reduce to its integer tag. PaletteMember holds one candidate's details. PaletteMatches
 * groups optional object results and optional member results under a scope and a text.
 * PaletteMemberHit pairs one member with an integer score. The three record classes are only
 * written in their constructors and do not override Equals, so they compare by reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Syntax.PrismPath;

namespace Vallavan.Services.WorkspaceQuery;

/// <summary>
/// Closed two-case value ordered by tag, so App sorts before Deps. Code outside this assembly can
/// only reach the two static instances, because the constructor is internal and the type is sealed.
/// </summary>
[CompilationMapping(SourceConstructFlags.SumType)]
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[RequireQualifiedAccess]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class PaletteOrigin : IEquatable<PaletteOrigin>, IComparable<PaletteOrigin>, IComparable, IStructuralEquatable, IStructuralComparable
{
    /// <summary>
    /// Tag 0 means App and tag 1 means Deps; every equality, comparison and hash below reads only
    /// this field.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    public static PaletteOrigin App
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        get
        {
            return _unique_App;
        }
    }

    public static PaletteOrigin Deps
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        get
        {
            return _unique_Deps;
        }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PaletteOrigin))]
    internal PaletteOrigin(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public bool IsApp => Tag == 0;

    public bool IsDeps => Tag == 1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly static PaletteOrigin _unique_App=new PaletteOrigin(0);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly static PaletteOrigin _unique_Deps=new PaletteOrigin(1);

    /// <summary>
    /// Backs the DebuggerDisplay attribute above, formatting the value with F# structured printf
    /// formatting.
    /// </summary>
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PaletteOrigin, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PaletteOrigin, string>, Unit, string, string, PaletteOrigin>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders null before any instance and treats two nulls as equal; otherwise returns the tag
    /// difference, so App against Deps gives 0 - 1 = -1 and Deps against App gives 1.
    /// </summary>
    public int CompareTo(PaletteOrigin obj)
    {
        if ((object)this == null)
        {
            if (obj != null)
            {
                return -1;
            }

            return 0;
        }
        if (obj == null)
        {
            return 1;
        }
        int num = this._tag;
        int num2 = obj._tag;
        if (num == num2)
        {
            return 0;
        }
        return num - num2;
    }

    /// <summary>
    /// The cast throws InvalidCastException for an argument of another type, while a null argument
    /// passes through and yields 1 from the typed overload.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((PaletteOrigin)obj);
    }

    /// <summary>
    /// The comparer argument is not consulted; the result is the same tag difference as the typed
    /// CompareTo.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        PaletteOrigin paletteOrigin = (PaletteOrigin)obj;
        if ((object)this == null)
        {
            if ((object)((PaletteOrigin)obj) != null)
            {
                return -1;
            }

            return 0;
        }
        if ((object)((PaletteOrigin)obj) == null)
        {
            return 1;
        }
        int num = this._tag;
        int num2 = paletteOrigin._tag;
        if (num == num2)
        {
            return 0;
        }
        return num - num2;
    }

    /// <summary>
    /// The hash is the tag itself, App gives 0 and Deps gives 1, which stays consistent with Equals
    /// comparing tags; the comparer is ignored.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if ((object)this != null)
        {
            return this._tag;
        }

        return 0;
    }

    /// <summary>
    /// Routes through the structural overload, so both hash paths return the same tag.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Equal exactly when both tags match; a null argument gives false and the comparer is unused.
    /// </summary>
    public bool Equals(PaletteOrigin obj, IEqualityComparer comp)
    {
        if ((object)this == null)
        {
            return (object)obj == null;
        }
        if (obj != null)
        {
            int num = this._tag;
            int num2 = obj._tag;
            return num == num2;
        }
        return false;
    }

    /// <summary>
    /// An object of another type, or null, yields false instead of throwing, unlike
    /// CompareTo(object).
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        PaletteOrigin paletteOrigin = this;
        PaletteOrigin paletteOrigin2 = obj as PaletteOrigin;
        if ((object)paletteOrigin2 != null)
        {
            return paletteOrigin.Equals(paletteOrigin2, comp);
        }
        return false;
    }

    public bool Equals(PaletteOrigin obj)
    {
        if ((object)this == null)
        {
            return (object)obj == null;
        }
        if (obj != null)
        {
            int num = this._tag;
            int num2 = obj._tag;
            return num == num2;
        }
        return false;
    }

    /// <summary>
    /// Same type test as the structural Equals, then the typed tag comparison.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        PaletteOrigin paletteOrigin = obj as PaletteOrigin;
        if ((object)paletteOrigin != null)
        {
            return this.Equals(paletteOrigin);
        }
        return false;
    }
}

/// <summary>
/// One palette candidate, assigned once in the constructor and exposed through get-only properties;
/// the NoEquality and NoComparison attributes plus the absence of an Equals override leave
/// instances comparing by reference.
/// </summary>
[CompilationMapping(SourceConstructFlags.RecordType)]
[Serializable]
[NoEquality]
[NoComparison]
public sealed class PaletteMember
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string memberName;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal PaletteMemberKind memberKind;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ObjectSymbolIndexNode symbolNode;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal PrismPath prismPath;

    /// <summary>
    /// Kept exactly as passed in; no range or sign is enforced in this type.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int nearBonus;

    /// <summary>
    /// A value option, so an absent key is ValueNone and nothing extra is allocated on the heap.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<int> optionalLocalKey;

    /// <summary>
    /// FSharpList is immutable, so the same list can be shared by several members without one
    /// changing another's flags.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<PaletteFlag> flagList;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool checksUsagesEnabled;

    /// <summary>
    /// Assigns every argument without checks, so a null name, node or list is stored unchanged.
    /// </summary>
    [method: DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PaletteMember))]
    public PaletteMember(string name, PaletteMemberKind kind, ObjectSymbolIndexNode @object, PrismPath path, int nearBonus, FSharpValueOption<int> localKey, FSharpList<PaletteFlag> flags, bool checksUsages)
    {
        memberName = name;
        this.memberKind = kind;
        this.symbolNode = @object;
        this.prismPath = path;
        this.nearBonus = nearBonus;
        this.optionalLocalKey = localKey;
        this.flagList = flags;
        this.checksUsagesEnabled = checksUsages;
    }

    /// <summary>
    /// Each read-only property returns its backing field directly; the Field index in the mapping
    /// attribute gives the record field order, Name first.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Name
    {
        [DebuggerNonUserCode]
        get
        {
            return this.memberName;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public PaletteMemberKind Kind
    {
        [DebuggerNonUserCode]
        get
        {
            return this.memberKind;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public ObjectSymbolIndexNode Object
    {
        [DebuggerNonUserCode]
        get
        {
            return this.symbolNode;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public PrismPath Path
    {
        [DebuggerNonUserCode]
        get
        {
            return this.prismPath;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public int NearBonus
    {
        [DebuggerNonUserCode]
        get
        {
            return this.nearBonus;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public FSharpValueOption<int> LocalKey
    {
        [DebuggerNonUserCode]
        get
        {
            return this.optionalLocalKey;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public FSharpList<PaletteFlag> Flags
    {
        [DebuggerNonUserCode]
        get
        {
            return this.flagList;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public bool ChecksUsages
    {
        [DebuggerNonUserCode]
        get
        {
            return this.checksUsagesEnabled;
        }
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PaletteMember, string>, Unit, string, string, PaletteMember>("%+A")).Invoke(this);
    }
}

/// <summary>
/// Result of one palette query, held as a scope string, a text string and two optional arrays that
/// are each ValueNone or a value.
/// </summary>
[CompilationMapping(SourceConstructFlags.RecordType)]
[Serializable]
[NoEquality]
[NoComparison]
public sealed class PaletteMatches
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string scopeName;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string matchText;

    /// <summary>
    /// When present the int array is held by reference, so later writes into that array show
    /// through Objects.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<int[]> matchedObjects;

    /// <summary>
    /// Both arrays travel together in one tuple, so a present value always carries a member array
    /// and an int array together; both are held by reference.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<(PaletteMember[], int[])> matchedMembers;

    /// <summary>
    /// Stores all four arguments as given with no checks.
    /// </summary>
    [method: DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PaletteMatches))]
    public PaletteMatches(string scope, string text, FSharpValueOption<int[]> objects, FSharpValueOption<(PaletteMember[], int[])> members)
    {
        scopeName = scope;
        this.matchText = text;
        this.matchedObjects = objects;
        this.matchedMembers = members;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Scope
    {
        [DebuggerNonUserCode]
        get
        {
            return this.scopeName;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Text
    {
        [DebuggerNonUserCode]
        get
        {
            return this.matchText;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpValueOption<int[]> Objects
    {
        [DebuggerNonUserCode]
        get
        {
            return this.matchedObjects;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpValueOption<(PaletteMember[], int[])> Members
    {
        [DebuggerNonUserCode]
        get
        {
            return this.matchedMembers;
        }
    }

    /// <summary>
    /// F# %+A output prints the record fields, so nested members and arrays appear in the text.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PaletteMatches, string>, Unit, string, string, PaletteMatches>("%+A")).Invoke(this);
    }
}

/// <summary>
/// Pairs one PaletteMember with an integer score; nothing here enforces a range or sign on the
/// score.
/// </summary>
[CompilationMapping(SourceConstructFlags.RecordType)]
[Serializable]
[NoEquality]
[NoComparison]
public sealed class PaletteMemberHit
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal PaletteMember hitMember;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int hitScore;

    /// <summary>
    /// Stores the member reference as given, so the hit shares the same PaletteMember instance
    /// instead of holding a separate one.
    /// </summary>
    [method: DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PaletteMemberHit))]
    public PaletteMemberHit(PaletteMember member, int score)
    {
        this.hitMember = member;
        this.hitScore = score;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public PaletteMember Member
    {
        [DebuggerNonUserCode]
        get
        {
            return this.hitMember;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int Score
    {
        [DebuggerNonUserCode]
        get
        {
            return this.hitScore;
        }
    }

    /// <summary>
    /// Formats the hit and its nested member record through F# %+A structured printing.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PaletteMemberHit, string>, Unit, string, string, PaletteMemberHit>("%+A")).Invoke(this);
    }
}
