/*
 * Describes an app.json found nested under a parent module directory, together with a three-level
 * severity used to rank that finding. NestedProjectAdvisory takes six values in its constructor
 * and exposes them through read-only properties. Its equality, hashing and ordering walk those
 * values field by field, handing the work to FilePath, the F# generic comparers and
 * NestedProjectSeverity. NestedProjectSeverity is a tag-based union with one shared instance per
 * case, so comparing or hashing severities comes down to comparing small integers. PrettyPrint
 * builds a one-line message for people to read, while ToString uses F# structural formatting.
 */
namespace Vallavan.Workspace;

using Vallavan.FileSystem;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// One nested-project finding. Nothing in this type writes the fields after the constructor, so the
/// hash code stays stable while an instance sits in a set or dictionary key.
/// </summary>
[Serializable]
[global::Microsoft.FSharp.Core.RequireQualifiedAccess]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class NestedProjectAdvisory : IEquatable<NestedProjectAdvisory>, IStructuralEquatable, IComparable<NestedProjectAdvisory>, IComparable, IStructuralComparable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FilePath parentModuleDir;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FilePath nestedAppJsonPath;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Microsoft.FSharp.Core.FSharpOption<FilePath> physicalNestedAppJsonPath;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool hasAlFiles;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool hasPackageReferences;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal NestedProjectSeverity severity;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public FilePath ParentModuleDir
    {
        [DebuggerNonUserCode]
        get
        {
            return parentModuleDir;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public FilePath NestedAppJsonPath
    {
        [DebuggerNonUserCode]
        get
        {
            return nestedAppJsonPath;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public Microsoft.FSharp.Core.FSharpOption<FilePath> PhysicalNestedAppJsonPath
    {
        [DebuggerNonUserCode]
        get
        {
            return physicalNestedAppJsonPath;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public bool HasAlFiles
    {
        [DebuggerNonUserCode]
        get
        {
            return hasAlFiles;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    public bool HasPackageReferences
    {
        [DebuggerNonUserCode]
        get
        {
            return hasPackageReferences;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
    public NestedProjectSeverity Severity
    {
        [DebuggerNonUserCode]
        get
        {
            return severity;
        }
    }

    /// <summary>
    /// Stores the six arguments exactly as given, with no validation or normalisation.
    /// DynamicDependency keeps these fields and properties from being trimmed, so reflection-based
    /// printing such as %+A can still read them.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NestedProjectAdvisory))]
    public NestedProjectAdvisory(FilePath parentModuleDir, FilePath nestedAppJsonPath, Microsoft.FSharp.Core.FSharpOption<FilePath> physicalNestedAppJsonPath, bool hasAlFiles, bool hasPackageReferences, NestedProjectSeverity severity)
    {
        this.parentModuleDir = parentModuleDir;
        this.nestedAppJsonPath = nestedAppJsonPath;
        this.physicalNestedAppJsonPath = physicalNestedAppJsonPath;
        this.hasAlFiles = hasAlFiles;
        this.hasPackageReferences = hasPackageReferences;
        this.severity = severity;
    }

    /// <summary>
    /// %+A prints the record structurally with its field names, so the output shows all six values,
    /// severity and the physical path included.
    /// </summary>
    public override string ToString()
    {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<NestedProjectAdvisory, string>>(
  (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<NestedProjectAdvisory, string>, Microsoft.FSharp.Core.Unit, string, string>)
  (
      new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<NestedProjectAdvisory, string>, Microsoft.FSharp.Core.Unit, string, string, NestedProjectAdvisory>
      ("%+A")
  )
).Invoke(this);
    }
    /// <summary>
    /// Orders advisories field by field in this order: ParentModuleDir, NestedAppJsonPath,
    /// PhysicalNestedAppJsonPath, HasAlFiles, HasPackageReferences, Severity. The first non-zero
    /// result decides. A non-null instance always sorts after a null argument. Example: two
    /// advisories equal except HasAlFiles false versus true give false.CompareTo(true), a negative
    /// value, so the one without .al files sorts first.
    /// </summary>
    public int CompareTo(NestedProjectAdvisory obj)
    {
        NestedProjectAdvisory nestedProjectAdvisory = this;
        if ((object)nestedProjectAdvisory != null)
        {
            if ((object)obj != null)
            {
                int num;
                // File paths are compared through the F# generic comparer, which keeps this
                // overload consistent with the structural F# comparison used by callers.
                IComparer genericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                FilePath filePath = ParentModuleDir;
                FilePath filePath2 = obj.ParentModuleDir;
                num = filePath.CompareTo((object)filePath2, genericComparer);
                if (num < 0)
                {
                    return num;
                }
                if (num > 0)
                {
                    return num;
                }
                genericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                filePath = NestedAppJsonPath;
                filePath2 = obj.NestedAppJsonPath;
                int num2 = filePath.CompareTo((object)filePath2, genericComparer);
                if (num2 < 0)
                {
                    return num2;
                }
                if (num2 > 0)
                {
                    return num2;
                }
                // The option helper copes with None on either side, so a missing physical path
                // needs no special case here.
                int num3 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<FilePath>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, PhysicalNestedAppJsonPath, obj.PhysicalNestedAppJsonPath);
                if (num3 < 0)
                {
                    return num3;
                }
                if (num3 > 0)
                {
                    return num3;
                }
                genericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                bool hasAlFiles = HasAlFiles;
                bool hasAlFiles2 = obj.HasAlFiles;
                // Boolean ordering puts false before true.
                int num4 = hasAlFiles.CompareTo(hasAlFiles2);
                if (num4 < 0)
                {
                    return num4;
                }
                if (num4 > 0)
                {
                    return num4;
                }
                genericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                hasAlFiles = HasPackageReferences;
                hasAlFiles2 = obj.HasPackageReferences;
                int num5 = hasAlFiles.CompareTo(hasAlFiles2);
                if (num5 < 0)
                {
                    return num5;
                }
                if (num5 > 0)
                {
                    return num5;
                }
                genericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                NestedProjectSeverity severity = Severity;
                NestedProjectSeverity severity2 = obj.Severity;
                // Severity breaks the final tie, and the result is the difference of the two
                // severity tags, so Hint < Warning < Error.
                return severity.CompareTo((object)severity2, genericComparer);
            }
            return 1;
        }
        else
        {
            if ((object)obj != null)
            {
                return -1;
            }
            return 0;
        }
    }
    /// <summary>
    /// Casts before comparing, so an argument that is not a NestedProjectAdvisory throws
    /// InvalidCastException. A null argument casts to null and the typed overload then returns 1.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((NestedProjectAdvisory)obj);
    }
    /// <summary>
    /// Same field order and null rules as the typed CompareTo, but the caller's comparer is passed
    /// into the FilePath, option and severity comparisons. The two boolean fields are compared
    /// directly whatever comparer is given.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        // This cast runs before any null check, so a wrong-typed argument throws here.
        NestedProjectAdvisory nestedProjectAdvisory = (NestedProjectAdvisory)obj;
        NestedProjectAdvisory nestedProjectAdvisory2 = this;
        if ((object)nestedProjectAdvisory2 != null)
        {
            if ((object)((NestedProjectAdvisory)obj) != null)
            {
                int result;
                FilePath filePath = ParentModuleDir;
                FilePath filePath2 = nestedProjectAdvisory.ParentModuleDir;
                result = filePath.CompareTo((object)filePath2, comp);
                if (result < 0)
                {
                    return result;
                }
                if (result > 0)
                {
                    return result;
                }
                filePath = NestedAppJsonPath;
                filePath2 = nestedProjectAdvisory.NestedAppJsonPath;
                int num = filePath.CompareTo((object)filePath2, comp);
                if (num < 0)
                {
                    return num;
                }
                if (num > 0)
                {
                    return num;
                }
                int num2 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<FilePath>>(comp, PhysicalNestedAppJsonPath, nestedProjectAdvisory.PhysicalNestedAppJsonPath);
                if (num2 < 0)
                {
                    return num2;
                }
                if (num2 > 0)
                {
                    return num2;
                }
                bool hasAlFiles = HasAlFiles;
                bool hasAlFiles2 = nestedProjectAdvisory.HasAlFiles;
                int num3 = hasAlFiles.CompareTo(hasAlFiles2);
                if (num3 < 0)
                {
                    return num3;
                }
                if (num3 > 0)
                {
                    return num3;
                }
                hasAlFiles = HasPackageReferences;
                hasAlFiles2 = nestedProjectAdvisory.HasPackageReferences;
                int num4 = hasAlFiles.CompareTo(hasAlFiles2);
                if (num4 < 0)
                {
                    return num4;
                }
                if (num4 > 0)
                {
                    return num4;
                }
                NestedProjectSeverity severity = Severity;
                NestedProjectSeverity severity2 = nestedProjectAdvisory.Severity;
                return severity.CompareTo((object)severity2, comp);
            }
            return 1;
        }
        else
        {
            if ((object)((NestedProjectAdvisory)obj) != null)
            {
                return -1;
            }
            return 0;
        }
    }
    /// <summary>
    /// Folds the fields in reverse of the comparison order, starting at 0, with each step computing
    /// num = -1640531527 + (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2)). Example: Severity
    /// Hint hashes to 0, so after the first step num = -1640531527. Each later field then adds its
    /// own hash to the shifted running value. Booleans contribute 1 for true and 0 for false.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        NestedProjectAdvisory nestedProjectAdvisory = this;
        if ((object)nestedProjectAdvisory != null)
        {
            int num = 0;
            // A severity's hash is just its tag, 0, 1 or 2.
            num = -1640531527 + (Severity.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((HasPackageReferences ? 1 : 0) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((HasAlFiles ? 1 : 0) + ((num << 6) + (num >> 2)));
            // The option helper hashes None without calling a method on it.
            num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<FilePath>>(comp, PhysicalNestedAppJsonPath) + ((num << 6) + (num >> 2)));
            int num2 = -1640531527;
            FilePath filePath = NestedAppJsonPath;
            num = num2 + (filePath.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            int num3 = -1640531527;
            filePath = ParentModuleDir;
            num = num3 + (filePath.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            return num;
        }
        return 0;
    }
    /// <summary>
    /// Uses the F# generic equality comparer, so this agrees with Equals(object, IEqualityComparer)
    /// when that is called with the same comparer.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Checks fields in the same order as CompareTo and stops at the first mismatch, passing the
    /// caller's comparer into the path, option and severity checks. A null argument gives false
    /// when this instance exists.
    /// </summary>
    public bool Equals(NestedProjectAdvisory obj, IEqualityComparer comp)
    {
        NestedProjectAdvisory nestedProjectAdvisory = this;
        if ((object)nestedProjectAdvisory != null)
        {
            if ((object)obj != null)
            {
                FilePath filePath = ParentModuleDir;
                FilePath filePath2 = obj.ParentModuleDir;
                if (filePath.Equals((object)filePath2, comp))
                {
                    filePath = NestedAppJsonPath;
                    filePath2 = obj.NestedAppJsonPath;
                    if (filePath.Equals((object)filePath2, comp))
                    {
                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<FilePath>>(comp, PhysicalNestedAppJsonPath, obj.PhysicalNestedAppJsonPath))
                        {
                            if (HasAlFiles == obj.HasAlFiles)
                            {
                                if (HasPackageReferences == obj.HasPackageReferences)
                                {
                                    NestedProjectSeverity severity = Severity;
                                    NestedProjectSeverity severity2 = obj.Severity;
                                    return severity.Equals(severity2, comp);
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        // When this reference is null, the two count as equal only if obj is also null.
        return !(obj != null);
    }
    /// <summary>
    /// Uses an as-cast, so a null or different-typed argument yields false instead of throwing,
    /// unlike CompareTo(object).
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        NestedProjectAdvisory nestedProjectAdvisory = this;
        NestedProjectAdvisory nestedProjectAdvisory2;
        return ((nestedProjectAdvisory2 = obj as NestedProjectAdvisory) != null) && nestedProjectAdvisory.Equals(nestedProjectAdvisory2, comp);
    }
    /// <summary>
    /// Builds a one-line message from the two path names and the two flags. Severity and the
    /// physical path are left out of the text, so two advisories that differ only in those print
    /// the same.
    /// </summary>
    public string PrettyPrint
    {
        get
        {
            // Chooses one of four phrases from the two flags. Example: HasAlFiles true and
            // HasPackageReferences false gives "with .al files", while both false gives "no .al
            // files or package references".
            string arg = (!HasAlFiles) ? (HasPackageReferences ? "with package references" : "no .al files or package references") : (HasPackageReferences ? "with .al files and package references" : "with .al files");
            return "Nested app.json at " + NestedAppJsonPath.Name + " (" + arg + ") under " + ParentModuleDir.Name;
        }
    }
    /// <summary>
    /// Typed equality without a comparer. FilePath uses its own Equals, and the option uses F#
    /// equivalence-relation equality, so None only equals None.
    /// </summary>
    public bool Equals(NestedProjectAdvisory obj)
    {
        NestedProjectAdvisory nestedProjectAdvisory = this;
        if ((object)nestedProjectAdvisory != null)
        {
            if ((object)obj != null)
            {
                if ((ParentModuleDir).Equals(obj.ParentModuleDir))
                {
                    if (NestedAppJsonPath.Equals(obj.NestedAppJsonPath))
                    {
                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<FilePath>>(PhysicalNestedAppJsonPath, obj.PhysicalNestedAppJsonPath))
                        {
                            if (HasAlFiles == obj.HasAlFiles)
                            {
                                if (HasPackageReferences == obj.HasPackageReferences)
                                {
                                    return Severity.Equals(obj.Severity);
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        return !(obj != null);
    }
    /// <summary>
    /// Non-advisory and null arguments return false. Any matching instance goes to the typed
    /// Equals.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        NestedProjectAdvisory nestedProjectAdvisory = this;
        NestedProjectAdvisory nestedProjectAdvisory2;
        return ((nestedProjectAdvisory2 = obj as NestedProjectAdvisory) != null) && nestedProjectAdvisory.Equals(nestedProjectAdvisory2);
    }
}

/// <summary>
/// Three-case union: Hint, Warning and Error carry tags 0, 1 and 2. Each case is one shared
/// instance held in a static field. Because the constructor is internal, other assemblies can only
/// get those shared instances.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[global::Microsoft.FSharp.Core.RequireQualifiedAccess]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class NestedProjectSeverity : IEquatable<NestedProjectSeverity>, IStructuralEquatable, IComparable<NestedProjectSeverity>, IComparable, IStructuralComparable
{
    /// <summary>
    /// The case tag. It alone drives the Is properties, ordering, hashing and equality, so two
    /// instances with the same tag behave identically.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// Shared Hint instance with tag 0, which the Hint property returns.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly NestedProjectSeverity _unique_Hint = new NestedProjectSeverity(0);

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static NestedProjectSeverity Hint
    {
        [DebuggerNonUserCode]
        get
        {
            return _unique_Hint;
        }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsHint
    {
        [DebuggerNonUserCode]
        get
        {
            // Tests the tag rather than reference identity, so any instance with tag 0 counts as a
            // hint.
            return _tag == 0;
        }
    }

    /// <summary>
    /// Shared Warning instance with tag 1.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly NestedProjectSeverity _unique_Warning = new NestedProjectSeverity(1);

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static NestedProjectSeverity Warning
    {
        [DebuggerNonUserCode]
        get
        {
            return _unique_Warning;
        }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsWarning
    {
        [DebuggerNonUserCode]
        get
        {
            return _tag == 1;
        }
    }

    /// <summary>
    /// Shared Error instance with tag 2.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly NestedProjectSeverity _unique_Error = new NestedProjectSeverity(2);

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static NestedProjectSeverity Error
    {
        [DebuggerNonUserCode]
        get
        {
            return _unique_Error;
        }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsError
    {
        [DebuggerNonUserCode]
        get
        {
            return _tag == 2;
        }
    }
    /// <summary>
    /// Takes the tag as given. A value outside 0 to 2 would match none of IsHint, IsWarning or
    /// IsError.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NestedProjectSeverity))]
    [DebuggerNonUserCode]
    internal NestedProjectSeverity(int _tag)
    {
        this._tag = _tag;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
        [DebuggerNonUserCode]
        get
        {
            return _tag;
        }
    }

    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<NestedProjectSeverity, string>>((Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<NestedProjectSeverity, string>, Microsoft.FSharp.Core.Unit, string, string>) (new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<NestedProjectSeverity, string>, Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A"))).Invoke(this);
    }

    /// <summary>
    /// %+A prints the case name.
    /// </summary>
    public override string ToString()
    {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<NestedProjectSeverity, string>>((Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<NestedProjectSeverity, string>, Microsoft.FSharp.Core.Unit, string, string>) (new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<NestedProjectSeverity, string>, Microsoft.FSharp.Core.Unit, string, string, NestedProjectSeverity>("%+A"))).Invoke(this);
    }

    /// <summary>
    /// Orders by tag difference, so callers must rely on the sign, not the size. Example: Hint (0)
    /// against Error (2) returns -2, and Error against Warning returns 1. A non-null instance sorts
    /// after null.
    /// </summary>
    public int CompareTo(NestedProjectSeverity obj)
    {
        NestedProjectSeverity nestedProjectSeverity = this;
        if ((object)nestedProjectSeverity != null)
        {
            if ((object)obj != null)
            {
                int num = _tag;
                int num2 = obj._tag;
                if (num == num2)
                {
                    return 0;
                }
                return num - num2;
            }
            return 1;
        }
        else
        {
            if ((object)obj != null)
            {
                return -1;
            }
            return 0;
        }
    }

    /// <summary>
    /// Casts first, so an argument of another type throws InvalidCastException.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((NestedProjectSeverity)obj);
    }

    /// <summary>
    /// The comparer argument is never consulted; ordering is by tag alone, exactly as in the typed
    /// overload.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        NestedProjectSeverity nestedProjectSeverity = (NestedProjectSeverity)obj;
        NestedProjectSeverity nestedProjectSeverity2 = this;
        if ((object)nestedProjectSeverity2 != null)
        {
            if ((object)((NestedProjectSeverity)obj) != null)
            {
                int num = _tag;
                int num2 = nestedProjectSeverity._tag;
                if (num == num2)
                {
                    return 0;
                }
                return num - num2;
            }
            return 1;
        }
        else
        {
            if ((object)((NestedProjectSeverity)obj) != null)
            {
                return -1;
            }
            return 0;
        }
    }

    /// <summary>
    /// The hash equals the tag (Hint 0, Warning 1, Error 2), which matches tag-based equality. The
    /// comparer is not used.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        NestedProjectSeverity nestedProjectSeverity = this;
        if ((object)nestedProjectSeverity != null)
        {
            return _tag;
        }
        return 0;
    }

    /// <summary>
    /// Delegates with the F# generic equality comparer, which the overload above does not consult,
    /// so the result is simply the tag.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Equality is by tag alone. A null argument gives false.
    /// </summary>
    public bool Equals(NestedProjectSeverity obj, IEqualityComparer comp)
    {
        NestedProjectSeverity nestedProjectSeverity = this;
        if ((object)nestedProjectSeverity != null)
        {
            if ((object)obj != null)
            {
                int num = _tag;
                int num2 = obj._tag;
                return num == num2;
            }
            return false;
        }
        return !(obj != null);
    }

    /// <summary>
    /// As-cast: null or another type returns false rather than throwing.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        NestedProjectSeverity nestedProjectSeverity = this;
        NestedProjectSeverity nestedProjectSeverity2;
        return ((nestedProjectSeverity2 = obj as NestedProjectSeverity) != null) && nestedProjectSeverity.Equals(nestedProjectSeverity2, comp);
    }

    /// <summary>
    /// Same tag check as the comparer overload, so both Equals forms always agree.
    /// </summary>
    public bool Equals(NestedProjectSeverity obj)
    {
        NestedProjectSeverity nestedProjectSeverity = this;
        if ((object)nestedProjectSeverity != null)
        {
            if ((object)obj != null)
            {
                int num = _tag;
                int num2 = obj._tag;
                return num == num2;
            }
            return false;
        }
        return !(obj != null);
    }

    /// <summary>
    /// Non-severity arguments, including null, compare unequal.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        NestedProjectSeverity nestedProjectSeverity = this;
        NestedProjectSeverity nestedProjectSeverity2;
        return ((nestedProjectSeverity2 = obj as NestedProjectSeverity) != null) && nestedProjectSeverity.Equals(nestedProjectSeverity2);
    }
}
